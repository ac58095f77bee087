// Stands in for the audio enums of Android.Media (Mono.Android: Encoding, ChannelIn, ChannelOut,
// Stream, AudioTrackMode, AudioSource, State, AudioTrackState, PlayState, TrackStatus) and for
// android.media.AudioFormat, with Android's values.
namespace Android.Media
{
    /// <summary>
    /// Enum values follow Android's constants, so ChannelIn.Stereo is 12. AudioFormat only keeps
    /// the encoding, rate and channel count it is given.
    /// </summary>
    public enum Encoding
    {
        Invalid = 0,
        Default = 1,
        Pcm16bit = 2,
        Pcm8bit = 3,
        PcmFloat = 4,
    }

    public enum ChannelIn
    {
        Default = 1,
        Mono = 16,
        Stereo = 12,
    }

    public enum ChannelOut
    {
        Default = 1,
        Mono = 4,
        Stereo = 12,
    }

    public enum Stream
    {
        VoiceCall = 0,
        System = 1,
        Ring = 2,
        Music = 3,
    }

    public enum AudioTrackMode
    {
        Static = 0,
        Stream = 1,
    }

    public enum AudioSource
    {
        Default = 0,
        Mic = 1,
    }

    public enum State
    {
        Uninitialized = 0,
        Initialized = 1,
    }

    public enum AudioTrackState
    {
        Uninitialized = 0,
        Initialized = 1,
        NoStaticData = 2,
    }

    public enum PlayState
    {
        Stopped = 1,
        Paused = 2,
        Playing = 3,
    }

    public enum TrackStatus
    {
        Success = 0,
        Error = -1,
        ErrorBadValue = -2,
        ErrorInvalidOperation = -3,
        ErrorDeadObject = -6,
    }

    public partial class AudioFormat : Java.Lang.Object
    {
        public AudioFormat(Encoding encoding, int sampleRate, int channelCount)
        {
            Encoding = encoding;
            SampleRate = sampleRate;
            ChannelCount = channelCount;
        }

        public Encoding Encoding { get; private set; }

        public int SampleRate { get; private set; }

        public int ChannelCount { get; private set; }
    }
}
