using System;
using Android.Media;
using Renmevik.Component.Media;

namespace Renmevik.Component.MonoDroidMedia.Implementations.Conversion
{
    /// <summary>
    /// Chooses the output format of the video track from its input format; null copies the track
    /// unchanged.
    /// </summary>
    public interface IVideoMediaFormatStrategy
    {
        MediaFormat CreateVideoOutputFormat(MediaFormat inputFormat);
    }

    /// <summary>
    /// Chooses the output format of the audio track from its input format; null copies the track
    /// unchanged.
    /// </summary>
    public interface IAudioMediaFormatStrategy
    {
        MediaFormat CreateAudioOutputFormat(MediaFormat inputFormat);
    }

    /// <summary>
    /// H.264 video at the profile's size (swapped for portrait sources), bit rate, the given frame
    /// rate and the profile's key frame interval; AAC audio at the profile's bit rate.
    /// </summary>
    public class MediaFormatStrategyFromEncodingProfile : IVideoMediaFormatStrategy, IAudioMediaFormatStrategy
    {
        private IVideoAudioEncodingProfile m_encodingProfile;
        private float m_frameRate;
        private AudioMediaFormatStrategyFromEncodingProfile m_audioStrategy;

        public MediaFormatStrategyFromEncodingProfile(IVideoAudioEncodingProfile encodingProfile, float frameRate)
        {
            m_encodingProfile = encodingProfile;
            m_frameRate = frameRate;
            m_audioStrategy = new AudioMediaFormatStrategyFromEncodingProfile(encodingProfile);
        }

        public MediaFormat CreateVideoOutputFormat(MediaFormat inputFormat)
        {
            int width = (int)m_encodingProfile.VideoSize.Width;
            int height = (int)m_encodingProfile.VideoSize.Height;
            if (inputFormat.GetInteger(MediaFormat.KeyWidth) < inputFormat.GetInteger(MediaFormat.KeyHeight))
            {
                int w = width;
                width = height;
                height = w;
            }

            MediaFormat format = MediaFormat.CreateVideoFormat("video/avc", width, height);
            // Kilobits are scaled by 1024, as for the composer's encoder.
            format.SetInteger(MediaFormat.KeyBitRate, m_encodingProfile.VideoKbps * 1024);
            format.SetInteger(MediaFormat.KeyFrameRate, (int)System.Math.Round(m_frameRate));
            // The key frame interval is a frame count; the encoder wants whole seconds, at least 1.
            int iFrameIntervalSecs = m_frameRate > 0 ? (int)System.Math.Round(m_encodingProfile.KeyFrameInterval / m_frameRate) : 1;
            format.SetInteger(MediaFormat.KeyIFrameInterval, System.Math.Max(1, iFrameIntervalSecs));
            format.SetInteger(MediaFormat.KeyColorFormat, (int)MediaCodecCapabilities.Formatsurface);
            return format;
        }

        public MediaFormat CreateAudioOutputFormat(MediaFormat inputFormat)
        {
            return m_audioStrategy.CreateAudioOutputFormat(inputFormat);
        }
    }

    /// <summary>
    /// AAC audio at the profile's bit rate, keeping the source's sample rate and channel count; a
    /// profile without a bit rate copies the audio unchanged.
    /// </summary>
    public class AudioMediaFormatStrategyFromEncodingProfile : IAudioMediaFormatStrategy
    {
        private IAudioEncodingProfile m_encodingProfile;

        public AudioMediaFormatStrategyFromEncodingProfile(IAudioEncodingProfile encodingProfile)
        {
            m_encodingProfile = encodingProfile;
        }

        public MediaFormat CreateAudioOutputFormat(MediaFormat inputFormat)
        {
            if (m_encodingProfile.AudioKbps <= 0)
            {
                return null;
            }

            MediaFormat format = MediaFormat.CreateAudioFormat("audio/mp4a-latm",
                inputFormat.GetInteger(MediaFormat.KeySampleRate),
                inputFormat.GetInteger(MediaFormat.KeyChannelCount));
            format.SetInteger(MediaFormat.KeyAacProfile, 2); // AAC LC
            format.SetInteger(MediaFormat.KeyBitRate, m_encodingProfile.AudioKbps * 1024);
            return format;
        }
    }

    /// <summary>
    /// Copies both tracks unchanged (used to trim).
    /// </summary>
    public class PassThroughMediaFormatStrategy : IVideoMediaFormatStrategy, IAudioMediaFormatStrategy
    {
        public MediaFormat CreateVideoOutputFormat(MediaFormat inputFormat)
        {
            return null;
        }

        public MediaFormat CreateAudioOutputFormat(MediaFormat inputFormat)
        {
            return null;
        }
    }
}
