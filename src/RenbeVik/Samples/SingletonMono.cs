/*
 * Gives each MonoBehaviour type T one shared instance. On first access, Instance or instance
 * searches the scene for an existing T, and if none is found, creates a new GameObject and adds T
 * to it. Both properties cache the result in the same field. IsInstanceValid only reads that field
 * and never searches or creates anything.
 */
using UnityEngine;

namespace RenbeVik.Samples
{
    public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static bool IsInstanceValid()
        {
            return singleton != null;
        }

        static T singleton;

        public static T Instance
        {
            get
            {
                // The comparison uses Unity's null check, so a destroyed component also counts as
                // null and is searched for or created again.
                if (singleton == null)
                {
                    singleton = FindObjectOfType(typeof(T)) as T;
                    if (singleton == null)
                    {
                        GameObject obj = new GameObject();
                        // For a type named Foo, the new object is named [@Foo].
                        obj.name = "[@" + typeof(T).Name + "]";
                        singleton = obj.AddComponent<T>();
                    }
                }

                return singleton;
            }
        }
        public static T instance
        {
            get
            {
                if (singleton == null)
                {
                    singleton = FindObjectOfType(typeof(T)) as T;
                    if (singleton == null)
                    {
                        GameObject obj = new GameObject();
                        obj.name = "[@" + typeof(T).Name + "]";
                        singleton = obj.AddComponent<T>();
                    }
                }

                return singleton;
            }
        }
        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, and this renames
        /// its object to the type name.
        /// </summary>
        void Reset()
        {
            this.gameObject.name = typeof(T).Name;
        }
    }
}
