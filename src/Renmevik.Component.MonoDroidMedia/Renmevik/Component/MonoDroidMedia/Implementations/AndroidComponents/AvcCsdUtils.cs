/*
 * Pulls the sequence parameter set out of a MediaFormat's csd-0 buffer. GetSpsBuffer copies that
 * buffer through a read-only view, SkipStartCode steps past a 3- or 4-byte start code, and the
 * byte after it must equal AVC_SPS_NAL or a RuntimeException is thrown. MediaFormatExtraConstants
 * supplies the format key and MIME type strings.
 */
using Android.Media;
using Java.Nio;
using Java.Util;
using Java.Lang;

namespace Renmevik.Component.MonoDroidMedia.Implementations.AndroidComponents
{
	// https://android.googlesource.com/platform/cts/+/master/tests/tests/media/src/android/media/cts/MediaUtils.java
	internal class AvcCsdUtils
	{
		private static byte[] AVC_START_CODE_3 = { 0x0, 0x0, 0x1 };
		private static byte[] AVC_START_CODE_4 = { 0x0, 0x0, 0x0, 0x1 };
		private static byte AVC_SPS_NAL = 0x67;

		public static ByteBuffer GetSpsBuffer(MediaFormat format)
		{
			// Reading through a read-only view moves only the view's position, so the buffer held
			// by the format keeps its own position.
			ByteBuffer prefixedSps = format.GetByteBuffer(MediaFormatExtraConstants.KEY_AVC_SPS).AsReadOnlyBuffer();
			ByteBuffer spsBuffer = ByteBuffer.Allocate(prefixedSps.Limit()).Order(prefixedSps.Order());
			spsBuffer.Put(prefixedSps);
			// Flip sets the limit to the bytes copied and the position to 0, so the start code is
			// read from the first byte.
			spsBuffer.Flip();
			SkipStartCode(spsBuffer);
			sbyte t = spsBuffer.Get();
			if (AvcCsdUtils.AVC_SPS_NAL != t) {
				throw new RuntimeException("Got non SPS NAL data.");
			}
			// Slice starts at the current position, just past the header byte, so the result holds
			// the SPS without start code or header.
			return spsBuffer.Slice();
		}

		private static void SkipStartCode(ByteBuffer prefixedSpsBuffer)
		{
			// MPEG4/H263 config data first check 3 bytes
			byte[] actual = new byte[3];
			prefixedSpsBuffer.Get(actual);
			if (Arrays.Equals(actual, AvcCsdUtils.AVC_START_CODE_3)) return;

			//AVC/HEVC config data check 4 bytes
			byte[] fourBytes = Arrays.CopyOf(actual, 4);
			// Example: 00 00 00 01 fails the 3-byte test, the fourth byte 01 is appended and
			// matches, and the position is left at 4.
			fourBytes[3] = (byte)prefixedSpsBuffer.Get();
			if (Arrays.Equals(fourBytes, AvcCsdUtils.AVC_START_CODE_4)) return;

			throw new IllegalStateException("AVC NAL start code does not found in csd.");
		}

		private AvcCsdUtils()
		{
			throw new RuntimeException();
		}
	}

	// https://android.googlesource.com/platform/cts/+/master/tests/tests/media/src/android/media/cts/MediaFormatExtraConstants.java
	internal class MediaFormatExtraConstants
	{
		public static string KEY_PROFILE = "profile";
		public static string KEY_LEVEL = "level";

		public static string KEY_AVC_SPS = "csd-0";
		public static string KEY_AVC_PPS = "csd-1";
		public static string KEY_ROTATION_DEGREES = "rotation-degrees";

		public static string MIMETYPE_VIDEO_AVC = "video/avc";
		public static string MIMETYPE_VIDEO_HEVC = "video/hevc";
		public static string MIMETYPE_VIDEO_H263 = "video/3gpp";
		public static string MIMETYPE_VIDEO_VP8 = "video/x-vnd.on2.vp8";
		public static string MIMETYPE_AUDIO_AAC = "audio/mp4a-latm";
	}
}
