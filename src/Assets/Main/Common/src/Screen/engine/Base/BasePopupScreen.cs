/*
 * Popup base: back closes the topmost popup, and fading in grows the panel from 0.4 scale to its
 * own over 0.55 seconds with an OutBack overshoot.
 */
using Assets.Main.Common.src.Screen.engine;
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.Common.src.Screen.engine.Base
{
    public class BasePopupScreen : ScreenView
    {
        public GameObject _Panel;

        public override void Back()
        {
           ScreenHolder.Instance.CloseLastPopup();
        }

        public override void FadeIn()
        {
            _Panel.transform.DOScale(0.4f, 0.55f).From().SetEase(Ease.OutBack);
        }
    }
}
