using System;

using Renmevik.Library.Base;
using Renmevik.Publishing.MediaConversionService;
using Renmevik.Component.Media;
using Renmevik.Model.Session;
using Renmevik.Model.WebSession;
using Renmevik.Model.LibraryExtension;
using Renmevik.Library.Publishing;
using Renmevik.Common;

namespace Renmevik.Model.RemotePresenter
{
	public class DocumentMediaConverter : DocumentMediaConverterBase
	{
		public DocumentMediaConverter(Document srcDocument, Document remoteDocument, IMediaManager mediaManager, IMediaConversionManager mediaConversionManager = null) 
			: base(mediaManager, mediaConversionManager)
		{
			m_srcDocument = srcDocument;
			m_remoteDocument = remoteDocument;
			State = BackgroundWorkerState.Initialized;
		}
		
		#region public methods
		public override void ClearFiles ()
		{
			// Nothing to clear, backup directory of presenter item share the same than remote document 
		}
		#endregion
		#region protected methods
		// Appropriate JobQueue is computed in Media[Conversion|Transfer]Visitor
		protected override void RemapMediaPaths()
		{
			// Convert media path of remote document: note that remapping is safe even if source and destination directories are identical.
			ConversionRemapVisitor media_visitor = new ConversionRemapVisitor(m_mediaConversionManager, m_mediaManager, m_conversionJobSessionId);
			media_visitor.Logger = Logger;
			m_remoteDocument.Accept(media_visitor);

			// Convert media path of source document. In this case the source and the destination
			// must be different
			m_srcDocument.Accept(media_visitor);
		}
			
		protected override void QueueConversionJobs()
		{
			// Conversion settings come from the settings retriever; running before they are set
			// raises here instead of queueing jobs with no profile.
			if (ConvertThumbnails && m_thumbnailSettings == null) {
				throw new InvalidOperationException("QueueTransferJobs: no thumbnail settings");
			}
			if (ConvertVideos && m_encodingProfiles == null) {
				throw new InvalidOperationException("QueueTransferJobs: no encoding profiles");			
			}
			
			MediaConversionVisitor visitor = new MediaConversionVisitor(m_mediaConversionManager, m_mediaManager, m_conversionJobSessionId)
			{
				Logger = Logger,
				EncodingProfiles = m_encodingProfiles,
				ThumbnailSettings = m_thumbnailSettings,
				ConvertThumbnails = ConvertThumbnails,
				ConvertVideos = ConvertVideos,
				DestinationFolder = DestinationFolder
			};
			m_remoteDocument.Accept (visitor);
			
			// Every conversion job in this session is subscribed, so progress and completion reach
			// the converter.
			foreach (var job in m_mediaConversionManager.GetJobsInSession(m_conversionJobSessionId)) {
				job.ConversionJobModified += OnConversionJobModified;
				job.ConversionJobFailed += OnConversionJobFailed;
				job.ConversionJobCompleted += OnConversionJobCompleted;
			}
		}
		#endregion
		#region private fields
		private Document m_srcDocument;
		private Document m_remoteDocument;
		#endregion
	}
}
