/*
 * Holds the request, response, response stream and a 0x40000-byte (262,144) buffer that
 * BackgroundDownloadJob reuses for every packet; the request, response and stream are replaced on
 * each retry.
 */
namespace Renmevik.Publishing.BackgroundTransferService
{
    using System.IO;
    using System.Net;

    public class WebRequestState
    {
        private byte[] m_buffer = new byte[PACKET_SIZE];

        public byte[] Buffer
        {
            get { return m_buffer; }
            internal set { m_buffer = value; }
        }

        public HttpWebRequest Request{ get; set;}
        public HttpWebResponse Response { get; set; }
        public Stream StreamResponse { get; set; }
        public int BytesRead { get; set; }

        const int PACKET_SIZE = 0x40000;
    }
}
