/*
 * Drives a scrolling, tiling texture on a sprite or UI image through a private material built from
 * the "ts/anim/InfiniteMove2" shader. OnEnable creates the material once, binds it through a
 * RendererWrapper and calls Refresh to apply the mask keyword and blend mode. Each Update2 then
 * advances the texture offset by speed times delta time, wraps it inside ZoneX and ZoneY, and
 * pushes brightness, offset and scale to the material. Disabling or destroying the component puts
 * SharedMST's default material back on the renderer.
 */
using UnityEngine;
using DG.Tweening;
using Nordedor.Framework.Utils.Helpers;

public partial class InfiniteMove : UpdateInEditor
{

	public Texture2D _Mask;

	private RendererWrapper m_RendererWrapper;
	private Material m_Material;
	public const string _MainTex  = "_MainTex";
	public const string _MainTex2  = "_MainTex2";

	public const string K_ALPHA_MASK  = "ALPHA_MASK";

	public const string _OffsetXKey  = "_OffsetX";
	public const string _OffsetYKey  = "_OffsetY";
	public const string _BrightnessKey  = "_Brightness";


	public float _OffsetXSpeed;
	public float _OffsetYSpeed;


	public float _OffsetX;

	public float _OffsetY;
	public float _ScaleX = 1;
	public float _ScaleY = 1;
	public float _Brightness = 1;

	public Vector2 ZoneX;
	public Vector2 ZoneY;

	public bool _BlendModeAdd;

	/// <summary>
	/// Runs only from OnEnable, so changes to _Mask or _BlendModeAdd show up on the next enable.
	/// Offset, scale and brightness are different: Update2 pushes them every frame.
	/// </summary>
	private void Refresh()
	{
		if (_Mask)
		{
			m_Material.EnableKeyword(K_ALPHA_MASK);
			m_Material.SetTexture(_MainTex2, _Mask); 
		}
		else
		{
			m_Material.DisableKeyword(K_ALPHA_MASK);
		}
		// Both modes keep SrcAlpha as the source factor. Only the destination differs:
		// OneMinusSrcAlpha gives normal transparency, and One adds the colour on top of what is
		// already drawn.
		if (!_BlendModeAdd)
		{
			m_Material.SetInt("MySrcMode", (int) UnityEngine.Rendering.BlendMode.SrcAlpha);
			m_Material.SetInt("MyDstMode", (int) UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);	
		}
		else
		{
			m_Material.SetInt("MySrcMode", (int) UnityEngine.Rendering.BlendMode.SrcAlpha);
			m_Material.SetInt("MyDstMode", (int) UnityEngine.Rendering.BlendMode.One);	
		}
	}

	protected override void OnEnable()
	{
		// The material is created only once and reused across enable cycles, so offsets and
		// settings stay with this instance.
		if (m_Material == null)
		{
			m_Material = new Material(Shader.Find("ts/anim/InfiniteMove2"));
		}

		if (m_RendererWrapper == null)
		{
			m_RendererWrapper = new RendererWrapper();
			m_RendererWrapper.SetGameObject(gameObject);
		}

		m_RendererWrapper.SetMaterial(m_Material);

		m_Inicialized = new Color();
		
		base.OnEnable();
		Refresh();
	}

	void OnDestroy()
	{
		// The default material is restored only after OnEnable has assigned m_Inicialized.
		if (m_Inicialized.HasValue)
		{
			m_RendererWrapper.SetMaterial(Assets.External_Assets.DORDELIX.core.SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
			m_RendererWrapper = null;	
		}

		if (m_Material != null)
		{
			if (Application.isPlaying)
			{
				Destroy(m_Material);
			}
			else
			{
				DestroyImmediate(m_Material);
			}
			m_Material = null;
		}
	}

	protected override void OnDisable()
	{
		m_RendererWrapper.SetMaterial(Assets.External_Assets.DORDELIX.core.SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
		base.OnDisable();
	}

	protected override void Update2()
	{
		float deltaX = GetDeltaTime();

		_OffsetX += deltaX * _OffsetXSpeed;
		_OffsetY += deltaX * _OffsetYSpeed;

		// Wrapping is off when both zone values are equal. Otherwise, crossing ZoneX.x in the
		// direction of travel jumps the offset to ZoneX.y. For example, with ZoneX (1, 0) and
		// speed 0.5, the offset climbs past 1 and then snaps back to 0.
		if (ZoneX.x != ZoneX.y)
		{
			if (_OffsetXSpeed > 0)
			{
				if (_OffsetX > ZoneX.x)
				{
					_OffsetX = ZoneX.y;
				}
			}
			else if (_OffsetXSpeed < 0)
			{
				if (_OffsetX < ZoneX.x)
				{
					_OffsetX = ZoneX.y;
				}
			}
		}

		if (ZoneY.x != ZoneY.y)
		{
			if (_OffsetYSpeed > 0)
			{
				if (_OffsetY > ZoneY.x)
				{
					_OffsetY = ZoneY.y;
				}
			}
			else if (_OffsetYSpeed < 0)
			{
				if (_OffsetY < ZoneY.x)
				{
					_OffsetY = ZoneY.y;
				}
			}
		}


		m_Material.SetFloat(_BrightnessKey, _Brightness);

		m_Material.SetTextureOffset(_MainTex, new Vector2(_OffsetX, _OffsetY));
		m_Material.SetTextureOffset(_MainTex, new Vector2(_OffsetX, _OffsetY));
		m_Material.SetTextureScale(_MainTex, new Vector2(_ScaleX, _ScaleY));
	}
}
