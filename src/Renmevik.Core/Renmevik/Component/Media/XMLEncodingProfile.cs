/*
 * Combined video and audio encoding profile that keeps its settings in plain fields, with an
 * optional XmlNode attached. The constructor sets defaults, and the aspect-ratio helpers classify
 * VideoAspect as 16:9, 4:3 or DV 4:3 within a 0.01 tolerance. Pixel aspect ratio, frame type,
 * I-frame support and key frame interval are fixed values, not stored settings.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using Renmevik.Common;

#endregion

namespace Renmevik.Component.Media
{
	public class XMLEncodingProfile : EncodingProfileBase, IVideoAudioEncodingProfile
	{
		private Size m_videoSize;
		private Size m_videoAspect;
		private int m_videoKbps;
		private int m_audioKbps;
		private int m_totalKbps;
		private int m_audioSamplingRate;
		private int m_audioChannelCount;
		private AudioFormatType m_audioFormatType;
		private FrameRate m_frameRate;

		private XmlNode m_xmlNode;

		public XMLEncodingProfile()
		{
			// Defaults are a frame rate of 30000/1001 (about 29.97), 22050 Hz mono audio and H264
			// video.
			m_frameRate = new FrameRate(30000, 1001);
			// A 0 by 0 aspect makes VideoAspectRatio return 0, so every Is* check stays false
			// until VideoAspect is set.
			m_videoAspect = new Size(0, 0);
			m_audioSamplingRate = 22050;
			m_audioChannelCount = 1;

            VideoFormatType = Renmevik.Component.Media.VideoFormatType.H264;
		}

		public XmlNode XmlNode
		{
			get { return m_xmlNode; }
			set { m_xmlNode = value; }
		}

		public Size VideoSize
		{
			get { return m_videoSize; }
			set { m_videoSize = value; }
		}

		public Size VideoAspect
		{
			get { return m_videoAspect; }
			set { m_videoAspect = value; }
		}

		/// <summary>
		/// Width divided by height: 16 by 9 or 1920 by 1080 gives about 1.7778, and a zero height
		/// returns 0 without dividing.
		/// </summary>
		public double VideoAspectRatio
		{
			get
			{
				if (m_videoAspect.Height == 0)
				{
					return 0d;
				}

				return m_videoAspect.Width / m_videoAspect.Height;
			}
		}

		public bool Is16x9
		{
			get
			{
				// Accepts ratios strictly between about 1.7678 and 1.7878.
				if (System.Math.Abs(VideoAspectRatio - 1.77777) < 0.01)
					return true;

				return false;
			}
		}

		/// <summary>
		/// Matches ratios between about 1.3233 and 1.3433; this window and the DV one do not
		/// overlap, so at most one of the three checks is true.
		/// </summary>
		public bool Is4x3
		{
			get
			{
				// Case of SD 4/3 frames
				if (System.Math.Abs(VideoAspectRatio - 1.33333) < 0.01)
					return true;

				return false;
			}
		}

		/// <summary>
		/// Matches ratios between about 1.3536 and 1.3736.
		/// </summary>
		public bool Is4x3DV
		{
			get
			{
				// Case of DV 4/3 frames
				if (System.Math.Abs(VideoAspectRatio - 1.3636) < 0.01)
					return true;

				return false;
			}
		}
		public int VideoKbps
		{
			get { return m_videoKbps; }
			set { m_videoKbps = value; }
		}

		public int AudioKbps
		{
			get { return m_audioKbps; }
			set { m_audioKbps = value; }
		}

		/// <summary>
		/// Stored on its own, not computed from VideoKbps and AudioKbps.
		/// </summary>
		public int TotalKbps
		{
			get { return m_totalKbps; }
			set { m_totalKbps = value; }
		}

		public int AudioSamplingRate
		{
			get { return m_audioSamplingRate; }
			set { m_audioSamplingRate = value; }
		}

		public int AudioChannelCount
		{
			get { return m_audioChannelCount; }
			set { m_audioChannelCount = value; }
		}

		public AudioFormatType AudioFormatType
		{
			get { return m_audioFormatType; }
			set { m_audioFormatType = value; }
		}

		/// <summary>
		/// Always 1, meaning square pixels, whatever VideoSize or VideoAspect hold.
		/// </summary>
		public double PixelAspectRatio
		{
			get { return 1; }
		}

		public FrameRate FrameRate
		{
			get { return m_frameRate; }
			set { m_frameRate = value; }
		}

		public FrameTypeEnum FrameType
		{
			get
			{
				return FrameTypeEnum.Progressive;
			}
			set { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Tells whether the codec is only supporting I frames or if it supports an advanced structure with P frames and B frames.
		/// </summary>
		public bool HasOnlyIFrames
		{
			get { return false; }
		}

		/// <summary>
		/// Tells how often a key frame is inserted in the stream.
		/// 1: all the frames are keyframes
		/// 2: One frame over 2 is a key frame
		/// ... and so on.
		/// </summary>
		public int KeyFrameInterval
		{
			get { return 1; }
			set { throw new NotImplementedException(); }
		}

		public IVideoEncodingProfile Clone()
		{
			throw new System.NotImplementedException("Please implement if needed");
		}

		public List<FrameRateToVideoKbps> FrameRateToVideoKbpsMap
		{
			get
			{
				return null;
			}

			set { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Ignores frameRate and returns the single VideoKbps value.
		/// </summary>
		public int GetVideoKbps(FrameRate frameRate)
		{
			return VideoKbps;
		}

        /// <summary>
        /// Set to H264 by the constructor.
        /// </summary>
        public VideoFormatType VideoFormatType { get; set; }
	}
}
