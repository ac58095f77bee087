using System;

namespace Renmevik.Model.Session
{
    /// <summary>
    /// Maps paths and URIs relative to the media root to absolute ones and back.
    /// </summary>
    public interface IMediaManager
    {
        /// <summary>
        /// Base document directory.
        /// </summary>
        string DocumentDirBasePath { get;}

        /// <summary>
        /// Directory where to put cached media
        /// </summary>
        string CachedMediaDirBasePath { get; }

        /// <summary>
        /// Directory where to put media to tag.
        /// </summary>
        string MediaRootDirBasePath { get; }

        /// <summary>
        /// Folder for data capture templates.
        /// </summary>
        string DataCaptureTemplateDirPath { get; }

        /// <summary>
        /// The string and Uri overloads answer the same question for each form.
        /// </summary>
        bool IsRelativeToMediaRootDirBasePath(string path);
        bool IsRelativeToMediaRootDirBasePath(Uri uri);
        string GetFullPath(string relativePath);
        string GetFullDocumentPath(string relativePath);
        string GetRelativePath(string fullPath);
        Uri GetAbsoluteUri(Uri relativeUri);
        Uri GetRelativeUri(Uri absoluteUri);
        IMediaInfo CreateMediaInfo(Uri mediaURL);
        long GetFileSizeInBytes(Uri mediaURL);
        /// <summary>
        /// GetSafeFileName and GetPathWithSafeFileName return a safe file name or path for the
        /// input.
        /// </summary>
        string GetSafeFileName(string filename);
        string GetPathWithSafeFileName(string filepath);
        /// <summary>
        /// Media extensions treated as unsupported. The list can be set.
        /// </summary>
        string[] UnsupportedExtensions { get; set; }
    }
}
