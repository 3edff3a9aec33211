/*
 * Scrolls a mask texture across a sprite or image by feeding growing offsets to a material built
 * from the ts/AlphaMaskRepeat shader. OnEnable creates the material and renderer wrapper once,
 * gives the material to the renderer and pushes the mask and blend settings. Each Update2 then
 * moves the offsets on by elapsed time, and disabling or destroying puts the shared default normal
 * material back.
 */
using UnityEngine;
using Nordedor.Framework.Utils.Helpers;

public class AlphaMaskBasic : UpdateInEditor
{
	private RendererWrapper m_RendererWrapper;

	private Material m_Material;

	public Texture2D _Mask;

	public float _OffsetXSpeed;

	public float _OffsetYSpeed;

	public float _OffsetX;

	public float _OffsetY;

	public bool _BlendModeAdd;

	private void Refresh()
	{
		m_Material.SetTexture("_MainTex2", _Mask);
		// Both branches use source mode 5; only the destination mode differs, 10 on this path and
		// 1 when _BlendModeAdd is set.
		if (!_BlendModeAdd)
		{
			m_Material.SetInt("MySrcMode", 5);
			m_Material.SetInt("MyDstMode", 10);
		}
		else
		{
			m_Material.SetInt("MySrcMode", 5);
			m_Material.SetInt("MyDstMode", 1);
		}
	}

	protected override void OnEnable()
	{
		if (m_Material == null)
		{
			m_Material = new Material(Shader.Find("ts/AlphaMaskRepeat"));
		}
		if (m_RendererWrapper == null)
		{
			m_RendererWrapper = new RendererWrapper();
			m_RendererWrapper.SetGameObject(gameObject);
		}
		m_RendererWrapper.SetMaterial(m_Material);
		m_Material.SetTexture("_MainTex2", _Mask);
		m_Inicialized = default(Color);
		base.OnEnable();
		Refresh();
	}

	private void OnDestroy()
	{
		if (m_Inicialized.HasValue)
		{
			m_RendererWrapper.SetMaterial(Assets.External_Assets.DORDELIX.core.SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
			m_RendererWrapper = null;
		}
	}

	protected override void OnDisable()
	{
		m_RendererWrapper.SetMaterial(Assets.External_Assets.DORDELIX.core.SharedMST.Instance.MATERIAL_DEFAULT_NORMAL);
		base.OnDisable();
	}

	protected override void Update2()
	{
		float deltaTime = GetDeltaTime();
		// Offsets keep growing and are never wrapped: a speed of 0.5 with a delta of 0.02 adds
		// 0.01.
		_OffsetX += deltaTime * _OffsetXSpeed;
		_OffsetY += deltaTime * _OffsetYSpeed;
		m_Material.SetFloat("_OffestX", _OffsetX);
		m_Material.SetFloat("_OffestY", _OffsetY);
	}
}
