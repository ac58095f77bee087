/*
 * Downloads a library document as a chained publishing job. DocumentDownloader becomes Ready only
 * when a source, a document, a media manager, a session manager with a non-empty security token
 * and a media folder are all set. It then books a body-download stage, followed by a
 * media-download stage when DownloadMedia is true. The media stage walks the document with two
 * visitors that share one transfer session id: MediaDownloadVisitor requests a background transfer
 * job for each media URL it accepts, and DownloadRemapVisitor replaces document URLs wherever
 * Remap yields a new value. Every property setter is refused while the job is alive and
 * re-evaluates readiness.
 */
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing.Resources;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using System;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using Renmevik.Common;

namespace Renmevik.Library.Publishing
{
	#region DocumentDownloader

	public class DocumentDownloader : PublishingJobContractor, IDocumentDownloader
	{
		/// <summary>
		/// Chains to the parameterless constructor first, which already runs TryPrepare with every
		/// field null; the TryPrepare at the end then sees the real values. The media folder is not
		/// a parameter, so this job stays Unavailable until MediaFolder is also assigned.
		/// </summary>
		public DocumentDownloader(DCPReference srcReference, Document document, IMediaManager mediaManager, ISessionManager sessionManager) : this()
		{
			m_document = document;
			m_mediaManager = mediaManager;
			m_source = srcReference;
			m_sessionManager = sessionManager;
			TryPrepare();
		}

		public DocumentDownloader()
		{
			m_document = null;
			m_source = null;
			m_sessionManager = null;
			m_mediaManager = null;

			this.DownloadMedia = true;
			// With every field null this always yields Unavailable, and the release step does
			// nothing because no body downloader exists yet.
			TryPrepare();
		}

		public DCPReference Source
		{
			get
			{
				return m_source;
			}
			set
			{
				// Each setter follows the same pattern: it refuses changes while the job is alive,
				// then stores the value and reruns TryPrepare so that State and the booked
				// sub-contractors match the new configuration.
				if (this.IsAlive)
				{
					throw new InvalidOperationException("Cannot modify job properties in current state: " + State.ToString());
				}

				m_source = value;
				TryPrepare();
			}
		}

		public Document Document
		{
			get
			{
				return m_document;
			}
			set
			{
				if (this.IsAlive)
				{
					throw new InvalidOperationException("Cannot modify job properties in current state: " + State.ToString());
				}

				m_document = value;
				TryPrepare();
			}
		}

		public ISessionManager SessionManager
		{
			get
			{
				return m_sessionManager;
			}
			set
			{
				if (this.IsAlive)
				{
					throw new InvalidOperationException("Cannot modify job properties in current state: " + State.ToString());
				}

				m_sessionManager = value;
				TryPrepare();
			}
		}

		/// <summary>
		/// Write-only; the manager is used only when the sub-contractors are booked, which passes
		/// it to the stages.
		/// </summary>
		public IMediaManager MediaManager
		{
			set
			{
				if (this.IsAlive)
				{
					throw new InvalidOperationException("Cannot modify job properties in current state: " + State.ToString());
				}

				m_mediaManager = value;
				TryPrepare();
			}
		}

		public string MediaFolder
		{
			get
			{
				return m_mediaFolder;
			}
			set
			{
				if (this.IsAlive)
				{
					throw new InvalidOperationException("Cannot modify job properties in current state: " + State.ToString());
				}

				m_mediaFolder = value;
				TryPrepare();
			}
		}

		/// <summary>
		/// Set only in ReleaseSubContractors, from the body downloader, so it holds that
		/// downloader's value as of the last release.
		/// </summary>
		public string SourceUrl
		{
			get;
			protected set;
		}

		/// <summary>
		/// The setter does not call TryPrepare, so a change takes effect on the chain only when a
		/// later setter or TryPrepare call books the sub-contractors again.
		/// </summary>
		public bool DownloadMedia
		{
			get;
			set;
		}


