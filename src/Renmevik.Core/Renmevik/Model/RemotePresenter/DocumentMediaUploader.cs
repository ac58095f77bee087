/*
 * Adapts the shared media upload job to a document whose media goes into a given remote media
 * root. The transfer session is opened with that root, and upload jobs are queued by walking the
 * target document. Afterwards both the target and the source document are remapped so that they
 * refer to the uploaded media.
 */
using System;

using Renmevik.Library.Base;
using Renmevik.Component.Media;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Model.LibraryExtension;
using Renmevik.Common;
using Renmevik.Library.Publishing;

namespace Renmevik.Model.RemotePresenter
{
	public class DocumentMediaUploader : DocumentMediaUploaderBase
	{
		public DocumentMediaUploader(Document srcDocument, Document remoteDocument, IMediaManager mediaManager, long collectionId, ISessionManager sessionManager, IBackgroundUploadManager backgroundUploadManager) : 
			base(remoteDocument, mediaManager, collectionId, sessionManager, backgroundUploadManager)
		{
			m_srcDocument = srcDocument;
		}
		
		#region public properties
		/// <summary>
		/// Must be set before the transfer session opens; DocumentUpdateJob copies it from the
		/// presenter match.
		/// </summary>
		public string RemoteMediaRootDir {set; get;}
		#endregion
		
		#region protected methods
		protected override void OpenTransferSession()
		{
			// A null or empty root stops the job with InvalidOperationException before any session
			// is opened.
			if (string.IsNullOrEmpty(RemoteMediaRootDir)) {
				throw new InvalidOperationException("Renmevik.Library.RemoteLibraryEditing.DocumentMediaUploader: RemoteMediaRootDir has noot be initialized");
			}
			m_backgroundUploadManager.OpenSession (m_transferJobSessionId, m_targetDocument.Uuid, m_targetCollectionId, m_sessionManager.SecurityToken, RemoteMediaRootDir);
		}
		
		protected override void QueueTransferJobs()
		{
			EnsureThreadUICulture();
			MediaUploadVisitor visitor = new MediaUploadVisitor(m_backgroundUploadManager, m_mediaManager, m_transferJobSessionId);
			visitor.Logger = Logger;
			m_targetDocument.Accept (visitor);
			
			RegisterToJobsInSession(m_transferJobSessionId);
		}
		
		// case 9500 - avoir issues if target document is not yet uploaded - jobs can't find their media
		protected override void RemapMediaPaths()
		{
			// The root is assigned before the early return, so the target document carries the
			// remote root even when no upload jobs exist.
			m_targetDocument.MediaRootDir = RemoteMediaRootDir;
			
			// early return - no jobs to remap...
			if (m_backgroundTransferManager.GetJobsInSession(m_transferJobSessionId).Count == 0)
				return;

			// The same visitor runs over both documents, so the source keeps matching the target's
			// remapped paths.
			UploadRemapVisitor visitor = new UploadRemapVisitor(m_backgroundUploadManager, m_mediaManager, m_transferJobSessionId);
			visitor.Logger = Logger;
			m_targetDocument.Accept (visitor);
			m_srcDocument.Accept (visitor);
		}
		#endregion
		
		#region private
		private Document m_srcDocument;
		#endregion
	}
}
