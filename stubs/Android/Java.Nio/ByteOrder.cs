// Stands in for Java.Nio.ByteOrder (Mono.Android, java.nio.ByteOrder): big- or little-endian.
namespace Java.Nio
{
    public sealed partial class ByteOrder : Java.Lang.Object
    {
        public static readonly ByteOrder BigEndian = new ByteOrder("BIG_ENDIAN");
        public static readonly ByteOrder LittleEndian = new ByteOrder("LITTLE_ENDIAN");

        private readonly string m_name;

        private ByteOrder(string name)
        {
            m_name = name;
        }

        /// <summary>
        /// The byte order of this machine.
        /// </summary>
        public static ByteOrder NativeOrder()
        {
            return System.BitConverter.IsLittleEndian ? LittleEndian : BigEndian;
        }

        public override string ToString()
        {
            return m_name;
        }
    }
}
