/*
 * Fixed-size byte ring shared by a writer and a reader. Write copies a byte array in, and the Read
 * overloads copy out into a byte array or a Java ByteBuffer, each splitting the copy at the array
 * end when it wraps. Free and unread counts come only from ReadPos and WritePos, under one lock
 * that the count properties take again inside Write and Read. Write and the exact-length reads
 * check the count first and throw OverflowException before anything moves. A data-available event
 * is attached only through Reset, and Write sets it once enough bytes have arrived.
 */
using Java.Nio;
using System;
using System.Threading;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Ring that keeps one slot empty so ReadPos == WritePos means empty; usable capacity is Size -
    /// 1. Public fields can be changed outside the lock.
    /// </summary>
    public class CircularBuffer2
    {
        /// <summary>
        /// Backing storage of length Size; bytes are never cleared, so after Reset old contents
        /// remain but lie outside the readable span.
        /// </summary>
        private byte[] m_buffer;

        /// <summary>
        /// ReadPos and WritePos range from 0 to Size inclusive: a copy ending exactly at the array
        /// end leaves the position at Size, and the next copy then takes the wrap branch with an
        /// empty tail part.
        /// </summary>
        public int ReadPos;
        public int WritePos;
        /// <summary>
        /// Running counts since the last Reset, used for reporting; AvailableReadSize and
        /// AvailableWriteSize do not depend on them.
        /// </summary>
        public int TotalBytesRead;
        public int TotalBytesWritten;
        public int Size;
        public bool IsClosed;

        private object m_lockObject = new object();
        private AutoResetEvent m_dataAvailableEvent;
        /// <summary>
        /// Bytes written since the last Reset, compared with m_dataAvailableSize in Write.
        /// </summary>
        private int m_dataAvailableCount;
        private int m_dataAvailableSize;

        /// <summary>
        /// The ring starts at positions 0 with no event attached, so Write does not signal until
        /// Reset supplies one.
        /// </summary>
        public CircularBuffer2(int size)
        {
            m_buffer = new byte[size];
            Size = size;
        }

        /// <summary>
        /// Clears positions, totals and the closed flag. The event is set once the bytes written
        /// since reset reach dataAvailableSize.
        /// </summary>
        public void Reset(AutoResetEvent dataAvailableEvent, int dataAvailableSize)
        {
            lock (m_lockObject)
            {
                this.ReadPos = 0;
                this.WritePos = 0;
                this.TotalBytesRead = 0;
                this.TotalBytesWritten = 0;
                this.IsClosed = false;
                m_dataAvailableEvent = dataAvailableEvent;
                m_dataAvailableSize = dataAvailableSize;
                m_dataAvailableCount = 0;
            }
        }

        /// <summary>
        /// Only flags the buffer; readers use IsClosedAndDrained to tell that no more data will
        /// come.
        /// </summary>
        public void Close()
        {
            this.IsClosed = true;
        }

        public bool IsClosedAndDrained
        {
            get
            {
                lock (m_lockObject)
                {
                    // AvailableReadSize takes the same lock again; C# Monitor locks are reentrant
                    // on one thread, so this nesting does not block.
                    return this.IsClosed && this.AvailableReadSize == 0;
                }
            }
        }

        public int AvailableWriteSize
        {
            get
            {
                lock (m_lockObject)
                {
                    // Free space leaves out the guard slot. For example, Size 8, ReadPos 2,
                    // WritePos 5 gives 8 - 5 + 2 - 1 = 4.
                    if (this.ReadPos > this.WritePos)
                    {
                        return this.ReadPos - this.WritePos - 1;
                    }
                    else
                    {
                        return this.Size - this.WritePos + this.ReadPos - 1;
                    }
                }
            }
        }

        public int AvailableReadSize
        {
            get
            {
                lock (m_lockObject)
                {
                    // WritePos equal to ReadPos means empty, never full, because writes stop one
                    // byte short of ReadPos. For example, Size 8, ReadPos 6, WritePos 2 gives 8 -
                    // 6 + 2 = 4 unread bytes.
                    if (this.WritePos >= this.ReadPos)
                    {
                        return this.WritePos - this.ReadPos;
                    }
                    else
                    {
                        return this.Size - this.ReadPos + this.WritePos;
                    }
                }
            }
        }

        public void Write(byte[] data)
        {
            lock (m_lockObject)
            {
                int oldDataLength = data.Length;
                // Checking free space before any copy means an oversized write throws with the
                // ring unchanged.
                int oldAvailableWriteSize = this.AvailableWriteSize;

                if (oldDataLength > oldAvailableWriteSize)
                {
                    throw new OverflowException();
                }

                if (WritePos + oldDataLength <= this.Size)
                {
                    Array.Copy(data, 0, m_buffer, WritePos, oldDataLength);

                    this.WritePos += oldDataLength;
                }
                else
                {
                    // Split copy: for example, Size 8, WritePos 6 and 4 bytes put 2 bytes at
                    // indexes 6..7 and 2 at 0..1, leaving WritePos 2.
                    int fitInEndDataLength = this.Size - this.WritePos;
                    int fitInBeginningDataLength = oldDataLength - fitInEndDataLength;

                    Array.Copy(data, 0, m_buffer, WritePos, fitInEndDataLength);
                    Array.Copy(data, fitInEndDataLength, m_buffer, 0, fitInBeginningDataLength);

                    this.WritePos = fitInBeginningDataLength;
                }

                this.TotalBytesWritten += oldDataLength;
                // This counter is never reset after signalling, so once past the threshold every
                // write sets the event again.
                m_dataAvailableCount += oldDataLength;

                if (m_dataAvailableEvent != null && m_dataAvailableCount >= m_dataAvailableSize)
                {
                    m_dataAvailableEvent.Set();
                }
            }
        }

        public void Read(byte[] data)
        {
            lock (m_lockObject)
            {
                // The whole array length is always read; a caller wanting fewer bytes must pass a
                // smaller array.
                int oldDataLength = data.Length;
                int oldAvailableReadSize = this.AvailableReadSize;

                if (oldDataLength > oldAvailableReadSize)
                {
                    throw new OverflowException();
                }

                if (this.ReadPos + oldDataLength <= this.Size)
                {
                    Array.Copy(m_buffer, this.ReadPos, data, 0, oldDataLength);

                    this.ReadPos += oldDataLength;
                }
                else
                {
                    int fitInEndDataLength = this.Size - this.ReadPos;
                    int fitInBeginningDataLength = oldDataLength - fitInEndDataLength;

                    Array.Copy(m_buffer, this.ReadPos, data, 0, fitInEndDataLength);
                    Array.Copy(m_buffer, 0, data, fitInEndDataLength, fitInBeginningDataLength);

                    this.ReadPos = fitInBeginningDataLength;
                }

                this.TotalBytesRead += oldDataLength;
            }
        }

        /// <summary>
        /// Fills destBuffer from its current position up to Capacity. Returns 0 when empty unless
        /// padding is requested; with padding, the shortfall is zero-filled and the full capacity
        /// is returned.
        /// </summary>
        public int Read(ByteBuffer destBuffer, bool zeroOutRemainderOfDestBuffer)
        {
            lock (m_lockObject)
            {
                int destBufferCapacity = destBuffer.Capacity();
                int resultDataLength = destBufferCapacity;
                int oldAvailableReadSize = this.AvailableReadSize;

                // Without padding an empty ring returns 0 and leaves destBuffer untouched; with
                // padding it falls through and fills the whole capacity with zeros.
                if (oldAvailableReadSize == 0 && !zeroOutRemainderOfDestBuffer)
                {
                    return 0;
                }

                // Reads as much as is buffered up to capacity, so this overload never throws for
                // lack of data. For example, capacity 1024 with 300 buffered copies 300 bytes.
                if (resultDataLength > oldAvailableReadSize)
                {
                    resultDataLength = oldAvailableReadSize;
                }

                if (this.ReadPos + resultDataLength <= this.Size)
                {
                    destBuffer.Put(m_buffer, this.ReadPos, resultDataLength);

                    this.ReadPos += resultDataLength;
                }
                else
                {
                    // Wrapped read: the tail of the array first, then from index 0.
                    int fitInEndDataLength = this.Size - this.ReadPos;
                    int fitInBeginningDataLength = resultDataLength - fitInEndDataLength;

                    destBuffer.Put(m_buffer, this.ReadPos, fitInEndDataLength);
                    destBuffer.Put(m_buffer, 0, fitInBeginningDataLength);

                    this.ReadPos = fitInBeginningDataLength;
                }

                this.TotalBytesRead += resultDataLength;

                if (resultDataLength < destBufferCapacity && zeroOutRemainderOfDestBuffer)
                {
                    // A new array is zero-filled by the runtime, so putting it writes the padding;
                    // with 300 of 1024 read this adds 724 zeros and returns 1024.
                    var dummyData = new byte[destBufferCapacity - resultDataLength];
                    destBuffer.Put(dummyData, 0, dummyData.Length);
                    resultDataLength = destBufferCapacity;
                }

                return resultDataLength;
            }
        }

        /// <summary>
        /// Reads exactly dataLen bytes or throws OverflowException without consuming anything.
        /// </summary>
        public void Read(ByteBuffer destBuffer, int dataLen)
        {
            lock (m_lockObject)
            {
                int oldAvailableReadSize = this.AvailableReadSize;

                if (dataLen > oldAvailableReadSize)
                {
                    throw new OverflowException();
                }

                // The split mirrors Write: tail of the array first, then from index 0, with
                // ReadPos ending just past the last byte copied.
                if (this.ReadPos + dataLen <= this.Size)
                {
                    destBuffer.Put(m_buffer, this.ReadPos, dataLen);

                    this.ReadPos += dataLen;
                }
                else
                {
                    int fitInEndDataLength = this.Size - this.ReadPos;
                    int fitInBeginningDataLength = dataLen - fitInEndDataLength;

                    destBuffer.Put(m_buffer, this.ReadPos, fitInEndDataLength);
                    destBuffer.Put(m_buffer, 0, fitInBeginningDataLength);

                    this.ReadPos = fitInBeginningDataLength;
                }

                this.TotalBytesRead += dataLen;
            }
        }

        public override string ToString()
        {
            // Each property reads under its own lock, so the values are not taken at a single
            // instant and may disagree if another thread is active.
            return string.Format("TW={0} TR={1} WP={2} RP={3} AW={4} AR={5} {6}",
                TotalBytesWritten, TotalBytesRead, WritePos, ReadPos, AvailableWriteSize, AvailableReadSize,
                IsClosed ? "CLOSED" : "");
        }
    }
}
