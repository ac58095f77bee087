using System;
using System.Text;

namespace Renmevik.Common
{
    /// <summary>
    /// Writes a Guid as a number in a base from 2 to 64, most significant digit first: digits, upper
    /// case, lower case, then "+/" (or "-_" with the safe alphabet, for names and URLs).
    /// </summary>
    public static class BaseXEncoding
    {
        private const string DIGITS = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

        public static string EncodeToBase(Guid value, int toBase, bool useSafeAlphabet = false)
        {
            if (toBase < 2 || toBase > 64)
                throw new ArgumentOutOfRangeException("toBase");

            string alphabet = DIGITS + (useSafeAlphabet ? "-_" : "+/");

            // The 16 bytes read as one big-endian number, divided by the base until nothing is left.
            byte[] number = value.ToByteArray();
            Array.Reverse(number);
            StringBuilder digits = new StringBuilder();
            bool isZero;
            do
            {
                int remainder = 0;
                isZero = true;
                for (int i = 0; i < number.Length; i++)
                {
                    int current = (remainder << 8) | number[i];
                    number[i] = (byte)(current / toBase);
                    remainder = current % toBase;
                    isZero &= number[i] == 0;
                }
                digits.Insert(0, alphabet[remainder]);
            }
            while (!isZero);

            return digits.ToString();
        }
    }
}
