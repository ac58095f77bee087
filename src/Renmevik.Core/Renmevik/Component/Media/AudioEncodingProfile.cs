/*
 * Describes an audio encoding target by adding a format, a kbps value, a sampling rate and a
 * channel count to the id, name, container type and extension kept by EncodingProfileBase. The
 * audio values are stored as given, with no range checks.
 */
namespace Renmevik.Component.Media
{
    public class AudioEncodingProfile: EncodingProfileBase, IAudioEncodingProfile
    {
        #region Constructors

        /// <summary>
        /// Leaves the container type NONE and Extension null through the base constructor, with
        /// every audio value at zero and the format at its enum default.
        /// </summary>
        public AudioEncodingProfile()
        { }

        /// <summary>
        /// The base constructor derives Extension from mediaContainerType and throws
        /// ArgumentException for NONE or any unmapped type.
        /// </summary>
        public AudioEncodingProfile(
            string id, 
            string name, 
            MediaContainerType mediaContainerType,
            AudioFormatType audioFormatType,
            int audioKbps, 
            int audioSamplingRate,
            int audioChannelCount
            )
            :
            base(id, name, mediaContainerType)
        {
            this.m_audioFormatType = audioFormatType;
            this.m_audioKbps = audioKbps;
            this.m_audioSamplingRate = audioSamplingRate;
            this.m_audioChannelCount = audioChannelCount;
        }

        #endregion Constructor

        #region AudioSamplingRate

        private int m_audioSamplingRate;

        public int AudioSamplingRate
        {
            get { return m_audioSamplingRate; }
            set { m_audioSamplingRate = value; }
        }

        #endregion

        #region AudioKbps

        private int m_audioKbps;

        public int AudioKbps
        {
            get { return m_audioKbps; }
            set { m_audioKbps = value; }
        }
        #endregion

        #region AudioChannelCount
        
        private int m_audioChannelCount;

        public int AudioChannelCount
        {
            get { return m_audioChannelCount; }
            set { m_audioChannelCount = value; }
        }

        #endregion

        #region AudioFormatType
        
        private AudioFormatType m_audioFormatType;

        public AudioFormatType AudioFormatType
        {
            get { return m_audioFormatType; }
            set { m_audioFormatType = value; }
        }
        
        #endregion

    }
}
