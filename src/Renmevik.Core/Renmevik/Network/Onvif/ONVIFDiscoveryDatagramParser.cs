using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Renmevik.Network.Onvif
{
    /// <summary>
    /// Reads one WS-Discovery datagram (a ProbeMatch answering a probe, or a Hello a device sends
    /// when it joins): the endpoint reference, the transport addresses (XAddrs), the scopes and the
    /// name found in the onvif://www.onvif.org/name/ scope. Throws FormatException when the
    /// datagram holds neither.
    /// </summary>
    public class ONVIFDiscoveryDatagramParser
    {
        public ONVIFDiscoveryDatagramParser(byte[] datagram)
            : this(Encoding.UTF8.GetString(datagram))
        {
        }

        public ONVIFDiscoveryDatagramParser(string datagram)
        {
            XElement match;
            try
            {
                match = XDocument.Parse(datagram).Descendants().FirstOrDefault(e => e.Name.LocalName == "ProbeMatch" || e.Name.LocalName == "Hello");
            }
            catch (System.Xml.XmlException e)
            {
                throw new FormatException("not a discovery datagram", e);
            }
            if (match == null)
            {
                throw new FormatException("the datagram holds no ProbeMatch nor Hello");
            }

            XElement endPointReference = Child(match, "EndpointReference");
            XElement address = (endPointReference != null) ? Child(endPointReference, "Address") : null;
            EndPointReferenceAddr = (address != null) ? address.Value.Trim() : null;

            Scopes = Split(Child(match, "Scopes"));

            List<Uri> xAddrs = new List<Uri>();
            foreach (string xAddr in Split(Child(match, "XAddrs")))
            {
                Uri uri;
                if (Uri.TryCreate(xAddr, UriKind.Absolute, out uri))
                {
                    xAddrs.Add(uri);
                }
            }
            XAddrs = xAddrs.ToArray();

            foreach (string scope in Scopes)
            {
                Uri scopeUri;
                if (Uri.TryCreate(scope, UriKind.Absolute, out scopeUri) &&
                    string.Compare(scopeUri.Scheme, "onvif", StringComparison.InvariantCultureIgnoreCase) == 0 &&
                    string.Compare(scopeUri.Host, "www.onvif.org", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    string[] pathparts = scopeUri.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                    if (pathparts.Length > 1 && string.Compare(pathparts[0], "name", StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        Name = Uri.UnescapeDataString(pathparts[1]);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The device's endpoint reference (urn:uuid:...): its identity across address changes.
        /// </summary>
        public string EndPointReferenceAddr { get; private set; }

        /// <summary>
        /// The absolute device service addresses; empty when the datagram gave none.
        /// </summary>
        public Uri[] XAddrs { get; private set; }

        public string[] Scopes { get; private set; }

        /// <summary>
        /// The unescaped name scope, null without one.
        /// </summary>
        public string Name { get; private set; }

        private static XElement Child(XElement parent, string localName)
        {
            return parent.Elements().FirstOrDefault(e => e.Name.LocalName == localName);
        }

        private static string[] Split(XElement element)
        {
            return (element == null) ? new string[0] : element.Value.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
