/*
 * Builds a Document whose factory hands drawing-document and device-track-extension creation to
 * two inner factories; members not overridden here keep DefaultFactory behaviour.
 */
using System;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.LocalPresenter;

namespace Renmevik.Library.Publishing
{
	public class DocumentDeserializer : Document
	{
		public DocumentDeserializer (IMediaManager mediaManager): base(new DocumentDeserializerFactory(mediaManager))
		{	
		}
	}
	
	public class DocumentDeserializerFactory : DefaultFactory
	{
		public DocumentDeserializerFactory (IMediaManager mediaManager)
		{
			m_ddwFactory = new DrawingDocumentWrapperFactory ();
			// Only this inner factory receives the media manager; the drawing wrapper factory is
			// built without arguments.
			m_dteFactory = new DeviceTrackExtensionFactory(mediaManager);
		}

		public override IDrawingDocument CreateDrawingDocument ()
		{
			return m_ddwFactory.CreateDrawingDocument ();
		}
		
		public override IDeviceTrackExtension CreateDeviceTrackExtension (Guid kind)
		{
			// Passes the kind Guid through unchanged to the inner factory.
			return m_dteFactory.CreateDeviceTrackExtension(kind);
		}
		
		DrawingDocumentWrapperFactory	m_ddwFactory;
		DeviceTrackExtensionFactory	m_dteFactory;
	}
	
}
