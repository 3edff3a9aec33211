/*
 * Shows or hides a tile's symbol and the colored glow beneath it. None and blocked types hide
 * both. Any other type turns the glow on, with one fixed color for a cross and another otherwise.
 */
using Assets.Main.src.app.components;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Grid
{
    public class SymbolRevealScript : MonoBehaviour
    {
        public DynamicMaterial _UnderGlow;

        public SpriteChangesScript _SpriteChanges;

        public AnimationBasic _BasicAnimator;

        public ParticleSystem _Particles;

        public void RevealSymbol(int type, bool animate)
        {
            if (type == game.Tile.TYPE_NONE || type == game.Tile.TYPE_BLOCKED)
            {
                gameObject.Deactivate();
                _UnderGlow.gameObject.Deactivate();
                return;
            }else
            {
                _UnderGlow.gameObject.Activate();
                _UnderGlow.SetColor(type == game.Tile.TYPE_CROSS  ? ColorHelper.HexToColor("780909FF") : ColorHelper.HexToColor("042878FF"));
            }
            // When animate is false, only the glow changes. The symbol object keeps whatever
            // active state it had, and its sprites are not swapped.
            if (animate)
            {
                gameObject.Activate();
                _SpriteChanges.SetType(type);
                // The animation index is the type minus one, so type 1 plays clip 0.
                _BasicAnimator.PlayOnIndex(type - 1, true);
        
            }
        }

        public void SetLast(bool last)
        {
            // The glow animator runs only when last is true. Without that component, the call does
            // nothing.
            if(_UnderGlow.GetComponent<DynamicMaterialAnimator>())
                _UnderGlow.GetComponent<DynamicMaterialAnimator>().enabled = last;
        }

    }
}
