// Stands in for Java.Nio.ShortBuffer (Mono.Android, java.nio.ShortBuffer): a short view on the
// remaining bytes of a ByteBuffer, in its byte order.
namespace Java.Nio
{
    public partial class ShortBuffer : Buffer
    {
        private readonly ByteBuffer m_bytes;
        private readonly int m_byteStart;

        internal ShortBuffer(ByteBuffer bytes)
            : base(bytes.Remaining() / 2)
        {
            m_bytes = bytes;
            m_byteStart = bytes.Position();
        }

        public short Get(int index)
        {
            return System.BitConverter.ToInt16(m_bytes.GetBytes(m_byteStart + 2 * CheckIndex(index, 1), 2), 0);
        }
    }
}
