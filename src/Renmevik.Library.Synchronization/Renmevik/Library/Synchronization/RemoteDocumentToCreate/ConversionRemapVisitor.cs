/*
 * Rewrites the media paths of each visited document item after media conversion, so that they
 * point at the converted files. Each Visit method reads one path from the copy chosen by
 * SourcePath and hands it to the inherited RemapPath or RemapPathAndProperties. Only when that
 * returns true is the result written into the copy chosen by PathToMap, so items with no converted
 * counterpart keep their value. Writing onto the local copy also adds the size differential to the
 * document and replaces a media's VideoProperties with a copy of the converted ones. Both
 * selectors are read on every visit, so changing them between visits changes which fields later
 * items use.
 */
using System;
using System.Security;
using System.Net.Security;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model;
using Renmevik.Model.Session;

using Renmevik.Library.Common;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Publishing;
using Renmevik.Publishing.MediaConversionService;

namespace Renmevik.Library.Synchronization.RemoteDocumentToCreate
{
    /// <summary>
    /// Visitor that rewrites each item's path to its converted version after media conversion.
    /// SourcePath and PathToMap work as in the upload visitor: read from one copy, write to the
    /// other.
    /// </summary>
    internal class ConversionRemapVisitor : ConversionRemapVisitorBase
    {
		/// <summary>
		/// Selects a set of fields: the plain properties for LocalPath, or the ...Remote properties
		/// reached through the model interfaces for RemotePath.
		/// </summary>
		public enum PathType { LocalPath, RemotePath }
        #region Member variables

		public PathType SourcePath { get; set; }
		public PathType PathToMap { get; set; }

        #endregion

        public ConversionRemapVisitor(IMediaConversionManager conversionManager, IMediaManager mediaManager, Guid sessionId)
            : base(conversionManager, mediaManager, sessionId)
        {
            // With both defaults, a visit reads and writes the local fields only. For example,
            // AudioURL is replaced in place by its converted counterpart.
            SourcePath = PathType.LocalPath;
            PathToMap = PathType.LocalPath;
        }
            


        #region Public methods

        #region Specific visitor methods

        public override void VisitAudioComment(AudioComment comment)
        {
			Uri pathToUse;
			// The remote fields exist only on the interface, so the Guard cast runs only in
			// branches that touch the remote copy. The cast is repeated in each such branch.
			if (SourcePath == PathType.LocalPath) {
				pathToUse = comment.AudioURL;
			} else {
				IAudioComment remoteAudioComment = Guard.ArgumentNullOrWrongType<IAudioComment> ("AudioComment", comment);
				pathToUse = remoteAudioComment.AudioURLRemote;
			}
			
			Uri remapedPath;
			// AudioURL is a Uri, so the Uri form of RemapPath is used and the log shows
			// OriginalString rather than the Uri itself.
			if (RemapPath (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping audio local path --> '{0}'", remapedPath.OriginalString));
					comment.AudioURL = remapedPath;
				} else {
					IAudioComment remoteAudioComment = Guard.ArgumentNullOrWrongType<IAudioComment> ("AudioComment", comment);
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping audio remote path --> '{0}'", remapedPath.OriginalString));
					remoteAudioComment.AudioURLRemote = remapedPath;
				}
			}
        }

        public override void VisitDocument(Document document)
        {
			string pathToUse;
			// The thumbnail remap and the size update below do not depend on each other. The size
			// is adjusted even when the thumbnail has no converted version.
			if (SourcePath == PathType.LocalPath) {
				pathToUse = document.Thumbnail;
			} else {
				IDocument remoteDocument = Guard.ArgumentNullOrWrongType<IDocument> ("Document", document);
				pathToUse = remoteDocument.ThumbnailRemote;
			}
			
			string remapedThumbnail;
			if (RemapPath (pathToUse, out remapedThumbnail)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping document thumbnail local path --> '{0}'", remapedThumbnail));
					document.Thumbnail = remapedThumbnail;
				} else {
					IDocument remoteDocument = Guard.ArgumentNullOrWrongType<IDocument> ("Document", document);
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping document thumbnail remote path --> '{0}'", remapedThumbnail));
					remoteDocument.ThumbnailRemote = remapedThumbnail;
				}
			}

