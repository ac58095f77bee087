/*
 * A visitor walks a document tree and rewrites the file paths or URLs stored on its nodes: audio
 * comments, the document thumbnail and media root folder, drawing images, file attachments, media
 * thumbnails and URLs, segment and device-track thumbnails. For each path, the inherited Remap is
 * given the value read from the side chosen by SourcePath. When it reports a mapping, the result
 * is written to the side chosen by PathToMap, either the plain property or its ...Remote
 * counterpart. Drawing images and segment thumbnails are cleared when no mapping is produced;
 * every other path keeps its old value. Scenes and graphic overlays are left as they are.
 */
using System;
using Renmevik.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Synchronization.RemoteDocumentToCreate
{
    public class UploadRemapVisitor : UploadRemapVisitorBase
    {
        /// <summary>
        /// The three arguments go straight to the base class. Both path sides default to LocalPath,
        /// so a visitor used without further setup reads and rewrites the plain, local-facing
        /// properties in place.
        /// </summary>
        public UploadRemapVisitor(IBackgroundTransferManager transferManager, IMediaManager mediaManager, Guid sessionId)
        : base(transferManager, mediaManager, sessionId)
        {
            SourcePath = PathType.LocalPath;
            PathToMap = PathType.LocalPath;
        }

        /// <summary>
        /// LocalPath selects the plain property of a node, such as Thumbnail or AudioURL.
        /// RemotePath selects the matching Remote-suffixed property, such as ThumbnailRemote or
        /// AudioURLRemote, which is reached through the node's interface.
        /// </summary>
        public enum PathType
        {
            LocalPath,
            RemotePath
        }

        /// <summary>
        /// SourcePath decides only which property is read and passed to Remap. PathToMap decides
        /// only which property receives the result. For example, SourcePath = LocalPath with
        /// PathToMap = RemotePath reads Thumbnail and writes ThumbnailRemote.
        /// </summary>
        public PathType SourcePath { get; set; }
        public PathType PathToMap { get; set; }

        public override void VisitAudioComment(AudioComment comment)
        {
            // Remap the audio url(s)
            Uri sourceUri = SourcePath == PathType.LocalPath ? comment.AudioURL : Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment).AudioURLRemote;
            // destinationUri is used only when Remap returns true. Otherwise both audio URLs stay
            // untouched.
            Uri destinationUri;
            if (Remap(sourceUri, out destinationUri))
            {
                // Mapping
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping audio local path --> '{0}'", destinationUri.OriginalString), 0);
                    comment.AudioURL = destinationUri;
                }
                else
                {
                    // The remote URL is not reached on the concrete AudioComment here; it is set
                    // through the IAudioComment view returned by Guard.ArgumentNullOrWrongType,
                    // the same pattern every visit method uses for its Remote properties.
                    IAudioComment audioComment = Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment);
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping audio remote path --> '{0}'", destinationUri.OriginalString), 0);
                    audioComment.AudioURLRemote = destinationUri;
                }
            }
        }

        /// <summary>
        /// The thumbnail is remapped first. The media root folder is then replaced, but only on a
        /// LocalPath write.
        /// </summary>
        public override void VisitDocument(Document document)
        {
            // Remap the thumbnail
            string sourceUri = SourcePath == PathType.LocalPath ? document.Thumbnail : Guard.ArgumentNullOrWrongType<IDocument>("Document", document).ThumbnailRemote;
            string destinationUri;
            if (Remap(sourceUri, out destinationUri))
            {
                // Mapping
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping document thumbnail local path --> '{0}'", destinationUri), 0);
                    document.Thumbnail = destinationUri;
                }
                else
                {
                    IDocument doc = Guard.ArgumentNullOrWrongType<IDocument>("Document", document);
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping document thumbnail remote path --> '{0}'", destinationUri), 0);
                    doc.ThumbnailRemote = destinationUri;
                }
            }

            // Remap the root document path
            if (PathToMap == PathType.LocalPath)
            {
                // The old value is kept only so the exception and the log line can show the before
                // and after folders.
                string oldRootDir = document.MediaRootDir;
                // This happens only when writing local paths. A RemotePath pass leaves
                // MediaRootDir as it was.
                document.MediaRootDir = this.RemapRootDir();
                // A null or empty root folder after remapping aborts the visit with an exception.
                // The thumbnail assigned just above has already been changed by then.
                if (string.IsNullOrEmpty(document.MediaRootDir))
                {
                    throw ExceptionFactory.CreateException(string.Format("UploadRemapVisitor: Invalid remapping of the Media root dir '{0}' --> '{1}'", oldRootDir, document.MediaRootDir));
                }

                LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Remapping Media root dir '{0}' --> '{1}'", oldRootDir, document.MediaRootDir), 0);
            }
        }

        /// <summary>
        /// Unlike most visit methods, a drawing with no mapping has its target image URI set to
        /// null instead of being kept.
        /// </summary>
        public override void VisitDrawing(Drawing drawing)
        {
            Uri sourceUri = SourcePath == PathType.LocalPath ? drawing.ImageUri : Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing).ImageUriRemote;
            Uri destinationUri;
            if (Remap(sourceUri, out destinationUri))
            {
                // Mapping
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping drawing local path --> '{0}'", destinationUri.OriginalString), 0);
                    drawing.ImageUri = destinationUri;
                }
                else
                {
                    IDrawing dw = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping drawing remote path --> '{0}'", destinationUri.OriginalString), 0);
                    dw.ImageUriRemote = destinationUri;
                }
            }
            else // No remap to a remote url, just delete it locally
            {
                // The null goes to whichever side PathToMap selects, so a remote pass clears
                // ImageUriRemote and leaves ImageUri alone.
                if (PathToMap == PathType.LocalPath)
                {
                    // drawing thumbnail are generated remotely
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Resetting drawing local path"), 0);
                    drawing.ImageUri = null;
                }
                else
                {
                    // drawing thumbnail are generated remotely
                    IDrawing dw = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);
                    dw.ImageUriRemote = null;
                }
            }
        }

        /// <summary>
        /// The attachment download URL is rewritten only on a successful Remap. Otherwise it is
        /// kept unchanged.
        /// </summary>
        public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
        {
            // Remap the downloadable attachment
            string sourceUri = SourcePath == PathType.LocalPath ? fileDescItem.DownloadURL : Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem).DownloadURLRemote;
            string destinationUri;
            if (Remap(sourceUri, out destinationUri))
            {
                // Mapping
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping file attachment local path --> '{0}'", destinationUri), 0);
                    fileDescItem.DownloadURL = destinationUri;
                }
                else
                {
                    IAttachedFile atf = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping file attachment remote path --> '{0}'", destinationUri), 0);
                    atf.DownloadURLRemote = destinationUri;
                }
            }
        }

        /// <summary>
        /// Three independent remaps run in order: thumbnail, LocalURL, then PreviewPDURL. sourceUri
        /// and destinationUri are reused for each, so only the current Remap call's result is ever
        /// written.
        /// </summary>
        public override void VisitMedia(Media media)
        {
            // Remap the thumbnail
            string sourceUri = SourcePath == PathType.LocalPath ? media.Thumbnail : Guard.ArgumentNullOrWrongType<IMedia>("Media", media).ThumbnailRemote;
            string destinationUri;
            if (Remap(sourceUri, out destinationUri))
            {
                // Mapping
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping media thumbnail local path --> '{0}'", destinationUri), 0);
                    media.Thumbnail = destinationUri;
                }
                else
                {
                    IMedia md = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping media thumbnail remote path --> '{0}'", destinationUri), 0);
                    md.ThumbnailRemote = destinationUri;
                }
            }

            // Remap the url
            sourceUri = SourcePath == PathType.LocalPath ? media.LocalURL : Guard.ArgumentNullOrWrongType<IMedia>("Media", media).LocalURLRemote;
            if (Remap(sourceUri, out destinationUri))
            {
                // Mapping
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping media local url local path --> '{0}'", destinationUri), 0);
                    media.LocalURL = destinationUri;
                }
                else
                {
                    IMedia md = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping media local url remote path --> '{0}'", destinationUri), 0);
                    md.LocalURLRemote = destinationUri;
                }
            }

            // Remap the previewpd url
            sourceUri = SourcePath == PathType.LocalPath ? media.PreviewPDURL : Guard.ArgumentNullOrWrongType<IMedia>("Media", media).PreviewPDURLRemote;
            if (Remap(sourceUri, out destinationUri))
            {
                // Mapping
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping media previewpd  local path --> '{0}'", destinationUri), 0);
                    media.PreviewPDURL = destinationUri;
                }
                else
                {
                    IMedia md = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping media previewpd  remote path --> '{0}'", destinationUri), 0);
                    md.PreviewPDURLRemote = destinationUri;
                }
            }

            // Final
            if (PathToMap == PathType.LocalPath)
            {
                // Check the pd url
                if (string.IsNullOrEmpty(media.PreviewPDURL))
                    media.PreviewPDURL = media.LocalURL;
            }
            else
            {
                // The preview URL falls back to the main URL when it is still empty after
                // remapping, on the local or the remote side as chosen by PathToMap. For example,
                // with PreviewPDURLRemote null and LocalURLRemote just remapped to a new value,
                // PreviewPDURLRemote ends up equal to that new value.
                IMedia md = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);

                // Check the pd url
                if (string.IsNullOrEmpty(md.PreviewPDURLRemote))
                {
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping media previewpd remote path --> '{0}'", md.LocalURLRemote), 0);
                    md.PreviewPDURLRemote = md.LocalURLRemote;
                }
            }
        }

        /// <summary>
        /// Scenes carry no path handled by this visitor, so nothing is changed.
        /// </summary>
        public override void VisitScene(Scene scene)
        {
        }

        /// <summary>
        /// Like drawings, a segment whose thumbnail gets no mapping has the target thumbnail
        /// property set to null.
        /// </summary>
        public override void VisitSegment(Segment segment)
        {
            // Remap the thumbnail
            string sourceUri = SourcePath == PathType.LocalPath ? segment.Thumbnail : Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment).ThumbnailRemote;
            string destinationUri;
            if (Remap(sourceUri, out destinationUri))
            {
                // Mapping
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping segment thumbnail local path --> '{0}'", destinationUri), 0);
                    segment.Thumbnail = destinationUri;
                }
                else
                {
                    ISegment sg = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping segment thumbnail remote path --> '{0}'", destinationUri), 0);
                    sg.ThumbnailRemote = destinationUri;
                }
            }
            else
            {
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Resetting thumbnail local path"), 0);
                    segment.Thumbnail = null;
                }
                else
                {
                    ISegment sg = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
                    sg.ThumbnailRemote = null;
                }
            }
        }

        /// <summary>
        /// Only the device-track thumbnail is handled. It is kept unchanged when Remap gives no
        /// mapping.
        /// </summary>
        public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
        {
            // Remap the thumbnail
            string sourceUri = SourcePath == PathType.LocalPath ? dtp.Thumbnail : Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp).ThumbnailRemote;
            string destinationUri;
            if (Remap(sourceUri, out destinationUri))
            {
                // Mapping
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping DeviceTrackProperty thumbnail local path --> '{0}'", destinationUri), 0);
                    dtp.Thumbnail = destinationUri;
                }
                else
                {
                    IDeviceTrackProperty dtpTemp = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);
                    LogHelper.LogInfo(Logger, string.Format("UploadRemapVisitor: Mapping DeviceTrackProperty thumbnail remote path --> '{0}'", destinationUri), 0);
                    dtpTemp.ThumbnailRemote = destinationUri;
                }
            }
        }

        /// <summary>
        /// Graphic data overlays are deliberately left unchanged by this visitor.
        /// </summary>
        public override void VisitGraphicDataOverlay(GraphicDataOverlay go)
        {
            // do nothing here
        }
    }
}
