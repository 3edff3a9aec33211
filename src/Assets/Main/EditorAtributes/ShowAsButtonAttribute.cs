/*
 * Method-only attribute with an optional description and button title; the constructors take
 * neither, the description, or both, and omitted values stay null.
 */
using UnityEngine;
using System;

namespace Assets.Main.EditorAtributes
{
	/// <summary>
	/// Attribute with wich We can expose method to unity inspector
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class ShowAsButtonAttribute:Attribute{

		public string Description;
		public string BtnTitle;

		public ShowAsButtonAttribute() { }
		public ShowAsButtonAttribute(string description) {
			Description = description;
		}
		public ShowAsButtonAttribute(string description, string btnTitle)
		{
			Description = description;
			BtnTitle = btnTitle;
		}

	}

}
