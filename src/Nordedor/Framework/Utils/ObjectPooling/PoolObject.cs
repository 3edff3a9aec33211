/*
 * Base of the items PoolFast keeps; Clean resets an item as it leaves the pool.
 */
namespace Nordedor.Framework.Utils.ObjectPooling
{
    public abstract class PoolObject
    {
        public abstract void Clean();
    }
}
