/*
 * Scales a canvas so a reference layout fits the screen, with optional reserved margins at top and
 * bottom and a clamped aspect ratio. It can also cover the unused screen area with black sprites.
 * Refresh reads the screen size, sets the orthographic camera to one pixel per unit, computes
 * scale factors and offsets, and moves the canvas. The results go into public fields and the
 * static _CanvasScale for other components to read. Awake records the settings and sets Instance,
 * and Update2 reruns Refresh whenever a setting or the screen size differs from the recorded
 * values.
 */
using Assets.External_Assets.DORDELIX.core;
using Assets.Main.EditorAtributes;
using UnityEngine;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.Extensions;

public class CanvasScalerCustom : UpdateInEditor, IInspectable {
    /// <summary>
    /// Stays null until the first Refresh.
    /// </summary>
    public static Vector3? _CanvasScale = null;
    public static float DEFAULT_WIDTH = 540;
    public static float DEFAULT_HEIGHT = 960;

    /// <summary>
    /// Singelton
    /// </summary>
    public static CanvasScalerCustom Instance;

    [Header("Settings")]
    public float _RefrenceWidth = 540;

    public float _RefrenceHeight = 960;

    public float _MaximumAspectRatio = 2.3f;

    public float _MinimumAspectRatio = 1.5f;

    /// <summary>
    /// Canvas GameObject
    /// </summary>
    [Header("Required")]
    public Canvas _Canvas;

    /// <summary>
    /// Graphic camera
    /// </summary>
    public Camera _Camera;

    public float _ShiftYTop = 0;

    public float _ShiftYBottom = 0;
    public bool _BlackBorder = false;

    private SpriteRenderer m_Top, m_Bottom, m_Left, m_Right;

    [Header("Output - readonly")]
    /// <summary>
    /// Compute Values 
    /// </summary>
    public float _DefaultOffsetX, _DefaultOffsetY, _ShiftY, _CanvasScaleX, _CanvasScaleY, _ScreenWidth, _ScreenHeight;

    /// <summary>
    /// Holds the settings from the last refresh, which Update2 compares against to detect edits.
    /// </summary>
    private float m_LastRefrenceWidth, m_LastRefrenceHeight, m_LastShiftYTop, m_LastShiftYBottom, m_LastMaximumAspectRatio, m_LastMinimumAspectRatio;
    private Sprite m_Sprite;

    void Start() {
        Refresh();
    }

    void Awake() {
        SetLastChange();
        Instance = this;
    }

    void SetLastChange() {
        m_LastRefrenceWidth = _RefrenceWidth;
        m_LastRefrenceHeight = _RefrenceHeight;
        m_LastShiftYTop = _ShiftYTop;
        m_LastShiftYBottom = _ShiftYBottom;
        m_LastMaximumAspectRatio = _MaximumAspectRatio;
        m_LastMinimumAspectRatio = _MinimumAspectRatio;
    }

    protected override void Update2() {
        // Screen size is compared against the outputs written by Refresh, not against the settings
        // snapshot.
        if (m_LastRefrenceWidth != _RefrenceWidth || m_LastRefrenceHeight != _RefrenceHeight || m_LastShiftYTop != _ShiftYTop || m_LastShiftYBottom != _ShiftYBottom || m_LastMaximumAspectRatio != _MaximumAspectRatio || m_LastMinimumAspectRatio != _MinimumAspectRatio || _ScreenWidth != Screen.width || _ScreenHeight != Screen.height) {
            SetLastChange();
            Refresh();
        }
    }

