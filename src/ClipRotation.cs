/*
 * Spins a clipped sprite or image by feeding an ever-growing rotation to a material built from the
 * ts/anim/ClipRotation shader. OnEnable creates the material and renderer wrapper once, assigns
 * the material and pushes the clip height; Update2 then adds speed times elapsed time, and
 * disabling or destroying restores the shared default normal material.
 */
using UnityEngine;
using Nordedor.Framework.Utils.Helpers;

public class ClipRotation : UpdateInEditor
{
	private RendererWrapper m_RendererWrapper;

	private Material m_Material;

	public float _RotationSpeed;

	public float _ClipY;

	public float _Rotation;

	private void Refresh()
	{
		m_Material.SetFloat("_ClipY", _ClipY);
	}

	protected override void OnEnable()
	{
		if (m_Material == null)
		{
			m_Material = new Material(Shader.Find("ts/anim/ClipRotation"));
		}
		if (m_RendererWrapper == null)
		{
			m_RendererWrapper = new RendererWrapper();
			m_RendererWrapper.SetGameObject(gameObject);
		}
		m_RendererWrapper.SetMaterial(m_Material);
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
		// A speed of 90 with a delta of 0.1 adds 9; the value is never wrapped.
		_Rotation += deltaTime * _RotationSpeed;
		m_Material.SetFloat("_Rotation", _Rotation);
	}
}
