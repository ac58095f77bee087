// Stands in for Android.Media.AudioTrack (Mono.Android, android.media.AudioTrack): PCM output to the
// speaker. This machine has no Android audio output: as on a device whose hardware refuses the
// format, GetMinBufferSize gives ErrorBadValue, a new track stays Uninitialized, writes give
// ErrorInvalidOperation and the playback head stays at 0.
namespace Android.Media
{
    public partial class AudioTrack : Java.Lang.Object
    {
        private readonly int m_sampleRate;
        private int m_playbackRate;

        public AudioTrack(Stream streamType, int sampleRateInHz, ChannelOut channelConfig, Encoding audioFormat, int bufferSizeInBytes, AudioTrackMode mode)
        {
            m_sampleRate = sampleRateInHz;
            m_playbackRate = sampleRateInHz;
        }

        public static int GetMinBufferSize(int sampleRateInHz, ChannelOut channelConfig, Encoding audioFormat)
        {
            return (int)TrackStatus.ErrorBadValue;
        }

        public AudioTrackState State
        {
            get { return AudioTrackState.Uninitialized; }
        }

        public PlayState PlayState
        {
            get { return PlayState.Stopped; }
        }

        public int SampleRate
        {
            get { return m_sampleRate; }
        }

        public int PlaybackRate
        {
            get { return m_playbackRate; }
        }

        public int PlaybackHeadPosition
        {
            get { return 0; }
        }

        public TrackStatus SetPlaybackRate(int sampleRateInHz)
        {
            m_playbackRate = sampleRateInHz;
            return TrackStatus.Success;
        }

        public TrackStatus SetStereoVolume(float leftGain, float rightGain)
        {
            return TrackStatus.Success;
        }

        public int Write(byte[] audioData, int offsetInBytes, int sizeInBytes)
        {
            return (int)TrackStatus.ErrorInvalidOperation;
        }

        public void Play()
        {
        }

        public void Pause()
        {
        }

        public void Stop()
        {
        }

        public void Flush()
        {
        }

        public void Release()
        {
        }
    }
}
