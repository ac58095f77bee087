/*
 * Works as a WCF client endpoint behavior that registers itself as a message inspector. Before
 * each outgoing request, BeforeSendRequest draws a new 16-byte nonce and takes the current UTC
 * time shifted by the clock offset. It then adds a Security header whose UsernameToken carries the
 * user name, the ComputePasswordDigest digest, the nonce and the creation time. Username, Password
 * and DeltaTimeBetweenClocks are read on each request, so changes take effect from the next call.
 */
using System;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Xml;

namespace Renmevik.Network.Onvif
{
    /// <summary>
    /// Adds a WS-Security UsernameToken with a password digest to every request of the client it
    /// is added to. The token's creation time is given in the device's clock: the local UTC time
    /// plus DeltaTimeBetweenClocks (TimeSpan.MaxValue, not measured, counts as no offset).
    /// </summary>
    public class WSUsernameTokenBehavior : IEndpointBehavior, IClientMessageInspector
    {
        private const string WSSE_NAMESPACE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private const string WSU_NAMESPACE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private const string PASSWORD_DIGEST_TYPE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest";
        private const string BASE64_ENCODING_TYPE = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary";

        public WSUsernameTokenBehavior()
        {
            // MaxValue marks the offset as unknown, so no correction is applied until a caller
            // sets a measured one.
            DeltaTimeBetweenClocks = TimeSpan.MaxValue;
        }

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// Added to the local UTC time to get the device's time: a device 90 seconds ahead takes
        /// +00:01:30, so a token made at 10:00:00 local UTC says 10:01:30.
        /// </summary>
        public TimeSpan DeltaTimeBetweenClocks { get; set; }

        #region IEndpointBehavior

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Only the client side does anything: adding this instance to the inspectors is what
            // makes BeforeSendRequest run.
            clientRuntime.MessageInspectors.Add(this);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion

        #region IClientMessageInspector

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            DateTime created = DateTime.UtcNow;
            // The sentinel must be skipped, not added, because DateTime plus TimeSpan.MaxValue is
            // out of range and would throw.
            if (DeltaTimeBetweenClocks != TimeSpan.MaxValue)
            {
                created += DeltaTimeBetweenClocks;
            }
            // A fresh nonce from the cryptographic generator for every request, so two tokens made
            // in the same millisecond still differ.
            byte[] nonce = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(nonce);
            }
            // Null credentials go out as empty strings, which keeps Encoding.GetBytes in the
            // digest from receiving null.
            request.Headers.Add(new UsernameTokenHeader(Username ?? string.Empty, Password ?? string.Empty, nonce, created));
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        #endregion

        /// <summary>
        /// Password digest of the username token profile: Base64(SHA-1(nonce + created + password)).
        /// </summary>
        public static string ComputePasswordDigest(byte[] nonce, string created, string password)
        {
            // The creation time is hashed as the exact string written in the Created element, so
            // the receiver can rebuild the same bytes.
            byte[] createdBytes = Encoding.UTF8.GetBytes(created);
            byte[] passwordBytes = Encoding.UTF8.GetBytes(password);
            // Nonce, created and password are laid end to end in that order: a 16-byte nonce, the
            // 24-character created string and an 8-character ASCII password make 48 bytes.
            byte[] all = new byte[nonce.Length + createdBytes.Length + passwordBytes.Length];
            Buffer.BlockCopy(nonce, 0, all, 0, nonce.Length);
            Buffer.BlockCopy(createdBytes, 0, all, nonce.Length, createdBytes.Length);
            Buffer.BlockCopy(passwordBytes, 0, all, nonce.Length + createdBytes.Length, passwordBytes.Length);
            using (SHA1 sha1 = SHA1.Create())
            {
                return Convert.ToBase64String(sha1.ComputeHash(all));
            }
        }

        private class UsernameTokenHeader : MessageHeader
        {
            private readonly string m_username;
            private readonly string m_password;
            private readonly byte[] m_nonce;
            private readonly string m_created;

            public UsernameTokenHeader(string username, string password, byte[] nonce, DateTime created)
            {
                m_username = username;
                m_password = password;
                m_nonce = nonce;
                // Formatted once with the invariant culture, so the digest and the Created element
                // share the same text; T and Z are copied literally, and the time is already UTC.
                m_created = created.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture);
            }

            public override string Name
            {
                get { return "Security"; }
            }

            public override string Namespace
            {
                get { return WSSE_NAMESPACE; }
            }

            protected override void OnWriteStartHeader(XmlDictionaryWriter writer, MessageVersion messageVersion)
            {
                writer.WriteStartElement("wsse", Name, Namespace);
                // Declares the wsu prefix on the Security element so the Created element inside it
                // can use that prefix.
                writer.WriteXmlnsAttribute("wsu", WSU_NAMESPACE);
            }

            protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
            {
                writer.WriteStartElement("wsse", "UsernameToken", WSSE_NAMESPACE);
                writer.WriteElementString("wsse", "Username", WSSE_NAMESPACE, m_username);
                writer.WriteStartElement("wsse", "Password", WSSE_NAMESPACE);
                writer.WriteAttributeString("Type", PASSWORD_DIGEST_TYPE);
                writer.WriteString(ComputePasswordDigest(m_nonce, m_created, m_password));
                writer.WriteEndElement();
                writer.WriteStartElement("wsse", "Nonce", WSSE_NAMESPACE);
                writer.WriteAttributeString("EncodingType", BASE64_ENCODING_TYPE);
                writer.WriteString(Convert.ToBase64String(m_nonce));
                writer.WriteEndElement();
                writer.WriteElementString("wsu", "Created", WSU_NAMESPACE, m_created);
                // Closes UsernameToken; the Security element opened in OnWriteStartHeader is
                // closed by the base header writer.
                writer.WriteEndElement();
            }
        }
    }
}
