/*
 * Mirrors inspector settings for one sprite or image (blend mode, grey, hue, tint, brightness,
 * contrast, clip, shine, GUI mask) into a DynamicShaderCore and puts the core's material on the
 * renderer through a RendererWrapper. Init lazily creates the core and wrapper, so every public
 * setter calls it before pushing anything. Refresh pushes all values at once on enable, and every
 * frame when _RefreshPropertyInUpdate is set, while each setter pushes one value. Colour goes to
 * both the shader core and the renderer, and the DOTween fades route through that same path.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using Nordedor.Framework.Utils.Helpers;

[ExecuteInEditMode]
public partial class DynamicMaterial : MonoBehaviour
{
	[Range(0f, 2f)]
	[Header("Blend Mode (0-None,1-Normal,2-Add)")]
	public int _BlendMode;

	[Range(0f, 1f)]
	public float _Grey;

	[Range(-1f, 1f)]
	public float _Hue;

	public Color _Color;

	[Range(-1f, 1f)]
	public float _Brightness;

	[Range(-1f, 1f)]
	public float _BrightnessM;

	[Range(1f, 10f)]
	public float _Contrast;

	[Range(0f, 1f)]
	public float _Clip;

	public bool _Shiny;

	/// <summary>
	/// Read from the renderer on each Refresh; when true the sprite's texture coordinates are
	/// passed to the shader core as well.
	/// </summary>
	private bool m_Atlas;

	public bool _MaskGuiMode;

	public bool _RefreshPropertyInUpdate;

	public bool _ForceColor;

	protected Assets.External_Assets.DORDELIX.core.DynamicShaderCore m_dynamicShader;

	protected RendererWrapper m_RendererWrapper;

	private Color? m_Inicialized;

	public RendererWrapper _Image
	{
		get
		{
			if (m_RendererWrapper == null)
			{
				m_RendererWrapper = new RendererWrapper();
				m_RendererWrapper.SetGameObject(gameObject);
			}
			return m_RendererWrapper;
		}
	}

	/// <summary>
	/// Starting values are blend mode 1, opaque white, contrast 1 and clip 1; serialized values
	/// replace them when the component is loaded.
	/// </summary>
	public DynamicMaterial()
	{
		_BlendMode = 1;
		_Color = new Color(1f, 1f, 1f, 1f);
		_Contrast = 1f;
		_Clip = 1f;
	}

	private void Refresh()
	{
		Init();
		m_Atlas = m_RendererWrapper.IsSubtexture();
		m_dynamicShader.SetAtlas(m_Atlas);
		if (m_Atlas)
		{
			m_dynamicShader.SetAtlasCoords(m_RendererWrapper.GetTextureCoords());
		}
		m_dynamicShader.SetBlendMode(_BlendMode);
		m_dynamicShader.SetGrey(_Grey);
		m_dynamicShader.SetHue(_Hue);
		m_dynamicShader.SetColor(_Color, _ForceColor);
		m_dynamicShader.SetBrightness(_Brightness);
		m_dynamicShader.SetBrightnessMultiply(_BrightnessM);
		m_dynamicShader.SetContrast(_Contrast);
		m_dynamicShader.SetShiny(_Shiny);
		m_dynamicShader.SetClip(_Clip);
		m_dynamicShader.SetMask(_MaskGuiMode);
		// The material is reassigned after every value is pushed, so the renderer holds whatever
		// the core currently returns; each setter below ends the same way.
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
		m_RendererWrapper.SetColor(_Color);
	}

	public void SetBlendMode(int type)
	{
		Init();
		_BlendMode = type;
		m_dynamicShader.SetBlendMode(_BlendMode);
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
	}

	public void SetHue(float hue)
	{
		Init();
		_Hue = hue;
		m_dynamicShader.SetHue(_Hue);
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
	}

	public void SetGrey(float grey)
	{
		Init();
		_Grey = grey;
		m_dynamicShader.SetGrey(_Grey);
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
	}

	public void SetColor(Color color)
	{
		Init();
		_Color = color;
		m_dynamicShader.SetColor(_Color, _ForceColor);
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
		m_RendererWrapper.SetColor(_Color);
	}

	/// <summary>
	/// Keeps the current rgb and replaces only alpha, so (1, 0.5, 0, 1) with alpha 0.3 becomes (1,
	/// 0.5, 0, 0.3).
	/// </summary>
	public void SetAlpha(float alpha)
	{
		Init();
		_Color = new Color(_Color.r, _Color.g, _Color.b, alpha);
		m_dynamicShader.SetColor(_Color, _ForceColor);
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
		m_RendererWrapper.SetColor(_Color);
	}

	/// <summary>
	/// With setVariable false the shader gets the value but _Brightness keeps its base, which lets
	/// DynamicMaterialAnimator lay a passing offset over the stored value and write that base back
	/// later.
	/// </summary>
	public void SetBrightness(float brightnesss, bool setVariable = true)
	{
		Init();
		if (setVariable)
		{
			_Brightness = brightnesss;
		}
		m_dynamicShader.SetBrightness(brightnesss);
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
	}

	public void SetBrightnessMultiply(float brightnessM, bool setVariable = true)
	{
		Init();
		if (setVariable)
		{
			_BrightnessM = brightnessM;
		}
		m_dynamicShader.SetBrightnessMultiply(brightnessM);
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
	}

	public void SetContrast(float contrast)
	{
		Init();
		_Contrast = contrast;
		m_dynamicShader.SetContrast(contrast);
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
	}

	public void SetClip(float clip)
	{
		Init();
		_Clip = clip;
		m_dynamicShader.SetClip(clip);
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
	}

	public void SetMaskGui(bool mask)
	{
		Init();
		_MaskGuiMode = mask;
		m_dynamicShader.SetMask(mask);
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
	}

	public void SetShiny(bool shiny)
	{
		Init();
		_Shiny = shiny;
		m_dynamicShader.SetShiny(shiny);
		m_RendererWrapper.SetMaterial(m_dynamicShader.GetMaterial());
	}

	public Material GetMaterial()
	{
		return m_dynamicShader.GetMaterial();
	}

	private void OnEnable()
	{
		Init();
		Refresh();
	}

	/// <summary>
	/// Can be called any number of times, because each object is created only when missing;
	/// m_Inicialized records that setup happened so OnDestroy knows there is a renderer to restore.
	/// </summary>
	public void Init()
	{
		if (!m_Inicialized.HasValue)
		{
			m_Inicialized = default(Color);
		}
		if (m_dynamicShader == null)
		{
			m_dynamicShader = new Assets.External_Assets.DORDELIX.core.DynamicShaderCore();
		}
		if (m_RendererWrapper == null)
		{
			m_RendererWrapper = new RendererWrapper();
			m_RendererWrapper.SetGameObject(gameObject);
		}
	}

	protected void OnDisable()
	{
		m_RendererWrapper.SetMaterialDefault();
	}

	private void OnDestroy()
	{
		if (m_Inicialized.HasValue)
		{
			m_RendererWrapper.SetMaterialDefault();
			m_RendererWrapper = null;
			m_dynamicShader = null;
		}
		m_Inicialized = default(Color?);
	}

	private void Update()
	{
		// Pushes every property again each frame, in edit mode as well through ExecuteInEditMode,
		// so inspector edits show at once at the cost of a full refresh.
		if (_RefreshPropertyInUpdate)
		{
			Refresh();
		}
	}

	public void DOColor(Color color, float animationtime)
	{
		// Each tween step goes through the Color setter and so through SetColor, updating both the
		// shader colour and the renderer colour.
		DOTween.To(() => Color, SetTweenColor, color, animationtime);
	}

	public void DOFade(float value, float animationTime)
	{
		DOTween.To(GetTweenAlpha, SetTweenAlpha, value, animationTime);
	}

	public Color Color
	{
		get
		{
			return _Color;
		}
		set
		{
			SetColor(value);
		}
	}

    private void SetTweenColor(Color x)
    {
        Color = x;
    }

    private float GetTweenAlpha()
    {
        return Color.a;
    }

    private void SetTweenAlpha(float x)
    {
        // Rebuilds the colour from the current rgb on every step, so this tween changes only alpha
        // even if rgb changes meanwhile.
        Color = new Color(Color.r, Color.g, Color.b, x);
    }
}
