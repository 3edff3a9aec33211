/*
 * Describes one screen or popup: its id, which ScreenHolder also uses as the Resources path; its
 * instance; and whether it is a popup that hides what lies under it. It also adds extension
 * methods that toggle the instance.
 */
using System;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.Screen.engine
{
    [Serializable]
    public class ScreenItem
    {

        public string _ScreenId;
        public GameObject _Screen;
        public bool _IsPopup;
        /// <summary>
        /// Defaults to true, so popups hide the views under them unless this is cleared.
        /// </summary>
        public bool _HideScreensUnder = true;

        public ScreenItem() { }
        public ScreenItem(string screenId, GameObject screen, bool isPopup, bool hideScreensUnder)
        {
            _ScreenId = screenId;
            _Screen = screen;
            _IsPopup = isPopup;
            _HideScreensUnder = hideScreensUnder;
        }
    }

    public static class ScreenItemExtensions
    {
        /// <summary>
        /// Both methods do nothing when no instance exists yet, and they call SetActive only when
        /// the active state actually changes.
        /// </summary>
        public static void Activate(this ScreenItem item)
        {
            if (item._Screen != null)
                if (!item._Screen.activeSelf)
                    item._Screen.SetActive(true);
        }
        public static void Deactivate(this ScreenItem item)
        {
            if (item._Screen != null)
                if (item._Screen.activeSelf)
                    item._Screen.SetActive(false);
        }
    }
}
