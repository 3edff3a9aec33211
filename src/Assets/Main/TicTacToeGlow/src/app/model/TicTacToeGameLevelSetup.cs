using Assets.Main.TicTacToeGlow.src.game.def;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    public class TicTacToeGameLevelSetup : GameLevelSetup<LevelDefVO>
    {
        // Where the level sits on the campaign map.
        public Vector3 _Position;
    }
}
