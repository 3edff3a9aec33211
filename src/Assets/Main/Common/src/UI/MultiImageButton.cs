/*
 * Extends the Unity Button so that extra Images swap to pressed sprites when pressed and go back
 * to their earlier sprites on Normal or Highlighted. The first press records the original sprites
 * once. Only after that do Normal and Highlighted restore them, and other states leave the sprites
 * as they are.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.UI
{
    [System.Serializable]
    public class MultiImageButton : Button
    {
        public Image[] _AditionalGraphics;
        public Sprite[] _PressedSwitchSprites;
        private Sprite[] _baseSprites;

        private bool m_firstSwitch = true;

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            
            switch (state) // Handle state-based transitions
            {
                case SelectionState.Normal:
                    if (!m_firstSwitch)
                    {
                        for (int i = 0; i < _AditionalGraphics.Length; i++)
                        {
                            _AditionalGraphics[i].sprite = _baseSprites[i];
                        }
                    }
                    break;

                case SelectionState.Highlighted:
                    if (!m_firstSwitch)
                    {
                        for (int i = 0; i < _AditionalGraphics.Length; i++)
                        {
                            _AditionalGraphics[i].sprite = _baseSprites[i];
                        }
                    }
                    break;

                case SelectionState.Pressed:
                    if (m_firstSwitch)
                    {
                        _baseSprites = new Sprite[_AditionalGraphics.Length];
                    }

                    for (int i = 0; i < _AditionalGraphics.Length; i++)
                    {
                        if (m_firstSwitch)
                        {
                            // The originals are captured only on the first press. A sprite set
                            // elsewhere later is replaced by this original at the next Normal or
                            // Highlighted transition.
                            _baseSprites[i] = _AditionalGraphics[i].sprite;
                        }

                        // _PressedSwitchSprites is read with the same index as _AditionalGraphics,
                        // so it needs at least as many entries.
                        _AditionalGraphics[i].sprite = _PressedSwitchSprites[i];
                    }
                    m_firstSwitch = false;
                    break;
            }
        }
    }
}
