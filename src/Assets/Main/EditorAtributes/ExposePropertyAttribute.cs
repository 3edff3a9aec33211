/*
 * Property-only marker attribute with no data; the inspector code that reads it gives it meaning.
 */
using UnityEngine;
using System;

namespace Assets.Main.EditorAtributes
{
	/// <summary>
	/// Mono behavior attribute with which we can expose our private properties to inspector
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ExposePropertyAttribute:Attribute{

		public ExposePropertyAttribute() { }

	}

}
