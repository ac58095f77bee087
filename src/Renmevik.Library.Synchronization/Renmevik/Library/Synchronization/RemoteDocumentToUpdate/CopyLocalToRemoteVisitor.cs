using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Common;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Synchronization.RemoteDocumentToUpdate
{
    /// <summary>
    /// Implements an ILocalVisitor that recursively sets the remote path to the local path,
    /// this is useful because when creating a new IDocument object, the IDocument.LocalPath is not set.
    /// </summary>
    public class CopyLocalToRemoteVisitor : ILocalVisitor
    {
        #region Constructors
        /// <summary>
        /// The media manager argument is accepted but never used.
        /// </summary>
        public CopyLocalToRemoteVisitor(IMediaManager mediaManager)
        {
        }
        #endregion

        #region ILocalVisitor Members

        /// <summary>
        /// Fills each remote path from its local counterpart only where the remote one is unset, so
        /// a remote path that is already set is never overwritten. Audio and drawing paths are Uri
        /// values and are tested only for null. String paths are tested with IsNullOrEmpty, so an
        /// empty remote string is also replaced.
        /// </summary>
        public virtual void VisitAudioComment(AudioComment comment)
        {
            IAudioComment remoteAudioComment = Guard.ArgumentNullOrWrongType<IAudioComment>("AudioComment", comment);            
            if (remoteAudioComment.AudioURLRemote == null)
                remoteAudioComment.AudioURLRemote = remoteAudioComment.AudioURL;
        }

        public virtual void VisitDocument(Document document)
        {
            IDocument remoteDocument = Guard.ArgumentNullOrWrongType<IDocument>("Document", document);            
            if (string.IsNullOrEmpty(remoteDocument.ThumbnailRemote))
                remoteDocument.ThumbnailRemote = remoteDocument.Thumbnail;
        }

        public virtual void VisitDrawing(Drawing drawing)
        {
            IDrawing remoteDrawing = Guard.ArgumentNullOrWrongType<IDrawing>("Drawing", drawing);            
            if (remoteDrawing.ImageUriRemote == null)
                remoteDrawing.ImageUriRemote = remoteDrawing.ImageUri;
        }

        public virtual void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
        {
            IAttachedFile remoteAttachedFile = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);            
            // The local value is read from the FileDescriptionItem itself rather than through the
            // IAttachedFile view.
            if (string.IsNullOrEmpty(remoteAttachedFile.DownloadURLRemote))
                remoteAttachedFile.DownloadURLRemote = fileDescItem.DownloadURL;
        }

        /// <summary>
        /// Each of the three media paths is filled independently, so one set remote path does not
        /// stop the others from being filled.
        /// </summary>
        public virtual void VisitMedia(Media media)
        {
            IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
            if (string.IsNullOrEmpty(remoteMedia.ThumbnailRemote))
                remoteMedia.ThumbnailRemote = remoteMedia.Thumbnail;
            if (string.IsNullOrEmpty(remoteMedia.LocalURLRemote))
                remoteMedia.LocalURLRemote = remoteMedia.LocalURL;
            if (string.IsNullOrEmpty(remoteMedia.PreviewPDURLRemote))
                remoteMedia.PreviewPDURLRemote = remoteMedia.PreviewPDURL;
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
            if (string.IsNullOrEmpty(remoteSegment.ThumbnailRemote))
                remoteSegment.ThumbnailRemote = remoteSegment.Thumbnail;
        }

        /// <summary>
        /// Implements a method to visit a DeviceTrackProperty object
        /// </summary>
        /// <param name="dtp">A DeviceTrackProperty object</param>
        public virtual void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
        {
            IDeviceTrackProperty remoteDeviceTrackProperty = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);            
            if (string.IsNullOrEmpty(remoteDeviceTrackProperty.ThumbnailRemote))
                remoteDeviceTrackProperty.ThumbnailRemote = remoteDeviceTrackProperty.Thumbnail;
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
