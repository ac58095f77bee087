/*
 * Fixed-capacity byte ring that stores AudioBuffer's data. Writes append at m_writePosition and
 * reads consume from m_readPosition, both wrapping at the end of the array, while m_byteCount
 * holds how many bytes are stored. Every method that touches the positions or the count takes an
 * instance lock, so one thread can write while another reads. Write and Read throw when space or
 * data is short, while TryWrite and TryRead check first and return false without changing
 * anything. Reads can discard a number of leading bytes before copying, and Advance or Reset drop
 * stored bytes without copying them.
 */
using System;

namespace Renmevik.Component.MonoDroidMedia
{
    using Math = System.Math;
    public class CircularBuffer
    {
        private readonly byte[] m_buffer;
        private readonly object m_lockObject;
        private int m_writePosition;
        private int m_readPosition;
        /// <summary>
        /// Bytes currently stored, from 0 to m_buffer.Length. It tells a full ring from an empty
        /// one, since the two positions are equal in both cases.
        /// </summary>
        private int m_byteCount;

        public CircularBuffer(int size)
        {
            m_buffer = new byte[size];
            m_lockObject = new object();
        }

        /// <summary>
        /// Compares count with free space before writing, so a false return leaves the ring
        /// untouched.
        /// </summary>
        public bool TryWrite(byte[] data, int offset, int count)
        {
            lock (m_lockObject)
            {
                var freeSpace = m_buffer.Length - m_byteCount;
                if (count > freeSpace)
                {
                    return false;
                }
                WritePrivate(data, offset, count);
                return true;
            }
        }

        public int Write(byte[] data, int offset, int count)
        {
            lock (m_lockObject)
            {
                return WritePrivate(data, offset, count);
            }
        }

        /// <summary>
        /// Caller must hold m_lockObject. Copies in at most two pieces: up to the end of the array,
        /// then from index 0. For capacity 8, write position 6 and count 5, two bytes go to indices
        /// 6 and 7, the position wraps to 0, and three bytes go to indices 0 to 2, leaving the
        /// position at 3. Returns count.
        /// </summary>
        private int WritePrivate(byte[] data, int offset, int count)
        {
            if (offset + count > data.Length)
            {
                throw new Exception("CircularBuffer.Write: offset + count > data.Length");
            }
            if (count > m_buffer.Length)
            {
                throw new Exception("CircularBuffer.Write: count > m_buffer.Length");
            }

            var remainingCount = count;
            var writtenCount = 0;

            // Refuses any write that would overwrite bytes not yet read.
            if (remainingCount > m_buffer.Length - m_byteCount)
            {
                throw new Exception("CircularBuffer.Write: count > m_buffer.Length - m_byteCount");
            }

            var count1 = Math.Min(m_buffer.Length - m_writePosition, remainingCount);
            Array.Copy(data, offset, m_buffer, m_writePosition, count1);
            m_writePosition += count1;
            m_writePosition %= m_buffer.Length;
            writtenCount += count1;

            if (writtenCount < count)
            {
                if (m_writePosition != 0)
                {
                    throw new Exception("CircularBuffer.Write: m_writePosition != 0");
                }
                Array.Copy(data, offset + writtenCount, m_buffer, m_writePosition, count - writtenCount);
                m_writePosition += count - writtenCount;

                writtenCount = count;
            }

            m_byteCount += writtenCount;
            return writtenCount;
        }

        /// <summary>
        /// Discards skipCount bytes and then copies count bytes into data. Either step throws if
        /// too few bytes are stored.
        /// </summary>
        public int Read(byte[] data, int offset, int count, int skipCount)
        {
            lock (m_lockObject)
            {
                if (skipCount > 0)
                {
                    ReadPrivate(null, 0, skipCount);
                }
                return ReadPrivate(data, offset, count);
            }
        }

        /// <summary>
        /// Checks the skip and the copy together before consuming anything, so a false return
        /// leaves the ring unchanged.
        /// </summary>
        public bool TryRead(byte[] data, int offset, int count, int skipCount)
        {
            lock (m_lockObject)
            {
                if (skipCount + count > m_byteCount)
                {
                    return false;
                }
                if (skipCount > 0)
                {
                    ReadPrivate(null, 0, skipCount);
                }
                ReadPrivate(data, offset, count);
                return true;
            }
        }

        /// <summary>
        /// Caller must hold m_lockObject. A null data array turns the call into a discard that only
        /// moves the read position and lowers the count. The two-piece wrap mirrors WritePrivate.
        /// </summary>
        private int ReadPrivate(byte[] data, int offset, int count)
        {
            if (data != null && offset + count > data.Length)
            {
                throw new Exception("CircularBuffer.Read: offset + count > data.Length");
            }
            if (count > m_buffer.Length)
            {
                throw new Exception("CircularBuffer.Read: count > m_buffer.Length");
            }
            if (count > m_byteCount)
            {
                throw new Exception("CircularBuffer.Read: count > m_byteCount");
            }

            var remainingCount = count;
            var writtenCount = 0;

            var count1 = Math.Min(m_buffer.Length - m_readPosition, remainingCount);
            if (data != null)
            {
                Array.Copy(m_buffer, m_readPosition, data, offset, count1);
            }
            writtenCount += count1;
            m_readPosition += count1;
            m_readPosition %= m_buffer.Length;

            if (writtenCount < count)
            {
                if (m_readPosition != 0)
                {
                    throw new Exception("CircularBuffer.Read: m_readPosition != 0");
                }
                if (data != null)
                {
                    Array.Copy(m_buffer, m_readPosition, data, offset + writtenCount, count - writtenCount);
                }
                m_readPosition += count - writtenCount;

                writtenCount = count;
            }

            m_byteCount -= writtenCount;
            if (m_byteCount < 0)
            {
                throw new Exception("CircularBuffer.Read: m_byteCount < 0");
            }
            return writtenCount;
        }

        public int MaxLength
        {
            get { return m_buffer.Length; }
        }

        public int Count
        {
            get
            {
                lock (m_lockObject)
                {
                    return m_byteCount;
                }
            }
        }

        /// <summary>
        /// Empties the ring by resetting the count and both positions; the array contents are not
        /// cleared.
        /// </summary>
        public void Reset()
        {
            lock (m_lockObject)
            {
                ResetInner();
            }
        }

        private void ResetInner()
        {
            m_byteCount = 0;
            m_readPosition = 0;
            m_writePosition = 0;
        }

        /// <summary>
        /// Drops up to count stored bytes without copying them. Asking for the stored amount or
        /// more empties the ring and resets both positions to 0.
        /// </summary>
        public void Advance(int count)
        {
            lock (m_lockObject)
            {
                if (count >= m_byteCount)
                {
                    ResetInner();
                    return;
                }
                m_byteCount -= count;
                m_readPosition += count;
                m_readPosition %= MaxLength;
            }
        }
    }
}
