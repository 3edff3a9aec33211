/*
 * Serializable mission with a title, lock state and levels, plus three predefined sandbox
 * missions.
 */
using System;
using System.Collections.Generic;

namespace Assets.Main.Common.src.GameModels {
	[Serializable]
	public class Mission {

		public static readonly Mission SandBox = new Mission {_ID = 1, _MissionTitle = "SandBox"};
		public static readonly Mission SandBox1 = new Mission {_ID = 2, _MissionTitle = "SandBox1", _IsLocked = true};
		public static readonly Mission SandBox2 = new Mission {_ID = 3, _MissionTitle = "SandBox2", _IsLocked = true};

		public int _ID = -1;

		public string _MissionTitle = "New Mission";

		public bool _IsLocked;

		public List<Level> _Levels = new List<Level>();

		/// <summary>
		/// Equality and hashing use _ID alone, so two instances with the same ID count as the same
		/// mission.
		/// </summary>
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
