/*
 * Shows an animated tooltip once and then destroys it. Awake hides the object. A caller can place
 * it with SetTarget and set the hold time with SetTime, then calls ShowTooltip. ShowTooltip fills
 * the texts, sets the mirroring and builds one DOTween sequence that opens the box, shows the
 * text, holds, hides the text, collapses the box and destroys the GameObject.
 */
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class TootltipPopupScript : MonoBehaviour
    {
        private RectTransform m_rectTransform;
        private float m_delay = 4.5f;
        
        public Text _TootltipCaption;
        public Text _TooltipText;

        private void                                 Awake()
        {
            m_rectTransform = GetComponent<RectTransform>();
            gameObject.Deactivate();
        }

        public TootltipPopupScript SetTarget(Transform target)
        {
            transform.position = target.position;
            return this;
        }

        public TootltipPopupScript SetTime(float delay)
        {
            // The delay is read when ShowTooltip builds its sequence, so it must be set before
            // that call.
            m_delay = delay;
            return this;
        }

        public void                   ShowTooltip(string caption, string text, Vector2 size, bool flip  = false)
        {
            _TootltipCaption.text = caption;
            _TooltipText.text = text;

            // Handles a call made before Awake has run, such as on an instance that has never been
            // active.
            m_rectTransform = m_rectTransform ?? GetComponent<RectTransform>();

            var seq = DOTween.Sequence();


            if (flip)
            {
                // The box is mirrored around Y while the texts get the opposite turn, so the
                // layout flips but the text still reads normally.
                m_rectTransform.localEulerAngles = new Vector3(0, 180, 0);
                _TootltipCaption.transform.localEulerAngles = new Vector3(0, -180, 0);
                _TooltipText.transform.localEulerAngles = new Vector3(0, -180, 0);
            }
            else
            {
                m_rectTransform.localEulerAngles = new Vector3(0, 0, 0);
                _TootltipCaption.transform.localEulerAngles = new Vector3(0, 0, 0);
                _TooltipText.transform.localEulerAngles = new Vector3(0, 0, 0);
            }

            // Timeline: 1 s to grow to size plus 5, 0.4 s to settle, m_delay to hold, 0.4 s to
            // grow again, 1 s to shrink to 43x43, then destroy. With the default 4.5 s, the popup
            // lives 7.3 s.
            seq.AppendCallback(()=> { gameObject.Activate(); })
                .Append(m_rectTransform.DOSizeDelta(size + new Vector2(5,5) , 1))
                .Append(m_rectTransform.DOSizeDelta(size , 0.4f))
                .AppendCallback(() =>
                {
                    _TootltipCaption.gameObject.Activate();
                    _TooltipText.gameObject.Activate();
                })
                .AppendInterval(m_delay)
                .AppendCallback(() =>
                {
                    _TootltipCaption.gameObject.Deactivate();
                    _TooltipText.gameObject.Deactivate();
                })
                .Append(m_rectTransform.DOSizeDelta(size + new Vector2(5,5), 0.4f))
                .Append(m_rectTransform.DOSizeDelta(new Vector2(43,43) , 1))
                .AppendCallback(() =>
                {
                    if (gameObject != null)
                        Destroy(gameObject);
                });

         
        }
    }
}
