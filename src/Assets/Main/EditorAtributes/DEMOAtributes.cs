/*
 * Sample component for the inspector attributes: two private methods shown as buttons, one with a
 * description and title, and a string field shown disabled.
 */
using UnityEngine;

namespace Assets.Main.EditorAtributes
{
	public class DEMOAtributes: MonoBehaviour,IInspectable
	{

		[ShowAsButton]
		private void PrintSomethingToDebug()
		{
			Debug.Log("Button pressed for method with ShowAsButton attribute");
		}

		[ShowAsButton("Method description", "Button Title")]
		private void PrintSomethingElseToDebug()
		{
			Debug.Log("Button pressed for method with ShowAsButton attribute with arguments");
		}


		[DisableInInspector]
		public string DisabledProperty = "can't touch me";


	}
}
