using System;
using System.Collections.Generic;

namespace Assets.Main.Common.src.GameModels {
	[Serializable]
	public class Mission {

		public int _ID = -1;

		public string _MissionTitle = "New Mission";

		public bool _IsLocked;

		public List<Level> _Levels = new List<Level>();

		public override bool Equals(object obj) {
			var item = obj as Mission;

			if (item == null) {
				return false;
			}

			return _ID == item._ID;
		}

		public override int GetHashCode() {
			return _ID.GetHashCode();
		}
	}
}