    [ShowAsButton("Refreshne ScaleComponent", "Refresh")]
    public void Refresh() {
        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;

        // Half the screen height makes one world unit equal one screen pixel.
        _Camera.orthographicSize = _ScreenHeight * .5F;

        _CanvasScaleX = _ScreenWidth / _RefrenceWidth;
        // The usable height excludes both margins. A 1080x2400 screen with no margins against
        // 540x960 gives x 2 and y 2.5.
        _CanvasScaleY = (_ScreenHeight - _ShiftYBottom - _ShiftYTop) / _RefrenceHeight;

        // This is the height-to-width ratio of the usable area. For 2400/1080 it is about 2.22,
        // inside the default 1.5 to 2.3 range, so neither branch runs.
        float aspectRatio = (_ScreenHeight - _ShiftYBottom - _ShiftYTop) / _ScreenWidth;
        var ratioGame = _RefrenceWidth / _RefrenceHeight;
        if (aspectRatio > _MaximumAspectRatio) {
            // A screen that is too tall narrows the x scale. A ratio of 2.5 against a maximum of
            // 2.3 multiplies x by 0.92.
            _CanvasScaleX = (_MaximumAspectRatio / aspectRatio) * _CanvasScaleX;
        } else if (aspectRatio < _MinimumAspectRatio) {
            // A screen that is too wide takes its y scale from the x scale. At 1080x1350 the ratio
            // is 1.25, x stays 2, and y becomes 2 * 0.5625 / 1.5 = 0.75.
            _CanvasScaleY = 1 / _MinimumAspectRatio * _CanvasScaleX * ratioGame;
        }

        // The z scale copies the y scale.
        _Canvas.transform.localScale = new Vector3(_CanvasScaleX, _CanvasScaleY, _CanvasScaleY);
        _CanvasScale = new Vector3(_CanvasScaleX, _CanvasScaleY, _CanvasScaleY);

        // The offsets are the half-gaps left on each side once the scaled layout is placed. With y
        // 2.5 and height 2400, the vertical gap is 0.
        _DefaultOffsetY = (_ScreenHeight - (_CanvasScaleY * _RefrenceHeight)) * .5f;
        _DefaultOffsetX = (_ScreenWidth - (_CanvasScaleX * _RefrenceWidth)) * .5f;

        // The canvas stays centered only when the natural gap is positive and larger than both
        // margins.
        if (_DefaultOffsetY > 0 && (_DefaultOffsetY > _ShiftYBottom) && (_DefaultOffsetY > _ShiftYTop)) {
            _ShiftY = 0;
            _Canvas.transform.localPosition = new Vector3(0, _ShiftY, 90);
        } else {
            // Otherwise the canvas moves up by the part of the bottom margin the gap cannot absorb
            // and down by the part of the top margin. For example, gap 0, bottom 100 and top 40
            // give a shift of 60.
            float factory = 0;
            if (_ShiftYBottom > _DefaultOffsetY) {
                factory = (_ShiftYBottom - _DefaultOffsetY);
            }

            if (_ShiftYTop > _DefaultOffsetY) {
                factory -= (_ShiftYTop - _DefaultOffsetY);
            }

            _ShiftY = factory;
            _Canvas.transform.localPosition = new Vector3(0, _ShiftY, 90);
        }

        // Turning the border off removes any existing border sprites through OnDestroy.
        if (_BlackBorder) {
            RenderBorder();
        } else {
            OnDestroy();
        }
    }

