/*
 * Chooses the IMediaInfo implementation for a media URI: remote for non-loopback URIs, local for
 * loopback file URIs, and null for loopback URIs that are not files.
 */
using Renmevik.Common;
using System;

namespace Renmevik.Model.Session
{
    public static class MediaInfoFactory
    {
        /// <summary>
        /// Returns true for every URI, including null.
        /// </summary>
        public static bool IsMediaSchemeValid(Uri videoMedia)
        {
            return true;
        }


        public static IMediaInfo CreateMediaInfo(IMediaManager mediaManager, Uri mediaURL)
        {
            Guard.ArgumentNull<Uri>("mediaURL", mediaURL);

            if (!mediaURL.IsLoopback)
            {
                return new RemoteMediaInfo(mediaManager, mediaURL);
            }
            else if (mediaURL.IsFile)
            {
                return new LocalMediaInfo(mediaManager, mediaURL);
            }
            return null;
        }

    }
}
