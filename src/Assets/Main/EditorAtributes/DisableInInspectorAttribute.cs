using UnityEngine;
using System;

namespace Assets.Main.EditorAtributes
{
	/// <summary>
	/// Property will be desabled in inspector
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct)]
	public class DisableInInspectorAttribute:PropertyAttribute{
	}
}
