/*
 * Holds one Type, set by the constructor, against which inspector drawing code checks assigned
 * values.
 */
using UnityEngine;
using System;

namespace Assets.Main.EditorAtributes
{
	/// <summary>
	/// Restricts the type that can be assigned in inspector
	/// </summary>
	public class InspectorTypeEnforcerAttribute:PropertyAttribute{

		public Type EnforcedType;

		public InspectorTypeEnforcerAttribute(Type enforcedType) {
			EnforcedType = enforcedType;
		}
	}
}
