/*
 * Describes one video node's media for preview. UpdateFrom copies cue points and duration from an
 * IVideoNode, plus identity, paths, orientation and format data on a full update. GetPreviewSource
 * turns a requested preview mode into one the stored paths can serve. GetMediaPath calls it and
 * pairs the media id with the matching path. A medialess node short-circuits everything: its paths
 * are cleared, the source is Medialess and the path list is empty.
 */
using System;
using Renmevik.Common;
using Renmevik.Model.Drawing;
using Renmevik.Model.Session;

namespace Renmevik.Component.Media
{
	public class MediaDescriptor : IMediaDescriptor, IMediaDescriptorUpdate
	{
		#region Constructors
		public MediaDescriptor()
		{
		}

		public MediaDescriptor(IVideoNode videoNode)
		{
			UpdateFrom(videoNode, true);
		}
		#endregion

		#region Public APIs

		/// <summary>
		/// updates constant properties specified in update bitfield and all others
		/// </summary>
		/// <param name="videoNode"></param>
		/// <param name="all"></param>
        public void UpdateFrom(IVideoNode videoNode, bool all)
		{
			// Cue points and duration are refreshed on every call; with all false nothing else
			// changes, so a caller can update timing alone.
			CueIn = videoNode.CueIn;
			CueOut = videoNode.CueOut;
			// SyncOffset is reset to the cue-in point, so a value set through its setter is
			// overwritten by the next update.
			SyncOffset = videoNode.CueIn;
			MediaDuration = videoNode.MediaDuration;

            if (all)
			{
				MediaId = videoNode.Id;
                IsMedialess = videoNode.IsMedialess;
                // Paths are nulled for medialess nodes so IsValidPath fails for each of them, even
                // if the node still reports paths.
                if (IsMedialess)
                {
                    MediaPath = null;
                    PreviewPath = null;
                    PDPreviewPath = null;
                }
                else
                {
                    MediaPath = videoNode.MediaPath;
                    PreviewPath = videoNode.PreviewPath;
                    PDPreviewPath = videoNode.PDPreviewPath;
                }
                this.VideoOrientation = Component.Media.VideoOrientation.Convert(videoNode.VideoOrientation);
                // The FrameRate is rebuilt from the node's two parts; a zero or negative part
                // gives IsValid false and FramesPerSec 0.
                FrameRate = new FrameRate(videoNode.FrameRateNumerator, videoNode.FrameRateDenominator);
                FrameType = videoNode.FrameType;
                PixelAspectRatio = videoNode.PixelAspectRatio;
			}
		}
		#endregion

		#region IMediaDescriptorUpdate

		public string MediaId
		{
			get { return m_mediaId; }
			set { m_mediaId = value; }
		}

		public string MediaPath
		{
			get { return m_mediaPath; }
			set { m_mediaPath = value; }
		}

		public string PreviewPath
		{
			get { return m_previewPath; }
			set { m_previewPath = value; }
		}

		public string PDPreviewPath
		{
			get { return m_pdPreviewPath; }
			set { m_pdPreviewPath = value; }
		}

        public bool IsMedialess
        {
            get { return m_isMedialess; }
            set { m_isMedialess = value; }
        }


        public long CueIn 
		{ 
			get { return m_cueIn; }
			set { m_cueIn = value; }
		}
		
		public long CueOut 
        { 
            get { return m_cueOut; }
			set { m_cueOut = value; }
		}

		public long SyncOffset 
        { 
            get { return m_syncOffset; }
			set { m_syncOffset = value; }
		}

		public FrameRate FrameRate
		{
			get { return m_frameRate; }
			set { m_frameRate = value; }
		}

        public int FrameType
        {
            get { return m_frameType; }
            set { m_frameType = value; }
        }

        public double PixelAspectRatio
        {
            get { return m_pixelAspectRatio; }
            set { m_pixelAspectRatio = value; }
        }
		#endregion

		#region IMediaDescriptor

		public long MediaDuration
		{
			get { return m_mediaDuration; } 
			set { if (value != m_mediaDuration) m_mediaDuration = value; }
		}

		public VideoOrientationEnum VideoOrientation
		{
			get { return m_videoOrientation; }
			set { m_videoOrientation = value; }
		}

		/// <summary>
		/// Only one media item is described, so a matching id gives index 0 and any other id gives
		/// -1.
		/// </summary>
		public int GetMediaIndex(string mediaId)
		{
			return (mediaId == m_mediaId)
				? 0 
				: -1;
		}

		/// <summary>
		/// Buffer and HighQuality both resolve to MediaPath. A Null resolution returns null rather
		/// than an empty list, so callers must handle both outcomes.
		/// </summary>
		public MediaPathList GetMediaPath(PreviewSource previewSource)
		{
            if (IsMedialess)
            {
                return new MediaPathList(0);
            }
			switch (GetPreviewSource(previewSource))
			{
                default:
                    throw new MediaComponentException("GetMediaPath: unexpected previewSource ");
				case PreviewSource.Streaming:
					return new MediaPathList(MediaId, PreviewPath);
				case PreviewSource.ProgressiveDownload:
					return new MediaPathList(MediaId, PDPreviewPath);
				case PreviewSource.HighQuality:
					return new MediaPathList(MediaId, MediaPath);
				case PreviewSource.Buffer:
					return new MediaPathList(MediaId, MediaPath);
                case PreviewSource.Null:
                    return null;
			}
		}

