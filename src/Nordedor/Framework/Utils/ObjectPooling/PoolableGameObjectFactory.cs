/*
 * Builds UI objects from prefabs: a miss in GameObjectPool loads and instantiates the prefab, and
 * either way the object ends up active under the object tagged MainCanvas.
 */
using Assets.Main.Common.src.Framework;
using Assets.Main.Common.src.MonoBehaviours;
using UnityEngine;

namespace Nordedor.Framework.Utils.ObjectPooling
{
    public static class PoolableGameObjectFactory
    {
        // A pooled copy of the Resources prefab at resourcePath, taken from GameObjectPool when one was returned there.
        public static T GetInstance<T>(string resourcePath) where T : PoolableGameObject
        {
            PoolableGameObject item = GameObjectPool.Instance._pop(resourcePath);
            if (item == null)
            {
                item = Object.Instantiate(Resources.Load<GameObject>(resourcePath)).GetComponent<PoolableGameObject>();
                item._init(resourcePath);
            }

            Transform canvas = GameObject.FindGameObjectWithTag("MainCanvas").transform;
            // Passing false for worldPositionStays keeps the prefab's local layout values instead
            // of recomputing them to hold its world position.
            item.transform.SetParent(canvas, false);
            item.gameObject.SetActive(true);
            // The cast throws InvalidCastException if the prefab's PoolableGameObject is not a T.
            return (T) item;
        }
    }
}
