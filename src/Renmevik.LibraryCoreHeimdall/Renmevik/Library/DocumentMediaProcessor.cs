using System;

namespace Renmevik.Library
{
    /// <summary>
    /// Works on the media of a document on the way to and from the server: the remote form of a
    /// media link is its xxxRemote URL (Data.Media), the local form its plain URL.
    /// </summary>
    internal class DocumentMediaProcessor
    {
        /// <summary>
        /// True when any media of the document has a remote copy.
        /// </summary>
        public bool HasRemoteMedia(Document document)
        {
            foreach (Data.Media media in ((Base.Document)document).Medias)
            {
                if (!string.IsNullOrEmpty(media.LocalURLRemote))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Drops every remote media link of the document; the overall media size goes back to 0.
        /// </summary>
        public void ZapAllRemoteMediaLinks(Document document)
        {
            foreach (Data.Media media in ((Base.Document)document).Medias)
            {
                media.LocalURLRemote = null;
                media.PreviewPDURLRemote = null;
                media.ThumbnailRemote = null;
            }
            document.OveralMediaSizeInBytes = 0;
        }

        /// <summary>
        /// Gives each media of a document made here its remote form: the link it will have on the
        /// server is its local file name, relative to the document's remote media root.
        /// </summary>
        public void MigrateLocalToRemote(Document document)
        {
            foreach (Data.Media media in ((Base.Document)document).Medias)
            {
                media.LocalURLRemote = FilePart(media.LocalURL);
                media.PreviewPDURLRemote = FilePart(media.PreviewPDURL);
                media.ThumbnailRemote = FilePart(media.Thumbnail);
            }
        }

        /// <summary>
        /// After an upload, the remote links that are still relative are put under the prefix the
        /// server gave for the document's media.
        /// </summary>
        public void RemapRemoteMedia(Document document, string mediaRemappingPrefix)
        {
            if (string.IsNullOrEmpty(mediaRemappingPrefix))
            {
                return;
            }
            foreach (Data.Media media in ((Base.Document)document).Medias)
            {
                media.LocalURLRemote = Remap(mediaRemappingPrefix, media.LocalURLRemote);
                media.PreviewPDURLRemote = Remap(mediaRemappingPrefix, media.PreviewPDURLRemote);
                media.ThumbnailRemote = Remap(mediaRemappingPrefix, media.ThumbnailRemote);
            }
        }

        private static string FilePart(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return url;
            }
            int i = url.LastIndexOfAny(new char[] { '/', '\\' });
            return url.Substring(i + 1);
        }

        private static string Remap(string prefix, string url)
        {
            if (string.IsNullOrEmpty(url) || Uri.IsWellFormedUriString(url, UriKind.Absolute))
            {
                return url;
            }
            return prefix.TrimEnd('/') + "/" + url.TrimStart('/');
        }
    }
}
