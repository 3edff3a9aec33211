// Stand-in for UnityEngine.UI (Unity UI): Graphic, Image, RawImage and Text hold their values (nothing is drawn).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private static Material s_DefaultMaterial;

        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public static Material defaultGraphicMaterial =>
            s_DefaultMaterial ?? (s_DefaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" });

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual Material material { get => m_Material != null ? m_Material : defaultGraphicMaterial; set => m_Material = value; }
        public virtual Material materialForRendering => material;
        public virtual Texture mainTexture => null;
        public bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => transform as RectTransform ?? GetComponent<RectTransform>();
        public Canvas canvas => GetComponentInParent<Canvas>();

        public virtual void SetNativeSize() { }
        /// <summary>
        /// Unlike Unity, where SetAllDirty and SetVerticesDirty mark the graphic for a canvas
        /// rebuild, both do nothing here.
        /// </summary>
        public virtual void SetAllDirty() { }
        public virtual void SetVerticesDirty() { }

        // No animation: the target value is applied at once.
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) =>
            color = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, color.a);
        /// <summary>
        /// Unity's cross-fades tween the CanvasRenderer color and leave the color property as it
        /// was; here both write color directly, so reading color afterward shows the faded value.
        /// </summary>
        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) =>
            color = new Color(color.r, color.g, color.b, alpha);
    }

    public abstract class MaskableGraphic : Graphic
    {
        [SerializeField] private bool m_Maskable = true;
        public bool maskable { get => m_Maskable; set => m_Maskable = value; }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        public enum OriginHorizontal { Left, Right }
        public enum OriginVertical { Bottom, Top }

        [SerializeField] private Sprite m_Sprite;
        [NonSerialized] private Sprite m_OverrideSprite;
        [SerializeField] private Type m_Type;
        [SerializeField] private FillMethod m_FillMethod = FillMethod.Radial360;
        [SerializeField] private float m_FillAmount = 1f;
        [SerializeField] private int m_FillOrigin;
        [SerializeField] private bool m_FillClockwise = true;
        [SerializeField] private bool m_PreserveAspect;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Sprite overrideSprite { get => m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; set => m_OverrideSprite = value; }
        public Type type { get => m_Type; set => m_Type = value; }
        public FillMethod fillMethod { get => m_FillMethod; set => m_FillMethod = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Math.Clamp(value, 0f, 1f); }
        public int fillOrigin { get => m_FillOrigin; set => m_FillOrigin = value; }
        public bool fillClockwise { get => m_FillClockwise; set => m_FillClockwise = value; }
        public bool preserveAspect { get => m_PreserveAspect; set => m_PreserveAspect = value; }
        /// <summary>
        /// With no sprite this gives null, where Unity's Image falls back to its material's texture
        /// or a white texture.
        /// </summary>
        public override Texture mainTexture => overrideSprite != null ? overrideSprite.texture : null;

        /// <summary>
        /// Unity divides by pixels per unit, acts only for Simple and Filled types and sets
        /// anchorMax to anchorMin. This stub sets sizeDelta to the sprite's pixel rect for any type
        /// and leaves anchors alone.
        /// </summary>
        public override void SetNativeSize()
        {
            Sprite s = overrideSprite;
            RectTransform rt = rectTransform;
            if (s != null && rt != null) rt.sizeDelta = new Vector2(s.rect.width, s.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;
        [SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get => m_Texture; set => m_Texture = value; }
        public Rect uvRect { get => m_UVRect; set => m_UVRect = value; }
        public override Texture mainTexture => m_Texture;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private FontStyle m_FontStyle;
        [SerializeField] private TextAnchor m_Alignment;
        [SerializeField] private bool m_BestFit;
        [SerializeField] private int m_MaxSize = 40;
        [SerializeField] private float m_LineSpacing = 1f;
        [SerializeField] private bool m_RichText = true;

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public Font font { get => m_Font; set => m_Font = value; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }
        public FontStyle fontStyle { get => m_FontStyle; set => m_FontStyle = value; }
        public TextAnchor alignment { get => m_Alignment; set => m_Alignment = value; }
        public bool resizeTextForBestFit { get => m_BestFit; set => m_BestFit = value; }
        public int resizeTextMaxSize { get => m_MaxSize; set => m_MaxSize = value; }
        public float lineSpacing { get => m_LineSpacing; set => m_LineSpacing = value; }
        public bool supportRichText { get => m_RichText; set => m_RichText = value; }

        // Rough metrics: half a font size per character, one font size (times line spacing) per line.
        public virtual float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in (m_Text ?? "").Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * m_FontSize * 0.5f;
            }
        }

        public virtual float preferredHeight => (m_Text ?? "").Split('\n').Length * m_FontSize * m_LineSpacing;
    }
}
