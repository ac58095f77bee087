using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Common;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Synchronization.RemoteDocumentToUpdate
{
    /// <summary>
    /// Implements an ILocalVisitor that recursively sets the local path to the remote path,
    /// this is useful when creating a local clone of a library IDocument object, the local IDocument.LocalPath is not 
    /// set by a newly created IDocument object.
    /// </summary>
    public class CopyRemoteToLocalVisitor : ILocalVisitor
    {
        #region Constructors
        /// <summary>
        /// The media manager argument is accepted but never used.
        /// </summary>
        public CopyRemoteToLocalVisitor(IMediaManager mediaManager)
        {
        }
        #endregion

        #region ILocalVisitor Members

        /// <summary>
        /// This is the reverse of CopyLocalToRemoteVisitor: a local path is replaced only when its
        /// remote counterpart is set. Otherwise the local value stays, so an empty remote string
        /// never clears a local path.
        /// </summary>
        public virtual void VisitAudioComment(AudioComment comment)
        {
            IAudioComment remoteAudioComment = Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment);            
            if (remoteAudioComment.AudioURLRemote != null)
                remoteAudioComment.AudioURL = remoteAudioComment.AudioURLRemote;
        }

        public virtual void VisitDocument(Document document)
        {
            IDocument remoteDocument = Guard.ArgumentNullOrWrongType<IDocument>("Document", document);            
            if (!string.IsNullOrEmpty(remoteDocument.ThumbnailRemote))
                remoteDocument.Thumbnail = remoteDocument.ThumbnailRemote;
        }

        public virtual void VisitDrawing(Drawing drawing)
        {
            IDrawing remoteDrawing = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);            
            if (remoteDrawing.ImageUriRemote != null)
                remoteDrawing.ImageUri = remoteDrawing.ImageUriRemote;
        }

        /// <summary>
        /// The local attachment URL is written on the FileDescriptionItem directly, not through the
        /// IAttachedFile view.
        /// </summary>
        public virtual void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
        {
            IAttachedFile remoteAttachedFile = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);            
            if (!string.IsNullOrEmpty(remoteAttachedFile.DownloadURLRemote))
                fileDescItem.DownloadURL = remoteAttachedFile.DownloadURLRemote;
        }

        /// <summary>
        /// Each media path is copied independently, so a media item can end up with some paths
        /// remote-derived and others still local.
        /// </summary>
        public virtual void VisitMedia(Media media)
        {
            IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
            if (!string.IsNullOrEmpty(remoteMedia.ThumbnailRemote))
                remoteMedia.Thumbnail = remoteMedia.ThumbnailRemote;
            if (!string.IsNullOrEmpty(remoteMedia.LocalURLRemote))
                remoteMedia.LocalURL = remoteMedia.LocalURLRemote;
            if (!string.IsNullOrEmpty(remoteMedia.PreviewPDURLRemote))
                remoteMedia.PreviewPDURL = remoteMedia.PreviewPDURLRemote;
        }

        /// <summary>
        /// Implements a method to visit a scene object.
        /// </summary>
        /// <param name="scene">A scene object</param>
        public virtual void VisitScene(Scene scene)
        {
        }

        /// <summary>
        /// Implements a method to visit a segment object.
        /// </summary>
        /// <param name="segment">A segment object</param>
        public virtual void VisitSegment(Segment segment)
        {
            ISegment remoteSegment = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);            
            if (!string.IsNullOrEmpty(remoteSegment.ThumbnailRemote))
                remoteSegment.Thumbnail = remoteSegment.ThumbnailRemote;
        }

        /// <summary>
        /// Implements a method to visit a DeviceTrackProperty object
        /// </summary>
        /// <param name="dtp">A DeviceTrackProperty object</param>
        public virtual void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
        {
            IDeviceTrackProperty remoteDeviceTrackProperty = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);            
            if (!string.IsNullOrEmpty(remoteDeviceTrackProperty.ThumbnailRemote))
                remoteDeviceTrackProperty.Thumbnail = remoteDeviceTrackProperty.ThumbnailRemote;
        }


        /// <summary>
        /// Implements a method to visit a GraphicDataOverlay object
        /// </summary>
        /// <param name="go">A GraphicDataOverlay object</param>
        public virtual void VisitMarker(Marker marker)
        {
        }

        public virtual void VisitGraphicDataOverlay(GraphicDataOverlay go)
        {
            ;
        }

        #endregion
    }
}
