/*
 * Describes a game by ID, name, scene, base screen and screen-holder use.
 */
using UnityEngine;
using Assets.NordeDor.Unity.Framework.Screen.engine;
namespace Nordedor.Framework.UnityComponents.Goals {
	public class GameDefinition {

		public int _Id;

		public string _Name;

		public string _Scene;

		public ScreenItem _BaseScreen;

		public bool _UseScreenHolder;
	}
}