    /// <summary>
    /// Set objectsfor rendering padding
    /// </summary>
    void RenderBorder() {
        // Pixel sizes are divided by the canvas scale. The top band is the vertical gap minus the
        // shift, and the bottom band is the gap plus the shift.
        Vector3 scaleTop = new Vector3(_ScreenWidth * (1f / _CanvasScaleX), (_DefaultOffsetY - _ShiftY) / _CanvasScaleY, 1);
        Vector3 scaleBottom = new Vector3(_ScreenWidth * (1f / _CanvasScaleX), (_DefaultOffsetY + _ShiftY) / _CanvasScaleY, 1);
        // The side bands span the reference height and are as wide as the horizontal gap.
        Vector3 scaleLeft = new Vector3(_DefaultOffsetX / _CanvasScaleX, _RefrenceHeight, 1);
        Vector3 scaleRight = scaleLeft;

        // A band of zero thickness is destroyed rather than drawn. A missing or destroyed sprite
        // is recreated before use.
        if (!scaleTop.y.Equals(0)) {
            m_Top = m_Top.IsNullOrDestroyed() ? CreateSprite("~Top") : m_Top;
            m_Top.transform.localScale = scaleTop;
            // Places the band just beyond the top edge of the reference layout, at z -90.
            m_Top.transform.localPosition = new Vector3(0, (_RefrenceHeight / 2f) + (scaleTop.y / 2), -90);
        } else if (m_Top != null) {
            m_Top.gameObject.DestroySave();
            m_Top = null;
        }

        if (!scaleBottom.y.Equals(0)) {
            m_Bottom = m_Bottom.IsNullOrDestroyed() ? CreateSprite("~Bottom") : m_Bottom;
            m_Bottom.transform.localScale = scaleBottom;
            m_Bottom.transform.localPosition = new Vector3(0, ((_RefrenceHeight / 2f) + (scaleBottom.y / 2)) * -1, -90);
        } else if (m_Bottom != null) {
            m_Bottom.gameObject.DestroySave();
            m_Bottom = null;
        }

        if (!scaleLeft.x.Equals(0)) {
            m_Left = m_Left.IsNullOrDestroyed() ? CreateSprite("~Left") : m_Left;
            m_Left.transform.localScale = scaleLeft;
            m_Left.transform.localPosition = new Vector3(((_RefrenceWidth / 2f) + (scaleLeft.x / 2)) * -1, 0, -90);
        } else if (m_Left != null) {
            m_Left.gameObject.DestroySave();
            m_Left = null;
        }

        if (!scaleRight.x.Equals(0)) {
            m_Right = m_Right.IsNullOrDestroyed() ? CreateSprite("~Right") : m_Right;
            m_Right.transform.localScale = scaleRight;
            m_Right.transform.localPosition = new Vector3((_RefrenceWidth / 2f) + (scaleRight.x / 2), 0, -90);
        } else if (m_Right != null) {
            m_Right.gameObject.DestroySave();
            m_Right = null;
        }
    }

    /// <summary>
    /// Refresh also calls this to clear the border when it is switched off.
    /// </summary>
    void OnDestroy() {
        if (m_Top != null) {
            m_Top.gameObject.DestroySave();
            m_Top = null;
        }

        if (m_Bottom != null) {
            m_Bottom.gameObject.DestroySave();
            m_Bottom = null;
        }

        if (m_Left != null) {
            m_Left.gameObject.DestroySave();
            m_Left = null;
        }

        if (m_Right != null) {
            m_Right.gameObject.DestroySave();
            m_Right = null;
        }
    }

    public CanvasScalerCustom[] GetInstances() {
        return FindObjectsOfType<CanvasScalerCustom>();
    }

    SpriteRenderer CreateSprite(string name) {
        var go = new GameObject(name);
        var sr = go.AddComponent<SpriteRenderer>();
        if (m_Sprite == null) {
            var texture = new Texture2D(1, 1, TextureFormat.BGRA32, false);
            texture.SetPixel(0, 0, new Color(0, 0, 0, 1));
            texture.Apply();
            // One 1x1 black sprite at 1 pixel per unit is created once per component and shared by
            // all bands, so each renderer's scale equals its size in units.
            m_Sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f), 1);
        }

        sr.sprite = m_Sprite;
        sr.material = SharedMST.Instance.MATERIAL_NON_RENDER;
        // Sorting order 100 draws the bands above renderers that have a lower order.
        sr.sortingOrder = 100;
        go.transform.localPosition = new Vector3(0, 0, -90);
        // Passing false keeps the local position, so the sprite sits at z -90 relative to this
        // object.
        go.transform.SetParent(this.transform, false);
        return sr;
    }
}
