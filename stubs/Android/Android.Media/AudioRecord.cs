// Stands in for Android.Media.AudioRecord (Mono.Android, android.media.AudioRecord): microphone
// input. This machine has no Android microphone: as on a device that refuses the format,
// GetMinBufferSize gives ErrorBadValue, a new recorder stays Uninitialized and reads give
// ErrorInvalidOperation.
namespace Android.Media
{
    public partial class AudioRecord : Java.Lang.Object
    {
        public AudioRecord(AudioSource audioSource, int sampleRateInHz, ChannelIn channelConfig, Encoding audioFormat, int bufferSizeInBytes)
        {
            SampleRate = sampleRateInHz;
            ChannelCount = channelConfig == ChannelIn.Stereo ? 2 : 1;
            Format = new AudioFormat(audioFormat, sampleRateInHz, ChannelCount);
        }

        public static int GetMinBufferSize(int sampleRateInHz, ChannelIn channelConfig, Encoding audioFormat)
        {
            return (int)TrackStatus.ErrorBadValue;
        }

        public State State
        {
            get { return State.Uninitialized; }
        }

        public int SampleRate { get; private set; }

        public int ChannelCount { get; private set; }

        public AudioFormat Format { get; private set; }

        public void StartRecording()
        {
        }

        public int Read(byte[] audioData, int offsetInBytes, int sizeInBytes)
        {
            return (int)TrackStatus.ErrorInvalidOperation;
        }

        public void Stop()
        {
        }

        public void Release()
        {
        }
    }
}