			// MediaSizeDifferential is added to the document's size, not subtracted. It is
			// expected to be negative when conversion shrinks media: for example, 1,000,000 bytes
			// plus -400,000 gives 600,000. This runs only when mapping onto the local copy, so the
			// remote size is never changed.
			if (PathToMap == PathType.LocalPath) {
				// The logged figure is the raw differential, sign included.
				long differential = MediaSizeDifferential ();
				document.OveralMediaSizeInBytes += differential;
				LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Reducing document media size by {0} bytes", differential));
			}
        }

        public override void VisitDrawing(Drawing drawing)
        {
			Uri pathToUse;
			if (SourcePath == PathType.LocalPath) {
				// ImageUri is a Uri as well, so drawings follow the same Uri remap as audio
				// comments.
				pathToUse = drawing.ImageUri;
			} else {
				IDrawing remoteDrawing = Guard.ArgumentNullOrWrongType<IDrawing> ("Drawing", drawing);
				pathToUse = remoteDrawing.ImageUriRemote;
			}

			Uri remapedPath;
			// Unlike the upload visitor, a drawing that fails to remap keeps its path here,
			// because conversion may leave some images unchanged.
			if (RemapPath (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping drawing local path --> '{0}'", remapedPath.OriginalString));
					drawing.ImageUri = remapedPath;
				} else {
					IDrawing remoteDrawing = Guard.ArgumentNullOrWrongType<IDrawing> ("Drawing", drawing);
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping drawing remote path --> '{0}'", remapedPath.OriginalString));
					remoteDrawing.ImageUriRemote = remapedPath;
				}
			}
        }

        public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
        {
			string pathToUse;
			if (SourcePath == PathType.LocalPath) {
				// Attachments remap their DownloadURL string and get no extra properties back.
				pathToUse = fileDescItem.DownloadURL;
			} else {
				IAttachedFile remoteAttachedFile = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);
				pathToUse = remoteAttachedFile.DownloadURLRemote;
			}
			
