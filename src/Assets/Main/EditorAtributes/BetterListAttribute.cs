/*
 * Field-only marker attribute with two delegate slots, Description and BtnTitle, which no
 * constructor sets.
 */
using UnityEngine;
using System;

namespace Assets.Main.EditorAtributes
{
	/// <summary>
	/// Attribute with wich We can expose field to unity inspector
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class BetterListAttribute:Attribute{

		public Delegate Description;
		public Delegate BtnTitle;

		public BetterListAttribute() { }

	}

}
