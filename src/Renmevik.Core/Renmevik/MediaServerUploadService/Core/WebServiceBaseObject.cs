/*
 * Gives XML-serializable objects two string round trips, both built on the subclass's ReadXml and
 * WriteXml: plain XML text, and XML that is gzip-compressed and then Base64-encoded. Each Create
 * method fills the existing instance in place through ReadXml, so it expects text produced by the
 * matching Get method. The file also defines an exception type that carries an error code
 * alongside its message.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace Renmevik.MediaServerUploadService.Core
{
    public abstract class WebServiceBaseObject
    {
        public abstract void ReadXml(XmlReader reader);

        public abstract void WriteXml(XmlWriter writer);

        public string GetSerializedStringForm()
        {
            using (StringWriter sw = new StringWriter())
            {
                // The writer is disposed before sw.ToString() is read, so all buffered output is
                // in the StringWriter. Default settings emit an XML declaration, which over a
                // StringWriter names utf-16.
                using (XmlWriter writer = XmlWriter.Create(sw))
                {
                    this.WriteXml(writer);
                    writer.Flush();
                }

                return sw.ToString();
            }
        }

        public void CreateFromSerializedStringForm(string serializedForm)
        {
            using (StringReader sr = new StringReader(serializedForm))
            {
                using (XmlReader reader = XmlReader.Create(sr))
                {
                    this.ReadXml(reader);
                }
            }
        }

        public string GetCompressedSerializedStringForm()
        {
            using (MemoryStream ms = new MemoryStream())
            {
                var settings = new XmlWriterSettings
                {
                    OmitXmlDeclaration = true
                };

                // Save the node to a MemoryStream
                using (XmlWriter xw = XmlWriter.Create(ms, settings))
                {
                    this.WriteXml(xw);
                    xw.Flush();

                    // Compress the memory stream we just saved the node to into another memory stream
                    MemoryStream zipped = new MemoryStream();
                    // leaveOpen is true because disposing the GZipStream writes the gzip footer
                    // but must not close zipped, which is read after the block. GetBuffer can be
                    // longer than the data, so ms.Length bounds the bytes compressed.
                    using (GZipStream zip = new GZipStream(zipped, CompressionMode.Compress, true))
                    {
                        zip.Write(ms.GetBuffer(), 0, (int)ms.Length);
                    }

                    return Convert.ToBase64String(zipped.GetBuffer(), 0, (int)zipped.Length);
                }
            }
        }

        public void CreateFromCompressedSerializedStringForm(string compressedText)
        {
            using (MemoryStream real = new MemoryStream(Convert.FromBase64String(compressedText)))
            {
                MemoryStream unzipped = new MemoryStream();
                using (GZipStream gz = new GZipStream(real, CompressionMode.Decompress, true))
                {
                    gz.CopyTo(unzipped);
                }

                // Copying leaves unzipped at its end, so it is rewound before the reader starts.
                unzipped.Position = 0;
                using (XmlReader reader = XmlReader.Create(unzipped))
                {
                    this.ReadXml(reader);
                }
            }
        }
    }

    public class UploadServiceException : Exception
    {
      
        internal UploadServiceException(MediaServerUploadServiceCoreErrors.ErrorCodes code, string msg) : base(msg)
        {
            this.Code = code;
        }

        public MediaServerUploadServiceCoreErrors.ErrorCodes Code { get; private set; }

        /// <summary>
        /// Appends the code to the base text. A message 'bad input' gives 'bad input (Error code is
        /// ', then the code's enum name, or its number if it has no name, then ')'.
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format("{0} (Error code is {1})", base.Message, this.Code);
            }
        }
    }
}