			string remapedPath;
			if (RemapPath (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping file attachment local path --> '{0}'", remapedPath));
					fileDescItem.DownloadURL = remapedPath;
				} else {
					IAttachedFile remoteAttachedFile = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping file attachment remote path --> '{0}'", remapedPath));
					remoteAttachedFile.DownloadURLRemote = remapedPath;
				}
			}         
        }

        public override void VisitMedia(Media media)
        {
			// Three paths are remapped in turn: thumbnail, then main file, then preview. pathToUse
			// and remapedPath are reused, and each step sets pathToUse afresh before its remap.
			string pathToUse;
			if (SourcePath == PathType.LocalPath) {
				pathToUse = media.Thumbnail;
			} else {
				IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
				pathToUse = remoteMedia.ThumbnailRemote;
			}
			
			string remapedPath;
			if (RemapPath (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping media thumbnail local path --> '{0}'", remapedPath));
					media.Thumbnail = remapedPath;
				} else {
					IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping media thumbnail remote path --> '{0}'", remapedPath));
					remoteMedia.ThumbnailRemote = remapedPath;
				}
			}

			if (SourcePath == PathType.LocalPath) {
				// The main file and the preview go through RemapPathAndProperties, which can also
				// return the converted file's MediaProperties alongside the new path.
				pathToUse = media.LocalURL;
			} else {
				IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
				pathToUse = remoteMedia.LocalURLRemote;
			}
			
			MediaProperties remapedMediaProperties = null;
			// Besides the path, the remap also returns the converted media's properties, which
			// only the local copy stores.
			if (RemapPathAndProperties (pathToUse, out remapedPath, out remapedMediaProperties)) {
				// Only the local copy takes the properties. A remote mapping writes just
				// LocalURLRemote, and the returned properties are not used.
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping media local url local path --> '{0}'", remapedPath));
					media.LocalURL = remapedPath;
					// A deep copy is stored, so the media never shares a properties object with
					// the conversion result. Later edits on either side do not leak into the
					// other.
					if (remapedMediaProperties != null && media.VideoProperties != remapedMediaProperties) {
						MediaProperties mediaPropertiesToUse = new MediaProperties ();
						remapedMediaProperties.DeepCopyTo (mediaPropertiesToUse);
						media.VideoProperties = mediaPropertiesToUse;
					}
				} else {
					IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping media local url remote path --> '{0}'", remapedPath));
					remoteMedia.LocalURLRemote = remapedPath;
				}
			}

			if (SourcePath == PathType.LocalPath) {
				pathToUse = media.PreviewPDURL;
			} else {
				IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
				pathToUse = remoteMedia.PreviewPDURLRemote;
			}
			
			// This is cleared between the two remaps, so the preview step starts without the main
			// file's properties.
			remapedMediaProperties = null;
			if (RemapPathAndProperties (pathToUse, out remapedPath, out remapedMediaProperties)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping media previewpd  local path --> '{0}'", remapedPath));
					media.PreviewPDURL = remapedPath;
					// As for the main media file, a deep copy is stored. If both remaps succeed,
					// the preview's properties replace the ones set for the media file.
					if (remapedMediaProperties != null && media.VideoProperties != remapedMediaProperties) {
						MediaProperties mediaPropertiesToUse = new MediaProperties ();
						remapedMediaProperties.DeepCopyTo (mediaPropertiesToUse);
						media.VideoProperties = mediaPropertiesToUse;
					}
				} else {
					IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping media previewpd  remote path --> '{0}'", remapedPath));
					remoteMedia.PreviewPDURLRemote = remapedPath;
				}
			} 
			
			// An empty preview falls back to the media URL of the same copy, as in the upload
			// visitor.
			if (PathToMap == PathType.LocalPath) {
				// This runs after both remaps, so a converted LocalURL is what gets copied. If
				// LocalURL became the converted file and PreviewPDURL is empty, the preview now
				// points at the same converted file. It also runs when neither remap succeeded,
				// and it checks the PathToMap copy whatever SourcePath is.
				if (string.IsNullOrEmpty (media.PreviewPDURL)) {
					media.PreviewPDURL = media.LocalURL;
				}
			} else {
				// The remote side mirrors the local one, copying LocalURLRemote into an empty
				// PreviewPDURLRemote and logging the mapping.
				IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
				if (string.IsNullOrEmpty (remoteMedia.PreviewPDURLRemote)) {
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping media previewpd remote path --> '{0}'", remoteMedia.LocalURLRemote));
					remoteMedia.PreviewPDURLRemote = remoteMedia.LocalURLRemote;
				}
			}
        }

        /// <summary>
        /// Scenes are left as they are.
        /// </summary>
        public override void VisitScene(Scene scene)
        {
            
        }

        public override void VisitSegment(Segment segment)
        {
			string pathToUse;
			if (SourcePath == PathType.LocalPath) {
				// Segment thumbnails are plain strings, remapped with the string form of
				// RemapPath.
				pathToUse = segment.Thumbnail;
			} else {
				ISegment remoteSegment = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
				pathToUse = remoteSegment.ThumbnailRemote;
			}
			
			string remapedPath;
			// A segment thumbnail with no converted version keeps its path, unlike on upload,
			// where it is reset.
			if (RemapPath (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping segment thumbnail local path --> '{0}'", remapedPath));
					segment.Thumbnail = remapedPath;
				} else {
					ISegment remoteSegment = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping segment thumbnail remote path --> '{0}'", remapedPath));
					remoteSegment.ThumbnailRemote = remapedPath;
				}
			}
        }
        
        public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
        {
			string pathToUse;
			if (SourcePath == PathType.LocalPath) {
				// Device-track property thumbnails use the same string remap as segment
				// thumbnails. No MediaReferer is involved here, unlike in the download visitor.
				pathToUse = dtp.Thumbnail;
			} else {
				IDeviceTrackProperty remoteDtp = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);
				pathToUse = remoteDtp.ThumbnailRemote;
			}
			
			string remapedPath;
			if (RemapPath (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping DeviceTrackProperty thumbnail local path --> '{0}'", remapedPath));
					dtp.Thumbnail = remapedPath;
				} else {
					IDeviceTrackProperty remoteDtp = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);
					LogHelper.LogInfo (Logger, string.Format ("ConversionRemapVisitor: Mapping DeviceTrackProperty thumbnail remote path --> '{0}'", remapedPath));
					remoteDtp.ThumbnailRemote = remapedPath;
				}
			}
        }

        /// <summary>
        /// Overlays are left unchanged.
        /// </summary>
        public override void VisitGraphicDataOverlay(GraphicDataOverlay go)
        {

        }
        #endregion

        #endregion
    }
}