		protected void TryPrepare()
		{
			if (this.IsAlive)
			{
				throw new InvalidOperationException();
			}

			// Error is cleared on every re-evaluation, so a failure recorded under an earlier
			// configuration does not survive a property change.
			Error = null;
			// Readiness needs all four references, a non-empty security token and a non-empty
			// media folder. For example, if everything is set but SecurityToken is empty, the job
			// is Unavailable and has no sub-contractors.
			if (m_source != null && m_document != null && m_mediaManager != null && m_sessionManager != null && !string.IsNullOrEmpty(m_sessionManager.SecurityToken) && !string.IsNullOrEmpty(m_mediaFolder))
			{
				// The chain is rebuilt before State becomes Ready, so a Ready job always holds
				// stages booked from the current values.
				BookSubContractors();
				State = BackgroundWorkerState.Ready;
			}
			else
			{
				State = BackgroundWorkerState.Unavailable;
				// Releasing here drops any chain that was booked for an earlier, complete
				// configuration.
				ReleaseSubContractors();
			}
		}

		protected override void BookSubContractors()
		{
			// Releasing first stops repeated bookings from stacking duplicate stages, and it saves
			// the old body downloader's SourceUrl.
			ReleaseSubContractors();

			m_bodyDownloader = new DocumentBodyDownloader(m_source, m_document, m_sessionManager, m_mediaManager);
			// The Logger is copied at booking time; a Logger set on this job later reaches the
			// stages only after they are booked again.
			m_bodyDownloader.Logger = this.Logger;
			m_bodyDownloader.WorkLoad = 1;
			this.AddSubContractor(m_bodyDownloader);
			
			// Exactly one stage is flagged IsEndOfChain: the media downloader when media are
			// wanted, otherwise the body downloader.
			if (DownloadMedia)
			{
				DocumentMediaDownloader DocumentMediaDownloader = new DocumentMediaDownloader(m_document, m_mediaManager);
				DocumentMediaDownloader.Logger = this.Logger;
				DocumentMediaDownloader.IsEndOfChain = true;
				// Only the media stage receives the media folder; the body stage gets the source,
				// the document and both managers.
				DocumentMediaDownloader.DestinationFolder = m_mediaFolder;
				DocumentMediaDownloader.WorkLoad = 15;
				this.AddSubContractor(DocumentMediaDownloader);
			}
			else
			{
				m_bodyDownloader.IsEndOfChain = true;
			}
		}

		protected override void ReleaseSubContractors()
		{
			if (m_bodyDownloader != null)
			{
				// The body downloader's SourceUrl is read before the chain is dropped, because
				// otherwise the value would be lost along with the instance.
				SourceUrl = m_bodyDownloader.SourceUrl;
			}
			base.ReleaseSubContractors();
			m_bodyDownloader = null;
		}


		private Document m_document;
		private DCPReference m_source;
		private DocumentBodyDownloader m_bodyDownloader;
		private ISessionManager m_sessionManager;
		private IMediaManager m_mediaManager;
		private string m_mediaFolder;
	}

	#endregion

	#region DocumentMediaDownloader

	/// <summary>
	/// Media stage of the chain. QueueTransferJobs and RemapMediaPaths both use
	/// m_transferJobSessionId, which ties the queued jobs, their registration and the later remap
	/// pass to one transfer session.
	/// </summary>
	class DocumentMediaDownloader : DocumentMediaDownloaderBase
	{
		public DocumentMediaDownloader(Document document, IMediaManager mediaManager)
			: base(document, mediaManager)
		{
		}

		protected override void QueueTransferJobs()
		{
			// While walking the document, the visitor requests the jobs and also edits video media
			// entries in place (it clears LocalURL and replaces the filename extension). The
			// document is therefore already changed before any remap runs.
			Renmevik.Library.Publishing.MediaDownloadVisitor MediaDownloadVisitor = new MediaDownloadVisitor(this.m_backgroundDownloadManager, this.m_mediaManager, this.m_transferJobSessionId);
			MediaDownloadVisitor.DestinationFolder = DestinationFolder;
			MediaDownloadVisitor.Logger = this.Logger;
			m_document.Accept(MediaDownloadVisitor);
			// Registration runs after the whole traversal, so it covers every job the visitor
			// requested in this session; if the visitor throws, this line is not reached.
			RegisterToJobsInSession(this.m_transferJobSessionId);
		}

