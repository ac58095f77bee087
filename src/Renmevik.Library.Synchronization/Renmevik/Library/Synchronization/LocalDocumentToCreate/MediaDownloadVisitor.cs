/*
 * Walks the parts of a document being downloaded and schedules a background download job for each
 * remote media file they refer to. The base class's ShouldCreateJobFor decides by URL and referer
 * kind, and CreateJobFor creates the job. Most visits only log when job creation returns null, so
 * a missing thumbnail or attachment does not stop the walk. Media with video properties are the
 * exception: a missing or unsupported preview, or a failed preview job, throws, and the media's
 * local URL and file name are rewritten for the preview. VisitDocument also records the document's
 * MediaRootDir in the visitor.
 */
using System;
using System.IO;

using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Model.Session;
using Renmevik.Common;


using Renmevik.Component.ReporterLib;


namespace Renmevik.Library.Synchronization.LocalDocumentToCreate
{
	public class MediaDownloadVisitor : MediaDownloadVisitorBase
    {
        public MediaDownloadVisitor(IBackgroundDownloadManager downloadManager, IMediaManager mediaManager,
            Guid sessionId)
            : base(downloadManager, mediaManager, sessionId)
        {
        }
		public override void VisitAudioComment (AudioComment comment)
		{
            IAudioComment audioComment = Renmevik.Common.Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment);
            
            if (ShouldCreateJobFor(audioComment.AudioURLRemote, MediaReferer.AudioComment))
            {
                var transferJob = CreateJobFor(audioComment.AudioURLRemote);
                // A null job is only logged, so one missing audio file does not end the visit of
                // the rest of the document.
                if (transferJob == null)
                {
                    string msg = string.Format("Unable to create download job for audio comment ({0})", audioComment.AudioURLRemote);
                    LogHelper.LogError(Logger, msg);
                }
            }
        }

		public override void VisitDocument (Document document)
		{
            IDocument documentObj = Renmevik.Common.Guard.ArgumentNullOrWrongType<IDocument>("Document", document);
            
            if (ShouldCreateJobFor(documentObj.ThumbnailRemote, MediaReferer.Document))
            {
                var transferJob = CreateJobFor(documentObj.ThumbnailRemote);
                if (transferJob == null)
                {
                    string msg = string.Format("Unable to create download job for document thumbnail ({0})", documentObj.ThumbnailRemote);
                    LogHelper.LogError(Logger, msg);
                }
            }

            //copy the local root dir 
            MediaRootDir = document.MediaRootDir;
        }

		public override void VisitDrawing (Drawing drawing)
		{
			IDrawing drawingObj = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);
			
