using System;
using UnityEngine;

namespace Assets.External_Assets.DORDELIX
{
	// A look (colour and hue) to give a DynamicMaterial.
	[Serializable]
	public class DynamicMaterialSetup
	{
		public Color _Color = Color.white;
		public float _Hue;

		public void Setup(DynamicMaterial material)
		{
			material.SetColor(_Color);
			material.SetHue(_Hue);
		}
	}
}
