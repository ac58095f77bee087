/*
 * Supplies a fixed list of three MP4 video profiles with AAC audio, built on the first read of the
 * interface property and then shared by all instances through a static field.
 */
using Renmevik.Component.Media;
using Java.Util;

namespace Renmevik.Component.MonoDroidMedia
{
	public class ConversionEncodingProfileEnumerator : IEncodingProfileEnumerator
	{
        /// <summary>
        /// Static, so every instance returns the same list object once it has been built.
        /// </summary>
        private static System.Collections.Generic.List<IEncodingProfile> mEncodingProfiles;

        System.Collections.Generic.List<IEncodingProfile> IEncodingProfileEnumerator.EncodingProfiles
        {
            get
            {
                // The list is built only when still null; later reads return the same live list,
                // so a change a caller makes to it is seen by every later reader.
                if (mEncodingProfiles == null)
                    CreateEncodingProfileList();

                return mEncodingProfiles;
            }
        }

        private void CreateEncodingProfileList()
        {
            mEncodingProfiles = new System.Collections.Generic.List<IEncodingProfile>();

            // The numeric arguments line up with the label's 640x480 and 721 kbps; profiles B and
            // C follow the same pattern with their own sizes and rates.
            var profileA = new VideoAudioEncodingProfile("f3bdb569-d291-4008-bf0d-1609f44156a7", "Profile A: 640x480 721 kbps + Audio",
                MediaContainerType.MP4, 640, 480, 721, 96, 30)
            { FrameRate = new FrameRate(30.0), AudioFormatType = AudioFormatType.AAC };
            mEncodingProfiles.Add(profileA);

            var profileB = new VideoAudioEncodingProfile("f3bdb569-d291-4008-bf0d-1609f44156a8", "Profile B: 1024x576 1.5Mbps + Audio",
                MediaContainerType.MP4, 1024, 576, 1500, 128, 30)
            { FrameRate = new FrameRate(30.0), AudioFormatType = AudioFormatType.AAC };
            mEncodingProfiles.Add(profileB);

            var profileC = new VideoAudioEncodingProfile("0cb6bae4-b8cf-43c4-acac-a657b9bc5e72", "Profile C: 1280x720 2.15Mbps + Audio",
                MediaContainerType.MP4, 1280, 720, 2150, 128, 30)
            { FrameRate = new FrameRate(30.0), AudioFormatType = AudioFormatType.AAC };
            mEncodingProfiles.Add(profileC);
        }
    }

}
