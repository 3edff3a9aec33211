/*
 * Creates one shared T on first access and returns it afterwards; Instance and instance use the
 * same stored object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenbeVik.Samples
{
    public abstract class Singleton<T> where T : new()
    {
        /// <summary>
        /// Each closed generic type, such as Singleton&lt;A&gt;, gets its own static field.
        /// </summary>
        static T singleton;
        protected Singleton() { }
        public static T Instance
        {
            get
            {
                if (singleton == null)
                    singleton = new T();
                return singleton;
            }
        }
        public static T instance
        {
            get
            {
                if (singleton == null)
                    singleton = new T();
                return singleton;
            }
        }
    }
}
