/*
 * Builds destination paths for media files and thumbnails, and fills ThumbnailDescriptor objects
 * with position, maximum size, quality and destination. Public overloads for scenes, segments,
 * storyboard sectors and generic sectors each pick a size limit through GetMaxWidthOrHeight, look
 * up any stored thumbnail or drawing-image path, and hand off to CreateThumbnailDescriptor. That
 * step reuses the stored path when one exists. Otherwise it composes a name and calls
 * BuildMediaFileName, which places the file under the item's media root directory and adds a
 * numeric suffix until the name is free on disk.
 */
#region Using directives

using System;
using System.IO;
using Renmevik.Common;
using Renmevik.Model.Data;
using Renmevik.Model.Presenter;

#endregion

namespace Renmevik.Component.Media
{
	public class MediaHelper
	{
		/// <summary>
		/// Joins the parts of generated thumbnail names, such as date, position, view index and
		/// size.
		/// </summary>
		private const string DEFAULT_NAME_SEPARATOR = "_";
		public const string THUMBNAIL_EXTENSION = ".jpg";
		/// <summary>
		/// Encoder quality copied into every descriptor created here.
		/// </summary>
		public const double THUMBNAIL_QUALITY = 0.80;
		// Max width or height for a thumbnail image of a scene (aka scene thumbnail)
		public const int THUMBNAIL_MAX_WIDTH_OR_HEIGHT_FOR_SCENE = 1280;
		// Max width or height for a thumbnail image of a segment
		public const int THUMBNAIL_MAX_WIDTH_OR_HEIGHT_FOR_SEGMENT = 480;
		// Max width or height for the drawing image of a segment
		public const int DRAWING_IMAGE_MAX_WIDTH_OR_HEIGHT_FOR_SEGMENT = 1280;

		/// <summary>
		/// Resolves the media root from a match, from a scene, or from a segment's parent scene,
		/// then defers to the string overload; any other item type leaves the root null.
		/// </summary>
		public static Uri BuildMediaFileName(IPresenterItem presenterItem, string fileName, string extension, bool verifyFileAlreadyExists)
		{
			Guard.ArgumentNull("presenterItem", presenterItem);

			string mediaRootDir = null;
			if (presenterItem is IPresenterItemMatch)
			{
				mediaRootDir = (presenterItem as IPresenterItemMatch).MediaRootDir;
			}
			else if (presenterItem is IPresenterItemScene)
			{
				mediaRootDir = (presenterItem as IPresenterItemScene).MediaRootDir;
			}
			else if (presenterItem is IPresenterItemSegment)
			{
				mediaRootDir = (presenterItem.Parent as IPresenterItemScene).MediaRootDir;
			}

			return BuildMediaFileName(mediaRootDir, fileName, extension, verifyFileAlreadyExists);
		}

		public static Uri BuildMediaFileName(string mediaRootDir, string fileName, string extension, bool verifyFileAlreadyExists)
		{
			// Normalises the extension: null or empty becomes ".", "jpg" becomes ".jpg", and
			// ".jpg" is kept unchanged.
			string cleanedExtension = !string.IsNullOrEmpty(extension) ? extension : string.Empty;
			cleanedExtension = (cleanedExtension.StartsWith(".")) ? cleanedExtension : ("." + cleanedExtension);

			string mediaFileName = fileName + cleanedExtension;
			string extendedDir = mediaRootDir;

			string mediaPath = Path.Combine(extendedDir, mediaFileName);

			// Probes the disk only when asked, trying name_1, name_2 and so on with the suffix
			// before the extension; with clip.mp4 and clip_1.mp4 present, the result is
			// clip_2.mp4.
			if (verifyFileAlreadyExists)
			{
				int nameSuffixValue = 0;
				while (File.Exists(mediaPath))
				{
					nameSuffixValue++;
					string alteredFileName = String.Format("{0}_{1}", fileName, nameSuffixValue) + cleanedExtension;
					mediaPath = Path.Combine(extendedDir, alteredFileName);
				}
			}

			// The Uri constructor needs an absolute path here; a relative root directory makes it
			// throw UriFormatException.
			return new Uri(mediaPath);
		}

		/// <summary>
		/// Scene thumbnails use the 1280 limit and no position, so the descriptor's Position is 0
		/// and the generated name has no position part.
		/// </summary>
		public static ThumbnailDescriptor CreateThumbnailDescriptor(IPresenterItemScene scene, int viewIndex, bool useOriginalVideoSize)
		{
			double maxWidthOrHeight = GetMaxWidthOrHeight(scene, viewIndex, THUMBNAIL_MAX_WIDTH_OR_HEIGHT_FOR_SCENE, useOriginalVideoSize);

			string existingThumbnailPath = scene.GetThumbnail(viewIndex);
			return CreateThumbnailDescriptor(scene, viewIndex, null, maxWidthOrHeight, existingThumbnailPath);
		}

