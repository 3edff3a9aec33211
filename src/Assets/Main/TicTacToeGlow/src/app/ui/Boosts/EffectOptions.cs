/*
 * Carries optional settings for a boost effect: a player flag, start position and colour.
 */
using Assets.Main.TicTacToeGlow.src.game.view;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts
{
    public class EffectOptions
    {
        public bool _Player;
        public Vector3 _StartPosition;
        public Color _Color;
    }
}
