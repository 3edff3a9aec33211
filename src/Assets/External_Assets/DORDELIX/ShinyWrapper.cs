/*
 * Pushes shine-effect parameters onto a material: SetSettings writes the float and color
 * properties, picks a gradient texture from the shared SharedMST instance by type index, then
 * keeps the material. Distortion and SetColorShiny later adjust that same stored material, so
 * SetSettings has to run before either of them.
 */
using Assets.External_Assets.DORDELIX.core;
using UnityEngine;

namespace Assets.External_Assets.DORDELIX
{
    public class ShinyWrapper
    {
        private const string _LightSize = "_LightSize";
        private const string _Intensity = "_Intensity";
        private const string _OnlyLight = "_OnlyLight";
        private const string _LightBump = "_LightBump";
        private const string _Distortion = "_Distortion";
        private const string _ColorShiny = "_ColorShiny";

        private Material m_Material;

        public void SetSettings(Material material, float LightSize, float Intensity, float OnlyLight, float LightBump, int shinyType, Color ColorShiny, Texture2D OverrideShinyType)
        {
            material.SetFloat(_LightSize, LightSize);
            material.SetFloat(_Intensity, Intensity);
            material.SetFloat(_OnlyLight, OnlyLight);
            material.SetColor(_ColorShiny, ColorShiny);
            material.SetFloat(_LightBump, LightBump);

            Texture2D tempTexture2D;
            // Types 1 to 3 pick the numbered gradients, while 0 and every other value, such as -1
            // or 4, fall back to SHINY_GRADIENT, so SHINY_GRADIENT_4 is never chosen here. Reading
            // Instance may run SharedMST.Init first.
            if (shinyType == 0)
            {
                tempTexture2D = SharedMST.Instance.SHINY_GRADIENT;
            }
            else if (shinyType == 1)
            {
                tempTexture2D = SharedMST.Instance.SHINY_GRADIENT_1;
            }
            else if (shinyType == 2)
            {
                tempTexture2D = SharedMST.Instance.SHINY_GRADIENT_2;
            }
            else
            {
                if (shinyType == 3)
                {
                    tempTexture2D = SharedMST.Instance.SHINY_GRADIENT_3;
                }
                else
                {
                    tempTexture2D = SharedMST.Instance.SHINY_GRADIENT;
                }
            }
            // A supplied texture replaces whatever the type index picked.
            if (OverrideShinyType != null)
            {
                tempTexture2D = OverrideShinyType;
            }
            material.SetTexture("_MainTex2", tempTexture2D);

            // Stored only after all properties are written; Distortion and SetColorShiny write
            // into this same material.
            this.m_Material = material;
        }

        public void Distortion(float distortion)
        {
            m_Material.SetFloat(_Distortion, distortion);
        }

        public void SetColorShiny(Color color)
        {
            this.m_Material.SetColor(_ColorShiny, color);
        }
    }
}
