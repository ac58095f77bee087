/*
 * Thrown by the message classes' ReadXml methods whenever parsing fails; it carries no message or
 * inner exception.
 */
using System;

namespace Renmevik.MediaServerUploadService.Core
{
    public class BadXMLFormatException : Exception
    {
        public BadXMLFormatException()
            : base()
        {
        }
    }

}
