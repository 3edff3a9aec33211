/*
 * Stretches a UI Image to cover the screen while cancelling the canvas scale from
 * CanvasScalerCustom. It also offsets the image so it stays centered on screen despite the
 * canvas's vertical shift. Refresh runs in Awake and, while AutoUpdate is set, every frame.
 * CanvasScalerCustom.Instance must already be set.
 */
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils.components;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ScaleImageFullscreen : MonoBehaviour {
    public bool AutoUpdate = true;
    public bool EnabledCanvasShift = false;

    private Image m_Image;

    void Awake() {
        m_Image = GetComponent<Image>();
        Refresh();
    }

    void Update() {
        if (AutoUpdate) {
            Refresh();
        }
    }

    public void Refresh() {
        if (m_Image == null) {
            return;
        }

        float WidthFactor = CanvasScalerCustom.Instance._CanvasScaleX;
        float heightFactor = CanvasScalerCustom.Instance._CanvasScaleY;
        // The size is then set to the sprite's pixel size, so the scale below does all the
        // stretching.
        m_Image.SetNativeSize();
        if (m_Image.sprite != null) {
            m_Image.rectTransform.sizeDelta = new Vector2(m_Image.sprite.rect.width, m_Image.sprite.rect.height);

            float height = 0;
            if (EnabledCanvasShift) {
                // With the shift enabled, the height covers only the screen minus both margins.
                height = ((Screen.height - CanvasScalerCustom.Instance._ShiftYBottom - CanvasScalerCustom.Instance._ShiftYTop) / m_Image.rectTransform.sizeDelta.y / heightFactor);
            } else {
                height = Screen.height / m_Image.rectTransform.sizeDelta.y / heightFactor;
            }

            // The scale is screen size divided by image size and canvas factor. A screen width of
            // 1080, a sprite width of 540 and a factor of 2 give an x scale of 1.
            m_Image.transform.localScale = new Vector3(Screen.width / m_Image.rectTransform.sizeDelta.x / WidthFactor, height, 1);
        } else {
            // Without a sprite, the rect itself is sized to the screen in canvas units and the
            // scale stays 1.
            float height = Screen.height / heightFactor;
            m_Image.rectTransform.sizeDelta = new Vector2(Screen.width / WidthFactor, height);
            m_Image.transform.localScale = new Vector3(1, 1, 1);
        }

        if (EnabledCanvasShift) {
            // Moves the image against the canvas shift, then adds half of the bottom margin minus
            // half of the top margin, all divided by the y factor. For example, shift 60, bottom
            // 100, top 40 and factor 2 give -30 + 25 - 10 = -15.
            float shiftYoffSet = CanvasScalerCustom.Instance._ShiftY / heightFactor * -1;
            shiftYoffSet += (CanvasScalerCustom.Instance._ShiftYBottom * .5f) / heightFactor;
            shiftYoffSet -= (CanvasScalerCustom.Instance._ShiftYTop * .5f) / heightFactor;

            m_Image.transform.localPosition = new Vector3(0,
                shiftYoffSet, 0);
        } else {
            m_Image.transform.localPosition = new Vector3(0,
                CanvasScalerCustom.Instance._ShiftY / heightFactor * -1, 0);
        }

    }
}