		protected override void RemapMediaPaths()
		{
			try
			{
				// Built with the same download manager, media manager and session id that the
				// download visitor used in QueueTransferJobs.
				Renmevik.Library.Publishing.DownloadRemapVisitor downloadRemapVisitor = new DownloadRemapVisitor(this.m_backgroundDownloadManager, this.m_mediaManager, this.m_transferJobSessionId);
				downloadRemapVisitor.Logger = this.Logger;
				m_document.Accept(downloadRemapVisitor);
			}
			catch (Exception e)
			{
				// Retain the error cause for easier troubleshooting
				Error = new Exception("An error occured during the media path remap following the media download", e);
				// Rethrow to log and cleanly exit contractor chain
				throw e;
			}
		}

	}

	#endregion
		
	#region DownloadRemapVisitor

	/// <summary>
	/// Rewrites media references in the document. A field is replaced only when Remap returns true;
	/// otherwise it keeps its value. Uri fields (audio comment, drawing) go through the Uri
	/// overload, and the string fields go through the string overload.
	/// </summary>
	class DownloadRemapVisitor : DownloadRemapVisitorBase
	{
		public DownloadRemapVisitor(IBackgroundDownloadManager downloadManager, IMediaManager mediaManager, Guid sessionId) : base(downloadManager, mediaManager, sessionId) { }

		#region ILocalVisitor Members

		public override void VisitAudioComment(AudioComment comment)
		{
			Uri uri;
			if (Remap(comment.AudioURL, out uri))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Audio comment {0} --> {1}", comment.AudioURL.OriginalString, uri.OriginalString));
				comment.AudioURL = uri;
			}
		}

