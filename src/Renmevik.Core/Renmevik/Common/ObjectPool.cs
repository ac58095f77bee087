using System.Collections.Generic;

namespace Renmevik.Common
{
    /// <summary>
    /// Keeps released objects for reuse: RequestObject hands back a released one, or a new one
    /// when none is left. Callers reset an object before they release it.
    /// </summary>
    public class ObjectPool<T> where T : new()
    {
        private readonly Stack<T> m_objects = new Stack<T>();

        public T RequestObject()
        {
            lock (m_objects)
            {
                if (m_objects.Count > 0)
                {
                    return m_objects.Pop();
                }
            }
            return new T();
        }

        public void ReleaseObject(T obj)
        {
            lock (m_objects)
            {
                m_objects.Push(obj);
            }
        }

        /// <summary>
        /// Drops the kept objects.
        /// </summary>
        public void Clear()
        {
            lock (m_objects)
            {
                m_objects.Clear();
            }
        }
    }
}
