/*
 * Holds one renderer's effect settings (grey, hue, brightness, brightness multiply, contrast,
 * clip, color, shine, atlas, mask, blend mode) and picks the material that draws them. Each Set
 * method stores a changed value, raises its dirty flag and calls Refresh. Refresh asks
 * GetShaderType whether any effect is active. With none, it takes a shared plain material from
 * GetFastMaterial. With only a tint, it takes a shared colorize material. Otherwise it uses a
 * dynamic material owned by this instance. On the last two paths Refresh writes keywords, blend
 * factors and floats for each dirty setting, then clears its flag. Callers read the result through
 * GetMaterial.
 */
using System;
using UnityEngine;

namespace Assets.External_Assets.DORDELIX.core
{
	/// <summary>
	/// Core for Dynamic Shader System.
	/// </summary>
	public partial class DynamicShaderCore
	{
		/// <summary>
		/// Current blend mode of renderer
		/// </summary>
		private int m_blendMode;

		/// <summary>
		/// Grey of renderer
		/// </summary>
		private float m_grey;

		/// <summary>
		/// Hue of renderer
		/// </summary>
		private float m_hue;

		/// <summary>
		/// Brightness multiply of renderer
		/// </summary>
		private float m_brightnessM;

		/// <summary>
		/// Brightness of renderer
		/// </summary>
		private float m_brightness;

		/// <summary>
		/// Contrast of renderer
		/// </summary>
		private float m_contrast;

		/// <summary>
		/// Clip of renderer (Outline)
		/// </summary>
		private float m_clip;

		/// <summary>
		/// Atlas of renderer (For normal use true) ----- WARNING! Only for UI
		/// </summary>
		private bool m_atlas;

		/// <summary>
		/// Mask of renderer (For normal use false) ---- WARNING! Only for UI
		/// </summary>
		private bool m_mask;

		/// <summary>
		/// Shine of renderer
		/// </summary>
		private bool m_shiny;

		/// <summary>
		/// Color of renderer
		/// </summary>
		private Color m_color;

		/// <summary>
		/// Constant (None) of BlendMode renderer
		/// </summary>
		public const int NONE = 0;

		/// <summary>
		/// Constant (Normal) of BlendMode renderer
		/// </summary>
		public const int NORMAL = 1;

		/// <summary>
		/// Constant (Add) of BlendMode renderer
		/// </summary>
		public const int ADD = 2;

		/// <summary>
		/// Default (white) color hash
		/// </summary>
		public static int DEFAULT_COLOR_HASH;
		public const string K_GREY = "GREY";
		public const string GREY = "_Grey";
		/// <summary>
		/// Each K_*_ENABLED flag records whether its keyword was last enabled, so Refresh can skip
		/// a repeated EnableKeyword on the same material. changeKeywords overrides this record
		/// after a material switch, because the record belonged to the previous material.
		/// </summary>
		private bool K_GREY_ENABLED = false;

		public const string K_HUE = "HUE";
		public const string HUE = "_Hue";
		private bool K_HUE_ENABLED = false;

		public const string K_BRIGHTNESS = "BRIGHTNESS";
		public const string BRIGHTNESS = "_Brightness";
		public bool K_BRIGHTNESS_ENABLED = false;

		public const string K_BRIGHTNESS_MULTUPLY = "BRIGHTNESS_MULTUPLY";
		public const string BRIGHTNESS_MULTUPLY = "_BrightnessM";
		public bool K_BRIGHTNESS_MULTUPLY_ENABLED = false;

		public const string K_CONTRAST = "CONTRAST";
		public const string CONTRAST = "_Contrast";
		public bool K_CONTRAST_ENABLED = false;

		public const string K_COLOR = "COLORE";
		public const string COLOR = "_Color";
		public bool K_COLOR_ENABLED= false;

		public const string K_SHINY = "SHINY";
		public bool K_SHINY_ENABLED = false;

		public const string K_CLIP = "CLIP";
		public const string CLIP = "_Clip";
		public bool K_CLIP_ENABLED = false;

		public const string K_ATLAS = "ATLAS";
		public bool K_ATLAS_ENABLED = false;

