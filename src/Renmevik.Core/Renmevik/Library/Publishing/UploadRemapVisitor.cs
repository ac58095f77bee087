/*
 * Walks a document and replaces each local media reference with the value that the base class's
 * Remap returns for it, logging every change. When no mapping is found, drawing images and segment
 * thumbnails are cleared so they can be rebuilt later, while the other references keep their old
 * value. Visiting the document also replaces its media root directory with RemapRootDir's result
 * and throws if that comes back empty. After remapping, a media item with no preview URL falls
 * back to its local URL.
 */
using System;
using System.Linq;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Library.Publishing.Resources;

namespace Renmevik.Library.Publishing
{
    public class UploadRemapVisitor : UploadRemapVisitorBase
    {
        public UploadRemapVisitor(IBackgroundTransferManager transferManager, IMediaManager mediaManager, Guid sessionId)
            :base(transferManager, mediaManager, sessionId)
        {
        }

        #region IDocumentVisitor Members
        public override void VisitAudioComment(AudioComment comment)
        {
            // --------- RETRIEVE URI
            Uri from;
            Uri uri = comment.AudioURL;

            // A relative audio URI is made absolute through the media manager before being passed
            // to Remap.
            if (!uri.IsAbsoluteUri)
                uri = m_mediaManager.GetAbsoluteUri(uri);

            if (Remap(uri, out from))
            {
                LogHelper.LogInfo(Logger, String.Format("UploadRemapVisitor: Remapping Audio comment '{0}' --> '{1}'", 
                    uri.OriginalString, from.OriginalString));
                comment.AudioURL = from;
            }
        }

        public override void VisitDocument(Document document)
        {
            String timestampFrom;

            // --------- RETRIEVE URI
            var uri = document.Thumbnail;
            // Uses the string overload of Remap; the out value is the replacement written back to
            // the thumbnail.
            if (Remap(uri, out timestampFrom))
            {
                LogHelper.LogInfo(Logger, String.Format("UploadRemapVisitor: Remapping Document thumbnail '{0}' --> '{1}'",
                    document.Thumbnail, timestampFrom));
                document.Thumbnail = timestampFrom;
            }

            // --------- RETRIEVE ROOT DIR
            var previousDir = document.MediaRootDir;
            // The root dir is replaced whether or not it changed; the old value is kept only for
            // the log and the exception text.
            document.MediaRootDir = RemapRootDir();
            // The check follows the assignment, so when it throws, the document has already been
            // left with the empty root dir.
            if (String.IsNullOrEmpty(document.MediaRootDir))
            {
                // That may happen if the session contains no upload media
                throw ExceptionFactory.CreateException(String.Format("UploadRemapVisitor: Invalid remapping of the Media root dir '{0}' --> '{1}'",
                    previousDir, document.MediaRootDir));
            }

            LogHelper.LogInfo(Logger, String.Format("UploadRemapVisitor: Remapping Media root dir '{0}' --> '{1}'",
                previousDir, document.MediaRootDir));
        }

        public override void VisitDrawing(Drawing drawing)
        {
            Uri from;

            // --------- RETRIEVE URI
            var uri = drawing.ImageUri;
            if (Remap(uri, out from))
            {
                LogHelper.LogInfo(Logger, String.Format("UploadRemapVisitor: Remapping Drawing '{0}' --> '{1}'",
                    drawing.ImageUri.OriginalString, from.OriginalString));
                drawing.ImageUri = from;
            }
            else
            {
                // if not re-mapped then reset the local path to nothing so that it will get re-loaded once its
                // copied to the cache temp folder.
                LogHelper.LogWarning(Logger, String.Format("UploadRemapVisitor: Resetting drawing local path"));
                // A drawing with no mapping has its image reference cleared instead of keeping a
                // local path.
                drawing.ImageUri = null;
            }
        }

        public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
        {
            String from;

            // --------- RETRIEVE URI
            var uri = fileDescItem.DownloadURL;
            if (Remap(uri, out from))
            {
                LogHelper.LogInfo(Logger, String.Format("UploadRemapVisitor: Remapping File Description Item '{0}' --> '{1}'",
                    fileDescItem.DownloadURL, from));
                fileDescItem.DownloadURL = from;
            }
        }

        public override void VisitMedia(Media media)
        {
            String from;

            // --------- RETRIEVE URI
            String uri = media.Thumbnail;
            // The thumbnail, local URL and preview URL are remapped one after another, and each
            // can succeed or fail on its own.
            if (Remap(uri, out from))
            {
                LogHelper.LogInfo(Logger, String.Format("UploadRemapVisitor: Remapping Media thumbnail '{0}' --> '{1}'",
                    media.Thumbnail, from));
                media.Thumbnail = from;
            }

            uri = media.LocalURL;
            if (Remap(uri, out from))
            {
                LogHelper.LogInfo(Logger, String.Format("UploadRemapVisitor: Remapping Media LocalURL '{0}' --> '{1}'",
                    media.LocalURL, from));
                media.LocalURL = from;
            }

            // The fallback after this step copies the already remapped LocalURL, so if the preview
            // URL is empty and LocalURL was mapped to X, PreviewPDURL ends up as X.
            uri = media.PreviewPDURL;
            if (Remap(uri, out from))
            {
                LogHelper.LogInfo(Logger, String.Format("UploadRemapVisitor: Remapping Media PreviewPDURL '{0}' --> '{1}'",
                    media.PreviewPDURL, from));
                media.PreviewPDURL = from;
            }

            // If we don't have a specific preview pd url that means that we're a fake (i.e. imported or remote media, for 
            // which we don't have a PD preview set
            if (string.IsNullOrEmpty(media.PreviewPDURL))
            {
                // Use local  url in lieu
                media.PreviewPDURL = media.LocalURL;
            }
        }

        public override void VisitScene(Scene scene)
        {
            String from;

            // --------- RETRIEVE URI
            String uri = scene.Thumbnail;
            if (Remap(uri, out from))
            {
                LogHelper.LogInfo(Logger, String.Format("UploadRemapVisitor: Remapping Scene Thumbnail '{0}' --> '{1}'",
                    scene.Thumbnail, from));
                scene.Thumbnail = from;
            }
        }

        public override void VisitSegment(Segment segment)
        {
            String from;

            // --------- RETRIEVE URI
            String uri = segment.Thumbnail;
            if (Remap(uri, out from))
            {
                LogHelper.LogInfo(Logger, String.Format("UploadRemapVisitor: Remapping Segment Thumbnail '{0}' --> '{1}'",
                    segment.Thumbnail, from));
                segment.Thumbnail = from;
            }
            else
            {
                // If we can't find any specific remap, just reset the thumbnail. This is required
                // in order to force regeneration of the correct thumb
                LogHelper.LogWarning(Logger, String.Format("UploadRemapVisitor: Resetting thumbnail local path"));
                // Clearing the thumbnail forces it to be generated again rather than pointing to
                // an unmapped local path.
                segment.Thumbnail = null;
            }
        }

        /// <summary>
        /// Device track properties hold no media reference to remap.
        /// </summary>
        public override void VisitDeviceTrackProperty(DeviceTrackProperty   dtp)
        {
        }

        #endregion

    }
}
