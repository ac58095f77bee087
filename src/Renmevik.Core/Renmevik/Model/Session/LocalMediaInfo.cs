/*
 * LibraryLoggerAdapter forwards Library.IExternalLogger calls to an optional
 * Component.ReporterLib.IComponentLogger. It maps that logger's level onto Library.LoggingLevel
 * and does nothing while no logger is set. LocalMediaInfo describes a media file addressed by a
 * local file URI. Its constructor stores the media manager and the URI, and Init must run before
 * the file properties mean anything. Init fills in the path, file name, existence and size, and
 * rewrites the path relative to the manager's media root when the manager reports that it lies
 * under it.
 */
using Renmevik.Common;
using System;
using System.IO;


namespace Renmevik.Model.Session
{
    public class LibraryLoggerAdapter : Renmevik.Library.IExternalLogger
    {
        /// <summary>
        /// Passed unchanged as the last argument of each ComponentLogger call.
        /// </summary>
        private const int skipFramesCount = 2;

        public LibraryLoggerAdapter()
        {
        }

        public Component.ReporterLib.IComponentLogger ComponentLogger { get; set; }

        /// <summary>
        /// With no ComponentLogger the adapter reports NoLogging. Levels map one to one, and any
        /// level value not listed also becomes NoLogging.
        /// </summary>
        public Library.LoggingLevel Level
        {
            get
            {
                if (ComponentLogger == null)
                {
                    return Library.LoggingLevel.NoLogging;
                }

                switch (ComponentLogger.InternalLoggingLevel)
                {
                    case Component.ReporterLib.LoggingLevel.Error:
                        return Library.LoggingLevel.Error;
                    case Component.ReporterLib.LoggingLevel.NoLogging:
                        return Library.LoggingLevel.NoLogging;
                    case Component.ReporterLib.LoggingLevel.Verbose:
                        return Library.LoggingLevel.Verbose;
                    case Component.ReporterLib.LoggingLevel.Warning:
                        return Library.LoggingLevel.Warning;
                    case Component.ReporterLib.LoggingLevel.Information:
                        return Library.LoggingLevel.Information;
                    default:
                        return Library.LoggingLevel.NoLogging;
                }
            }
        }

        /// <summary>
        /// The message is formatted only after the null check, so a missing logger skips
        /// formatting. A format string that does not match args makes string.Format throw
        /// FormatException here.
        /// </summary>
        public void LogError(Exception exception, string format, params object[] args)
        {
            if (ComponentLogger == null)
            {
                return;
            }
            ComponentLogger.LogError(string.Format(format, args), exception, skipFramesCount);
        }

        /// <summary>
        /// Follows the same null check and formatting as LogError, without an exception.
        /// </summary>
        public void LogInfo(string format, params object[] args)
        {
            if (ComponentLogger == null)
            {
                return;
            }
            ComponentLogger.LogInfo(string.Format(format, args), skipFramesCount);
        }

        public void LogVerbose(string format, params object[] args)
        {
            if (ComponentLogger == null)
            {
                return;
            }
            ComponentLogger.LogVerbose(string.Format(format, args), skipFramesCount);
        }

        public void LogWarning(string format, params object[] args)
        {
            if (ComponentLogger == null)
            {
                return;
            }
            ComponentLogger.LogWarning(string.Format(format, args), skipFramesCount);
        }
    }

    public class LocalMediaInfo : IMediaInfo
    {
        private IMediaManager m_mediaManager;
        private Uri m_mediaURL;

        /// <summary>
        /// Guard.ArgumentNull checks both arguments before they are stored. TrackIndex starts at -1
        /// and SynchOffset at 0.
        /// </summary>
        internal LocalMediaInfo(IMediaManager mediaManager, Uri mediaURL)
        {
            this.m_mediaManager = Guard.ArgumentNull<IMediaManager>("mediaManager", mediaManager);
            this.m_mediaURL = Guard.ArgumentNull<Uri>("mediaURL", mediaURL);
            this.TrackIndex = -1;
            this.SynchOffset = 0L;
        }

        /// <summary>
        /// For any URI that is not both loopback and a file, nothing is set and IsInfoRetrieved
        /// stays false. The context argument is not read.
        /// </summary>
        public void Init(object context = null)
        {
            if (this.m_mediaURL.IsLoopback && this.m_mediaURL.IsFile)
            {
                this.MediaPath = this.m_mediaURL.LocalPath;
                // The FileInfo is built from the absolute local path before MediaPath can become
                // relative, so Filename, FileExists and the size describe the file on disk.
                var fileInfo = new FileInfo(this.MediaPath);

                if (this.m_mediaManager.IsRelativeToMediaRootDirBasePath(this.MediaPath))
                {
                    this.MediaPath = this.m_mediaManager.GetRelativePath(this.MediaPath);
                }

                // This is checked after the rewrite, so it reflects the path the media manager
                // returned, if any.
                this.IsPathRooted = Path.IsPathRooted(this.MediaPath);
                this.Filename = fileInfo.Name;
                this.FileExists = fileInfo.Exists;
                // FileInfo.Length throws for a missing file, so -1 is reported instead of reading
                // it.
                this.SizeInBytes = FileExists ? fileInfo.Length : -1;
                this.IsInfoRetrieved = true;
            }
        }

        public bool IsInfoRetrieved { get; private set; }

        public bool FileExists { get; private set; }

        public bool IsPathRooted { get; private set; }

        public long SizeInBytes { get; private set; }

        public string MediaPath { get; private set; }

        public string Filename { get; private set; }

        public int TrackIndex { get; set; }

        public long SynchOffset { get; set; }
    }
}