		public const string K_MASK = "MASK";
		public const string K_MASK_ADV = "MASK_ADV";
		public bool K_MASK_ENABLED = false;

		public const string MySrcMode = "MySrcMode";
		public const string MyDstMode = "MyDstMode";

		private bool m_dynamicShaderVertex = false;

		//Color
		private bool m_forceColor = false;
		/// <summary>
		/// The m_dir* flags mark settings changed since Refresh last wrote them. SetDirty raises
		/// all of them when the material changes, so every setting is written again.
		/// </summary>
		private bool m_dirColor = false;

		//BlendMode
		private bool m_dirBlendMode = false;

		//Grey
		private bool m_dirGrey = false;

		//Hue
		private bool m_dirHue = false;

		//Clip
		private bool m_dirClip = false;

		//Atlas
		private bool m_dirAtlas = false;

		//Shiny
		private bool m_dirShiny = false;

		//Brightness
		private bool m_dirBrightness = false;
		private bool m_dirBrightnessM = false;

		//Contrast
		private bool m_dirContrast = false;

		//Mask
		private bool m_dirMask = false;

		/// <summary>
		/// Current material
		/// </summary>
		private Material m_currentMaterial;

		/// <summary>
		/// Dynamic Material used when others normal only configured params 
		/// </summary>
		private Material m_materialDynamic;

		/// <summary>
		/// Advanced Vertex Dynamic Material used when others advanced only configured params
		/// </summary>
		private Material m_materialAdvancedVertex;

		/// <summary>
		/// Set material
		/// </summary>
		private Material m_setMat;

		/// <summary>
		/// Starts as opaque white with normal blending and clip 1, on the shared default-normal
		/// material. No dirty flag is raised, so nothing is written to a material until a setter
		/// changes a value.
		/// </summary>
		public DynamicShaderCore ()
		{
			m_color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			m_blendMode = NORMAL;
			m_clip = 1.0f;
			m_currentMaterial = SharedMST.Instance.MATERIAL_DEFAULT_NORMAL;
		}

		/// <summary>
		/// Use this method for ONLY use dynamicShaderVertex property.
		/// </summary>
		/// <param name="dynamicShaderVertex"></param>
		public void SetOnlyDynamicShaderVertex(bool dynamicShaderVertex)
		{
			// No dirty flag is set here, so Refresh writes to the material only if another change
			// is already pending. From now on, though, the value counts in GetShaderType and in
			// the choice of material.
			m_dynamicShaderVertex = dynamicShaderVertex;
			Refresh ();
		}
			
		/// <summary>
		/// Used for setting mode on normal, add or none (cutout)
		/// </summary>
		/// <param name="type">Type.</param>
		public void SetBlendMode(int type)
		{
			// Setting the same value again does nothing. Every setter below uses the same check,
			// so repeated calls with an equal value cost nothing.
			if (m_blendMode != type) 
			{
				m_blendMode = type;
				m_dirBlendMode = true;
				Refresh ();
			}
		}

		/// <summary>
		/// Sets the color.
		/// </summary>
		/// <param name="color">New color.</param>
		public void SetColor(Color color, bool forceColor)
		{
			// Colors are compared by hash code, and a change of forceColor alone also counts. With
			// forceColor true, even white stays on the colorize path in GetShaderType.
			if (m_color.GetHashCode() != color.GetHashCode() || m_forceColor != forceColor) 
			{
				m_color = color;
				m_forceColor = forceColor;
				m_dirColor = true;
				Refresh();
			}
		}

		/// <summary>
		/// Sets the gray percent.
		/// </summary>
		/// <param name="grey">From 0 to 1 (0% to 100%).</param>
		public void SetGrey(float grey)
		{
			if (m_grey != grey) 
			{
				m_grey = grey;
				m_dirGrey = true;
				Refresh();
			}
		}

		/// <summary>
		/// Sets the hue.
		/// </summary>
		/// <param name="hue">From 0 to 1.</param>
		public void SetHue(float hue)
		{
			if (m_hue != hue) 
			{
				m_hue = hue;
				m_dirHue = true;
				Refresh();
			}
		}

