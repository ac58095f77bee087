/*
 * Rewrites the media paths held by a document tree so they point at the outputs of media
 * conversions, as reported by the base class's RemapPath and RemapPathAndProperties. Each Visit
 * method reads a path from the side chosen by SourcePath and asks the base to remap it. When the
 * remap succeeds, it writes the new value to the side chosen by PathToMap and logs the remap.
 * Local-side values live on the model classes themselves, while remote-side values are reached
 * through the interface view returned by Guard.ArgumentNullOrWrongType. Media also takes over
 * video properties that come back with a remap and fills an empty preview URL from its main URL.
 * Document adds the base's MediaSizeDifferential to its size total whenever PathToMap is
 * LocalPath.
 */
using System;

using Renmevik.Component;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.BackgroundTransferService;
using Renmevik.Common;
using Renmevik.Publishing.MediaConversionService;
using Renmevik.Library.Publishing;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Library.Synchronization.RemoteDocumentToUpdate
{
    /// <summary>
    /// The two PathType properties are independent, so the reading and writing sides can differ:
    /// with SourcePath = RemotePath and PathToMap = LocalPath, an audio comment's AudioURLRemote is
    /// remapped and the result is stored in AudioURL.
    /// </summary>
    internal class ConversionRemapVisitor : ConversionRemapVisitorBase
    {
        /// <summary>
        /// Selects which of a model's two path fields a visit reads or writes: the plain field or
        /// its Remote counterpart.
        /// </summary>
        public enum PathType
        {
            LocalPath,
            RemotePath
        }

        public ConversionRemapVisitor(IMediaConversionManager conversionManager, IMediaManager mediaManager, Guid sessionId)
            : base(conversionManager, mediaManager, sessionId)
        {
            // Both properties default to LocalPath, so an unconfigured visitor reads and writes
            // the plain local fields only.
            SourcePath = PathType.LocalPath;
            PathToMap = PathType.LocalPath;
        }

        /// <summary>
        /// The side each visit reads its source path from.
        /// </summary>
        public PathType SourcePath { get; set; }
        /// <summary>
        /// The side a successful remap is written to. It also decides whether Document gets its
        /// size adjustment, whether Media copies video properties, and which preview fallback runs.
        /// </summary>
        public PathType PathToMap { get; set; }

        /// <summary>
        /// Works on a Uri path. When RemapPath returns false, nothing is written and both audio URL
        /// fields stay as they were.
        /// </summary>
        public override void VisitAudioComment(AudioComment comment)
        {
            Uri path;
            if (SourcePath == PathType.LocalPath)
                path = comment.AudioURL;
            else
            {
                // The remote field exists only on the IAudioComment view of the comment, so that
                // view is needed whenever RemotePath is selected on either side.
                IAudioComment remoteAudioComment = Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment);
                path = remoteAudioComment.AudioURLRemote;
            }

            Uri mappedPath;

            if (RemapPath(path, out mappedPath))
            {
                // The write goes to the field chosen by PathToMap, regardless of which field the
                // value was read from.
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping audio local path --> '{0}'", mappedPath.OriginalString));
                    comment.AudioURL = mappedPath;
                }
                else
                {
                    IAudioComment remoteAudioComment = Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment);
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping audio remote path --> '{0}'", mappedPath.OriginalString));
                    remoteAudioComment.AudioURLRemote = mappedPath;
                }
            }
        }

        /// <summary>
        /// Remaps the thumbnail string first. After that, and whether or not the thumbnail remap
        /// succeeded, it adjusts the document's media size total when PathToMap is LocalPath.
        /// </summary>
        public override void VisitDocument(Document document)
        {
            string localDocThumbnail;
            if (SourcePath == PathType.LocalPath)
                localDocThumbnail = document.Thumbnail;
            else
            {
                IDocument remoteDocument = Guard.ArgumentNullOrWrongType<IDocument>("Document", document);
                localDocThumbnail = remoteDocument.ThumbnailRemote;
            }

            string remappedLocalPath;
            if (RemapPath(localDocThumbnail, out remappedLocalPath))
            {
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping document thumbnail local path --> '{0}'", remappedLocalPath));                    
                    document.Thumbnail = remappedLocalPath;
                }
                else
                {
                    IDocument remoteDocument = Guard.ArgumentNullOrWrongType<IDocument>("Document", document);
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping document thumbnail remote path --> '{0}'", remappedLocalPath));
                    remoteDocument.ThumbnailRemote = remappedLocalPath;
                }
            }

            // A RemotePath pass leaves OveralMediaSizeInBytes untouched. For example, if
            // MediaSizeDifferential returns -2048, the total drops by 2048 and the log line shows
            // -2048.
            if (PathToMap == PathType.LocalPath)
            {
                long totdiff = MediaSizeDifferential();
                document.OveralMediaSizeInBytes += totdiff;
                LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Reducing document media size by {0} bytes", totdiff));                
            }
        }

        /// <summary>
        /// Follows the audio comment pattern, using the drawing's Uri image path and its IDrawing
        /// remote counterpart.
        /// </summary>
        public override void VisitDrawing(Drawing drawing)
        {
            Uri path;
            if (SourcePath == PathType.LocalPath)
                path = drawing.ImageUri;
            else
            {
                IDrawing remoteDrawing = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);
                path = remoteDrawing.ImageUriRemote;
            }

            Uri mappedPath;

            if (RemapPath(path, out mappedPath))
            {
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping drawing local path --> '{0}'", mappedPath.OriginalString));
                    drawing.ImageUri = mappedPath;
                }
                else
                {
                    IDrawing remoteDrawing = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping drawing remote path --> '{0}'", mappedPath.OriginalString));
                    remoteDrawing.ImageUriRemote = mappedPath;
                }
            }
        }

        /// <summary>
        /// Works on a string download URL, with the remote counterpart reached through the
        /// IAttachedFile view of the item.
        /// </summary>
        public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
        {
            string path;
            if (SourcePath == PathType.LocalPath)
                path = fileDescItem.DownloadURL;
            else
            {
                IAttachedFile remoteAttachedFile = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);
                path = remoteAttachedFile.DownloadURLRemote;
            }

            string mappedPath;

            if (RemapPath(path, out mappedPath))
            {
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping file attachment local path --> '{0}'", mappedPath));                    
                    fileDescItem.DownloadURL = mappedPath;
                }
                else
                {
                    IAttachedFile remoteAttachedFile = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping file attachment remote path --> '{0}'", mappedPath));
                    remoteAttachedFile.DownloadURLRemote = mappedPath;
                }
            }
        }

        /// <summary>
        /// Handles three paths in order: the thumbnail, LocalURL and PreviewPDURL. The last two go
        /// through RemapPathAndProperties, which also hands back media properties. A final step
        /// fills an empty preview URL from the main URL on the side being mapped.
        /// </summary>
        public override void VisitMedia(Media media)
        {
            // localMediaThumbnail and remappedLocalPath are reused for all three paths, so each
            // block reloads the source value before its own remap call.
            string localMediaThumbnail;
            if (SourcePath == PathType.LocalPath)
                localMediaThumbnail = media.Thumbnail;
            else
            {
                IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
                localMediaThumbnail = remoteMedia.ThumbnailRemote;
            }

            string remappedLocalPath;
            if (RemapPath(localMediaThumbnail, out remappedLocalPath))
            {
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping media thumbnail local path --> '{0}'", remappedLocalPath));
                    media.Thumbnail = remappedLocalPath;                    
                }
                else
                {
                    IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping media thumbnail remote path --> '{0}'", remappedLocalPath));
                    remoteMedia.ThumbnailRemote = remappedLocalPath;

                }
            }

            // Second path: the main media URL, loaded from the side SourcePath selects into the
            // reused variable.
            if (SourcePath == PathType.LocalPath)
                localMediaThumbnail = media.LocalURL;
            else
            {
                IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
                localMediaThumbnail = remoteMedia.LocalURLRemote;
            }

            MediaProperties localMediaProperties = null;

            if (RemapPathAndProperties(localMediaThumbnail, out remappedLocalPath, out localMediaProperties))
            {
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping media local url local path --> '{0}'", remappedLocalPath));
                    media.LocalURL = remappedLocalPath;
                    // Properties are copied only on the local side, and only when the remap
                    // supplied a non-null object that differs (by !=) from the current
                    // VideoProperties. A RemotePath pass changes the URL alone.
                    if ((localMediaProperties != null) && (media.VideoProperties != localMediaProperties))
                    {
                        // The media gets a new MediaProperties filled by DeepCopyTo rather than
                        // the object returned by the remap.
                        MediaProperties deepCopyProperties = new MediaProperties();
                        localMediaProperties.DeepCopyTo(deepCopyProperties);
                        media.VideoProperties = deepCopyProperties;                                            
                    }
                }
                else
                {
                    IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping media local url remote path --> '{0}'", remappedLocalPath));
                    remoteMedia.LocalURLRemote = remappedLocalPath;
                }
            }

            // Third path: the preview URL, again loaded from the side SourcePath selects.
            if (SourcePath == PathType.LocalPath)
                localMediaThumbnail = media.PreviewPDURL;
            else
            {
                IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
                localMediaThumbnail = remoteMedia.PreviewPDURLRemote;
            }

            localMediaProperties = null;
            // If both the LocalURL remap and this remap return differing properties, these are
            // applied last and replace the ones set above.
            if (RemapPathAndProperties(localMediaThumbnail, out remappedLocalPath, out localMediaProperties))
            {
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping media previewpd  local path --> '{0}'", remappedLocalPath));
                    media.PreviewPDURL = remappedLocalPath;                    
                    if ((localMediaProperties != null) && (media.VideoProperties != localMediaProperties))
                    {
                        // As in the file URL branch above, a deep copy is assigned, so the media
                        // does not share the properties object with the remap.
                        MediaProperties deepCopyProperties = new MediaProperties();
                        localMediaProperties.DeepCopyTo(deepCopyProperties);
                        media.VideoProperties = deepCopyProperties;
                    }
                }
                else
                {
                     IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping media previewpd  remote path --> '{0}'", remappedLocalPath));
                    remoteMedia.PreviewPDURLRemote = remappedLocalPath;
                }
            }

            // Runs after the remaps, so the fallback sees the updated URLs. For example, if
            // PreviewPDURL is empty and LocalURL was just remapped to a converted file, the
            // preview takes that converted path.
            if (PathToMap == PathType.LocalPath)
            {
                // IsNullOrEmpty treats null and an empty string alike, so either one receives the
                // main URL.
                if (string.IsNullOrEmpty(media.PreviewPDURL))
                    media.PreviewPDURL = media.LocalURL;                
            }
            else
            {
                IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
                if (string.IsNullOrEmpty(remoteMedia.PreviewPDURLRemote))
                {
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping media previewpd remote path --> '{0}'", remoteMedia.LocalURLRemote));
                    remoteMedia.PreviewPDURLRemote = remoteMedia.LocalURLRemote;         
                }
            }
        }

        /// <summary>
        /// No scene path is remapped, so this visit does nothing.
        /// </summary>
        public override void VisitScene(Scene scene)
        {
        }

        /// <summary>
        /// Remaps the segment thumbnail with the same read-remap-write pattern, using the ISegment
        /// view for the remote field.
        /// </summary>
        public override void VisitSegment(Segment segment)
        {
            string localSegmentThumbnail;
            if (SourcePath == PathType.LocalPath)
                localSegmentThumbnail = segment.Thumbnail;
            else
            {
                ISegment remoteSegment = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
                localSegmentThumbnail = remoteSegment.ThumbnailRemote;
            }

            string remappedLocalPath;
            if (RemapPath(localSegmentThumbnail, out remappedLocalPath))
            {
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping segment thumbnail local path --> '{0}'", remappedLocalPath));
                    segment.Thumbnail = remappedLocalPath;
                }
                else
                {
                    ISegment remoteSegment = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping segment thumbnail remote path --> '{0}'", remappedLocalPath));
                    remoteSegment.ThumbnailRemote = remappedLocalPath;
                }
            }
        }

        /// <summary>
        /// Remaps the DeviceTrackProperty thumbnail with the same pattern, using the
        /// IDeviceTrackProperty view for the remote field.
        /// </summary>
        public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
        {
            string localThumbnail;
            if (SourcePath == PathType.LocalPath)
                localThumbnail = dtp.Thumbnail;
            else
            {
                IDeviceTrackProperty remoteDeviceTrackProperty = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);
                localThumbnail = remoteDeviceTrackProperty.ThumbnailRemote;
            }

            string remappedLocalPath;
            if (RemapPath(localThumbnail, out remappedLocalPath))
            {
                if (PathToMap == PathType.LocalPath)
                {
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping DeviceTrackProperty thumbnail local path --> '{0}'", remappedLocalPath));
                    dtp.Thumbnail = remappedLocalPath;
                }
                else
                {
                    IDeviceTrackProperty remoteDeviceTrackProperty = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);
                    LogHelper.LogInfo(Logger, string.Format("ConversionRemapVisitor: Mapping DeviceTrackProperty thumbnail remote path --> '{0}'", remappedLocalPath));
                    remoteDeviceTrackProperty.ThumbnailRemote = remappedLocalPath;
                }
            }
        }

        /// <summary>
        /// Graphic data overlays are left unchanged by this visitor.
        /// </summary>
        public override void VisitGraphicDataOverlay(GraphicDataOverlay go)
        {
            ;
        }

    }
}
