/*
 * Instantiates a page from the prefab and configures its RectTransform, Group and GridLayoutGroup
 * components; the prefab must carry all three, or GetComponent returns null and the call throws.
 */
using UnityEngine;
using Assets.Main.Draw_Lines_Extra.Scripts.Utility;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game {
	public class Group : MonoBehaviour {
		[HideInInspector]
		public int Index;

        [HideInInspector]
        public bool _ExcludeFromPointers = false;

        public static GameObject CreateGroup(GameObject levelsGroupPrefab, Transform groupsParent, int groupIndex, int columnsPerGroup) {
			GameObject group = (GameObject)Instantiate (levelsGroupPrefab, Vector3.zero, Quaternion.identity);
			group.transform.SetParent (groupsParent);
			// The name is one-based, so groupIndex 0 gives Group-1, while Index keeps the
			// zero-based value.
			group.name = "Group-" + CommonUtil.IntToString (groupIndex + 1);
			group.transform.localScale = Vector3.one;

			// Zero offsets make the rect match its anchors exactly.
			group.GetComponent<RectTransform>().offsetMax = Vector2.zero;
			group.GetComponent<RectTransform>().offsetMin = Vector2.zero;

			group.GetComponent<Group> ().Index = groupIndex;

            group.GetComponent<UnityEngine.UI.GridLayoutGroup>().constraint = UnityEngine.UI.GridLayoutGroup.Constraint.FixedColumnCount;
            group.GetComponent<UnityEngine.UI.GridLayoutGroup>().constraintCount = columnsPerGroup;

            return group;
		}
	}
}