		/// <summary>
		/// Sets the brightness multiply.
		/// </summary>
		/// <param name="brightnessM">From -1 to 1.</param>
		public void SetBrightnessMultiply(float brightnessM)
		{
			if (m_brightnessM != brightnessM) 
			{
				m_brightnessM = brightnessM;
				m_dirBrightnessM = true;
				Refresh();
			}
		}

		/// <summary>
		/// Sets the brightness.
		/// </summary>
		/// <param name="brightness">From -1 to 1.</param>
		public void SetBrightness(float brightness)
		{
			if (m_brightness != brightness) 
			{
				m_brightness = brightness;
				m_dirBrightness = true;
				Refresh();
			}
		}

		/// <summary>
		/// Sets the contrast.
		/// </summary>
		/// <param name="contrast">From 0 to 2.</param>
		public void SetContrast(float contrast)
		{
			if (m_contrast != contrast) 
			{
				m_contrast = contrast;
				m_dirContrast = true;
				Refresh();
			}
		}

		/// <summary>
		/// Sets the shiny to the renderer.
		/// </summary>
		/// <param name="shiny">Use false to disable and true to enable.</param>
		public void SetShiny(bool shiny)
		{
			if (m_shiny != shiny) 
			{
				m_shiny = shiny;
				m_dirShiny = true;
				Refresh();
			}
		}

		/// <summary>
		/// Sets the atlas mask effect
		/// </summary>
		/// <param name="atlas">If <c>true</c> atlas.</param>
		public void SetAtlas(bool atlas)
		{
			if (m_atlas != atlas) 
			{
				m_atlas = atlas;
				m_dirAtlas = true;
				Refresh ();
			}
		}
			
		/// <summary>
		/// Sets the clipping details.
		/// </summary>
		/// <param name="clip">From 0 to 1 (0% to 100%).</param>
		public void SetClip(float clip)
		{
			if (m_clip != clip) 
			{
				m_clip = clip;
				m_dirClip = true;
				Refresh();
			}
		}
			
		/// <summary>
		/// Sets the mask.
		/// </summary>
		/// <param name="mask">If <c>true</c> mask.</param>
		public void SetMask(bool mask)
		{
			if (m_mask != mask) 
			{
				m_mask = mask;
				m_dirMask = true;
				Refresh();
			}
		}

		private void SetDirty ()
		{
			m_dirMask = m_dirColor = m_dirBrightness = m_dirBlendMode = m_dirGrey = m_dirContrast =  m_dirClip = m_dirAtlas = m_dirShiny = m_dirHue = m_dirBrightnessM = true;
		}

