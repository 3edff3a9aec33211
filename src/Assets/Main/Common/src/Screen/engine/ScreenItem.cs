/*
 * Serializable descriptor for one screen or popup: an id, an optional GameObject and two flags.
 * _IsPopup defaults to false and _HideScreensUnder to true unless set.
 */
using System;
using UnityEngine;

namespace Assets.Main.Common.src.Screen.engine
{
    [Serializable]
    public class ScreenItem
    {
        public string _ScreenId;
        public GameObject _Screen;
        public bool _IsPopup;
        public bool _HideScreensUnder = true;

        public ScreenItem()
        {

        }

        public ScreenItem(string screenId, GameObject screen, bool isPopup, bool hideScreensUnder)
        {
            _ScreenId = screenId;
            _Screen = screen;
            _IsPopup = isPopup;
            _HideScreensUnder = hideScreensUnder;
        }
    }
}
