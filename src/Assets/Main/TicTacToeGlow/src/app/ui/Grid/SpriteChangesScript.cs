/*
 * Swaps a symbol's images and particle textures between a blue sprite set for circles and an
 * orange set for any other nonzero type.
 */
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Grid
{
    public class SpriteChangesScript : MonoBehaviour
    {
        public Sprite[] _BlueSprites;
        public Sprite[] _OrangeSprites;
        public Image[] _SpriteChanges;
        [Tooltip("Sprites must go after immages")]
        public ParticleSystemAdvanced[] _TextureChanges;
        
        public void SetType(int type)
        {
            // Type 0 leaves the current sprites untouched.
            if (type == 0)
                return;

            for (int i = 0; i < _SpriteChanges.Length; i++)
            {
                _SpriteChanges[i].sprite = type == game.Tile.TYPE_CIRCLE ? _BlueSprites[i] : _OrangeSprites[i];
            }

            for (int i = 0; i < _TextureChanges.Length; i++)
            {
                // Each sprite array holds image sprites first, then particle textures. With 3
                // images, particle 0 uses sprite index 3, so each array needs one entry per image
                // plus one per particle.
                _TextureChanges[i]._Texture = type == game.Tile.TYPE_CIRCLE ? _BlueSprites[_SpriteChanges.Length + i].texture : _OrangeSprites[_SpriteChanges.Length + i].texture;
                _TextureChanges[i].gameObject.Deactivate();
                _TextureChanges[i].gameObject.Activate();
            }
        }
    }
}
