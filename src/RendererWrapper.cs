using UnityEngine;
using UnityEngine.UI;

using Assets.External_Assets.DORDELIX.core;


/// <summary>
/// Puts one interface over whichever of SpriteRenderer, Image or RawImage a GameObject carries,
/// checked in that order. At most one is bound, and every getter and setter branches on the bound
/// one. With nothing bound, setters do nothing and getters fall back to a default value: full UV
/// rect, null sprite, white colour or zero alpha.
/// </summary>
public class RendererWrapper
{
    private Image m_Image;
    private SpriteRenderer m_SpriteRenderer;
    private RawImage m_RawImage;
        
    public void SetGameObject(GameObject gameObject)
    {
        // A bound SpriteRenderer is never replaced, so calling this again with another object
        // keeps the first one. An Image is looked for only when no SpriteRenderer exists, and a
        // RawImage only when neither exists.
        if (m_SpriteRenderer == null)
        {
            m_SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        }

        if (m_SpriteRenderer == null)
        {
            m_Image = gameObject.GetComponent<Image>();
        }

        if (m_SpriteRenderer == null && m_Image == null)
        {
            m_RawImage = gameObject.GetComponent<RawImage>();
        }
    }

    /// <summary>
    /// The sub-texture and UV checks are handed to TextureHelper for whichever renderer is bound.
    /// </summary>
    public bool IsSubtexture()
    {
        if (m_SpriteRenderer != null)
        {
            return TextureHelper.IsSubTexture(m_SpriteRenderer);
        }

        if (m_Image != null)
        {
            return TextureHelper.IsSubTexture(m_Image);
        }

        if (m_RawImage != null)
        {
            return TextureHelper.IsSubTexture(m_RawImage);
        }

        return false;
    }
    
    public Vector4 GetTextureCoords()
    {
        if (m_SpriteRenderer != null)
        {
            return TextureHelper.GetUvInAtlasVector4(m_SpriteRenderer);
        }

        if (m_Image != null)
        {
            return TextureHelper.GetUvInAtlasVector4(m_Image);
        }

        if (m_RawImage != null)
        {
            return TextureHelper.GetUvInAtlasVector4(m_RawImage);
        }

        // With no renderer bound, the result is the full 0..1 UV rectangle.
        return new Vector4(0, 0, 1, 1);
    }

    public void SetTextureOffset(Vector2 offset)
    {
        if (m_SpriteRenderer != null)
        {
            // On a SpriteRenderer, Unity's material property gives that renderer its own material
            // instance. UI graphics change the material they actually render with.
            m_SpriteRenderer.material.SetTextureOffset("_MainTex", offset);
        }
        else if (m_Image != null)
        {
            m_Image.materialForRendering.SetTextureOffset("_MainTex", offset);
        }
        else if (m_RawImage != null)
        {
            m_RawImage.materialForRendering.SetTextureOffset("_MainTex", offset);
        }
    }

    public Sprite GetSprite()
    {
        if (m_SpriteRenderer != null)
        {
            return m_SpriteRenderer.sprite;
        }

        if (m_Image != null)
        {
            return m_Image.sprite;
        }

        // A RawImage holds a texture, not a sprite, so it gets null here and SetSprite ignores it.
        // SetRawImageTexture is its counterpart.
        return null;
    }
    public void SetSprite(Sprite sprite)
    {
        if (m_SpriteRenderer != null)
        {
            m_SpriteRenderer.sprite = sprite;
        }
        else if (m_Image != null)
        {
            m_Image.sprite = sprite;
        }
    }

    public bool IsRawImage()
    {
        return m_RawImage != null;
    }

    public void SetRawImageTexture(Texture2D texture2D)
    {
        if (m_RawImage != null)
        {
            m_RawImage.texture = texture2D;
        }
    }

    public void SetColor(Color color)
    {
        if (m_SpriteRenderer != null)
        {
            m_SpriteRenderer.color = color;
        }
        else if (m_Image != null)
        {
            m_Image.color = color;
        }
        else if (m_RawImage != null)
        {
            m_RawImage.color = color;
        }
    }

    public Color GetColor()
    {
        if (m_SpriteRenderer != null)
        {
            return m_SpriteRenderer.color;
        }

        if (m_Image != null)
        {
            return m_Image.color;
        }

        if (m_RawImage != null)
        {
            return m_RawImage.color;
        }

        return Color.white;
    }

    public float GetAlpha()
    {
        if (m_SpriteRenderer != null)
        {
            return m_SpriteRenderer.color.a;
        }
        if(m_Image != null)
        {
            return m_Image.color.a;
        }
        if (m_RawImage != null)
        {
            return m_RawImage.color.a;
        }
        // An empty wrapper reports alpha 0 here, while GetColor reports white with alpha 1.
        return 0;
    }

    public void SetAlpha(float alpha)
    {
        if (m_SpriteRenderer != null)
        {
            // Color is a struct, so a new colour is built with the old RGB values and written back
            // whole.
            m_SpriteRenderer.color = new Color(m_SpriteRenderer.color.r, m_SpriteRenderer.color.g, m_SpriteRenderer.color.b, alpha);
        }
        else if(m_Image != null)
        {
            m_Image.color = new Color(m_Image.color.r, m_Image.color.g, m_Image.color.b, alpha);
        }
        else if (m_RawImage != null)
        {
            m_RawImage.color = new Color(m_RawImage.color.r, m_RawImage.color.g, m_RawImage.color.b, alpha);
        }
    }

    public void SetMaterial(Material material)
    {
        if (m_SpriteRenderer != null)
        {
            // A sprite uses sharedMaterial, so the given material is assigned directly rather than
            // copied for this renderer.
            m_SpriteRenderer.sharedMaterial = material;
        }
        else if (m_Image != null)
        {
            m_Image.material = material;
        }
        else if(m_RawImage != null)
        {
            m_RawImage.material = material;
        }
    }

    public void SetMaterialDefault()
    {
        if (m_SpriteRenderer != null)
        {
            m_SpriteRenderer.sharedMaterial = SharedMST.Instance.MATERIAL_DEFAULT_NORMAL;
        }
        else if (m_Image != null)
        {
            // Setting a UI graphic's material to null makes Unity UI fall back to its default UI
            // material. Sprites get SharedMST's default instead.
            m_Image.material = null;
        }
        else if (m_RawImage != null)
        {
            m_RawImage.material = null;
        }
    }

    public bool IsEmpty()
    {
        return m_SpriteRenderer == null && m_Image == null && m_RawImage == null;
    }
}
