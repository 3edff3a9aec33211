/*
 * Each time the object is enabled, reverses the sibling order of the listed transforms when the
 * language is Arabic, and restores it otherwise. m_LeftToRightOrientation records the order in
 * effect, so repeated enables never flip twice.
 */
using System;

using I2.Loc;

using UnityEngine;

namespace Assets.Main.Common.src.UI.Utils
{
    public class LeftToRightChildFlipper : MonoBehaviour
    {

        public Transform[] _ObjectstToFlip;

        bool m_LeftToRightOrientation = true;

        public void OnEnable()
        {
            if (LocalizationManager.CurrentLanguage == "Arabic")
            {
                if (m_LeftToRightOrientation)
                    FlipOrientation();
            }

            else
            {
                if (!m_LeftToRightOrientation)
                    FlipOrientation();
            }
        }

        void FlipOrientation()
        {
            // Expects a non-empty array of adjacent siblings with element 0 first. Example: items
            // at 4, 5, 6 are moved to 6, 5, 4. The array is then reversed so element 0 is again
            // first.
            int startSiblingIndex = _ObjectstToFlip[0].GetSiblingIndex();

            for (int cnt = 1; cnt <= _ObjectstToFlip.Length; cnt++)
            {
                _ObjectstToFlip[cnt - 1].SetSiblingIndex(startSiblingIndex + (_ObjectstToFlip.Length - cnt));
            }

            Array.Reverse(_ObjectstToFlip);

            m_LeftToRightOrientation = !m_LeftToRightOrientation;
        }
    }
}
