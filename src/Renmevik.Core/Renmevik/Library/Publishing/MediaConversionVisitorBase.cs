using System;
using System.IO;

using Renmevik.Component.Media;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Model.Session;
using Renmevik.Publishing.MediaConversionService;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Visitor that creates, in one session of a conversion manager, the conversion job of each
	/// media file the document refers to, with the encoding profile of the item that refers to it.
	/// Derived classes decide, in VisitXXX, which references are converted.
	/// </summary>
	public abstract class MediaConversionVisitorBase : ILocalVisitor
	{
		public MediaConversionVisitorBase(IMediaConversionManager conversionManager, IMediaManager mediaManager, Guid sessionId)
		{
			m_conversionManager = conversionManager;
			m_mediaManager = mediaManager;
			m_sessionId = sessionId;
		}

		public IComponentLogger Logger { get; set; }

		/// <summary>
		/// Video profiles of the library, by use; videos are converted for progressive download.
		/// </summary>
		public EncodingProfiles EncodingProfiles { get; set; }

		/// <summary>
		/// Thumbnail sizes and qualities of the library, by kind of item.
		/// </summary>
		public ThumbnailSettings ThumbnailSettings { get; set; }

		public bool ConvertThumbnails { get; set; }

		public bool ConvertVideos { get; set; }

		/// <summary>
		/// Folder the converted files are written to.
		/// </summary>
		public string DestinationFolder { get; set; }

		/// <summary>
		/// When set, the profile videos are converted with, instead of the library's one.
		/// </summary>
		public IVideoAudioEncodingProfile VideoAudioEncodingProfile { get; set; }

		#region ILocalVisitor Members
		public abstract void VisitAudioComment(AudioComment comment);
		public abstract void VisitDocument(Document document);
		public abstract void VisitDrawing(Drawing drawing);
		public abstract void VisitFileDescriptionItem(FileDescriptionItem fileDescItem);
		public abstract void VisitMedia(Media media);
		public abstract void VisitScene(Scene scene);
		public abstract void VisitSegment(Segment segment);
		public abstract void VisitDeviceTrackProperty(DeviceTrackProperty dtp);

		public virtual void VisitMarker(Marker marker)
		{
		}

		public virtual void VisitGraphicDataOverlay(GraphicDataOverlay go)
		{
		}
		#endregion

		/// <summary>
		/// Creates the conversion job of a media file, writing into DestinationFolder (a JPEG for an
		/// image, an MP4 for a video). The caller gives the job its encoding profile.
		/// </summary>
		protected IMediaConversionJob CreateJobFor(Uri source, MediaType mediaType)
		{
			Uri absoluteSource = ToAbsoluteUri(source);
			IMediaConversionJob job = m_conversionManager.CreateJobInSession(m_sessionId, mediaType);

			string extension = Path.GetExtension(absoluteSource.LocalPath);
			if (mediaType == MediaType.Image)
				extension = ".jpg";
			else if (mediaType == MediaType.Video)
				extension = ".mp4";
			// The job id keeps apart the outputs of files that have the same name
			string targetName = string.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(absoluteSource.LocalPath), job.Id.ToString("N"), extension);

			job.Source = absoluteSource;
			job.Target = new Uri(Path.Combine(DestinationFolder, targetName));
			return job;
		}

		protected IMediaConversionJob CreateJobFor(string source, MediaType mediaType)
		{
			return CreateJobFor(new Uri(source, UriKind.RelativeOrAbsolute), mediaType);
		}

		protected bool IsJobScheduledFor(Uri source)
		{
			Uri absoluteSource = ToAbsoluteUri(source);
			foreach (IMediaConversionJob job in m_conversionManager.GetJobsInSession(m_sessionId))
			{
				if (job.Source == absoluteSource)
					return true;
			}
			return false;
		}

		protected bool IsJobScheduledFor(string source)
		{
			return IsJobScheduledFor(new Uri(source, UriKind.RelativeOrAbsolute));
		}

		/// <summary>
		/// The profile an item's media is converted with: videos with VideoAudioEncodingProfile or
		/// else the library's progressive-download profile, images at the thumbnail size and quality
		/// of the item's kind. Null (no conversion) when there is none, and for audio.
		/// </summary>
		protected IEncodingProfile GetEncodingProfileFor(Type itemType, MediaType mediaType)
		{
			if (mediaType == MediaType.Video)
			{
				if (VideoAudioEncodingProfile != null)
					return VideoAudioEncodingProfile;
				if (EncodingProfiles != null && EncodingProfiles.ContainsKey(EncodeProfileEnum.ProgressivePreview))
					return Renmevik.Component.Media.VideoAudioEncodingProfile.CreateFromXml(EncodingProfiles[EncodeProfileEnum.ProgressivePreview], true, null);
				return null;
			}

			if (mediaType != MediaType.Image || ThumbnailSettings == null)
				return null;

			ThumbnailSettings ts = ThumbnailSettings;
			if (typeof(Document).IsAssignableFrom(itemType))
				return new ImageEncodingProfile(Guid.NewGuid().ToString(), itemType.Name, ts.ThumbnailMatchSizeWidth, ts.ThumbnailMatchSizeHeight, 0, false, ts.ThumbnailMatchQuality);
			if (typeof(Scene).IsAssignableFrom(itemType))
				return new ImageEncodingProfile(Guid.NewGuid().ToString(), itemType.Name, ts.ThumbnailSceneSizeWidth, ts.ThumbnailSceneSizeHeight, 0, false, ts.ThumbnailSceneQuality);
			if (typeof(Segment).IsAssignableFrom(itemType))
				return new ImageEncodingProfile(Guid.NewGuid().ToString(), itemType.Name, ts.ThumbnailSegmentSizeWidth, ts.ThumbnailSegmentSizeHeight, 0, false, ts.ThumbnailSegmentQuality);
			if (typeof(Marker).IsAssignableFrom(itemType))
				return new ImageEncodingProfile(Guid.NewGuid().ToString(), itemType.Name, ts.ThumbnailMarkerSizeWidth, ts.ThumbnailMarkerSizeHeight, 0, false, ts.ThumbnailMarkerQuality);
			if (typeof(Drawing).IsAssignableFrom(itemType))
				return new ImageEncodingProfile(Guid.NewGuid().ToString(), itemType.Name, ts.ThumbnailPrintWidth, ts.ThumbnailPrintHeight, 0, false, ts.ThumbnailPrintQuality);
			// Media and device-track thumbnails
			return new ImageEncodingProfile(Guid.NewGuid().ToString(), itemType.Name, ts.ThumbnailMediaSizeWidth, ts.ThumbnailMediaSizeHeight, 0, false, ts.ThumbnailMediaQuality);
		}

		/// <summary>
		/// False for an extension the device lists as unsupported.
		/// </summary>
		protected bool IsMediaTypeSupported(string url)
		{
			string[] unsupportedExtensions = m_mediaManager.UnsupportedExtensions;

			var extension = Path.GetExtension(url);

			if (unsupportedExtensions == null || extension == null)
				return true;

			foreach (string ext in unsupportedExtensions)
			{
				if (extension.ToLower().Contains(ext.ToLower()))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Media references are relative to the media root, except converted files.
		/// </summary>
		protected Uri ToAbsoluteUri(Uri uri)
		{
			if (uri.IsAbsoluteUri)
				return uri;
			if (Path.IsPathRooted(uri.OriginalString))
				return new Uri(uri.OriginalString);
			return m_mediaManager.GetAbsoluteUri(uri);
		}

		protected IMediaConversionManager m_conversionManager;
		protected IMediaManager m_mediaManager;
		protected Guid m_sessionId;
	}
}
