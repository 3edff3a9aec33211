/*
 * Forwards Activate and Deactivate to GameObjectExtensions, so both namespaces share one
 * behaviour.
 */
using UnityEngine;

namespace Nordedor.Framework.Utils.Extensions.MonoExtensions
{
    public static class MonoExtensions
    {
        public static void Activate(this GameObject gameObject)
        {
            GameObjectExtensions.Activate(gameObject);
        }

        public static void Deactivate(this GameObject gameObject)
        {
            GameObjectExtensions.Deactivate(gameObject);
        }
    }
}
