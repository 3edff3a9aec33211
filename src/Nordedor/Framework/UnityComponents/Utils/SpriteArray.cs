/*
 * Serializable wrapper around a Sprite array, whose indexer reads and writes _Values directly.
 */
using System;
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Utils {

	[Serializable]
	public struct SpriteArray {
		public Sprite[] _Values;

		public Sprite this[int key]
		{
			get
			{
				return _Values[key];
			}

			set
			{
				_Values[key] = value;
			}
		}
	}
}
