/*
 * Static helpers for sprite UVs: the IsSubTexture overloads tell whether a sprite covers only part
 * of its texture, and GetUVInAtlas turns its pixel rectangle into 0..1 UV space, packed as a
 * Vector4 for shaders. The RawImage overloads treat the image as one whole texture. CountChildren
 * counts a hierarchy recursively and logs each child.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextureHelper
{
    /// <summary>
    /// Counts every descendant, not only direct children: a root with two children, one of which
    /// has a child of its own, gives 3.
    /// </summary>
    public static int CountChildren(Transform root)
    {
        int total = 0;
        foreach (Transform child in root)
        {
            Debug.Log("Child: " + child);
            total++;
            total += CountChildren(child);
        }

        return total;
    }

    public static bool IsSubTexture(SpriteRenderer sp)
    {

        if (sp.sprite == null)
        {
          return false;
        } 

        Rect rect = sp.sprite.rect;
        Texture2D texture = sp.sprite.texture;

        // A packed sprite counts as a sub-texture whatever its size; otherwise a 64×64 rect in a
        // 256×256 texture gives true, and a rect matching the full texture gives false.
        return texture != null && (sp.sprite.packed ||rect.width != texture.width || rect.height != texture.height);


    }




    public static bool IsSubTexture(RawImage image)
    {
		// Always false, which matches the full 0..1 rectangle that GetUvInAtlasVector4 returns for
		// a RawImage.
		return false;
    }

    public static bool IsSubTexture(UnityEngine.UI.Image image)
    {
        if (image != null && image.sprite != null)
        {
            Rect rect = image.sprite.rect;
            Texture2D texture = image.sprite.texture;

            return texture != null && (image.sprite.packed || rect.width != texture.width || rect.height != texture.height);
        }
        else
            return false;
    }

    public static Vector4 GetUvInAtlasVector4(RawImage rawImage)
    {
        return new Vector4(0, 0, 1, 1);
    }

    public static Vector4 GetUvInAtlasVector4(SpriteRenderer spriteRenderer)
    {
        Rect rect = GetUVInAtlas(spriteRenderer);
        // Packed as (x, y, width, height), not as two corners.
        return new Vector4(rect.x, rect.y, rect.width, rect.height);
    }

    public static Vector4 GetUvInAtlasVector4(Image image)
    {
        Rect rect = GetUVInAtlas(image);
        return new Vector4(rect.x, rect.y, rect.width, rect.height);
    }

    public static Rect GetUVInAtlas(SpriteRenderer spriteRenderer)
    {
        // Expects a non-null sprite and texture. Pixels become fractions: a textureRect of (64,
        // 128, 32, 32) in a 256×512 texture gives (0.25, 0.25, 0.125, 0.0625).
        Rect rect = spriteRenderer.sprite.textureRect;
        rect.x /= spriteRenderer.sprite.texture.width;
        rect.width /= spriteRenderer.sprite.texture.width;
        rect.y /= spriteRenderer.sprite.texture.height;
        rect.height /= spriteRenderer.sprite.texture.height;
        return rect;
    }

    public static Rect GetUVInAtlas(Image image)
    {
        // The same conversion, applied to a UI Image's sprite.
        Rect rect = image.sprite.textureRect;
        rect.x /= image.sprite.texture.width;
        rect.width /= image.sprite.texture.width;
        rect.y /= image.sprite.texture.height;
        rect.height /= image.sprite.texture.height;
        return rect;
    }
}
