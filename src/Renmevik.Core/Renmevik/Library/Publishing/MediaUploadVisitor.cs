using System;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Publishing
{
    /// <summary>
    /// Schedules one upload job per distinct local media reference found while walking the
    /// document.
    /// </summary>
    public class MediaUploadVisitor : MediaUploadVisitorBase
    {
        public MediaUploadVisitor(IBackgroundTransferManager transferManager, IMediaManager mediaManager, Guid sessionId)
            :base(transferManager, mediaManager, sessionId)
        {
        }

        #region IDocumentVisitor Members
        public override void VisitAudioComment(AudioComment comment)
        {
            // Retrieve the uri of the audio
            Uri uuri = comment.AudioURL;

            if (uuri != null)
            {
                // Skips references already scheduled, so media shared by several items is uploaded
                // once.
                if (!IsJobScheduledFor(uuri))
                {
                    // Add to the transfer queue
                    var job = CreateJobFor(uuri);
                    job.Name = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIAUPLOAD;
                    job.Description = uuri.OriginalString;
                }
            }
        }

        public override void VisitDocument(Document document)
        {
            // Retrieve the uri of the thumbnail
            String uri = document.Thumbnail;

            // Exclude null or empty uri or uris that were already scheduled
            if (String.IsNullOrEmpty(uri))
                return;
            
            if (!IsJobScheduledFor(uri))
            {
                // Add to the transfer queue
                var job = CreateJobFor(uri);
                job.Name = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIAUPLOAD;
                job.Description = uri;
            }
        }

        public override void VisitDrawing(Drawing drawing)
        {
            try
            {
                // Retrieve the uri of the drawing
                Uri uuri = drawing.ImageUri;

                if (uuri != null)
                {
                    if (!IsJobScheduledFor(uuri))
                    {
                        // Add to the transfer queue
                        var job = CreateJobFor(uuri);
                        job.Name = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIAUPLOAD;
                        job.Description = uuri.OriginalString;
                    }
                }
            }
            catch (Exception e)
            {
                // Only a missing-file transfer error is tolerated; the drawing is then skipped and
                // logged, any other error propagates.
                if(!(e is BackgroundTransferException)|| (e as BackgroundTransferException).Code != BackgroundTransferExceptionCode.SourceFileError)
                {
                    throw e;
                }
                LogHelper.LogException(Logger, "Drawing image will not be uploaded since reported missing", e);
            }
        }

        public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
        {
            // Retrieve the uri of the file
            String uri = fileDescItem.DownloadURL;

            // Exclude null or empty uri or uris that were already scheduled
            if( String.IsNullOrEmpty(uri))
                return;
            
            if (!IsJobScheduledFor(uri))
            {
                // Add to the transfer queue
                var job = CreateJobFor(uri);
                job.Name = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIAUPLOAD;
                job.Description = uri;
            }
        }

        /// <summary>
        /// A media item can schedule up to three uploads: thumbnail, media file and PD preview,
        /// each checked for empty and duplicates on its own.
        /// </summary>
        public override void VisitMedia(Media media)
        {
            // Retrieve the uri of the thumbnail
            String uUri = media.Thumbnail;

            if (!String.IsNullOrEmpty(uUri))
            {
                if (!IsJobScheduledFor(uUri))
                {
                    // Add to the transfer queue
                    var job = CreateJobFor(uUri);
                    job.Name = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIAUPLOAD;
                    job.Description = uUri;
                }
            }

            // Retrieve the uri of the media
            String mUri = media.LocalURL;
            if (!String.IsNullOrEmpty(mUri))
            {
                if (!IsJobScheduledFor(mUri))
                {
                    // Add to the transfer queue
                    var job = CreateJobFor(mUri);
                    job.Name = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIAUPLOAD;
                    job.Description = mUri;
                }
            }

            var previewPDUrl = media.PreviewPDURL;
            if (!String.IsNullOrEmpty(previewPDUrl))
            {
                if (!IsJobScheduledFor(previewPDUrl))
                {
                    // Add to the transfer queue
                    var job = CreateJobFor(previewPDUrl);
                    job.Name = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIAUPLOAD;
                    job.Description = previewPDUrl;
                }
            }
        }

        public override void VisitScene(Scene scene)
        {
            // Retrieve the uri of the thumbnail
            String uri = scene.Thumbnail;

            // Exclude null or empty uri or uris that were already scheduled
            if (String.IsNullOrEmpty(uri))
                return;
            
            if (!IsJobScheduledFor(uri))
            {
                // Add to the transfer queue
                var job = CreateJobFor(uri);
                job.Name = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIAUPLOAD;
                job.Description = uri;
            }
        }

        public override void VisitSegment(Segment segment)
        {
            try
            {
                // Retrieve the uri of the thumbnail
                String uri = segment.Thumbnail;

                // Exclude null or empty uri or uris that were already scheduled
                if (String.IsNullOrEmpty(uri))
                    return;
                
                if (!IsJobScheduledFor(uri))
                {
                    // Add to the transfer queue
                    var job = CreateJobFor(uri);
                    job.Name = Resources.LibraryPublishingStrings.IDS_JOBNAME_MEDIAUPLOAD;
                    job.Description = uri;
                }
            }
            catch (Exception e)
            {
                // As with drawings, a missing thumbnail file is logged and skipped, while other
                // failures abort the visit.
                if (!(e is BackgroundTransferException) || (e as BackgroundTransferException).Code != BackgroundTransferExceptionCode.SourceFileError)
                {
                    throw e;
                }
                LogHelper.LogException(Logger, "Thumbnail image will not be uploaded since reported missing", e);
            }
        }

        public override void VisitDeviceTrackProperty(DeviceTrackProperty   dtp)
        {
        }
        #endregion
     }
}
