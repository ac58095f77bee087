/*
 * Describes an uploaded image by its file URL, width and height.
 */
namespace Renmevik.DCPSecurity.Base
{
    public class UploadedImageInfo
    {
        public string FileUrl { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
