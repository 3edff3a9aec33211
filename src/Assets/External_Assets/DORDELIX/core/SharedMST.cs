/*
 * Lazily built holder of shared rendering assets. Instance creates the single object on first
 * access and calls Init whenever any of seven default and colorize materials is null, which also
 * covers destroyed materials. Init looks shaders up by name, creates one material per field, sets
 * blend factors through the MySrcMode and MyDstMode integer properties, and loads four gradient
 * textures from Resources with repeat wrapping. ShinyWrapper reads the gradient fields straight
 * from Instance without calling Init itself.
 */
using UnityEngine;

namespace Assets.External_Assets.DORDELIX.core
{
    public class SharedMST
    {
        public Texture2D SHINY_GRADIENT;
        public Texture2D SHINY_GRADIENT_1;
        public Texture2D SHINY_GRADIENT_2;
        public Texture2D SHINY_GRADIENT_3;
        /// <summary>
        /// Init never assigns this field.
        /// </summary>
        public Texture2D SHINY_GRADIENT_4;
        public Shader SHADER_DYNAMIC;
        public Shader SHADER_DYNAMIC_VERTEX;
        public Material MATERIAL_DEFAULT_COLORIZE_ADD;
        public Material MATERIAL_DEFAULT_COLORIZE_NONE;
        public Material MATERIAL_DEFAULT_COLORIZE_NORMAL;
        public Material MATERIAL_DEFAULT_NONE;
        public Material MATERIAL_DEFAULT_NORMAL;
        public Material MATERIAL_DEFAULT_ADD;
        public Material MATERIAL_NON_RENDER;
        public Material MATERIAL_BASIC_MASK_NORMAL;
        public Material MATERIAL_BASIC_MASK_NONE;
        public Material MATERIAL_BASIC_MASK_ADD;
        public Material MATERIAL_BASIC_TINT;
        public Material MATERIAL_DEFAULT_SPRITE;
        /// <summary>
        /// The single shared object; it is created by the Instance getter, not by Init.
        /// </summary>
        private static SharedMST m_instance;

