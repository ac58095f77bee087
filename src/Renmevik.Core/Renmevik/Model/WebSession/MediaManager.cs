/*
 * Converts media locations between paths relative to a configurable media root and absolute paths
 * or URIs, and gets media info and file sizes through MediaInfoFactory. The base path properties
 * are set from outside and must be assigned before the path methods are used. GetAbsoluteUri,
 * GetRelativeUri and GetFullPath use MediaRootDirBasePath without checking it, while the
 * IsRelativeToMediaRootDirBasePath checks return false when it is null or empty. Http and https
 * strings and assets library URIs are passed through unchanged.
 */
using System;

using Renmevik.Model.Session;

namespace Renmevik.Model.WebSession
{
    public class MediaManager : IMediaManager
    {
        #region IMediaManager Members
        public string CachedMediaDirBasePath { get; set; }

        public string DocumentDirBasePath { get; set; }

        public string MediaRootDirBasePath { get; set; }

        public string DataCaptureTemplateDirPath { get; set; }
        public string[] UnsupportedExtensions { get; set; }


        public IMediaInfo CreateMediaInfo(Uri mediaURL)
        {
            return MediaInfoFactory.CreateMediaInfo(this, mediaURL);
        }

        /// <summary>
        /// Returns a URI representing an absolute path to the media file based on the relative path
        /// </summary>
        /// <param name="relativeUri"></param>
        /// <returns></returns>
        public Uri GetAbsoluteUri(Uri relativeUri)
        {
            // Assets library URIs already name their target, so they are returned as they are;
            // every other URI is resolved against the media root.
            if (relativeUri.IsAbsoluteUri && !string.IsNullOrEmpty(relativeUri.Scheme) && relativeUri.Scheme == MediaSchemes.AssetsLibraryScheme)
            {
                return relativeUri;
            }
            else
            {
                var separator = string.Empty + System.IO.Path.DirectorySeparatorChar;
                var rootPath = MediaRootDirBasePath;
                // The trailing separator matters because URI resolution replaces the last segment
                // of a base that lacks one: root "/media" plus "a.jpg" would give "/a.jpg", while
                // "/media/" gives "/media/a.jpg".
                if (!rootPath.EndsWith(separator))
                {
                    rootPath += System.IO.Path.DirectorySeparatorChar;
                }

                return new Uri(new Uri(rootPath), relativeUri);
            }
        }

        public long GetFileSizeInBytes(Uri mediaURL)
        {
            var mediaInfo = CreateMediaInfo(mediaURL);
            // Init must run before SizeInBytes is read; it is called here with null.
            mediaInfo.Init(null);
            return mediaInfo.SizeInBytes;
        }

        public string GetFullDocumentPath(string relativePath)
        {
            throw new NotImplementedException();
        }

        public string GetFullPath(string relativePath)
        {
            if (relativePath.StartsWith(MediaSchemes.HttpScheme, StringComparison.InvariantCultureIgnoreCase) ||
                relativePath.StartsWith(MediaSchemes.HttpsScheme, StringComparison.InvariantCultureIgnoreCase))
            {
                //In this case is a direct url
                return relativePath;
            }
            // Example: root "/media" and "img/a.png" combine to "/media/img/a.png".
            if (!System.IO.Path.IsPathRooted(relativePath))
            {
                return System.IO.Path.Combine(MediaRootDirBasePath, relativePath);
            }
            else
            {
                // A rooted local path is returned as it is.
                return relativePath;
            }
        }

        public string GetPathWithSafeFileName(string filepath)
        {
            throw new NotImplementedException();
        }

        public string GetRelativePath(string fullPath)
        {
            if (IsRelativeToMediaRootDirBasePath(fullPath))
            {
                // The root prefix is cut off. Example: root "/media" and "/media/img/a.png" leave
                // "/img/a.png", which is rooted, so one leading character is removed to give
                // "img/a.png".
                string realpath = fullPath.Substring(MediaRootDirBasePath.Length, fullPath.Length - MediaRootDirBasePath.Length);

                if (System.IO.Path.IsPathRooted(realpath))
                {
                    realpath = realpath.Substring(1, realpath.Length - 1);
                }

                return realpath;
            }
            else
            {
                return fullPath;
            }
        }

        /// <summary>
        /// Returns a path relative to the media
        /// root directory.
        /// </summary>
        /// <param name="absoluteUri"></param>
        /// <returns></returns>
        public Uri GetRelativeUri(Uri absoluteUri)
        {
            var separator = string.Empty + System.IO.Path.DirectorySeparatorChar;
            var rootPath = MediaRootDirBasePath;
            if (!rootPath.EndsWith(separator))
            {
                rootPath += System.IO.Path.DirectorySeparatorChar;
            }

            // The base ends with a separator, so a file under the root gives a relative URI such
            // as "img/a.png".
            return new Uri(rootPath).MakeRelativeUri(absoluteUri);
        }

        public string GetSafeFileName(string filename)
        {
            throw new NotImplementedException();
        }
        #endregion

        public bool IsRelativeToMediaRootDirBasePath(Uri uri)
        {
            // The URI's LocalPath is checked, so the test runs on the decoded local path and not
            // on the URI text.
            return IsRelativeToMediaRootDirBasePath(uri.LocalPath);
        }


        public bool IsRelativeToMediaRootDirBasePath(string path)
        {
            if (string.IsNullOrEmpty(MediaRootDirBasePath))
            {
                return false;
            }
            // This is a prefix test on the raw string: with root "/media", both "/media/a" and
            // "/media2/a" match.
            return path.StartsWith(MediaRootDirBasePath);
        }
    }
}
