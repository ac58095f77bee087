/*
 * Holds scheme names for media URIs as public static fields that are neither const nor readonly,
 * so any code can reassign them at run time.
 */
namespace Renmevik.Model.Session
{
    public static class MediaSchemes
    {
        public static string AssetsLibraryScheme = "assets-library";
        public static string ContentScheme = "content";
        public static string HttpScheme = "http";
        public static string HttpsScheme = "https";
        public static string BufferScheme = "buffer";
    }

}
