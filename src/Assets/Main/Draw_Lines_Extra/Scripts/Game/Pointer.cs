/*
 * Builds clickable markers for level groups from a prefab: each copy is parented, named by its
 * one-based group number, stretched to its anchors and linked to the Group component on the given
 * object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Assets.Main.Draw_Lines_Extra.Scripts.Utility;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
	public class Pointer : MonoBehaviour{

		public Group group;

		/// <summary>
		/// Silently does nothing if any object argument is null; the click handler looks up
		/// UIEvents only when pressed, so one must exist by then.
		/// </summary>
		public static void CreatePointer(int groupIndex, GameObject levelsGroup, GameObject pointerPrefab, Transform pointersParent){
			if (levelsGroup == null || pointerPrefab == null || pointersParent == null) {
				return;
			}
			GameObject pointer = Instantiate (pointerPrefab, Vector3.zero, Quaternion.identity);
			pointer.transform.SetParent (pointersParent);
			pointer.name = "Pointer-" + CommonUtil.IntToString (groupIndex + 1);
			// SetParent keeps the world transform by default, which under a scaled canvas changes
			// the local scale, so it is reset here.
			pointer.transform.localScale = Vector3.one;
			pointer.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			pointer.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			pointer.GetComponent<Pointer> ().group = levelsGroup.GetComponent<Group> ();
			pointer.GetComponent<Button> ().onClick.AddListener (() => FindObjectOfType<UIEvents>().PointerButtonEvent (pointer.GetComponent<Pointer> ()));
		}

		/// <summary>
		/// Same setup, but clicks go to the given action and the marker starts faded to alpha 0.3
		/// with the given sprite.
		/// </summary>
		public static void CreatePointer(int groupIndex, GameObject levelsGroup, GameObject pointerPrefab, Transform pointersParent, Sprite defaultImage, UnityAction clickAction){
			if (levelsGroup == null || pointerPrefab == null || pointersParent == null) {
				return;
			}
			GameObject pointer = Instantiate (pointerPrefab, Vector3.zero, Quaternion.identity);
			pointer.transform.SetParent (pointersParent);
			pointer.name = "Pointer-" + CommonUtil.IntToString (groupIndex + 1);
			pointer.transform.localScale = Vector3.one;
			pointer.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
			pointer.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			pointer.GetComponent<Pointer> ().group = levelsGroup.GetComponent<Group> ();
			pointer.GetComponent<Button> ().onClick.AddListener (clickAction);
			var color = pointer.GetComponent<Image> ().color;

			color.a = 0.3f;
			pointer.GetComponent<Image> ().color =color;
			pointer.GetComponent<Image> ().sprite = defaultImage;
		}
	}
}