		/// <summary>
		/// Combined modes try two paths in the order of their names. For example,
		/// HighQualityOrProgressiveDownload with MediaPath "clip.wmv" and a set PD path resolves to
		/// ProgressiveDownload, because a WMV MediaPath never qualifies for HQ.
		/// </summary>
		public PreviewSource GetPreviewSource(PreviewSource previewSource)
		{
			if (IsMedialess)
			{
				return PreviewSource.Medialess;
			}

			// Buffer needs a MediaPath that starts with the buffer scheme; any other MediaPath
			// yields Null, with no fallback.
			if (previewSource == PreviewSource.Buffer)
			{
                if (IsValidPath(MediaPath) && IsBuffer(MediaPath))
                {
                    return PreviewSource.Buffer;
                }
                else
                {
                    return PreviewSource.Null;
                }
			}
			else if (previewSource == PreviewSource.ProgressiveDownloadOrHighQuality)
			{
				if (IsValidPath(PDPreviewPath))
				{
					return PreviewSource.ProgressiveDownload;
				}
				else if (IsValidPath(MediaPath))
				{
					return PreviewSource.HighQuality;
				}
				else
				{
					// This is the one mode that throws when neither path is set, and GetMediaPath
					// passes the exception on.
					throw new MediaComponentException("MediaDescriptor.GetPreviewSource(): MediaPath == null && PDPreviewPath == null");
				}
			}
			else if (previewSource == PreviewSource.HighQualityOrProgressiveDownload)
			{
				// first try highquality
				if (IsValidPath(MediaPath) && !IsWMV(MediaPath)) // can't rely on HQ for wmv
				{
					return PreviewSource.HighQuality;
				}
				else if (IsValidPath(PDPreviewPath))
				{
					return PreviewSource.ProgressiveDownload;
				}
				else
				{
					return PreviewSource.Null;
				}
			}
			else if (previewSource == PreviewSource.Streaming)
			{
				// first try to get a streaming session (based on the preview path)
				if (!IsValidPath(PreviewPath))
				{
					return PreviewSource.ProgressiveDownload;
				}
				else
				{
					// short media don't use the stream, fall back to the pd mode
					if (Renmevik.Common.TimeConversion.ReferenceTimeToSeconds(CueOut - CueIn) < MaxMandsMediaSeconds)
					{
						return PreviewSource.ProgressiveDownload;
					}
					else if (IsMP4 (PreviewPath)) // Mantis 19466: Streaming mode incompatible with mp4 files, fallback to pd instead
					{
						return PreviewSource.ProgressiveDownload;
					}
					else
					{
						return PreviewSource.Streaming;
					}
				}
			}
			else if (previewSource == PreviewSource.ProgressiveDownload)
			{
				if (!IsValidPath(PDPreviewPath))
				{
					return PreviewSource.Streaming;
				}
				else
				{
					return PreviewSource.ProgressiveDownload;
				}
			}
			else if (previewSource == PreviewSource.HighQuality)
			{
				if (!IsValidPath(MediaPath))
				{
					// Without a MediaPath, HighQuality is resolved as a Streaming request and
					// follows its duration and MP4 rules.
					return GetPreviewSource(PreviewSource.Streaming);
				}
				else
				{
					return PreviewSource.HighQuality;
				}
			}
			else
			{
				// Any other request, including Null or Medialess passed in, is resolved like
				// Streaming.
				return GetPreviewSource(PreviewSource.Streaming);
			}
		}

		#endregion

		#region Utility

		public static bool IsValidPath(string path)
		{
			return (!String.IsNullOrEmpty(path));
		}

		/// <summary>
		/// The path is lowercased first, so CLIP.MP4 also matches; a null path throws, so callers
		/// test IsValidPath before calling.
		/// </summary>
		private static bool IsMP4(string path)
		{
			return (path.ToLower().EndsWith(".mp4"));
		}

		public static bool IsWMV(string path)
		{
			return (path.ToLower().EndsWith(".wmv"));
		}

		public static bool IsBuffer(string path)
		{
			return path.ToLower().StartsWith(BufferScheme);
		}

		public static string BufferScheme
		{
			get
			{
				return String.Format("{0}://", MediaSchemes.BufferScheme);
			}
		}
		#endregion

		#region Private Members
		private string m_mediaId = null;
        private bool m_isMedialess = false;
        private string m_mediaPath = null;
		private string m_previewPath = null;
		private string m_pdPreviewPath = null;
		private long m_cueIn = 0; // derived from media
		private long m_cueOut = 0; // derived from media
		private long m_syncOffset = 0;
        private long m_mediaDuration = 0;
		/// <summary>
		/// Stays Landscape until a full update converts the node's orientation.
		/// </summary>
		private VideoOrientationEnum m_videoOrientation = VideoOrientationEnum.Landscape;
		private FrameRate m_frameRate;
        private int m_frameType = 0; // 0=unknown, 1=progressive, 2=interlaced
        private double m_pixelAspectRatio = 0;

        // duration below which we don't use the streaming mode
        private const double MaxMandsMediaSeconds = 60;

        public static long CUE_OUT_OFFSET = TimeConversion.SecondsToReferenceTime(0.0);
		public static long MIN_SCENE_DURATION = TimeConversion.SecondsToReferenceTime(0.1);

		#endregion
	}
}
