/*
 * Supplies a document with drawing documents and device track extensions by forwarding those two
 * creation calls to the two factories built in its constructor. Both factories are created once
 * per instance, and the extension factory keeps the given media manager.
 */
using System;
using Renmevik.Library.Base;
using Renmevik.Model.LibraryExtension;
using Renmevik.Model.Session;

namespace Renmevik.Model.LibraryExtension
{
	public class DocumentDeserializerFactory : DefaultFactory
	{
        public DocumentDeserializerFactory(IMediaManager mediaManager)
        {
            m_ddwFactory = new DrawingDocumentWrapperFactory();
            m_dteFactory = new DeviceTrackExtensionFactory(mediaManager);
	}

		public override IDrawingDocument CreateDrawingDocument() {
			return m_ddwFactory.CreateDrawingDocument();
		}
		public override IDeviceTrackExtension CreateDeviceTrackExtension(Guid kind) {
            return m_dteFactory.CreateDeviceTrackExtension(kind);
		}

        DrawingDocumentWrapperFactory m_ddwFactory;
        DeviceTrackExtensionFactory m_dteFactory;
    }
}