			if (ShouldCreateJobFor(drawingObj.ImageUriRemote, MediaReferer.Drawing))
			{
				var	transferJob = CreateJobFor(drawingObj.ImageUriRemote);
				if (transferJob == null)
				{
					string msg = string.Format("Unable to create download job for drawing ({0})", drawingObj.ImageUriRemote);
					LogHelper.LogError(Logger, msg);
				}
			}
		}

		public override void VisitFileDescriptionItem (FileDescriptionItem fileDescItem)
		{
            IAttachedFile descItem = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);
            
			if (ShouldCreateJobFor(descItem.DownloadURLRemote, MediaReferer.FileDescriptionItem))
			{
				var	transferJob = CreateJobFor(descItem.DownloadURLRemote);
                if (transferJob == null)
				{
					string msg = string.Format("Unable to create download job for file description item ({0})", descItem.DownloadURLRemote);
					LogHelper.LogError(Logger, msg);
				}
			}
		}
        
		public override void VisitMedia (Media media)
		{
            IMedia mediaObj = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);

            if (ShouldCreateJobFor(mediaObj.ThumbnailRemote , MediaReferer.MediaThumbnail))
            {
                var transferJob = CreateJobFor(mediaObj.ThumbnailRemote);
                if (transferJob == null)
                {
                    string stringError = string.Format("Unable to create download job for media thumbnail ({0})", mediaObj.ThumbnailRemote);
                    LogHelper.LogError(Logger, stringError);
                }
            }

            // The referer depends only on VideoProperties. When it is null, the media is ordinary
            // document media and both its local and preview URLs are scheduled; any other value
            // means only the preview is scheduled.
            MediaReferer mediaReferer = mediaObj.VideoProperties == null ? MediaReferer.DocumentMedia : MediaReferer.VideoPreview;
            
            if (mediaReferer == MediaReferer.VideoPreview)
            {
                //check for valid preview media
                if (string.IsNullOrEmpty(mediaObj.PreviewPDURLRemote))
                {
                    string message = string.Format("The document you are attempting to download misses a mandatory media file (PreviewPD)");
                    LogHelper.LogError(Logger, message);
                    throw new Exception(message);
                }

                //check whether or not preview media is supported
                if (!IsMediaTypeSupported(mediaObj.PreviewPDURLRemote))
                {
                    string message = string.Format("The document you are attempting to download contains PDPreview media file whose format is not supported by your device");
                    LogHelper.LogError(Logger, message);
                    LogHelper.LogError(Logger, string.Format("PreviewPDURL is {0}", mediaObj.PreviewPDURLRemote));
                    throw new Exception(message);
                }

                //otherwise proceed with download of preview media file
                if (ShouldCreateJobFor(mediaObj.PreviewPDURLRemote, mediaReferer))
                {
                    var transferJob = CreateJobFor(mediaObj.PreviewPDURLRemote);
                    
                    // Unlike the other cases in this visitor, a null preview job throws, because
                    // in this branch the preview is the only media file scheduled apart from the
                    // thumbnail.
                    if (transferJob == null)
                    {
                        string errorStr = string.Format("Unable to create download job for media PreviewPDURL ({0})", mediaObj.PreviewPDURLRemote);
                        LogHelper.LogError(Logger, errorStr);
                        throw new Exception(errorStr);
                    }
                }
                    
                //forcibly set the local URL to null for download in preview, and also set proper extension for preview
			    media.LocalURL = null;
			    // Example: OriginalFilename clip.mov with a preview URL ending in clip.mp4 becomes
			    // clip.mp4; a non-empty media.PreviewPDURL takes precedence over the remote URL as
			    // the source of the extension.
			    string localFile = Path.GetFileNameWithoutExtension(media.OriginalFilename);
			    localFile += Path.GetExtension(string.IsNullOrEmpty(media.PreviewPDURL) ? mediaObj.PreviewPDURLRemote : media.PreviewPDURL);
			    media.OriginalFilename = localFile;
            }
            else
            {
                // Non-video media schedule both the full file and the preview under the
                // DocumentMedia referer, and failures are only logged.
                if (ShouldCreateJobFor(mediaObj.LocalURLRemote, mediaReferer))
                {
                    var transferJob = CreateJobFor(mediaObj.LocalURLRemote);
                    if (transferJob == null)
                    {
                        string stringError = string.Format("Unable to create download job for media local URL ({0})", mediaObj.LocalURLRemote);
                        LogHelper.LogError(Logger, stringError);
                    }
                }

                if (ShouldCreateJobFor(mediaObj.PreviewPDURLRemote, mediaReferer))
                {
                    var transferJob = CreateJobFor(mediaObj.PreviewPDURLRemote);
                    if (transferJob == null)
                    {
                        string stringError = string.Format("Unable to create download job for media preview PD URL ({0})", mediaObj.PreviewPDURLRemote);
                        LogHelper.LogError(Logger, stringError);
                    }
                }
            }
        }
        
        /// <summary>
        /// Scenes schedule no download.
        /// </summary>
        public override void VisitScene (Scene scene)
		{
			
        }
        
        public override void VisitSegment (Segment segment)
		{
            ISegment segmentObj = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
            
            if (ShouldCreateJobFor(segmentObj.ThumbnailRemote, MediaReferer.SegmentThumbnail))
            {
                var transferJob = CreateJobFor(segmentObj.ThumbnailRemote);
                if (transferJob == null)
                {
                    string msg = string.Format("Unable to create download job for segment thumbnail ({0})", segmentObj.ThumbnailRemote);
                    LogHelper.LogError(Logger, msg);
                }
            }	
		}

		public override void VisitDeviceTrackProperty (DeviceTrackProperty dtp)
		{
			IDeviceTrackProperty propertyObj = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);

			// The referer is chosen per property by RefererHelper instead of being fixed, unlike
			// the other thumbnail visits.
			MediaReferer referer = RefererHelper.GetThumbnailReferer(dtp);
            
            if (ShouldCreateJobFor(propertyObj.ThumbnailRemote, referer))
            {
                var transferJob = CreateJobFor(propertyObj.ThumbnailRemote);
                if (transferJob == null)
                {
                    string msg = string.Format("Unable to create download job for DeviceTrackProperty thumbnail ({0})", propertyObj.ThumbnailRemote);
                    LogHelper.LogError(Logger, msg);
                }
            }	
		}

		/// <summary>
		/// Graphic data overlays schedule no download.
		/// </summary>
		public override void VisitGraphicDataOverlay (GraphicDataOverlay go)
		{

		}
	}
}
