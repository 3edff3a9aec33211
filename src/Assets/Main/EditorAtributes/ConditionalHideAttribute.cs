/*
 * Names the field, and optionally a second one, whose value inspector drawing code checks to hide
 * or disable the marked member, with flags for full hiding and for inverting the test.
 */
using UnityEngine;
using System;

namespace Assets.Main.EditorAtributes
{
	/// <summary>
	/// Hides or disables a field in inspector depending on another field
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class | AttributeTargets.Struct)]
	public class ConditionalHideAttribute:PropertyAttribute{

		public string ConditionalSourceField;
		public bool HideInInspector;
		public bool Inverse;
		/// <summary>
		/// No constructor sets this; it can only be given as a named argument, and it stays empty
		/// otherwise.
		/// </summary>
		public string ConditionalSourceField2 = string.Empty;

		public ConditionalHideAttribute(string conditionalSourceField) {
			ConditionalSourceField = conditionalSourceField;
			HideInInspector = false;
			Inverse = false;
		}

		public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector) {
			ConditionalSourceField = conditionalSourceField;
			HideInInspector = hideInInspector;
			Inverse = false;
		}

		public ConditionalHideAttribute(string conditionalSourceField, bool hideInInspector, bool inverse) {
			ConditionalSourceField = conditionalSourceField;
			HideInInspector = hideInInspector;
			Inverse = inverse;
		}
	}
}