		public override void VisitDocument(Document document)
		{
			string localStr;
			if (Remap(document.Thumbnail, out localStr))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Document thumbnail {0} --> {1}", document.Thumbnail, localStr));
				document.Thumbnail = localStr;
			}
		}

		public override void VisitDrawing(Drawing drawing)
		{
			Uri uri;
			if (Remap(drawing.ImageUri, out uri))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Drawing {0} --> {1}", drawing.ImageUri.OriginalString, uri.OriginalString));
				drawing.ImageUri = uri;
			}
		}

		public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			string localDownloadUrl;
			if (Remap(fileDescItem.DownloadURL, out localDownloadUrl))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping File Description Item {0} --> {1}", fileDescItem.DownloadURL, localDownloadUrl));
				fileDescItem.DownloadURL = localDownloadUrl;
			}
		}

		public override void VisitMedia(Media media)
		{
			string localStr;
			if (Remap(media.Thumbnail, out localStr))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Media thumbnail {0} --> {1}", media.Thumbnail, localStr));
				media.Thumbnail = localStr;
			}
			// The three media fields are remapped independently, so one field that does not map
			// leaves the other two unaffected.
			if (Remap(media.LocalURL, out localStr))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Media LocalURL {0} --> {1}", media.LocalURL, localStr));
				media.LocalURL = localStr;
			}
			if (Remap(media.PreviewPDURL, out localStr))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Media PreviewPDURL {0} --> {1}", media.PreviewPDURL, localStr));
				media.PreviewPDURL = localStr;
			}
		}

		public override void VisitScene(Scene scene)
		{
			string localStr;
			if (Remap(scene.Thumbnail, out localStr))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Scene Thumbnail {0} --> {1}", scene.Thumbnail, localStr));
				scene.Thumbnail = localStr;
			}
		}

		public override void VisitSegment(Segment segment)
		{
			string localStr;
			if (Remap(segment.Thumbnail, out localStr))
			{
				LogHelper.LogInfo(Logger, string.Format("DownloadRemapVisitor: Remapping Scene Thumbnail {0} --> {1}", segment.Thumbnail, localStr));
				segment.Thumbnail = localStr;
			}
		}

		public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{
			// Disabled
		}

		#endregion
	}

	#endregion
		
	#region MediaDownloadVisitor

	/// <summary>
	/// Requests download jobs. For each URL, ShouldCreateJobFor decides from a MediaReferer
	/// category whether a job is needed, and CreateJobFor returning null is logged. Outside the
	/// video branch of VisitMedia that failure is only logged, so traversal goes on to the next
	/// element.
	/// </summary>
	class MediaDownloadVisitor : MediaDownloadVisitorBase
	{
		public MediaDownloadVisitor(IBackgroundDownloadManager downloadManager, IMediaManager mediaManager, Guid sessionId) : base(downloadManager, mediaManager, sessionId) { }

		#region ILocalVisitor Members

		public override void VisitAudioComment(AudioComment comment)
		{
			if (ShouldCreateJobFor(comment.AudioURL, MediaReferer.AudioComment))
			{
				IBackgroundTransferJob transferJob = CreateJobFor(comment.AudioURL);
				if (transferJob != null)
				{
					transferJob.Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
					transferJob.Description = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
				}
				else
				{
					string errorMsg = string.Format("Unable to create download job for audio comment ({0})", comment.AudioURL);
					LogHelper.LogError(Logger, errorMsg);
				}
			}
		}

		public override void VisitDocument(Document document)
		{
			if (ShouldCreateJobFor(document.Thumbnail, MediaReferer.DocumentThumbnail))
			{
				IBackgroundTransferJob transferJob = CreateJobFor(document.Thumbnail);
				if (transferJob != null)
				{
					transferJob.Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
					transferJob.Description = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
				}
				else
				{
					string errorMsg = string.Format("Unable to create download job for document thumbnail ({0})", document.Thumbnail);
					LogHelper.LogError(Logger, errorMsg);
				}
			}

			// MediaRootDir is taken from the document only after the document thumbnail job has
			// been requested.
			MediaRootDir = document.MediaRootDir;
		}

		public override void VisitDrawing(Drawing drawing)
		{
			if (ShouldCreateJobFor(drawing.ImageUri, MediaReferer.DrawingImage))
			{
				IBackgroundTransferJob transferJob = CreateJobFor(drawing.ImageUri);
				if (transferJob != null)
				{
					transferJob.Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
					transferJob.Description = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
				}
				else
				{
					string errorMsg = string.Format("Unable to create download job for drawing ({0})", drawing.ImageUri);
					LogHelper.LogError(Logger, errorMsg);
				}
			}
		}

		public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
		{
			if (ShouldCreateJobFor(fileDescItem.DownloadURL, MediaReferer.FileAttachment))
			{
				IBackgroundTransferJob transferJob = CreateJobFor(fileDescItem.DownloadURL);
				if (transferJob != null)
				{
					transferJob.Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
					transferJob.Description = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
				}
				else
				{
					string errorMsg = string.Format("Unable to create download job for file description item ({0})", fileDescItem.DownloadURL);
					LogHelper.LogError(Logger, errorMsg);
				}
			}
		}

		public override void VisitMedia(Media media)
		{
			// Media Thumbnail
			if (ShouldCreateJobFor(media.Thumbnail, MediaReferer.MediaThumbnail))
			{
				IBackgroundTransferJob transferJob = CreateJobFor(media.Thumbnail);
				if (transferJob != null)
				{
					transferJob.Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
					transferJob.Description = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
				}
				else
				{
					string errorMsg = string.Format("Unable to create download job for media thumbnail ({0})", media.Thumbnail);
					LogHelper.LogError(Logger, errorMsg);
				}
			}

			// MediaObject	
			MediaReferer mediaReferer = (media.VideoProperties == null) ? MediaReferer.Unknown : MediaReferer.Video;

			// Special Case: We force a media download from the preview PD URL
			if(mediaReferer == MediaReferer.Video)
			{
				// Media with non-null VideoProperties count as video and are downloaded only
				// through PreviewPDURL. If PreviewPDURL is missing, this visit throws instead of
				// logging, unlike the non-video branch.
				if(string.IsNullOrEmpty(media.PreviewPDURL))
				{
					string errorMsg = string.Format("The document you are attempting to download misses a mandatory media file (PreviewPD)");
					LogHelper.LogError(Logger, errorMsg);
					throw new Exception(errorMsg);
				}
				else
				{
					// An unsupported preview format is also fatal, and it is checked before any
					// job is requested.
					if (!IsMediaTypeSupported(media.PreviewPDURL))
					{
						string error = string.Format("The document you are attempting to download contains PDPreview media file whose format is not supported by your device");
						LogHelper.LogError(Logger, error);
						LogHelper.LogError(Logger, string.Format("PreviewPDURL is {0}", media.PreviewPDURL));
						throw new Exception(error);
					}

					if (ShouldCreateJobFor(media.PreviewPDURL, MediaReferer.Video))
					{
						IBackgroundTransferJob transferJob = CreateJobFor(media.PreviewPDURL);
						if (transferJob != null)
						{
							transferJob.Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
							transferJob.Description = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
						}
						else
						{
							string errorMsg = string.Format("Unable to create download job for media PreviewPDURL ({0})", media.PreviewPDURL);
							LogHelper.LogError(Logger, errorMsg);
							// In the video branch a failed job creation throws, whereas everywhere
							// else in this visitor it is only logged.
							throw new Exception(errorMsg);
						}
					}

					// These media have no local URL
					media.LocalURL = null;

					// Replace extension of media Filename
					string filename = Path.GetFileNameWithoutExtension(media.OriginalFilename);
					// Example: OriginalFilename "clip.mov" and a PreviewPDURL ending in
					// "preview.mp4" give "clip" + ".mp4" = "clip.mp4"; a null OriginalFilename
					// gives just ".mp4". This rename and the cleared LocalURL run even when
					// ShouldCreateJobFor declined to queue a job.
					filename += Path.GetExtension(media.PreviewPDURL);
					media.OriginalFilename = filename;

					// Leave unaffected other media URLs
				}
			}
			else
			{
				// Non-video media use the Unknown referer for both LocalURL and PreviewPDURL, and
				// each of the two can get its own job.
				if (ShouldCreateJobFor(media.LocalURL, mediaReferer))
				{
					IBackgroundTransferJob transferJob = CreateJobFor(media.LocalURL);
					if (transferJob != null)
					{
						transferJob.Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
						transferJob.Description = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
					}
					else
					{
						string errorMsg = string.Format("Unable to create download job for media local URL ({0})", media.LocalURL);
						LogHelper.LogError(Logger, errorMsg);
					}
				}

				if (ShouldCreateJobFor(media.PreviewPDURL, mediaReferer))
				{
					IBackgroundTransferJob transferJob = CreateJobFor(media.PreviewPDURL);
					if (transferJob != null)
					{
						transferJob.Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
						transferJob.Description = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
					}
					else
					{
						string errorMsg = string.Format("Unable to create download job for media preview PD URL ({0})", media.PreviewPDURL);
						LogHelper.LogError(Logger, errorMsg);
					}
				}
			}
		}

		public override void VisitScene(Scene scene)
		{
			// Scene and segment thumbnails follow the same request-or-log pattern, each with its
			// own referer category.
			if (ShouldCreateJobFor(scene.Thumbnail, MediaReferer.SceneThumbnail))
			{
				IBackgroundTransferJob transferJob = CreateJobFor(scene.Thumbnail);
				if (transferJob != null)
				{
					transferJob.Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
					transferJob.Description = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
				}
				else
				{
					string errorMsg = string.Format("Unable to create download job for scene thumbnail ({0})", scene.Thumbnail);
					LogHelper.LogError(Logger, errorMsg);
				}
			}
		}

		public override void VisitSegment(Segment segment)
		{
			if (ShouldCreateJobFor(segment.Thumbnail, MediaReferer.SegmentThumbnail))
			{
				IBackgroundTransferJob transferJob = CreateJobFor(segment.Thumbnail);
				if (transferJob != null)
				{
					transferJob.Name = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
					transferJob.Description = LibraryPublishingStrings.IDS_JOBNAME_MEDIADOWNLOAD;
				}
				else
				{
					string errorMsg = string.Format("Unable to create download job for segment thumbnail ({0})", segment.Thumbnail);
					LogHelper.LogError(Logger, errorMsg);
				}
			}
		}

		public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
		{
			// Disabled
		}

		#endregion
	}

	#endregion
}