        public void Init()
        {
            // Shader.Find looks shaders up by name at run time, so each named shader has to be
            // included in the build for these lookups to succeed.
            SHADER_DYNAMIC = Shader.Find("ts/dynamic/DynamicShader");
            SHADER_DYNAMIC_VERTEX = Shader.Find("ts/dynamic/DynamicShaderVertex");

            MATERIAL_DEFAULT_SPRITE = new Material(Shader.Find("Sprites/Default"));

            MATERIAL_DEFAULT_NONE = new Material(Shader.Find("ts/fast/SpriteNone"));
            MATERIAL_DEFAULT_NORMAL = new Material(Shader.Find("ts/fast/SpriteAlpha"));
            MATERIAL_DEFAULT_ADD = new Material(Shader.Find("ts/fast/SpriteAdd"));

            // The three colorize materials are built from one shader and differ only in the blend
            // factors set further down; the same holds for the three BasicMask materials.
            MATERIAL_DEFAULT_COLORIZE_ADD = new Material(Shader.Find("ts/dynamic/ColorizeAdd"));
            MATERIAL_DEFAULT_COLORIZE_NONE = new Material(Shader.Find("ts/dynamic/ColorizeAdd"));
            MATERIAL_DEFAULT_COLORIZE_NORMAL = new Material(Shader.Find("ts/dynamic/ColorizeAdd"));

            MATERIAL_BASIC_MASK_NORMAL = new Material(Shader.Find("ts/dynamic/BasicMask"));
            MATERIAL_BASIC_MASK_NONE = new Material(Shader.Find("ts/dynamic/BasicMask"));
            MATERIAL_BASIC_MASK_ADD = new Material(Shader.Find("ts/dynamic/BasicMask"));

            MATERIAL_NON_RENDER = new Material(Shader.Find("ts/fast/NonRender"));

            // NORMAL pairs use SrcAlpha with OneMinusSrcAlpha (standard alpha blending), ADD pairs
            // use SrcAlpha with One (additive), and NONE pairs use SrcColor with Zero, which
            // discards what is already in the target.
            MATERIAL_BASIC_MASK_NORMAL.SetInt("MySrcMode", (int) UnityEngine.Rendering.BlendMode.SrcAlpha);
            MATERIAL_BASIC_MASK_NORMAL.SetInt("MyDstMode", (int) UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);

            MATERIAL_BASIC_MASK_NONE.SetInt("MySrcMode", (int) UnityEngine.Rendering.BlendMode.SrcColor);
            MATERIAL_BASIC_MASK_NONE.SetInt("MyDstMode", (int) UnityEngine.Rendering.BlendMode.Zero);
            // Only the BasicMask NONE material enables the MASK_ADV shader keyword.
            MATERIAL_BASIC_MASK_NONE.EnableKeyword("MASK_ADV");

            MATERIAL_BASIC_MASK_ADD.SetInt("MySrcMode", (int) UnityEngine.Rendering.BlendMode.SrcAlpha);
            MATERIAL_BASIC_MASK_ADD.SetInt("MyDstMode", (int) UnityEngine.Rendering.BlendMode.One);

            MATERIAL_DEFAULT_COLORIZE_NORMAL.SetInt("MySrcMode", (int) UnityEngine.Rendering.BlendMode.SrcAlpha);
            MATERIAL_DEFAULT_COLORIZE_NORMAL.SetInt("MyDstMode", (int) UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);

            MATERIAL_DEFAULT_COLORIZE_NONE.SetInt("MySrcMode", (int) UnityEngine.Rendering.BlendMode.SrcColor);
            MATERIAL_DEFAULT_COLORIZE_NONE.SetInt("MyDstMode", (int) UnityEngine.Rendering.BlendMode.Zero);

            MATERIAL_DEFAULT_COLORIZE_ADD.SetInt("MySrcMode", (int) UnityEngine.Rendering.BlendMode.SrcAlpha);
            MATERIAL_DEFAULT_COLORIZE_ADD.SetInt("MyDstMode", (int) UnityEngine.Rendering.BlendMode.One);

            // The as cast gives null if the asset is missing or not a Texture2D, and the next line
            // dereferences the result, so each gradient must exist under a Resources folder.
            // Repeat wrapping tiles the gradient for UVs outside 0..1.
            SHINY_GRADIENT = Resources.Load("TSGradient") as Texture2D;
            SHINY_GRADIENT.wrapMode = TextureWrapMode.Repeat;

            SHINY_GRADIENT_1 = Resources.Load("TSGradient1") as Texture2D;
            SHINY_GRADIENT_1.wrapMode = TextureWrapMode.Repeat;

            SHINY_GRADIENT_2 = Resources.Load("TSGradient2") as Texture2D;
            SHINY_GRADIENT_2.wrapMode = TextureWrapMode.Repeat;

            SHINY_GRADIENT_3 = Resources.Load("TSGradient3") as Texture2D;
            SHINY_GRADIENT_3.wrapMode = TextureWrapMode.Repeat;
        }

        public static SharedMST Instance
        {
            get
            {
                // Creating the object loads nothing; the check below triggers Init on the first
                // access.
                if (m_instance == null)
                {
                    m_instance = new SharedMST();
                }

                // Only these seven materials are checked; the mask and non-render materials,
                // shaders and gradients are not. Rerunning Init replaces every field with new
                // objects.
                if (m_instance.MATERIAL_DEFAULT_SPRITE == null || 
                    m_instance.MATERIAL_DEFAULT_NONE == null || 
                    m_instance.MATERIAL_DEFAULT_NORMAL == null || 
                    m_instance.MATERIAL_DEFAULT_ADD == null || 
                    m_instance.MATERIAL_DEFAULT_COLORIZE_ADD == null || 
                    m_instance.MATERIAL_DEFAULT_COLORIZE_NONE == null ||
                    m_instance.MATERIAL_DEFAULT_COLORIZE_NORMAL == null)
                {
                    m_instance.Init();
                }

                return m_instance;
            }
        }
    }
}
