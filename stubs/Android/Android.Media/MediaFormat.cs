// Stands in for Android.Media.MediaFormat (Mono.Android, android.media.MediaFormat): the key/value
// description of a media track, kept in a dictionary as on Android (a missing key throws, a value
// read under another type throws).
using System.Collections.Generic;
using Java.Nio;

namespace Android.Media
{
    public sealed partial class MediaFormat : Java.Lang.Object
    {
        public const string KeyMime = "mime";
        public const string KeyWidth = "width";
        public const string KeyHeight = "height";
        public const string KeyDuration = "durationUs";
        public const string KeyFrameRate = "frame-rate";
        public const string KeyBitRate = "bitrate";
        public const string KeyColorFormat = "color-format";
        public const string KeyIFrameInterval = "i-frame-interval";
        public const string KeySampleRate = "sample-rate";
        public const string KeyChannelCount = "channel-count";
        public const string KeyMaxInputSize = "max-input-size";
        public const string KeyAacProfile = "aac-profile";

        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public static MediaFormat CreateVideoFormat(string mime, int width, int height)
        {
            var format = new MediaFormat();
            format.SetString(KeyMime, mime);
            format.SetInteger(KeyWidth, width);
            format.SetInteger(KeyHeight, height);
            return format;
        }

        public static MediaFormat CreateAudioFormat(string mime, int sampleRate, int channelCount)
        {
            var format = new MediaFormat();
            format.SetString(KeyMime, mime);
            format.SetInteger(KeySampleRate, sampleRate);
            format.SetInteger(KeyChannelCount, channelCount);
            return format;
        }

        public bool ContainsKey(string name)
        {
            return m_values.ContainsKey(name);
        }

        public string GetString(string name)
        {
            object value;
            return m_values.TryGetValue(name, out value) ? (string)value : null;
        }

        public int GetInteger(string name)
        {
            // A missing key throws KeyNotFoundException here, where Android throws
            // NullPointerException, and a value stored under another type (an int read with
            // GetLong, say) throws InvalidCastException rather than Android's ClassCastException.
            return (int)m_values[name];
        }

        public long GetLong(string name)
        {
            return (long)m_values[name];
        }

        public float GetFloat(string name)
        {
            return (float)m_values[name];
        }

        public ByteBuffer GetByteBuffer(string name)
        {
            object value;
            return m_values.TryGetValue(name, out value) ? (ByteBuffer)value : null;
        }

        public void SetString(string name, string value)
        {
            m_values[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            m_values[name] = value;
        }

        public void SetLong(string name, long value)
        {
            m_values[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            m_values[name] = value;
        }

        public void SetByteBuffer(string name, ByteBuffer bytes)
        {
            m_values[name] = bytes;
        }

        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var pair in m_values)
                parts.Add(pair.Key + "=" + pair.Value);
            return "{" + string.Join(", ", parts) + "}";
        }
    }
}
