/*
 * Acts as a WCF client endpoint behavior that registers itself as a message inspector and routes
 * credential building, encoding and message protection through one shared ClientWebServiceSecurer.
 * Outgoing requests get a client OS header and a compression marker, and, when the securer reports
 * a secure session, an encrypted body plus a security header. Non-fault replies get their body
 * decrypted, or only decompressed when marked compressed and not secured. Body rewriting
 * reserializes the whole message and builds a new one in ProcessMessageBody.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.IO.Compression;

namespace Renmevik.WebService.Client.Security
{
    public class ClientMessageSecurityBehavior : IClientMessageInspector, IEndpointBehavior
    {

        /// <summary>
        /// Holds the session state (security token, symmetric key, secure flag) read by the public
        /// helpers and by both inspector callbacks; one instance lives as long as this behavior.
        /// </summary>
        private ClientWebServiceSecurer m_securer;
        private const string SERVICE_NAMESPACE = "http://www.platform.example/2013/PlatformServices2013";

        // compression tag
        private const string COMPRESS_HEADER_NAME = "DartComp";
        /// <summary>
        /// Namespace of the compression marker header; the client OS header uses the same value.
        /// </summary>
        private const string TOKEN_NAMESPACE = "http://media.example/2010";

        public ClientMessageSecurityBehavior()
        {
            m_securer = new ClientWebServiceSecurer();
        }

        public void InitializeLoginSession()
        {
            m_securer.InitializeLoginSession();
        }

        public string BuildCryptedCredentials(string account, string password)
        {
            // Only null and empty are rejected; whitespace-only values pass through to the
            // securer.
            if (string.IsNullOrEmpty(account))
            {
                throw new ArgumentException("Account parameter is null or empty");
            }

            if (string.IsNullOrEmpty(password))
            {
                throw new ArgumentException("Password parameter is null or empty");
            }

            return m_securer.BuildCryptedCredentials(account, password);
        }

        public string Encode(string data, bool alsoCompress)
        {
            return m_securer.Encode(data, alsoCompress);
        }

        public string Decode(string data, bool alsoDecompress)
        {
            return m_securer.Decode(data, alsoDecompress);
        }

        public string SymetricKey
        {
            get
            {
                return m_securer.SymetricKey;
            }
        }

        public void SetSecurityToken(Guid securityToken)
        {
            m_securer.SecurityToken = securityToken;
        }

        #region IClientMessageInspector Members

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            if (reply.IsFault)
            {
                // error messages are sent unencrypted
                return;
            }

            // Read before the body is rewritten, because ProcessMessageBody builds a new message
            // and the lambdas below capture this flag.
            var isCompressed = HasCompressHeader(ref reply);

            if (m_securer.ReadSecurityHeader(ref reply))
            {
                // decrypt the incoming message
                ProcessMessageBody(ref reply, x => m_securer.DecryptMessage(x, isCompressed), true);
            }
            else
            {
                // the message is not encrypted but may still need to be decompressed
                ProcessMessageBody(ref reply, x => isCompressed ? Decompress(x) : x, true);
            }
        }

        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            // Both headers are added before the body is rewritten; ProcessMessageBody serializes
            // the full envelope, so they carry over into the rebuilt message.
            ClientOSBehavior.AddClientOSHeader(ref request);

            AddCompressHeader(ref request);
            if (m_securer.IsSecure)            
            {               
                ProcessMessageBody(ref request, x => m_securer.EncryptMessage(x, false), false); 
                // Added to the rebuilt message that ProcessMessageBody assigned back, after the
                // body is encrypted.
                m_securer.AddSecurityHeader(ref request);
            }
            // No correlation state is needed; AfterReceiveReply ignores its correlationState
            // argument.
            return null;
        }

        #endregion

        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
        {
            // Registers this same instance, so every call through the client runtime shares
            // m_securer.
            clientRuntime.MessageInspectors.Add(this);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion

        /// <summary>
        /// Writes the whole message into a MemoryStream, loads it as an XmlDocument, replaces the
        /// inner XML of the first SOAP 1.1 Body with transformBody's output, and rebuilds the
        /// message from the rewritten XML with the original message version.
        /// </summary>
        private static void ProcessMessageBody(ref Message message, Func<string, string> transformBody, bool remapError)
        {
            MemoryStream stream = new MemoryStream();
            XmlWriter xmlWriter = XmlWriter.Create(stream);
            message.WriteMessage(xmlWriter);

            xmlWriter.Flush();
            stream.Position = 0;

            XmlDocument doc = new XmlDocument();
            doc.Load(stream);

            XmlNamespaceManager xmlns = new XmlNamespaceManager(doc.NameTable);
            xmlns.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
            xmlns.AddNamespace("ns", SERVICE_NAMESPACE); 

            // The // axis finds a Body element at any depth; an envelope in the SOAP 1.2 namespace
            // would not match, and the method then returns without rebuilding.
            var body = doc.SelectSingleNode("//s:Body", xmlns);
            if (body == null)
            {
                return;
            }
            body.InnerXml = transformBody(body.InnerXml);

            // Reuses the same stream: truncating it to zero drops the original XML before the
            // rewritten document is written.
            stream.SetLength(0);
            xmlWriter = XmlWriter.Create(stream);
            doc.WriteTo(xmlWriter);
            xmlWriter.Flush();

            stream.Position = 0;
            XmlReader reader = XmlReader.Create(stream);

            message = Message.CreateMessage(reader, int.MaxValue, message.Version);
        }

        /// <summary>
        /// UTF-8 encodes the text, gzips it and returns Base64, the inverse of Decompress.
        /// </summary>
        private static string Compress(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);

            var gzippedStream = new System.IO.MemoryStream();

            // leaveOpen is true so the memory stream stays usable after the gzip stream is
            // disposed, which is when its final block is flushed.
            using (GZipStream gzip = new GZipStream(gzippedStream, CompressionMode.Compress, true))
            {
                gzip.Write(bytes, 0, bytes.Length);
            }

            // GetBuffer exposes the whole internal array, so only the first Length bytes are
            // encoded.
            return Convert.ToBase64String(gzippedStream.GetBuffer(), 0, (int)gzippedStream.Length);
        }

        private static string Decompress(string compressedText)
        {
            // Throws FormatException if the body is not valid Base64.
            var textBytes = Convert.FromBase64String(compressedText);

            using (var gzippedStream = new System.IO.MemoryStream(textBytes))
            {
                var unzippedStream = new MemoryStream();
                using (var gzip = new GZipStream(gzippedStream, CompressionMode.Decompress, true))
                {
                    gzip.CopyTo(unzippedStream);
                }
                return Encoding.UTF8.GetString(unzippedStream.GetBuffer(), 0, (int)unzippedStream.Length);
            }
        }

        private static void AddCompressHeader(ref Message message)
        {
            // The header carries the value 0; replies are checked only for its presence.
            var compressHeader = MessageHeader.CreateHeader(COMPRESS_HEADER_NAME, TOKEN_NAMESPACE, 0);
            message.Headers.Add(compressHeader);
        }

        private static bool HasCompressHeader(ref Message message)
        {
            // FindHeader returns -1 when the header is absent.
            return message.Headers.FindHeader(COMPRESS_HEADER_NAME, TOKEN_NAMESPACE) != -1;
        }
    }
}
