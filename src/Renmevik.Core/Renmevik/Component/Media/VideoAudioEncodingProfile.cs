/*
 * Holds the settings of an encoding profile that has both video and audio: pixel size, display
 * aspect, bitrates, sampling rate, channel count, frame rate, frame type and keyframe interval.
 * CreateFromXml drops a six-byte prefix and hands the rest to an XML deserializer that fills a
 * fresh instance. It then replaces missing values with defaults and builds a four-point table that
 * maps frame rate to video bitrate. GetVideoKbps reads that table, clamping at its ends and
 * interpolating between points, and falls back to VideoKbps when there is no table. Clone goes
 * through the protected copy constructor, which gives the copy a new list holding the same table
 * entries.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows;

#endregion

namespace Renmevik.Component.Media
{
	#region Classes [VideoAudioEncodingProfile]

	public class VideoAudioEncodingProfile : EncodingProfileBase, IVideoAudioEncodingProfile
	{
		#region Methods [CreateFromXml]

        /// <summary>
        /// Input shorter than six bytes gives a negative array length, and the resulting exception
        /// is rethrown unchanged like any parse failure. The method returns null only when the
        /// deserializer's Read reports false.
        /// </summary>
        public static IEncodingProfile CreateFromXml(byte[] dataOrg, bool fromWeb, string softwareCopyrightSignature)
	    {
	        try
	        {
                var vaep = new VideoAudioEncodingProfile();

                // For example, a 106-byte input yields a 100-byte buffer that starts at input
                // index 6.
                var data = new byte[dataOrg.Length - 6];
                Array.Copy(dataOrg, 6, data, 0, data.Length);

                using(var str = new MemoryStream(data))
                using (var reader = XmlReader.Create(str))
				{
                    var d = new XMLEncodingProfileDeserializer(reader, vaep);
                    if (d.Read())
                    {
                        // Defaults replace only zero or negative values, so any positive value
                        // read from the XML is kept.
                        if (vaep.KeyFrameInterval <= 0)
                            vaep.KeyFrameInterval = 30;
                        if (vaep.VideoKbps <= 0)
                            vaep.VideoKbps = 1500;
                        if (vaep.AudioKbps <= 0)
                            vaep.AudioKbps = 64;
                        if (vaep.AudioSamplingRate <= 0)
                            vaep.AudioSamplingRate = 22050;

                        // The entries are added in ascending frame-rate order, and GetVideoKbps
                        // depends on that order to treat the first and last entries as bounds.
                        // With VideoKbps 1500 the table is 30→1500, 60→2250, 120→3300 and
                        // 240→4500. The casts truncate, so 1001 × 1.5 becomes 1501.
                        var frList = new List<FrameRateToVideoKbps>();
                        frList.Add(new FrameRateToVideoKbps(30, vaep.VideoKbps));
                        frList.Add(new FrameRateToVideoKbps(60, (int)(vaep.VideoKbps*1.5)));
                        frList.Add(new FrameRateToVideoKbps(120, (int)(vaep.VideoKbps*2.2)));
                        frList.Add(new FrameRateToVideoKbps(240, vaep.VideoKbps*3));
                        vaep.FrameRateToVideoKbpsMap = frList;
                        
                        return vaep;
                    }
                }
			}
            catch (Exception)
            {                
                throw;
            }
            return null;
        }

		#endregion

		#region Constructors & Destructors

		/// <summary>
		/// Leaves sizes, bitrates and frame rate at zero, with mono progressive H264 and no rate
		/// table. Until a table is set, GetVideoKbps returns VideoKbps as it is. CreateFromXml
		/// relies on these zeros to know which values to default.
		/// </summary>
		public VideoAudioEncodingProfile()
		{
			m_videoSize = new Size(0, 0);
            m_videoAspect = new Size(0, 0);
            m_videoKbps = 0;
			m_audioKbps = 0;
			m_audioSamplingRate = 0;
			m_audioChannelCount = 1;
            m_frameRate = new FrameRate(0,0);
            m_frameType = FrameTypeEnum.Progressive;
			m_keyFrameInterval = 0;
		    m_frameRateToVideoKbpsMap = null;
            VideoFormatType = VideoFormatType.H264;
		}

		/// <summary>
		/// Passes a zero frame rate to the full constructor.
		/// </summary>
		public VideoAudioEncodingProfile(
			string id,
			string name,
			MediaContainerType mediaContainerType,
			int width,
			int height,
			int videoKbps,
			int audioKbps,
			int keyFrameInterval)
            : this(id, name, mediaContainerType, width, height, new FrameRate(0, 0), videoKbps, audioKbps, keyFrameInterval)
		{
		    
		}

        /// <summary>
        /// The sampling rate is fixed at 22050 and the audio is mono. The display aspect starts
        /// equal to the pixel size, so PixelAspectRatio is 1 for any nonzero height until
        /// VideoAspect is changed.
        /// </summary>
        public VideoAudioEncodingProfile(
			string id,
			string name,
			MediaContainerType mediaContainerType,
			int width,
			int height,
			FrameRate frameRate,
			int videoKbps,
			int audioKbps,
			int keyFrameInterval)
			: base(id, name, mediaContainerType)
		{
            m_videoSize = new Size(width, height);
            m_videoAspect = new Size(width, height);
			m_videoKbps = videoKbps;
			m_audioKbps = audioKbps;
            m_audioSamplingRate = 22050;
            m_audioChannelCount = 1;
            m_frameRate = frameRate;
            m_frameType = FrameTypeEnum.Progressive;
            m_keyFrameInterval = keyFrameInterval;
            VideoFormatType = VideoFormatType.H264;
		}

		/// <summary>
		/// When other is null, only the base copy runs and every field here keeps its type default.
		/// The rate table gets a new list, so adding or removing entries on the copy does not
		/// change the source.
		/// </summary>
		protected VideoAudioEncodingProfile(VideoAudioEncodingProfile other) : base(other)
		{
			if (null == other)
				return;

            m_videoSize = other.m_videoSize;
            m_videoAspect = other.m_videoAspect;
			m_videoKbps = other.m_videoKbps;
			m_audioKbps = other.m_audioKbps;
			m_audioSamplingRate = other.m_audioSamplingRate;
			m_audioChannelCount = other.m_audioChannelCount;
			m_audioFormatType = other.m_audioFormatType;
            m_frameRate = other.m_frameRate;
            m_frameType = other.m_frameType;
			m_keyFrameInterval = other.m_keyFrameInterval;
			m_frameRateToVideoKbpsMap = (null == other.m_frameRateToVideoKbpsMap) ? null: new List<FrameRateToVideoKbps>(other.m_frameRateToVideoKbpsMap);
			m_audioChannelCount = other.m_audioChannelCount;
			m_audioSamplingRate = other.m_audioSamplingRate;
			m_audioFormatType = other.m_audioFormatType;
			m_frameType = other.m_frameType;
            VideoFormatType = other.VideoFormatType;
			m_videoAspect = other.m_videoAspect;
		}

		#endregion

		#region Properties [AudioSamplingRate, AudioKbps, AudioChannelCount, AudioFormatType, VideoSize, VideoKbps, FrameRate, FrameType, KeyFrameInterval]

		public int AudioSamplingRate
		{
			get { return m_audioSamplingRate; }
			set { m_audioSamplingRate = value; }
		}

		public int AudioKbps
		{
			get { return m_audioKbps; }
			set { m_audioKbps = value; }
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
        /// System.Windows.Size holds doubles, so the division is floating point; 1920×1080 gives
        /// about 1.7778. A zero height returns 0, which none of the Is… checks below match.
        /// </summary>
        public double VideoAspectRatio
        {
            get
            {
                if (m_videoAspect.Height == 0)
                    return 0;
                return m_videoAspect.Width/m_videoAspect.Height;
            }
        }

        /// <summary>
        /// Matches when the ratio is within 0.01 either side of the constant, so 1920×1080 and
        /// 1280×720 both count.
        /// </summary>
        public bool Is16x9
        {
            get {
                if (System.Math.Abs(VideoAspectRatio - 1.77777) < 0.01)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Uses the same 0.01 tolerance. For example, 720×540 gives 1.3333, which matches here but
        /// not Is4x3DV, since it is about 0.03 from that constant.
        /// </summary>
        public bool Is4x3
        {
            get {
                if (System.Math.Abs(VideoAspectRatio - 1.33333) < 0.01)
                    return true;
                return false;
            }
        }

        public bool Is4x3DV
        {
            get {
                if (System.Math.Abs(VideoAspectRatio - 1.3636) < 0.01)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Divides the pixel width-to-height ratio by the display ratio. For example, size 720×480
        /// (1.5) with aspect 4×3 (1.3333) gives 1.125.
        /// </summary>
        public double PixelAspectRatio
        {
            get { return (m_videoSize.Width / m_videoSize.Height) / (m_videoAspect.Width / m_videoAspect.Height); }
        }

		public int VideoKbps
		{
			get { return m_videoKbps; }
			set { m_videoKbps = value; }
		}

		public FrameRate FrameRate
		{
            get { return m_frameRate; }
            set { m_frameRate = value; }
		}

		public FrameTypeEnum FrameType
		{
			get { return m_frameType; }
			set { m_frameType = value; }
		}

		public int KeyFrameInterval
		{
			get { return m_keyFrameInterval; }
			set { m_keyFrameInterval = value; }
		}

		public List<FrameRateToVideoKbps> FrameRateToVideoKbpsMap
		{
			get { return m_frameRateToVideoKbpsMap; }
			set { m_frameRateToVideoKbpsMap = value; }
		}

		#endregion
		#region Methods [GetVideoKbps]

        /// <summary>
        /// An fps at or below the first entry returns that entry's bitrate, and one at or above the
        /// last entry returns the last bitrate. With the default table, 24 fps gives 1500 and 300
        /// fps gives 4500. In between, the loop finds the first entry whose rate is at or above fps
        /// and interpolates linearly from the entry before it. If two neighbours have equal or
        /// descending rates, the lower entry's bitrate is used.
        /// </summary>
        public int GetVideoKbps(FrameRate frameRate)
		{
            if (m_frameRateToVideoKbpsMap == null ||
                m_frameRateToVideoKbpsMap.Count == 0)
                return m_videoKbps;

            var count = m_frameRateToVideoKbpsMap.Count;

            var fps = frameRate.FramesPerSec;
            if (fps <= m_frameRateToVideoKbpsMap[0].FrameRate)
                return m_frameRateToVideoKbpsMap[0].VideoKbps;
            if (fps >= m_frameRateToVideoKbpsMap[count - 1].FrameRate)
                return m_frameRateToVideoKbpsMap[count - 1].VideoKbps;

            for (int i = 1; i < count; i++)
            {
                var frmap0 = m_frameRateToVideoKbpsMap[i - 1];
                var frmap1 = m_frameRateToVideoKbpsMap[i];
                if (fps <= frmap1.FrameRate)
                {
                    var den = (frmap1.FrameRate - frmap0.FrameRate);
                    if (den <= 0)
                        return frmap0.VideoKbps;

                    var dr = (fps - frmap0.FrameRate)/den;
                    return (int) (frmap0.VideoKbps + (frmap1.VideoKbps - frmap0.VideoKbps)*dr);
                }                                                
            }

            // Reached only if the loop finds no entry at or above fps. That cannot happen with an
            // ascending table after the bounds checks above.
            return m_frameRateToVideoKbpsMap[count - 1].VideoKbps;
		}

		#endregion

       	#region Properties (fields) [VideoFormatType, TotalKbps]
        public VideoFormatType VideoFormatType { get; set; }

		/// <summary>
		/// Sum of the video and audio bitrates; the XML defaults give 1500 + 64 = 1564.
		/// </summary>
		public int TotalKbps
		{
			get { return m_videoKbps + m_audioKbps; }
		}

        #endregion

		#region IVideoAudioEncodingProfile members

		/// <summary>
		/// Typed as IVideoEncodingProfile and virtual, so a subclass can return a copy of its own
		/// type.
		/// </summary>
		public virtual IVideoEncodingProfile Clone()
		{
			return new VideoAudioEncodingProfile(this);
		}

		#endregion

		#region Members [m_...]

		// video profile
        
        private Size m_videoSize;
        /// <summary>
        /// Display aspect, kept apart from the pixel size so that non-square pixels can be
        /// described.
        /// </summary>
        private Size m_videoAspect;
		private int m_videoKbps;

		// audio profile	
		private int m_audioKbps;
		private int m_audioSamplingRate;
		private int m_audioChannelCount;
		private AudioFormatType m_audioFormatType;

        private FrameRate m_frameRate;
        private FrameTypeEnum m_frameType;
        private int m_keyFrameInterval;

        /// <summary>
        /// Null or empty means GetVideoKbps uses m_videoKbps. Otherwise the entries must be
        /// ascending by frame rate.
        /// </summary>
        private List<FrameRateToVideoKbps> m_frameRateToVideoKbpsMap;

		#endregion

        /// <summary>
        /// Reports pixel size, frame rate, video bitrate and Name, but no audio values.
        /// </summary>
        public override string ToString()
        {
            return
                string.Format("{0} x {1}  {2} fps {3} kps    {4}", m_videoSize.Width, m_videoSize.Height, m_frameRate.FramesPerSec, m_videoKbps, Name);
        }
    }
	#endregion
}
