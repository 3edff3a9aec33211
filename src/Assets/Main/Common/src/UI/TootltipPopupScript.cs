/*
 * One-shot tooltip that starts inactive and is positioned and timed through chained SetTarget and
 * SetTime calls. ShowTooltip then plays a single DOTween sequence that grows the box, shows the
 * texts, waits, shrinks the box and destroys its own GameObject. Each instance can therefore be
 * shown only once.
 */
using DG.Tweening;
using Assets.External_Assets.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.UI
{
    public class TootltipPopupScript : MonoBehaviour
    {
        public Text _TootltipCaption;
        public Text _TooltipText;

        private RectTransform m_rectTransform;
        private float m_delay = 4.5f;

        private void Awake()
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
            // Read when ShowTooltip builds the sequence, so it must be set before that call.
            m_delay = delay;
            return this;
        }

        public void ShowTooltip(string caption, string text, Vector2 size, bool flip = false)
        {
            _TootltipCaption.text = caption;
            _TooltipText.text = text;

            m_rectTransform = m_rectTransform ?? GetComponent<RectTransform>();

            var seq = DOTween.Sequence();

            if (flip)
            {
                // Rotating the box 180 degrees about Y mirrors it, and the texts are turned back
                // by -180 so they still read normally.
                m_rectTransform.localEulerAngles = new Vector3(0f, 180f);
                _TootltipCaption.transform.localEulerAngles = new Vector3(0f, -180f);
                _TooltipText.transform.localEulerAngles = new Vector3(0f, -180f);
            }
            else
            {
                m_rectTransform.localEulerAngles = new Vector3(0f, 0f);
                _TootltipCaption.transform.localEulerAngles = new Vector3(0f, 0f);
                _TooltipText.transform.localEulerAngles = new Vector3(0f, 0f);
            }

            // Timeline: grow to size plus 5 over 1 s, settle to size over 0.4 s, show the texts,
            // wait m_delay (4.5 s by default), hide the texts, grow again over 0.4 s, shrink to 43
            // by 43 over 1 s, then destroy. With the default delay this takes about 7.3 s.
            seq.AppendCallback(() => {gameObject.Activate();})
               .Append(m_rectTransform.DOSizeDelta(size + new Vector2(5, 5), 1f))
               .Append(m_rectTransform.DOSizeDelta(size, 0.4f))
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
                .Append(m_rectTransform.DOSizeDelta(size + new Vector2(5, 5), 0.4f))
                .Append(m_rectTransform.DOSizeDelta(new Vector2(43, 43), 1f))
                .AppendCallback(() =>
                {
                    if (gameObject != null)
                    {
                        Destroy(gameObject);
                    }
                });
        }

        private void Update()
        {
            
        }
    }
}
