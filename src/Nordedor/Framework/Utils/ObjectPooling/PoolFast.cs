/*
 * Keeps spare instances on a stack and creates growBy new ones whenever it runs empty; GetInstance
 * calls Clean on each item it hands out, so items need no reset before SetToPool.
 */
using System.Collections.Generic;

namespace Nordedor.Framework.Utils.ObjectPooling
{
    public class PoolFast<T> where T : PoolObject, new()
    {
        private readonly Stack<T> m_Pool = new Stack<T>();
        private readonly int m_GrowBy;

        public PoolFast(int initialSize, int growBy)
        {
            m_GrowBy = growBy;
            Grow(initialSize);
        }

        public T GetInstance()
        {
            // With growBy 0, an empty pool stays empty and Pop throws InvalidOperationException.
            if (m_Pool.Count == 0)
                Grow(m_GrowBy);

            T item = m_Pool.Pop();
            item.Clean();
            return item;
        }

        public void SetToPool(T item)
        {
            m_Pool.Push(item);
        }

        private void Grow(int count)
        {
            for (int i = 0; i < count; i++)
                m_Pool.Push(new T());
        }
    }
}
