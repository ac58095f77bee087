using System;
using System.ServiceModel.Channels;

namespace Renmevik.WebService.Client.Security
{
    /// <summary>
    /// The client side of the message security that ClientMessageSecurityBehavior applies: a login
    /// session holds a fresh symmetric key (sent to the service RSA-encrypted through SymetricKey,
    /// beside the credentials); once the service has answered with a security token, request bodies
    /// are encrypted with that key and carry the token in a header, and replies that carry the
    /// header are decrypted with it.
    /// </summary>
    public class ClientWebServiceSecurer
    {
        private const string SECURITY_HEADER_NAME = "DartSec";
        private const string TOKEN_NAMESPACE = "http://media.example/2010";

        private SecurityEncodingFull m_encoding;
        private Guid m_securityToken;

        public ClientWebServiceSecurer()
        {
            InitializeLoginSession();
        }

        /// <summary>
        /// Starts a new login session: a new symmetric key, and no token until the service gives one.
        /// </summary>
        public void InitializeLoginSession()
        {
            m_encoding = new SecurityEncodingFull();
            m_securityToken = Guid.Empty;
        }

        public Guid SecurityToken
        {
            get { return m_securityToken; }
            set { m_securityToken = value; }
        }

        /// <summary>
        /// Bodies are encrypted once the session has a token.
        /// </summary>
        public bool IsSecure
        {
            get { return m_securityToken != Guid.Empty; }
        }

        public string SymetricKey
        {
            get { return m_encoding.SymetricKey; }
        }

        public string BuildCryptedCredentials(string account, string password)
        {
            return m_encoding.BuildCryptedCredentials(account, password);
        }

        public string Encode(string data, bool alsoCompress)
        {
            return m_encoding.Encode(data, alsoCompress);
        }

        public string Decode(string data, bool alsoDecompress)
        {
            return m_encoding.Decode(data, alsoDecompress);
        }

        public string EncryptMessage(string body, bool alsoCompress)
        {
            return m_encoding.Encode(body, alsoCompress);
        }

        public string DecryptMessage(string body, bool isCompressed)
        {
            return m_encoding.Decode(body, isCompressed);
        }

        /// <summary>
        /// Adds the header that tells the service the body is encrypted for this token.
        /// </summary>
        public void AddSecurityHeader(ref Message message)
        {
            message.Headers.Add(MessageHeader.CreateHeader(SECURITY_HEADER_NAME, TOKEN_NAMESPACE, m_securityToken.ToString()));
        }

        /// <summary>
        /// True when the reply carries the security header, i.e. its body is encrypted.
        /// </summary>
        public bool ReadSecurityHeader(ref Message message)
        {
            return message.Headers.FindHeader(SECURITY_HEADER_NAME, TOKEN_NAMESPACE) != -1;
        }
    }
}
