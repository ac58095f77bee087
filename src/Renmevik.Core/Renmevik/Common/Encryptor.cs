using Renmevik.WebService.Client.Security;

namespace Renmevik.Common
{
    /// <summary>
    /// Encrypts short texts (credentials, client domain, stored settings) with the symmetric
    /// cipher of SecurityEncodingFull under a key fixed in the program, so that what Encrypt gives
    /// Decrypt reads back.
    /// </summary>
    public static class Encryptor
    {
        private static readonly byte[] KEY = new byte[] { 0x52, 0x65, 0x6e, 0x6d, 0x65, 0x76, 0x69, 0x6b, 0x2e, 0x43, 0x6f, 0x6d, 0x6d, 0x6f, 0x6e, 0x2e, 0x45, 0x6e, 0x63, 0x72, 0x79, 0x70, 0x74, 0x6f };

        public static string Encrypt(string text)
        {
            return new SecurityEncodingFull(null, KEY).Encode(text, false);
        }

        public static string Decrypt(string text)
        {
            return new SecurityEncodingFull(null, KEY).Decode(text, false);
        }
    }
}
