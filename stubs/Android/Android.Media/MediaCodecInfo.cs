// Stands in for Android.Media.MediaCodecInfo (with its nested CodecCapabilities, CodecProfileLevel,
// AudioCapabilities, VideoCapabilities, EncoderCapabilities), MediaCodecList, MediaCodecListKind,
// MediaCodecCapabilities and BitrateMode (Mono.Android, android.media). This machine has no codecs:
// the codec list is empty.
using System.Collections.Generic;
using Android.Util;

namespace Android.Media
{
    /// <summary>
    /// Describes a machine with no codecs: the list is empty, lookups give empty arrays, null or
    /// false, and asking for a type's capabilities throws.
    /// </summary>
    public enum MediaCodecListKind
    {
        RegularCodecs = 0,
        AllCodecs = 1,
    }

    public enum MediaCodecCapabilities
    {
        Formatyuv420planar = 19,
        Formatyuv420semiplanar = 21,
        Formatyuv420flexible = 2135033992,
        Formatsurface = 2130708361,
    }

    public enum BitrateMode
    {
        Cq = 0,
        Vbr = 1,
        Cbr = 2,
    }

    public sealed partial class MediaCodecList : Java.Lang.Object
    {
        public MediaCodecList(MediaCodecListKind kind)
        {
        }

        public MediaCodecInfo[] GetCodecInfos()
        {
            return new MediaCodecInfo[0];
        }

        /// <summary>
        /// The name of an encoder for the format, or null when none is found.
        /// </summary>
        public string FindEncoderForFormat(MediaFormat format)
        {
            return null;
        }
    }

    public sealed partial class MediaCodecInfo : Java.Lang.Object
    {
        private MediaCodecInfo()
        {
        }

        public string Name
        {
            get { return null; }
        }

        public bool IsEncoder
        {
            get { return false; }
        }

        public string[] GetSupportedTypes()
        {
            return new string[0];
        }

        public CodecCapabilities GetCapabilitiesForType(string type)
        {
            throw new Java.Lang.IllegalArgumentException("unsupported type " + type);
        }

        public sealed partial class CodecCapabilities : Java.Lang.Object
        {
            private CodecCapabilities()
            {
            }

            public IList<int> ColorFormats
            {
                get { return new int[0]; }
            }

            public CodecProfileLevel[] ProfileLevels
            {
                get { return new CodecProfileLevel[0]; }
            }

            public AudioCapabilities AudioCapabilities
            {
                get { return null; }
            }

            public VideoCapabilities VideoCapabilities
            {
                get { return null; }
            }

            public EncoderCapabilities EncoderCapabilities
            {
                get { return null; }
            }
        }

        public sealed partial class CodecProfileLevel : Java.Lang.Object
        {
            public int Level;
            public int Profile;
        }

        public sealed partial class AudioCapabilities : Java.Lang.Object
        {
            private AudioCapabilities()
            {
            }

            public Range BitrateRange
            {
                get { return null; }
            }
        }

        public sealed partial class VideoCapabilities : Java.Lang.Object
        {
            private VideoCapabilities()
            {
            }

            public Range BitrateRange
            {
                get { return null; }
            }

            public Range SupportedFrameRates
            {
                get { return null; }
            }

            public Range SupportedWidths
            {
                get { return null; }
            }

            public Range SupportedHeights
            {
                get { return null; }
            }
        }

        public sealed partial class EncoderCapabilities : Java.Lang.Object
        {
            private EncoderCapabilities()
            {
            }

            public bool IsBitrateModeSupported(BitrateMode mode)
            {
                return false;
            }
        }
    }
}
