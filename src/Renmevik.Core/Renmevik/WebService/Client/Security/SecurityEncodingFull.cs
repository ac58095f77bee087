using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Renmevik.WebService.Client.Security
{
	/// <summary>
	/// Encryption helper class. Constructor can generate a random symetric key or it can take one as a parameter.
	/// </summary>
	public class SecurityEncodingFull
	{
		#region Members
		/// <summary>
		/// Block size used by the cryptographic functions. 
		/// </summary>
		private const int BLOCK_SIZE = 128;
		/// <summary>
		/// Size of the AES symetric key. Compile time constant.
		/// </summary>
		private const int SYMETRIC_KEY_SIZE = 192;
		/// <summary>
		/// Size of the AES symetric key, but in byte size instead of bits size.
		/// </summary>
		private const int SYMETRIC_KEY_SIZE_IN_BYTES = SYMETRIC_KEY_SIZE >> 3;

		/// <summary>
		/// Encoding utility.
		/// </summary>
		private System.Text.UTF8Encoding m_stringEncoder;

		/// <summary>
		/// Symetric encryption algoritm.
		/// </summary>
		private System.Security.Cryptography.Rijndael m_symetricCryptor;

		/// <summary>
		/// Initialization vector used to reset the chaining of the symetric block encryption.
		/// </summary>
		private static readonly byte[] IV = new byte[] { 0x84, 0x10, 0x18, 0x6c, 0x13, 0x0c, 0xd6, 0xbe, 0x84, 0x10, 0x18, 0x6c, 0x13, 0x0c, 0xd6, 0xbe };

		/// <summary>
		/// Size of the asymetric RSA key. Compile time constant.
		/// </summary>
		private const int RSA_KEY_LENGTH = 2048;
		/// <summary>
		/// Maximum number of bytes, significant in the target of the asymetric encryption. Compile time constant.
		/// </summary>
		private const int RSA_MAX_INPUT_BYTE_LENGTH = 117;

		/// <summary>
		/// Asymetric encryption engine.
		/// </summary>
		private System.Security.Cryptography.RSACryptoServiceProvider m_asymetricCryptor;
		#endregion


		/// <summary>
		/// Public key of the asymetric RSA key pair solely used to encrypt the symetric key and the user credentials. The paired private key manages the rest of the cipher operation.
		/// </summary>
		public const string PUBLIC_RSA_KEY = "<RSAKeyValue>" +
	"<Modulus>" +
		"xgSISZNppKFs8u6f/i2g9igqjp6Ce0Pg/gTr3yTvIfJNyUrqdrdbkAmf" +
		"oc7x/S0ZScVwp22qGakkjeICq0dEtQ7aD+TVWfr9YIfh2v+4X41Rmud2" +
		"1IN66oOyBctwcCN1v9s+vgZY0b3+43iEIOs/0oB8VBTewSmPoAc4kk5G" +
		"R4Ua2XcWEoaX4e/qud6z7fFK1QgvggKaelpsNwLQlf1aPEmnzV2py7Ev" +
		"ColYIlB/emR6pO/PkkTrUPsbTQL9eVdrznUuELtL6ntWre4TMh6KwD4b" +
		"MFtkXoJwyh696QKaeKpNup/xxfXm9Mg8OoXRdTQrLRVA3KS+A2KYLJNv" +
		"HB5iTQ==" +
		"</Modulus>" +
		"<Exponent>AQAB</Exponent>" +
		"</RSAKeyValue>";
		/// <summary>
		/// Constructor that generates a random symetric key.
		/// </summary>
		public SecurityEncodingFull()
		{
			InitializeSymetricCryptor(null);
			InitializeRSAEncryptorWithKey(PUBLIC_RSA_KEY);
		}

		/// <summary>
		/// Constructor that uses a provided symetric key.
		/// </summary>
		public SecurityEncodingFull(string publicRSAKey, byte[] symetricKey)
		{
			// A null key falls back to a generated one. A supplied key replaces KeySize with its
			// own length, and lengths the algorithm does not accept throw.
			InitializeSymetricCryptor(symetricKey);
			InitializeRSAEncryptorWithKey(publicRSAKey);
		}

		#region Public interface
		/// <summary>
		/// Return the current symetric key.
		/// </summary>
		public string SymetricKey
		{
			get
			{
				// The key is encrypted again on every read. PKCS#1 v1.5 padding is randomized, so
				// each call returns a different string for the same key.
				return Convert.ToBase64String(EncryptDataAsymetric(m_symetricCryptor.Key), Base64FormattingOptions.None);
			}
		}

		/// <summary>
		/// Build a XML structure containing the account and password of the current user, 
		/// encrypt it and return its string representation.
		/// </summary>
		/// <param name="account">User name</param>
		/// <param name="password">Password, which should be a PBKDF2 of the original password.</param>
		/// <returns>User credentials are XML formatted, escaped and encrypted and ready for the header.</returns>
		public string BuildCryptedCredentials(string account, string password)
		{
			// Escaping stops markup characters in either value from breaking the XML built below.
			string strAccount = System.Security.SecurityElement.Escape(account);
			string strPassword = System.Security.SecurityElement.Escape(password);

			// The budget of 65 is counted in escaped characters, so "&" counts as 5. For example,
			// account 10 and password 20 give (65-30)/2 = 17.
			int randomCount = (65 - strAccount.Length - strPassword.Length) / 2; // divide the remaining field size with 2 to fill in around the accounts and password values
			if (randomCount < 0)
			{
				throw new ArgumentOutOfRangeException("length of account + password is too long");
			}
			// The count is 0 only when the escaped lengths add up to 64 or 65. It is then raised
			// to 2 bytes.
			if (randomCount == 0)
				randomCount = 2; // if everything is empty, we need at least 1 random character
			int minRandom = 10;
			// Below 10, the front gets half, rounded down. For a count of 5, the front gets 2
			// bytes and the end gets 3.
			if (minRandom > randomCount)
				minRandom = randomCount / 2; // for very small accounts, we reduce the random content to keep a 'valid' (==w/ field content) length

			RandomNumberGenerator rg = RandomNumberGenerator.Create();

			// Sizes are in bytes, and each byte becomes two hex characters. Continuing the
			// example, the front gets 10 bytes (20 chars) and the end gets 7 bytes (14 chars).
			string rndFront = CreateRandom(rg, minRandom);
			string rndAfter = CreateRandom(rg, randomCount - minRandom);
			
			// random front and end parts around the credentials
			string encryptable = String.Format(
				"<m>" +
					"<r>{0}</r>" +
					"<a>{1}</a>" +
					"<p>{2}</p>" +
					"<s>{3}</s>"
				+ "</m>", rndFront, strAccount, strPassword, rndAfter);
			
			// Encrypt the headers ... NO COMPRESSION
			return this.Encode(encryptable, false);
		}
		#endregion

		#region Symetric encryption methods

		/// <summary>
		/// Encodes the content given as a parameter. It can optionally precompress the data using GZip compression.
		/// This function supports encrypting large amounts of data. CBC encryption. 
		/// The initial state of the system will be reset following a successfull encryption.
		/// </summary>
		/// <param name="data">the full (uncompressed) string which should be encoded</param>
		/// <param name="alsoCompress">does the data need to be compressed before being encrypted.</param>
		/// <returns></returns>
		public string Encode(string data, bool alsoCompress)
		{
			byte[] dataBytes = m_stringEncoder.GetBytes(data);

			System.IO.MemoryStream memCompressBuffer = null;
			byte[] dataToEncode = dataBytes;
			int dataToEncodeLength = dataBytes.Length;

			if (alsoCompress)
			{
				memCompressBuffer = new System.IO.MemoryStream();

				// leaveOpen keeps the buffer usable. Disposing the gzip stream writes its final
				// bytes before the buffer is read.
				using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(memCompressBuffer, System.IO.Compression.CompressionMode.Compress, true))
				{
					gzip.Write(dataBytes, 0, dataBytes.Length);
				}

				// GetBuffer can be longer than the data, so only Length bytes are encrypted.
				dataToEncode = memCompressBuffer.GetBuffer();

				dataToEncodeLength = (int)memCompressBuffer.Length;
			}

			ICryptoTransform encrypt = m_symetricCryptor.CreateEncryptor();

			System.IO.MemoryStream encrypted = new System.IO.MemoryStream();
			System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(encrypted, encrypt, CryptoStreamMode.Write);
			cs.Write(dataToEncode, 0, dataToEncodeLength);
			// This writes the PKCS7 padding and rounds the output up to the next 16 bytes. For
			// example, 30 bytes become 32, and 32 become 48.
			cs.FlushFinalBlock();

			
			// We need to copy the buffer prior to closing the stream - this also implies a GetBuffer() operation that could return a larger buffer for the purpose of optimization ...
			string retStr = Convert.ToBase64String(encrypted.GetBuffer(), 0, (int)encrypted.Length, Base64FormattingOptions.None);
			
			// done
			encrypted.Close();
			cs.Close();

			// return the result
			return retStr;
		}

		/// <summary>
		/// Decodes the content given as a parameter. It can optionally post decompress the data using GZip compression.
		/// This function supports decrypting large amounts of data. CBC decryption. 
		/// The initial state of the system will be reset following a successfull decryption.
		/// </summary>
		/// <param name="data">the encrypted and eventually compressed input data to decrypt.</param>
		/// <param name="decompress">if true, the data needs to be decompressed after decryption.</param>
		/// <returns>Returns the decrypted data.</returns>
		public string Decode(string data, bool decompress)
		{
			// Invalid base64 throws here. A wrong key or bad padding throws later, during Read.
			byte[] dataDecoded = Convert.FromBase64String(data);

			ICryptoTransform decrypter = m_symetricCryptor.CreateDecryptor();
			CryptoStream decrypted = new CryptoStream(new System.IO.MemoryStream(dataDecoded, false), decrypter, CryptoStreamMode.Read);
			System.IO.MemoryStream fullData = new System.IO.MemoryStream();

			// will allocate internal memory blocks as necessary ... no need to pre-expand
			const int BYTEBLOCK_SIZE = 128;
			byte[] readBlock = new byte[BYTEBLOCK_SIZE];
			int read = 0;
			while (true)
			{
				// Read returns 0 only at the end of the stream. The padding is stripped from the
				// last block.
				read = decrypted.Read(readBlock, 0, BYTEBLOCK_SIZE);
				if (read != 0)
					fullData.Write(readBlock, 0, read);
				else
					break;
			}

			if (decompress)
			{
				// Writing left the position at the end, so it is rewound before the gzip stream
				// reads.
				fullData.Position = 0;
				System.IO.MemoryStream decompressedData = new System.IO.MemoryStream();
				using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(fullData, System.IO.Compression.CompressionMode.Decompress, true))
				{
					gzip.CopyTo(decompressedData);
				}

				// Only Length bytes are decoded, because GetBuffer can include unused capacity.
				return m_stringEncoder.GetString(decompressedData.GetBuffer(), 0, (int)decompressedData.Length);
			}

			return m_stringEncoder.GetString(fullData.GetBuffer(), 0, (int)fullData.Length);
		}
		#endregion

		#region Initialization

		/// <summary>
		/// Initializes the symetric crypting algorithm and its components and parameters.
		/// </summary>
		/// <param name="symetricKey">A user supplyable symetric key, NULL if a key needs to be generated.</param>
		private void InitializeSymetricCryptor(byte[] symetricKey)
		{
			// Set up the encoding used to parse strings
			m_stringEncoder = new System.Text.UTF8Encoding();

			m_symetricCryptor = new System.Security.Cryptography.RijndaelManaged();

			// set the size of the crypter block.
			m_symetricCryptor.BlockSize = BLOCK_SIZE;
			// Setting KeySize discards any key, so it must come before GenerateKey, which then
			// produces 24 bytes.
			m_symetricCryptor.KeySize = SYMETRIC_KEY_SIZE;
			m_symetricCryptor.Mode = System.Security.Cryptography.CipherMode.CBC;
			m_symetricCryptor.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
			// The IV must match the 128-bit block set above (16 bytes). It is fixed, so it is
			// never sent with the ciphertext, and both sides must use the same one.
			m_symetricCryptor.IV = IV;

			if (symetricKey == null)
			{
				// Generate a random symetric key.
				m_symetricCryptor.GenerateKey();
			}
			else
			{
				m_symetricCryptor.Key = symetricKey;
			}
		}

		/// <summary>
		/// Initialize the asymetric encryption engine with the given RSA key.
		/// </summary>
		/// <param name="keyInXml">RSA public XML string encoded key.</param>
		private void InitializeRSAEncryptorWithKey(string keyInXml)
		{
			m_asymetricCryptor = new System.Security.Cryptography.RSACryptoServiceProvider();
			// With a null or empty key, the provider keeps a key pair it creates itself instead of
			// the given public key.
			if (!string.IsNullOrEmpty(keyInXml))
			{
				m_asymetricCryptor.FromXmlString(keyInXml);
			}
		}

		/// <summary>
		/// Encrypt a bunch of data using the underlying public key given to it. The returned asymetrically encrypted data can also be decrypted with a paired private key.
		/// </summary>
		/// <param name="data2Encrypt">Data which should be encrypted.</param>
		/// <returns>An asymetric representation of the same data which can only be decrypted using the associated private key.</returns>
		public byte[] EncryptDataAsymetric(byte[] data2Encrypt)
		{
			// This limit is checked whatever key was loaded. A 24-byte symmetric key passes it.
			if (data2Encrypt.Length > RSA_MAX_INPUT_BYTE_LENGTH)
			{
				throw new Exception("Input array length is too long for RSA encoding (currently not implemented)");
			}

			// false selects PKCS#1 v1.5 padding instead of OAEP, so the holder of the private key
			// must decrypt with the same padding.
			return m_asymetricCryptor.Encrypt(data2Encrypt, false);
		}
		#endregion

		/// <summary>
		/// Generate a random HEX string.
		/// </summary>
		/// <param name="rg"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		static private string CreateRandom(RandomNumberGenerator rg, int size)
		{
			// A size of 0 yields an empty string.
			byte[] buffer = new byte[size];
			rg.GetBytes(buffer);
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < buffer.Length; i++)
			{
				sb.Append(buffer[i].ToString("x2"));
			}
			return sb.ToString();
		}
	}

}
