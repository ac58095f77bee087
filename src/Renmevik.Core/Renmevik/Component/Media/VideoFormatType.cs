/*
 * Enumerates video codecs stored as short; Others is -1 and UnknownType implicitly becomes 4.
 */
namespace Renmevik.Component.Media
{
    public enum VideoFormatType : short
    {
        Others = -1,
        H264 = 0,
        MPEG4 = 1,
        MJPEG = 2,
        H265 = 3,
        UnknownType
    }
}
