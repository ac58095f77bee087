/*
 * Contract returning MediaProperties for a media file given its path string.
 */
namespace Renmevik.Model.Session
{
    public interface IMediaPropertiesRetriever
    {
        Renmevik.Library.Base.MediaProperties GetMediaProperties(
            string path
            );
    }
}