		/// <summary>
		/// Returns null for a null segment; otherwise it sizes from the parent scene with the 480
		/// segment limit and positions the thumbnail at the segment's CueIn.
		/// </summary>
		public static ThumbnailDescriptor CreateThumbnailDescriptor(IPresenterItemSegment segment, int viewIndex, bool useOriginalVideoSize)
		{
			if (segment != null)
			{
				double maxWidthOrHeight = GetMaxWidthOrHeight(segment.ParentScene, viewIndex, THUMBNAIL_MAX_WIDTH_OR_HEIGHT_FOR_SEGMENT, useOriginalVideoSize);

				string existingThumbnailPath = segment.GetThumbnail(viewIndex);
				return CreateThumbnailDescriptor(segment, viewIndex, maxWidthOrHeight, existingThumbnailPath);
			}

			return null;
		}

		/// <summary>
		/// Same flow as the segment thumbnail, but with the 1280 drawing-image limit and the
		/// segment's stored drawing-image path instead of its thumbnail path.
		/// </summary>
		public static ThumbnailDescriptor CreateDrawingImageThumbnailDescriptor(IPresenterItemSegment segment, int viewIndex, bool useOriginalVideoSize)
		{
			if (segment != null)
			{
				double maxWidthOrHeight = GetMaxWidthOrHeight(segment.ParentScene, viewIndex, DRAWING_IMAGE_MAX_WIDTH_OR_HEIGHT_FOR_SEGMENT, useOriginalVideoSize);

				string existingPath = segment.GetDrawingImage(viewIndex);
				return CreateThumbnailDescriptor(segment, viewIndex, maxWidthOrHeight, existingPath);
			}

			return null;
		}

		/// <summary>
		/// Returns defaultValue unless useMediaProperties is set and the scene has media
		/// properties.
		/// </summary>
		private static double GetMaxWidthOrHeight(IPresenterItemScene scene, int viewIndex, double defaultValue, bool useMediaProperties)
		{
			if (!useMediaProperties || scene == null || scene.MediaProperties == null)
			{
				return defaultValue;
			}

			var mediaProperties = scene.MediaProperties;
			// A section view's own media properties, when present for viewIndex, take precedence
			// over the scene's.
			var sectionView = scene.GetSectionView(viewIndex);
			if (sectionView != null && sectionView.MediaProperties != null)
			{
				mediaProperties = sectionView.MediaProperties;
			}

			// Takes the larger absolute dimension: 1920 by -1080 gives 1920, while a 0 by 0 size
			// falls back to defaultValue.
			double maxWidthOrHeight = System.Math.Max(System.Math.Abs(mediaProperties.Width), System.Math.Abs(mediaProperties.Height));
			if (maxWidthOrHeight == 0.0)
			{
				return defaultValue;
			}

			return maxWidthOrHeight;
		}

		private static ThumbnailDescriptor CreateThumbnailDescriptor(IPresenterItemSegment segment, int viewIndex, double maxWidthOrHeight, string existingThumbnailPath)
		{
			var scene = segment.ParentScene;
			long cueIn = segment.CueIn;
			return CreateThumbnailDescriptor(scene, viewIndex, cueIn, maxWidthOrHeight, existingThumbnailPath);
		}

		/// <summary>
		/// Shared by the scene and segment paths; position is null for scene thumbnails.
		/// </summary>
		private static ThumbnailDescriptor CreateThumbnailDescriptor(IPresenterItemScene scene, int viewIndex, long? position, double maxWidthOrHeight, string existingThumbnailPath)
		{
			if (scene != null)
			{
				var thumbnailDescriptor = new ThumbnailDescriptor
				{
					Position = position.HasValue ? position.Value : 0,
					MaxSize = maxWidthOrHeight,
					Quality = THUMBNAIL_QUALITY
				};

				Uri destPath = null;
				// A stored path is reused as it is, so an item that already has a thumbnail keeps
				// the same destination on every call.
				if (!string.IsNullOrEmpty(existingThumbnailPath))
				{
					destPath = new Uri(existingThumbnailPath);
				}
				else
				{
					// Generated names start with the scene's creation date in sortable form, then
					// add the position, the view index (only when not negative) and the size;
					// position 5000, view 0 and size 480 give <date>_5000_0_480.jpg.
					string thumbnailName = Renmevik.Common.DataFormatter.CreateUniversalSortableNameFromDateTime(scene.CreatedDate);

					if (position.HasValue)
					{
						thumbnailName += DEFAULT_NAME_SEPARATOR + position.Value.ToString();
					}
					if (viewIndex >= 0)
					{
						thumbnailName += DEFAULT_NAME_SEPARATOR + viewIndex.ToString();
					}
					thumbnailName += DEFAULT_NAME_SEPARATOR + maxWidthOrHeight.ToString();

					// Passing the scene resolves the root through its MediaRootDir, and existence
					// checking is on, so an existing file leads to a suffixed name.
					destPath = BuildMediaFileName(scene, thumbnailName, THUMBNAIL_EXTENSION, true);
				}
				thumbnailDescriptor.DestPath = destPath;

				return thumbnailDescriptor;
			}

			return null;
		}

