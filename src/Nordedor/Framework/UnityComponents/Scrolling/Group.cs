/*
 * Instantiates a group prefab under a parent, names it and stretches it to fill the parent, and
 * sets its grid to a fixed number of columns.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordedor.Framework.UnityComponents.Scrolling
{
    public class Group : MonoBehaviour
    {
        public int Index;
        public bool _ExcludeFromPointers;

        public static GameObject CreateGroup(GameObject levelsGroupPrefab, Transform groupsParent, int groupIndex, int columnsPerGroup)
        {
            var inst = Instantiate(levelsGroupPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // SetParent keeps the world position here, so the scale is reset to one and both
            // offsets are zeroed to fill the parent's anchors.
            inst.transform.SetParent(groupsParent);
            // The name is one-based and zero-padded: index 0 gives "Group-01".
            inst.name = "Group-" + string.Format("{0:D2}", groupIndex + 1);
            inst.transform.localScale = Vector3.one;
            inst.GetComponent<RectTransform>().offsetMax = Vector2.zero;
            inst.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            inst.GetComponent<Group>().Index = groupIndex;
            inst.GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            inst.GetComponent<GridLayoutGroup>().constraintCount = columnsPerGroup;
            return inst;
        }
    }
}
