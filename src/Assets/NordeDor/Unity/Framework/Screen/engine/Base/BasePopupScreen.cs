/*
 * A popup screen whose back action closes the topmost popup and whose opening animation scales the
 * panel up from 0.4.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.Screen.engine.Base
{
    public class BasePopupScreen : ScreenView
    {
        public GameObject _Panel;
        public Ease _FadeInEase = Ease.OutBack;

        public override void Back()
        {
            ScreenHolder.Instance.CloseLastPopup();
        }

        public override void FadeIn()
        {
            // Because of From(), the panel starts at scale 0.4 and eases back to its current scale
            // over 0.55 seconds.
            _Panel.transform.DOScale(0.4f, 0.55f).From().SetEase(Ease.OutBack);
        }

        protected Ease resolveEase(Ease ease)
        {
            return ease;
        }
    }
}
