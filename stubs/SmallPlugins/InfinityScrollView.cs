// Stand-in for RenbeVik InfinityScrollView (core classes; the asset's generic item and samples are in src): the view
// hands its item objects the indices 0..count-1 and reloads them.
using System.Collections.Generic;
using UnityEngine;

namespace RenbeVik.InfinityScrollView
{
    public class InfinityScrollView : MonoBehaviour
    {
        public int Count { get; private set; }

        /// <summary>Shows <paramref name="count"/> entries: the item objects under the view get indices in child order
        /// and are reloaded; items beyond the count are hidden.</summary>
        public void Setup(int count)
        {
            Count = count < 0 ? 0 : count;
            var items = new List<InfinityBaseItem>(GetComponentsInChildren<InfinityBaseItem>(true));
            for (int i = 0; i < items.Count; i++)
            {
                bool used = i < Count;
                items[i].gameObject.SetActive(used);
                if (used) items[i].Reload(this, i);
            }
        }
    }

    public class InfinityBaseItem : MonoBehaviour
    {
        public int Index { get; private set; }

        public virtual void Reload(InfinityScrollView infinity, int _index)
        {
            Index = _index;
        }
    }
}
