using Assets.Main.TicTacToeGlow.src.game.def;
using Nordedor.Framework.UnityComponents.Goals;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    public class TicTacToeGameLevelSetup : GameLevelSetup<LevelDefVO>
    {
    }
}
