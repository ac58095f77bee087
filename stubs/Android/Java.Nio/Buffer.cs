// Stands in for Java.Nio.Buffer (Mono.Android, java.nio.Buffer): the position, limit and capacity
// of a buffer, with java.nio's rules (mark is not kept).
using System;

namespace Java.Nio
{
    public abstract partial class Buffer : Java.Lang.Object
    {
        private int m_position;
        private int m_limit;
        private readonly int m_capacity;

        protected Buffer(int capacity)
        {
            m_capacity = capacity;
            m_limit = capacity;
        }

        public int Capacity()
        {
            return m_capacity;
        }

        public int Position()
        {
            return m_position;
        }

        public Buffer Position(int newPosition)
        {
            // A bad position throws ArgumentOutOfRangeException, where Java throws
            // IllegalArgumentException; Limit below does the same.
            if (newPosition < 0 || newPosition > m_limit)
                throw new ArgumentOutOfRangeException("newPosition");
            m_position = newPosition;
            return this;
        }

        public int Limit()
        {
            return m_limit;
        }

        public Buffer Limit(int newLimit)
        {
            if (newLimit < 0 || newLimit > m_capacity)
                throw new ArgumentOutOfRangeException("newLimit");
            m_limit = newLimit;
            if (m_position > newLimit)
                m_position = newLimit;
            return this;
        }

        public int Remaining()
        {
            return m_limit - m_position;
        }

        public bool HasRemaining
        {
            get { return m_position < m_limit; }
        }

        public Buffer Rewind()
        {
            m_position = 0;
            return this;
        }

        public Buffer Flip()
        {
            m_limit = m_position;
            m_position = 0;
            return this;
        }

        public Buffer Clear()
        {
            m_position = 0;
            m_limit = m_capacity;
            return this;
        }

        /// <summary>
        /// Advances the position by count and gives the old position (BufferUnderflow/Overflow when
        /// fewer than count elements remain).
        /// </summary>
        internal int Next(int count)
        {
            // Underflow and overflow both throw InvalidOperationException, so the exception type
            // does not show which one happened.
            if (Remaining() < count)
                throw new InvalidOperationException("buffer underflow or overflow");
            int position = m_position;
            m_position += count;
            return position;
        }

        internal int CheckIndex(int index, int count)
        {
            // Java throws IndexOutOfBoundsException here; this stub throws .NET's
            // IndexOutOfRangeException.
            if (index < 0 || index + count > m_limit)
                throw new IndexOutOfRangeException();
            return index;
        }
    }
}