		/// <summary>
		/// Refresh.
		/// </summary>
		private void Refresh()
		{
			bool changeKeywords = false;
			// When every flag is clear, the current material is left as it is.
			if (m_dirColor || m_dirBrightness || m_dirBlendMode || m_dirGrey || m_dirContrast || m_dirClip || m_dirAtlas || m_dirShiny || m_dirMask || m_dirHue || m_dirBrightnessM)
			{
				int shaderType = GetShaderType ();

				if (shaderType == NORMAL) 
				{
					// Only the plain shared material is chosen here and no flag is cleared.
					// Pending changes stay queued until an effect makes Refresh choose a colorize
					// or dynamic material.
					m_currentMaterial = GetFastMaterial ();
				}
				else
				{
					if (shaderType == ADD)
					{
						// Only a tint is active, so the shared colorize material matching the
						// blend mode is used. Any mode other than NORMAL or NONE falls to the ADD
						// one.
						if (m_blendMode == NORMAL) 
						{
							m_setMat = SharedMST.Instance.MATERIAL_DEFAULT_COLORIZE_NORMAL;
						}
						else if (m_blendMode == NONE)
						{
							m_setMat = SharedMST.Instance.MATERIAL_DEFAULT_COLORIZE_NONE;
						}
						else 
						{
							m_setMat = SharedMST.Instance.MATERIAL_DEFAULT_COLORIZE_ADD;
						}

						if (m_setMat != m_currentMaterial) 
						{
							SetDirty ();
							changeKeywords = true;
							m_currentMaterial = m_setMat;
						}
					}
					else
					{
						// This instance creates up to two materials on demand. The plain dynamic
						// one is made only when no vertex feature is wanted: no shine, clip of 1,
						// no mask and no dynamicShaderVertex. The vertex one is made once any of
						// those features is on. Both are kept afterwards, so toggling features
						// reuses them.
						if (m_materialDynamic == null && (!m_shiny && m_clip == 1 && !m_mask && m_dynamicShaderVertex == false)) 
						{
							//Create dynamic material if shader don't use vertex attributes
							m_materialDynamic = new Material (SharedMST.Instance.SHADER_DYNAMIC); 
						}

						if (m_materialAdvancedVertex == null) 
						{
							if (m_shiny || m_clip != 1 || m_mask || m_dynamicShaderVertex == true)
							{
								//Create dynamic material if shader use vertex attributes
								m_materialAdvancedVertex = new Material (SharedMST.Instance.SHADER_DYNAMIC_VERTEX); 
							}
						}

						// The same four conditions choose between the two owned materials. A
						// switch raises all dirty flags, so the chosen material receives the full
						// state.
						if (m_shiny || m_clip != 1.0f || m_mask || m_dynamicShaderVertex)
						{
							if (m_currentMaterial != m_materialAdvancedVertex) 
							{
								SetDirty ();
								changeKeywords = true;
							}
							m_currentMaterial = m_materialAdvancedVertex;
						}
						else
						{
							if (m_currentMaterial != m_materialDynamic) 
							{
								SetDirty ();
								changeKeywords = true;
							}
							m_currentMaterial = m_materialDynamic;
						}
					}

					// Shine, atlas and mask keywords are written whenever their flag is dirty.
					// They skip the enabled-record check that the value settings below use.
					if (m_dirShiny) 
					{
						K_SHINY_ENABLED = m_shiny;
						if (m_shiny) 
						{
							m_currentMaterial.EnableKeyword (K_SHINY);
						} 
						else 
						{
							m_currentMaterial.DisableKeyword (K_SHINY);
						}
						m_dirShiny = false;
					}

					if (m_dirAtlas) 
					{
						K_ATLAS_ENABLED = m_atlas;
						if (m_atlas) 
						{
							m_currentMaterial.EnableKeyword (K_ATLAS);
						} 
						else 
						{
							m_currentMaterial.DisableKeyword (K_ATLAS);
						}
						m_dirAtlas = false;
					}

					if (m_dirMask)
					{
						K_MASK_ENABLED = m_mask;
						if (m_mask) 
						{
							m_currentMaterial.EnableKeyword (K_MASK);
						} 
						else 
						{
							m_currentMaterial.DisableKeyword (K_MASK);
						}

						// With blend mode NONE, the advanced mask keyword depends on the mask
						// state, so it is recomputed here as well as in the blend-mode step.
						if (m_blendMode == NONE) 
						{
							SetMaskAdv (shaderType);
						}

						m_dirMask = false;
					}

					if (m_dirBlendMode)
					{
						// Blend factors go into MySrcMode and MyDstMode. NORMAL gives standard
						// alpha blending. NONE uses SrcColor and Zero, so the destination is
						// discarded and the source is scaled by its own color. Any other mode adds
						// alpha-weighted source to the destination.
						if (m_blendMode == NORMAL)
						{
							//For alpha working properly on UI
							m_currentMaterial.SetInt (MySrcMode, (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
							m_currentMaterial.SetInt (MyDstMode, (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
						}
						else if (m_blendMode == NONE)
						{
							m_currentMaterial.SetInt (MySrcMode, (int)UnityEngine.Rendering.BlendMode.SrcColor);
							m_currentMaterial.SetInt (MyDstMode, (int)UnityEngine.Rendering.BlendMode.Zero);
							SetMaskAdv (shaderType);
						}
						else
						{
							m_currentMaterial.SetInt (MySrcMode, (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
							m_currentMaterial.SetInt (MyDstMode, (int)UnityEngine.Rendering.BlendMode.One);
						}

						m_dirBlendMode = false;
					}

					if (m_dirGrey) 
					{
						// A grey of exactly 0 switches the keyword off instead of sending 0. Hue,
						// brightness and brightness multiply follow the same zero-means-off rule,
						// while contrast and clip are off at 1.
						if (m_grey != 0.0f)
						{
							if (!K_GREY_ENABLED || changeKeywords) 
							{
								K_GREY_ENABLED = true;
								m_currentMaterial.EnableKeyword (K_GREY);
							}
							m_currentMaterial.SetFloat (GREY, m_grey);
						}
						else 
						{
							K_GREY_ENABLED = false;
							m_currentMaterial.DisableKeyword (K_GREY);
						}
						m_dirGrey = false;
					}

					if (m_dirHue) 
					{
						if (m_hue != 0.0f)
						{
							if (!K_HUE_ENABLED || changeKeywords) 
							{
								K_HUE_ENABLED = true;
								m_currentMaterial.EnableKeyword (K_HUE);
							}
							// Hue from 0 to 1 is scaled by about pi; for example, 0.5 is sent as
							// 1.57075.
							m_currentMaterial.SetFloat (HUE, m_hue*3.1415f);
						}
						else 
						{
							K_HUE_ENABLED = false;
							m_currentMaterial.DisableKeyword (K_HUE);
						}
						m_dirHue = false;
					}

					if (m_dirBrightness) 
					{
						if (m_brightness != 0.0f)
						{
							if (!K_BRIGHTNESS_ENABLED || changeKeywords)
							{
								K_BRIGHTNESS_ENABLED = true;
								m_currentMaterial.EnableKeyword (K_BRIGHTNESS);
							}
							m_currentMaterial.SetFloat (BRIGHTNESS, m_brightness);
						}
						else 
						{
							K_BRIGHTNESS_ENABLED = false;
							m_currentMaterial.DisableKeyword (K_BRIGHTNESS);
						}

						m_dirBrightness = false;
					}

					if (m_dirBrightnessM) 
					{
						if (m_brightnessM != 0)
						{
							if (!K_BRIGHTNESS_MULTUPLY_ENABLED || changeKeywords)
							{
								K_BRIGHTNESS_MULTUPLY_ENABLED = true;
								m_currentMaterial.EnableKeyword (K_BRIGHTNESS_MULTUPLY);
							}
							
							// Maps the -1 to 1 input onto -1 to 3: -1 gives -1, 0.5 gives 2 and 1
							// gives 3. An input of 0 never reaches this line, because it disables
							// the keyword.
							m_currentMaterial.SetFloat (BRIGHTNESS_MULTUPLY, (m_brightnessM) * 2 + 1);
						}
						else 
						{
							K_BRIGHTNESS_MULTUPLY_ENABLED = false;
							m_currentMaterial.DisableKeyword (K_BRIGHTNESS_MULTUPLY);
						}

						m_dirBrightnessM = false;
					}

					if (m_dirContrast) 
					{
						if (m_contrast != 1.0f)
						{
							if (!K_CONTRAST_ENABLED || changeKeywords) 
							{
								K_CONTRAST_ENABLED = true;
								m_currentMaterial.EnableKeyword (K_CONTRAST);
							}
							m_currentMaterial.SetFloat (CONTRAST, m_contrast);
						}
						else 
						{
							K_CONTRAST_ENABLED = false;
							m_currentMaterial.DisableKeyword (K_CONTRAST);
						}
						m_dirContrast = false;
					}

					if (m_dirClip) 
					{
						if (m_clip != 1.0f) 
						{
							if (!K_CLIP_ENABLED || changeKeywords)
							{
								K_CLIP_ENABLED = true;
								m_currentMaterial.EnableKeyword (K_CLIP);
							}
							m_currentMaterial.SetFloat (CLIP, m_clip);
						} 
						else 
						{
							K_CLIP_ENABLED = false;
							m_currentMaterial.DisableKeyword (K_CLIP);
						}
						m_dirClip = false;
					}

					// Color is not written on the colorize path, and its flag stays set there. A
					// later switch to a dynamic material rewrites it along with everything else.
					if (m_dirColor && shaderType != ADD)
					{
						// Opaque white, matched by hash against DEFAULT_COLOR_HASH, disables the
						// color keyword.
						if (m_color.GetHashCode () != DEFAULT_COLOR_HASH) 
						{
							if (!K_COLOR_ENABLED || changeKeywords) 
							{
								K_COLOR_ENABLED = true;
								m_currentMaterial.EnableKeyword (K_COLOR);
							}
							m_currentMaterial.SetColor (COLOR, m_color);
						} 
						else 
						{
							K_COLOR_ENABLED = false;
							m_currentMaterial.DisableKeyword (K_COLOR);
						}

						m_dirColor = false;
					}
				}
			}
		}


		/// <summary>
		/// Gets the type of the shader.
		/// </summary>
		/// <returns>The shader type.</returns>
		private int GetShaderType()
		{
			// Returns NORMAL when no effect is active and the color is plain white without
			// forceColor. Returns ADD when only the tint or forceColor differs. Returns NONE as
			// soon as any other effect or dynamicShaderVertex is on; atlas and mask play no part.
			// Example: contrast 1.2 with everything else at default gives NONE.
			if (m_dynamicShaderVertex == false && m_grey == 0.0f && m_brightness == 0.0f && !m_shiny && m_contrast == 1 
				&& m_clip == 1.0f && m_hue == 0.0f && m_brightnessM == 0.0f)
			{
				if (m_color.GetHashCode() == DEFAULT_COLOR_HASH && !m_forceColor)
				{
					return NORMAL;
				}
				else
				{
					return ADD;
				}
			}
			else
			{
				return NONE;
			}
		}

		/// <summary>
		/// Gets the fast material.
		/// </summary>
		/// <returns>The material.</returns>
		private Material GetFastMaterial()
		{
			// Mask selects the basic mask variants, otherwise the default ones. Within each group,
			// NORMAL and NONE have their own material and every other mode falls to ADD.
			if (m_mask)
			{
				if (m_blendMode == NORMAL)
				{
					return SharedMST.Instance.MATERIAL_BASIC_MASK_NORMAL;
				}
				else if (m_blendMode == NONE)
				{
					return SharedMST.Instance.MATERIAL_BASIC_MASK_NONE;
				}
				else
				{
					return SharedMST.Instance.MATERIAL_BASIC_MASK_ADD;
				}
			}
			else
			{
				if (m_blendMode == NORMAL)
				{
					return SharedMST.Instance.MATERIAL_DEFAULT_NORMAL;
				}
				else if (m_blendMode == NONE)
				{
					return SharedMST.Instance.MATERIAL_DEFAULT_NONE;
				}
				else
				{
					return SharedMST.Instance.MATERIAL_DEFAULT_ADD;
				}
			}
		}

		/// <summary>
		/// Sets the atlas coords.
		/// </summary>
		/// <param name="coords">Coords.</param>
		public void SetAtlasCoords(Vector4 coords)
		{
			// Writes nothing while atlas is off. The vector goes onto whichever material is
			// current at call time, and Refresh does not write it again after a material change.
			if (m_atlas)
			{
				m_currentMaterial.SetVector ("_TexcoordAtlas", coords);
			}
		}

		/// <summary>
		/// Sets the mask adv.
		/// </summary>
		/// <param name="shaderType">Shader type.</param>
		private void SetMaskAdv(int shaderType)
		{
			// MASK_ADV is enabled only when the mask is on and the shader type is ADD or NONE.
			if (m_mask) 
			{
				if (shaderType == ADD || shaderType == NONE)
				{
					m_currentMaterial.EnableKeyword (K_MASK_ADV);
				} 
				else 
				{
					m_currentMaterial.DisableKeyword (K_MASK_ADV);
				}
			} 
			else 
			{
				m_currentMaterial.DisableKeyword (K_MASK_ADV);
			}
		}

		/// <summary>
		/// Gets the material.
		/// </summary>
		/// <returns>The material.</returns>
		public Material GetMaterial()
		{
			return m_currentMaterial;
		}

		/// <summary>
		/// Computes the hash of opaque white once, before any instance exists, so every color
		/// comparison uses the same reference value.
		/// </summary>
		static DynamicShaderCore()
		{
			Color c = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			DEFAULT_COLOR_HASH = c.GetHashCode ();
		}
	}
}
