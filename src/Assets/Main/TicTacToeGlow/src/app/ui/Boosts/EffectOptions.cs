using Assets.Main.TicTacToeGlow.src.game.view;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts
{
    public class EffectOptions
    {
        public bool _Player;
    }
}
