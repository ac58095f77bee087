/*
 * A fixed-size byte ring buffer in which writes and reads wrap around the end of the array, with
 * one lock guarding both positions and the count. Public methods take the lock and call
 * WritePrivate or ReadPrivate, which copy in at most two pieces. Skipping bytes is done as a read
 * with no destination array.
 */
using System;
using System.Linq;

namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
	using Math = System.Math;
	public class CircularBuffer
	{
		readonly byte[] m_buffer;
		readonly object m_lockObject;

		int m_writePosition;
		int m_readPosition;
		/// <summary>
		/// Number of stored bytes; it is needed because the read and write positions are equal both
		/// when the buffer is empty and when it is full.
		/// </summary>
		int m_byteCount;

		public CircularBuffer(int size)
		{
			m_buffer = new byte[size];
			m_lockObject = new object();
		}

		/// <summary>
		/// Returns false instead of throwing when free space is too small, and nothing is written
		/// in that case.
		/// </summary>
		public bool TryWrite(byte[] data, int offset, int count)
		{
			lock (m_lockObject)
			{
				int emptySpace = m_buffer.Length - m_byteCount;
				if (count > emptySpace)
					return false;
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
		/// Copies up to the end of the array, wraps, then copies the rest from index 0, and throws
		/// if count exceeds free space. Example: size 8, write position 6, count 4 puts 2 bytes at
		/// 6..7 and 2 at 0..1, leaving the position at 2.
		/// </summary>
		int WritePrivate(byte[] data, int offset, int count)
		{
			if (offset + count > data.Length)
				throw new Exception("CircularBuffer.Write: offset + count > data.Length");

			if (count > m_buffer.Length)
				throw new Exception("CircularBuffer.Write: count > m_buffer.Length");

			int rv = 0;

			if (count > m_buffer.Length - m_byteCount)
				throw new Exception("CircularBuffer.Write: count > m_buffer.Length - m_byteCount");

			int na = Math.Min(m_buffer.Length - m_writePosition, count);
			System.Array.Copy(data, offset, m_buffer, m_writePosition, na);
			m_writePosition += na;
			m_writePosition %= m_buffer.Length;
			rv += na;

			if (rv < count)
			{
				if (m_writePosition != 0)
					throw new Exception("CircularBuffer.Write: m_writePosition != 0");

				System.Array.Copy(data, offset + rv, m_buffer, m_writePosition, count - rv);
				m_writePosition += count - rv;
				rv = count;
			}

			m_byteCount += rv;

			return rv;
		}

		/// <summary>
		/// The skipped bytes are discarded first; if the read that follows lacks data, it throws
		/// with the skip already consumed.
		/// </summary>
		public int Read(byte[] data, int offset, int count, int skipCount)
		{
			lock (m_lockObject)
			{
				if(skipCount >0)
				{
					ReadPrivate(null, 0, skipCount);
				}
				return ReadPrivate(data, offset, count);
			}
		}

		public bool TryRead(byte[] data, int offset, int count, int skipCount)
		{
			lock (m_lockObject)
			{
				// Checks the skip and the read together, so the call either does both or changes
				// nothing.
				if (skipCount + count > m_byteCount)
					return false;
				if (skipCount > 0)
				{
					ReadPrivate(null, 0, skipCount);
				}
				ReadPrivate(data, offset, count);
				return true;
			}
		}

		/// <summary>
		/// A null data array discards bytes, moving the read position and the count just as a real
		/// read does.
		/// </summary>
		int ReadPrivate(byte[] data, int offset, int count)
		{
			if (data != null)
			{
				if (offset + count > data.Length)
					throw new Exception("CircularBuffer.Read: offset + count > data.Length");
			}

			if (count > m_buffer.Length)
				throw new Exception("CircularBuffer.Read: count > m_buffer.Length");

			if (count > m_byteCount)
				throw new Exception("CircularBuffer.Read: count > m_byteCount");

			int rv = 0;

			{
				int na = Math.Min(m_buffer.Length - m_readPosition, count);
				if(data != null)
				{
					System.Array.Copy(m_buffer, m_readPosition, data, offset, na);
				}
				rv += na;
				m_readPosition += na;
				m_readPosition %= m_buffer.Length;
			}


			if (rv < count)
			{
				if (m_readPosition != 0)
					throw new Exception("CircularBuffer.Read: m_readPosition != 0");

				if(data != null)
				{
					System.Array.Copy(m_buffer, m_readPosition, data, offset + rv, count - rv);
				}
				m_readPosition += count - rv;
				rv = count;
			}

			m_byteCount -= rv;

			if (m_byteCount < 0)
				throw new Exception("CircularBuffer.Read: m_byteCount < 0");

			return rv;
		}

		public int MaxLength
		{
			get
			{
				return m_buffer.Length;
			}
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

		public void Reset()
		{
			lock (m_lockObject)
			{
				ResetInner();
			}
		}

		void ResetInner()
		{
			m_byteCount = 0;
			m_readPosition = 0;
			m_writePosition = 0;
		}

		/// <summary>
		/// Discarding as many bytes as are stored, or more, resets both positions to 0 instead of
		/// only moving the read position.
		/// </summary>
		public void Advance(int count)
		{
			lock (m_lockObject)
			{
				if (count >= m_byteCount)
				{
					ResetInner();
				}
				else
				{
					m_byteCount -= count;
					m_readPosition += count;
					m_readPosition %= this.MaxLength;
				}
			}
		}
	}
}
