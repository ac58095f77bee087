// Stands in for Java.Util.Arrays (Mono.Android, java.util.Arrays): comparing and copying byte arrays.
namespace Java.Util
{
    public static partial class Arrays
    {
        public static bool Equals(byte[] a, byte[] b)
        {
            if (a == null || b == null)
                return a == b;
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// A copy of length newLength: truncated, or padded with zeros.
        /// </summary>
        public static byte[] CopyOf(byte[] original, int newLength)
        {
            var copy = new byte[newLength];
            System.Array.Copy(original, copy, System.Math.Min(original.Length, newLength));
            return copy;
        }
    }
}
