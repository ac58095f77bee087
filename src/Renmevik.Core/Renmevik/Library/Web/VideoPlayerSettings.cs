using System;
using System.Linq;

using System.Runtime.Serialization;

namespace Renmevik.Library.Web
{
    /// <summary>
    /// Contains the configuration settings of the flash video player extracted from Renmevik renmevik.tv.
    /// </summary>
    [DataContract()]
    public class VideoPlayerSettings
    {
        /// <summary>
        /// Indicates the user selected source for the preview video.
        /// </summary>
        public enum PreviewVideoSourceEnum
        {
            
            /// <summary>
            /// Use RTMP streaming.
            /// </summary>
            PreviewStreaming,
            
            /// <summary>
            /// Use HTTP progressive download.
            /// </summary>
            PreviewProgressive,
            
            /// <summary>
            /// Use the High quality file.
            /// </summary>
            HighQuality,
            
            /// <summary>
            /// Use based on the threshold and the selected video's duration.
            /// </summary>
            VideoDurationThreshold,
            
            /// <summary>
            /// Use based on the threshold and the current network bandwidth.
            /// </summary>
            BandwidthThreshold,
            
            /// <summary>
            /// Use the preview video source as selected by the user.
            /// </summary>
            UserSetting,
            
            /// <summary>
            /// Use the source configured on server side
            /// </summary>
            PlayerSetting
        };

        /// <summary>
        /// The enum is not a data member itself. It travels as its int value through
        /// PreviewVideoSourceAsInt.
        /// </summary>
        private PreviewVideoSourceEnum m_previewVideoSource;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public VideoPlayerSettings()
        {
            
        }

        /// <summary>
        /// Indicates the user selected source for the preview video. 
        /// </summary>
        public VideoPlayerSettings.PreviewVideoSourceEnum PreviewVideoSource
        {
            // Reads and writes the same field as PreviewVideoSourceAsInt. Changing one changes the
            // other.
            get { return m_previewVideoSource; }
            set { m_previewVideoSource = value; }
        }

        /// <summary>
        /// Property that exposes the enum value as an int so that it can be serialized.
        /// </summary>
        [DataMember()]
        internal int PreviewVideoSourceAsInt
        {
            // DataContractSerializer also serializes internal members that carry [DataMember]. The
            // ints follow declaration order: PreviewStreaming is 0 and PlayerSetting is 6.
            // Reordering the enum changes the meaning of stored values.
            get { return (int)m_previewVideoSource; }
            // The cast does not check the range, so an int outside 0 to 6 is stored unchanged as
            // an undefined enum value.
            set { m_previewVideoSource =(PreviewVideoSourceEnum)value; }
        }

        /// <summary>
        /// If the user has selected preview video 
        /// source as "Threshold" or player settings
        /// has configured with "Threshold", then this property
        /// will be used for reading the value of the threshold.
        /// </summary>
        [DataMember()]
        public Double Threshold
        {
            get;
            set;
        }
    }
}
