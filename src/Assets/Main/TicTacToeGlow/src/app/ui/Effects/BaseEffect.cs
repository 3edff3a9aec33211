/*
 * Root of grid and tile effects; CleanUp does nothing unless a subclass overrides it.
 */
using Assets.Main.TicTacToeGlow.src.game.view;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Effects
{
    public abstract class BaseEffect
    {
        #region core

        public virtual void CleanUp()
        {
        }

        #endregion
    }
}
