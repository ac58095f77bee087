/*
 * Drives one document through media conversion using two visitors over the same conversion session
 * id. QueueConversionJobs checks settings, lets a MediaConversionVisitor create jobs and
 * subscribes this converter to every job in the session. RemapMediaPaths lets a
 * ConversionRemapVisitor write converted paths back into the document.
 */
using System;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.MediaConversionService;


namespace Renmevik.Library.Publishing
{
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly",
		Justification="Base class implements dispose pattern")]
	public class DocumentMediaConverter : DocumentMediaConverterBase
	{
		#region Constructor
		public DocumentMediaConverter(Document document, IMediaManager mediaManager, IMediaConversionManager mediaConversionManager = null)
			: base(mediaManager, mediaConversionManager)
		{
			m_sourceDocument = document;
			// A new converter starts IDLE, and the document it keeps is the one both visitor
			// passes walk.
			State = BackgroundWorkerState.IDLE;
		}
		#endregion

		#region Overrides
		protected override void RemapMediaPaths()
		{
			ConversionRemapVisitor remapVistor = new ConversionRemapVisitor(m_mediaConversionManager, m_mediaManager, m_conversionJobSessionId);
			remapVistor.Logger = Logger;
			m_sourceDocument.Accept(remapVistor);
		}

		protected override void QueueConversionJobs()
		{
			// Settings are only required for the kinds of conversion that are switched on, so
			// converting videos alone needs no thumbnail settings.
			if (ConvertThumbnails && m_thumbnailSettings == null)
				throw new System.InvalidOperationException("QueueTransferJobs: no thumbnail settings");
			if (ConvertVideos && m_encodingProfiles == null)
				throw new System.InvalidOperationException("QueueTransferJobs: no encoding profiles");

			MediaConversionVisitor convertVistor = new MediaConversionVisitor(m_mediaConversionManager, m_mediaManager, m_conversionJobSessionId);
			convertVistor.Logger = Logger;
			convertVistor.EncodingProfiles = m_encodingProfiles;
			convertVistor.ThumbnailSettings = m_thumbnailSettings;
			convertVistor.ConvertThumbnails = ConvertThumbnails;
			convertVistor.ConvertVideos = ConvertVideos;
			convertVistor.DestinationFolder = DestinationFolder;
			convertVistor.VideoAudioEncodingProfile = VideoAudioEncodingProfile;
			m_sourceDocument.Accept(convertVistor);

			// Handlers are attached only after Accept has created the jobs, because
			// GetJobsInSession returns the jobs the session holds at the moment of the call.
			foreach (IMediaConversionJob job in m_mediaConversionManager.GetJobsInSession(m_conversionJobSessionId))
			{
				job.ConversionJobModified += new JobModifiedHandler(OnConversionJobModified);
				job.ConversionJobFailed += new JobFailedHandler(OnConversionJobFailed);
				job.ConversionJobCompleted += new JobCompletedHandler(OnConversionJobCompleted);
			}
		}
		#endregion
	}
}
