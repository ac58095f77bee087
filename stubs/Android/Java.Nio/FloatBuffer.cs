// Stands in for Java.Nio.FloatBuffer (Mono.Android, java.nio.FloatBuffer): a float view on the
// remaining bytes of a ByteBuffer, in its byte order.
namespace Java.Nio
{
    public partial class FloatBuffer : Buffer
    {
        private readonly ByteBuffer m_bytes;
        private readonly int m_byteStart;

        internal FloatBuffer(ByteBuffer bytes)
            : base(bytes.Remaining() / 4)
        {
            m_bytes = bytes;
            m_byteStart = bytes.Position();
        }

        public FloatBuffer Put(float[] src)
        {
            foreach (float f in src)
                m_bytes.PutBytes(m_byteStart + 4 * Next(1), System.BitConverter.GetBytes(f));
            return this;
        }

        public float Get(int index)
        {
            return System.BitConverter.ToSingle(m_bytes.GetBytes(m_byteStart + 4 * CheckIndex(index, 1), 4), 0);
        }
    }
}
