/*
 * Keeps inactive GameObjects for reuse, on one stack per _itemType string. The holder is created
 * on first access and survives scene loads, and it becomes the parent of every pooled item.
 */
using System.Collections.Generic;
using Assets.Main.Common.src.MonoBehaviours;
using UnityEngine;

namespace Assets.Main.Common.src.Framework
{
    public class GameObjectPool : MonoBehaviour
    {
        private static GameObjectPool m_Instance;
        private readonly Dictionary<string, Stack<PoolableGameObject>> m_Pools = new Dictionary<string, Stack<PoolableGameObject>>();

        public static GameObjectPool Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    var holder = new GameObject("GameObjectPool");
                    DontDestroyOnLoad(holder);
                    m_Instance = holder.AddComponent<GameObjectPool>();
                }

                return m_Instance;
            }
        }

        /// <summary>
        /// Deactivates the item and re-parents it under the pool, keeping its local transform. The
        /// stack for its type is created on first use.
        /// </summary>
        public void _push(PoolableGameObject item)
        {
            item.gameObject.SetActive(false);
            item.transform.SetParent(transform, false);
            if (!m_Pools.ContainsKey(item._itemType))
                m_Pools.Add(item._itemType, new Stack<PoolableGameObject>());
            m_Pools[item._itemType].Push(item);
        }

        public PoolableGameObject _pop(string itemType)
        {
            Stack<PoolableGameObject> pool;
            // Entries destroyed while pooled compare equal to null under Unity's overload, so they
            // are popped and skipped. The result is null when the type has no stack or only
            // destroyed entries remain.
            while (m_Pools.TryGetValue(itemType, out pool) && pool.Count > 0)
            {
                var item = pool.Pop();
                if (item != null)
                    return item;
            }

            return null;
        }
    }
}
