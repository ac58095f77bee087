// Stands in for Java.Nio.ByteBuffer (Mono.Android, java.nio.ByteBuffer): a byte buffer on a .NET
// byte[] (heap and "direct" buffers alike), with slices, duplicates, read-only views and
// float/short views sharing the same bytes. Big-endian until Order() says otherwise, as in Java.
using System;

namespace Java.Nio
{
    public partial class ByteBuffer : Buffer
    {
        internal readonly byte[] m_array;
        internal readonly int m_offset;
        private readonly bool m_isReadOnly;
        private ByteOrder m_order = ByteOrder.BigEndian;

        internal ByteBuffer(byte[] array, int offset, int capacity, bool isReadOnly)
            : base(capacity)
        {
            m_array = array;
            m_offset = offset;
            m_isReadOnly = isReadOnly;
        }

        public static ByteBuffer Allocate(int capacity)
        {
            return new ByteBuffer(new byte[capacity], 0, capacity, false);
        }

        public static ByteBuffer AllocateDirect(int capacity)
        {
            return Allocate(capacity);
        }

        public static ByteBuffer Wrap(byte[] array)
        {
            return new ByteBuffer(array, 0, array.Length, false);
        }

        public bool IsReadOnly
        {
            get { return m_isReadOnly; }
        }

        public ByteOrder Order()
        {
            return m_order;
        }

        public ByteBuffer Order(ByteOrder order)
        {
            m_order = order;
            return this;
        }

        public ByteBuffer Slice()
        {
            var slice = new ByteBuffer(m_array, m_offset + Position(), Remaining(), m_isReadOnly);
            return slice;
        }

        public ByteBuffer Duplicate()
        {
            return Copy(m_isReadOnly);
        }

        public ByteBuffer AsReadOnlyBuffer()
        {
            return Copy(true);
        }

        private ByteBuffer Copy(bool isReadOnly)
        {
            var copy = new ByteBuffer(m_array, m_offset, Capacity(), isReadOnly);
            copy.Limit(Limit());
            copy.Position(Position());
            copy.m_order = m_order;
            return copy;
        }

        public FloatBuffer AsFloatBuffer()
        {
            // The view reads this buffer's order on every access, so a later Order() call changes
            // how it reads; in Java, a view keeps the order its buffer had when the view was made.
            return new FloatBuffer(this);
        }

        public ShortBuffer AsShortBuffer()
        {
            return new ShortBuffer(this);
        }

        public sbyte Get()
        {
            return (sbyte)m_array[m_offset + Next(1)];
        }

        public sbyte Get(int index)
        {
            return (sbyte)m_array[m_offset + CheckIndex(index, 1)];
        }

        public ByteBuffer Get(byte[] dst)
        {
            return Get(dst, 0, dst.Length);
        }

        public ByteBuffer Get(byte[] dst, int dstOffset, int byteCount)
        {
            System.Buffer.BlockCopy(m_array, m_offset + Next(byteCount), dst, dstOffset, byteCount);
            return this;
        }

        public ByteBuffer Put(byte[] src)
        {
            return Put(src, 0, src.Length);
        }

        public ByteBuffer Put(byte[] src, int srcOffset, int byteCount)
        {
            CheckWritable();
            System.Buffer.BlockCopy(src, srcOffset, m_array, m_offset + Next(byteCount), byteCount);
            return this;
        }

        public ByteBuffer Put(ByteBuffer src)
        {
            CheckWritable();
            int count = src.Remaining();
            // src's position advances before this buffer's room is checked, so an overflow leaves
            // src moved past its bytes with nothing copied; Java checks first and leaves both
            // positions unchanged.
            System.Buffer.BlockCopy(src.m_array, src.m_offset + src.Next(count), m_array, m_offset + Next(count), count);
            return this;
        }

        public ByteBuffer Put(sbyte b)
        {
            CheckWritable();
            m_array[m_offset + Next(1)] = (byte)b;
            return this;
        }

        private void CheckWritable()
        {
            if (m_isReadOnly)
                throw new InvalidOperationException("ReadOnlyBufferException");
        }

        internal void PutBytes(int byteIndex, byte[] bytes)
        {
            CheckWritable();
            if (BitConverter.IsLittleEndian != (m_order == ByteOrder.LittleEndian))
                Array.Reverse(bytes);
            System.Buffer.BlockCopy(bytes, 0, m_array, m_offset + byteIndex, bytes.Length);
        }

        internal byte[] GetBytes(int byteIndex, int count)
        {
            var bytes = new byte[count];
            System.Buffer.BlockCopy(m_array, m_offset + byteIndex, bytes, 0, count);
            if (BitConverter.IsLittleEndian != (m_order == ByteOrder.LittleEndian))
                Array.Reverse(bytes);
            return bytes;
        }
    }
}
