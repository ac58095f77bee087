/*
 * Adds a header named ClientOSFact carrying the fixed value FullWindows to an outgoing message;
 * ClientMessageSecurityBehavior calls it first in BeforeSendRequest, before any body encryption.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;

namespace Renmevik.WebService.Client.Security
{
    static class ClientOSBehavior
    {
        private const string CLIENT_OS = "FullWindows";

        private const string CLIENT_OS_HEADER_NAME = "ClientOSFact";
        private const string SERVICE_NAMESPACE = "http://media.example/2010";

        public static void AddClientOSHeader(ref Message message)
        {
            MessageHeader header = MessageHeader.CreateHeader(ClientOSBehavior.CLIENT_OS_HEADER_NAME, ClientOSBehavior.SERVICE_NAMESPACE, CLIENT_OS);
            message.Headers.Add(header);
        }
    }
}