		/// <summary>
		/// Sizes from the segment behind the storyboard sector with the 480 limit, and reads the
		/// stored thumbnail path from that segment.
		/// </summary>
		public static ThumbnailDescriptor CreateThumbnailDescriptor(IStoryboardSector storyboardSector, int viewIndex, bool useOriginalVideoSize)
		{
			var segment = storyboardSector.PresenterItem as IPresenterItemSegment;

			double maxWidthOrHeight = GetMaxWidthOrHeight(segment.ParentScene, viewIndex, THUMBNAIL_MAX_WIDTH_OR_HEIGHT_FOR_SEGMENT, useOriginalVideoSize);

			string existingThumbnailPath = segment.GetThumbnail(viewIndex);
			return CreateThumbnailDescriptor(storyboardSector, viewIndex, maxWidthOrHeight, existingThumbnailPath);
		}

		/// <summary>
		/// Drawing-image variant, with the 1280 limit and the segment's stored drawing-image path.
		/// </summary>
		public static ThumbnailDescriptor CreateDrawingImageThumbnailDescriptor(IStoryboardSector storyboardSector, int viewIndex, bool useOriginalVideoSize)
		{
			var segment = storyboardSector.PresenterItem as IPresenterItemSegment;

			double maxWidthOrHeight = GetMaxWidthOrHeight(segment.ParentScene, viewIndex, DRAWING_IMAGE_MAX_WIDTH_OR_HEIGHT_FOR_SEGMENT, useOriginalVideoSize);

			string existingPath = segment.GetDrawingImage(viewIndex);
			return CreateThumbnailDescriptor(storyboardSector, viewIndex, maxWidthOrHeight, existingPath);
		}

		/// <summary>
		/// Unlike the segment path, Position comes from the storyboard sector's own CueIn, and
		/// generated names use the segment's ReferenceId instead of a date: ReferenceId 42, view 1
		/// and size 480 give sbsc_42_1_480.jpg.
		/// </summary>
		public static ThumbnailDescriptor CreateThumbnailDescriptor(IStoryboardSector storyboardSector, int viewIndex, double maxWidthOrHeight, string existingThumbnailPath)
		{
			if (storyboardSector == null)
			{
				return null;
			}

			var segment = storyboardSector.PresenterItem as IPresenterItemSegment;
			var scene = segment.ParentScene;
			long cueIn = storyboardSector.CueIn;

			var thumbnailDescriptor = new ThumbnailDescriptor
			{
				Position = cueIn,
				MaxSize = maxWidthOrHeight,
				Quality = THUMBNAIL_QUALITY
			};

			Uri destPath = null;
			if (!string.IsNullOrEmpty(existingThumbnailPath))
			{
				destPath = new Uri(existingThumbnailPath);
			}
			else
			{
				string thumbnailName = string.Format("sbsc_{0}", segment.ReferenceId);
				if (viewIndex >= 0)
				{
					thumbnailName += DEFAULT_NAME_SEPARATOR + viewIndex.ToString();
				}
				thumbnailName += DEFAULT_NAME_SEPARATOR + maxWidthOrHeight.ToString();

				destPath = BuildMediaFileName(scene, thumbnailName, THUMBNAIL_EXTENSION, true);
			}
			thumbnailDescriptor.DestPath = destPath;

			return thumbnailDescriptor;
		}

		/// <summary>
		/// Dispatches on runtime type and tests for a segment first, so an object implementing both
		/// interfaces takes the segment path; any other sector yields null.
		/// </summary>
		public static ThumbnailDescriptor CreateThumbnailDescriptor(IPresenterItemSector sector, int viewIndex, bool useOriginalVideoSize)
		{
			if (sector is IPresenterItemSegment)
			{
				return CreateThumbnailDescriptor(sector as IPresenterItemSegment, viewIndex, useOriginalVideoSize);
			}

			if (sector is IStoryboardSector)
			{
				return CreateThumbnailDescriptor(sector as IStoryboardSector, viewIndex, useOriginalVideoSize);
			}

			return null;
		}

		/// <summary>
		/// Same dispatch order for drawing images; unmatched sector types yield null.
		/// </summary>
		public static ThumbnailDescriptor CreateDrawingImageThumbnailDescriptor(IPresenterItemSector sector, int viewIndex, bool useOriginalVideoSize)
		{
			if (sector is IPresenterItemSegment)
			{
				return CreateDrawingImageThumbnailDescriptor(sector as IPresenterItemSegment, viewIndex, useOriginalVideoSize);
			}

			if (sector is IStoryboardSector)
			{
				return CreateDrawingImageThumbnailDescriptor(sector as IStoryboardSector, viewIndex, useOriginalVideoSize);
			}

			return null;
		}
	}
}
