/*
 * Language entry. The constructor sets only the name and code, so the index and localized name
 * start unset.
 */
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals {
	public class Language {

		public int _Index;

		public string _Code;

		public string _Name;

		public string _LocalizedName;

		public Language(string name, string code) {
			_Name = name;
			_Code = code;
		}

	}
}
