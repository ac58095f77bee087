/*
 * Hands out integer tickets for objects. Each id can be pulled once, and an unknown or already
 * pulled id returns default(T). The counter is static, so ids are unique across all stores of the
 * same T.
 */
using System.Collections.Generic;

namespace Renmevik.Application.EasyCapture
{
    public class ObjectStore<T>
    {
        private Dictionary<int, T> m_objectMap = new Dictionary<int, T>();
        static private int g_nextId = 0;

        public int Push(T item)
        {
            int id = g_nextId++;
            m_objectMap[id] = item;
            return id;
        }

        public T Pull(int id)
        {
            T item;
            if (m_objectMap.TryGetValue(id, out item))
            {
                m_objectMap.Remove(id);
                return item;
            }
            return default(T);
        }
    }
}
