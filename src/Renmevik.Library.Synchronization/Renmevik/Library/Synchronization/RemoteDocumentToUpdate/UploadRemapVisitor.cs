/*
 * Rewrites the file paths and URLs held by model objects while a visitor walks them. SourcePath
 * selects whether each path is read from the local property or from its remote counterpart, and
 * PathToMap selects which of the two receives the result. The Remap method inherited from the base
 * class decides whether a path gets a new value. Remote counterparts are reached by casting
 * through Guard.ArgumentNullOrWrongType to the model interfaces. When Remap declines, drawings and
 * segments clear their target path, while the other object kinds keep it unchanged. Scenes and
 * graphic data overlays are left untouched.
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
using Renmevik.Publishing.BackgroundTransferService;

namespace Renmevik.Library.Synchronization.RemoteDocumentToUpdate
{
    public class UploadRemapVisitor : UploadRemapVisitorBase
    {
        /// <summary>
        /// Names the property family of a path: the plain property, or the property with the Remote
        /// suffix.
        /// </summary>
        public enum PathType { LocalPath, RemotePath }

        public PathType SourcePath { get; set; }
        public PathType PathToMap { get; set; }

        public UploadRemapVisitor(IBackgroundTransferManager transferManager, IMediaManager mediaManager, Guid sessionId)
            : base(transferManager, mediaManager, sessionId)
        {
            // Both settings default to LocalPath, so a caller must set them before visiting if it
            // wants to read or write remote paths.
            SourcePath = PathType.LocalPath;
            PathToMap = PathType.LocalPath;
        }


        #region Public methods

        #region Specific visitor methods

        public override void VisitAudioComment(AudioComment comment)
        {
			Uri pathToUse;
			if (SourcePath == PathType.LocalPath) {
				pathToUse = comment.AudioURL;
			} else {
				IAudioComment remoteAudioComment = Guard.ArgumentNullOrWrongType<IAudioComment> ("AudioComment", comment);
				pathToUse = remoteAudioComment.AudioURLRemote;
			}

			Uri remapedPath;
			// The out value is used only when Remap returns true; otherwise the comment keeps its
			// current URL.
			if (Remap (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping audio local path --> '{0}'", remapedPath.OriginalString));
					comment.AudioURL = remapedPath;
				} else {
					IAudioComment remoteAudioComment = Guard.ArgumentNullOrWrongType<IAudioComment> ("AudioComment", comment);
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping audio remote path --> '{0}'", remapedPath.OriginalString));
					remoteAudioComment.AudioURLRemote = remapedPath;
				}
			}
        }

        public override void VisitDocument(Document document)
        {
			string pathToUse;
			if (SourcePath == PathType.LocalPath) {
				pathToUse = document.Thumbnail;
			} else {
				IDocument remoteDocument = Guard.ArgumentNullOrWrongType<IDocument> ("Document", document);
				pathToUse = remoteDocument.ThumbnailRemote;
			}

			string remapedThumbnail;
			if (Remap (pathToUse, out remapedThumbnail)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping document thumbnail local path --> '{0}'", remapedThumbnail));
					document.Thumbnail = remapedThumbnail;
				} else {
                    IDocument remoteDocument = Guard.ArgumentNullOrWrongType<IDocument> ("Document", document);
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping document thumbnail remote path --> '{0}'", remapedThumbnail));
                    remoteDocument.ThumbnailRemote = remapedThumbnail;
				}
			}

			// This step runs whatever Remap returned. It only happens when local paths are
			// written, and it copies the remote media root over the local one. It uses a type test
			// rather than Guard, so a document that does not implement IDocument is passed over.
			if (PathToMap == PathType.LocalPath) {
				string previousMediaRootDir = document.MediaRootDir;
				if (document is IDocument) {
					document.MediaRootDir = (document as IDocument).MediaRootDirRemote;
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Remapping Media root dir '{0}' --> '{1}'", previousMediaRootDir, document.MediaRootDir));
				}
			}
        }

        public override void VisitDrawing(Drawing drawing)
        {
			Uri pathToUse;
			if (SourcePath == PathType.LocalPath) {
				pathToUse = drawing.ImageUri;
			} else {
				IDrawing remoteDrawing = Guard.ArgumentNullOrWrongType<IDrawing> ("Drawing", drawing);
				pathToUse = remoteDrawing.ImageUriRemote;
			}
			
			Uri remapedPath;
			if (Remap (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping drawing local path --> '{0}'", remapedPath.OriginalString));
					drawing.ImageUri = remapedPath;
				} else {
					IDrawing remoteDrawing = Guard.ArgumentNullOrWrongType<IDrawing> ("Drawing", drawing);
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping drawing remote path --> '{0}'", remapedPath.OriginalString));
					remoteDrawing.ImageUriRemote = remapedPath;
				}
			} else {
				// When no remapping happens, the local image path is cleared outright. The remote
				// path is cleared only when it equals the local Uri (Uri equality compares
				// values), so a distinct remote image survives. For example, if both hold the same
				// Uri, ImageUriRemote becomes null.
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Resetting drawing local path"));
					drawing.ImageUri = null;
				} else {
					IDrawing remoteDrawing = Guard.ArgumentNullOrWrongType<IDrawing> ("Drawing", drawing);
					if (remoteDrawing.ImageUriRemote == remoteDrawing.ImageUri) {
						remoteDrawing.ImageUriRemote = null;
					}
				}
			}
        }

        public override void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
        {
			string pathToUse;
			if (SourcePath == PathType.LocalPath) {
				pathToUse = fileDescItem.DownloadURL;
			} else {
				IAttachedFile remoteAttachedFile = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);
				pathToUse = remoteAttachedFile.DownloadURLRemote;
			}
			
			string remapedPath;
			if (Remap (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping document thumbnail local path --> '{0}'", remapedPath));
					fileDescItem.DownloadURL = remapedPath;
				} else {
					IAttachedFile remoteAttachedFile = Guard.ArgumentNullOrWrongType<IAttachedFile>("FileDescriptionItem", fileDescItem);
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping document thumbnail remote path --> '{0}'", remapedPath));
					remoteAttachedFile.DownloadURLRemote = remapedPath;
				}
			}         
        }

        /// <summary>
        /// Three paths are handled in a fixed order (thumbnail, LocalURL, PreviewPDURL), and
        /// remapedPath is reused for each of them. The preview fallback at the end depends on
        /// LocalURL having been remapped first.
        /// </summary>
        public override void VisitMedia(Media media)
        {
			string pathToUse;
			if (SourcePath == PathType.LocalPath) {
				pathToUse = media.Thumbnail;
			} else {
				IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
				pathToUse = remoteMedia.ThumbnailRemote;
			}
			
			string remapedPath;
			if (Remap (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping media thumbnail local path --> '{0}'", remapedPath));
					media.Thumbnail = remapedPath;
				} else {
					IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping media thumbnail remote path --> '{0}'", remapedPath));
					remoteMedia.ThumbnailRemote = remapedPath;
				}
			}

			// pathToUse and remapedPath still hold the thumbnail values here. Both are overwritten
			// before use, so the thumbnail result cannot leak into LocalURL.
			if (SourcePath == PathType.LocalPath) {
				pathToUse = media.LocalURL;
			} else {
				IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
				pathToUse = remoteMedia.LocalURLRemote;
			}
			
			if (Remap (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping media local url local path --> '{0}'", remapedPath));
					media.LocalURL = remapedPath;
				} else {
					IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping media local url remote path --> '{0}'", remapedPath));
					remoteMedia.LocalURLRemote = remapedPath;
				}
			}

			if (SourcePath == PathType.LocalPath) {
				pathToUse = media.PreviewPDURL;
			} else {
				IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
				pathToUse = remoteMedia.PreviewPDURLRemote;
			}
			
			if (Remap (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping media previewpd  local path --> '{0}'", remapedPath));
					media.PreviewPDURL = remapedPath;
				} else {
					IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping media previewpd  remote path --> '{0}'", remapedPath));
					remoteMedia.PreviewPDURLRemote = remapedPath;
				}
			} 
			
			// A missing preview falls back to the media URL that has just been remapped. For
			// example, if PreviewPDURL is empty and LocalURL was remapped to X, PreviewPDURL
			// becomes X. Without this step, media with no preview keeps an empty preview path.
			if (PathToMap == PathType.LocalPath) {
				if (string.IsNullOrEmpty (media.PreviewPDURL)) {
					media.PreviewPDURL = media.LocalURL;
				}
			} else {
				IMedia remoteMedia = Guard.ArgumentNullOrWrongType<IMedia>("Media", media);
				if (string.IsNullOrEmpty (remoteMedia.PreviewPDURLRemote)) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping media previewpd remote path --> '{0}'", remoteMedia.LocalURLRemote));
					remoteMedia.PreviewPDURLRemote = remoteMedia.LocalURLRemote;
				}
			}
        }

        /// <summary>
        /// Scenes hold no path to remap here.
        /// </summary>
        public override void VisitScene(Scene scene)
        {
            
        }

        public override void VisitSegment(Segment segment)
        {
			string pathToUse;
			if (SourcePath == PathType.LocalPath) {
				pathToUse = segment.Thumbnail;
			} else {
				ISegment remoteSegment = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
				pathToUse = remoteSegment.ThumbnailRemote;
			}
			
			string remapedPath;
			if (Remap (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping segment thumbnail local path --> '{0}'", remapedPath));
					segment.Thumbnail = remapedPath;
				} else {
					ISegment remoteSegment = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping segment thumbnail remote path --> '{0}'", remapedPath));
					remoteSegment.ThumbnailRemote = remapedPath;
				}
			} else {
				// This mirrors the drawing case. The local thumbnail is cleared when Remap
				// declines, and the remote thumbnail is cleared only when it matches the local
				// string by value.
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Resetting thumbnail local path"));
					segment.Thumbnail = null;
				} else {
					ISegment remoteSegment = Guard.ArgumentNullOrWrongType<ISegment>("Segment", segment);
					if (remoteSegment.ThumbnailRemote == remoteSegment.Thumbnail)
						remoteSegment.ThumbnailRemote = null;
				}
			}
        }
        
        /// <summary>
        /// Only the thumbnail is remapped here, and an unmapped path is kept rather than cleared.
        /// </summary>
        public override void VisitDeviceTrackProperty(DeviceTrackProperty dtp)
        {
			string pathToUse;
			if (SourcePath == PathType.LocalPath) {
				pathToUse = dtp.Thumbnail;
			} else {
				IDeviceTrackProperty remoteDtp = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);
				pathToUse = remoteDtp.ThumbnailRemote;
			}
			
			string remapedPath;
			if (Remap (pathToUse, out remapedPath)) {
				if (PathToMap == PathType.LocalPath) {
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping DeviceTrackProperty thumbnail local path --> '{0}'", remapedPath));
					dtp.Thumbnail = remapedPath;
				} else {
					IDeviceTrackProperty remoteDtp = Guard.ArgumentNullOrWrongType<IDeviceTrackProperty>("DeviceTrackProperty", dtp);
					LogHelper.LogInfo (Logger, string.Format ("UploadRemapVisitor: Mapping DeviceTrackProperty thumbnail remote path --> '{0}'", remapedPath));
					remoteDtp.ThumbnailRemote = remapedPath;
				}
			}
        }

        /// <summary>
        /// Graphic data overlays are visited but none of their paths are rewritten.
        /// </summary>
        public override void VisitGraphicDataOverlay(GraphicDataOverlay go)
        {

        }
        #endregion

        #endregion
    }
}
