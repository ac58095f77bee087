/*
 * Describes a media resource by its URI. For non-file URIs it sends an HTTP HEAD request and takes
 * the size from Content-Length. For file URIs it reads the file on disk and rewrites the path
 * relative to the media manager's root when the manager reports that it lies under it. Init runs
 * this work on a task and blocks until it ends, and the properties hold meaningful values only
 * once IsInfoRetrieved is true.
 */
using Renmevik.Common;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace Renmevik.Model.Session
{
    public class RemoteMediaInfo : IMediaInfo
    {
        private IMediaManager m_mediaManager;
        private Uri m_mediaURL;

        /// <summary>
        /// Unlike LocalMediaInfo, this constructor leaves TrackIndex and SynchOffset at 0.
        /// </summary>
        internal RemoteMediaInfo(IMediaManager mediaManager, Uri mediaURL)
        {
            this.m_mediaManager = Guard.ArgumentNull<IMediaManager>("mediaManager", mediaManager);
            this.m_mediaURL = Guard.ArgumentNull<Uri>("mediaURL", mediaURL);
        }

        public void Init(object context = null)
        {
            var task = Task.Factory.StartNew(() =>
            {
                if (this.m_mediaURL.IsFile == false)
                {
                    var request = (HttpWebRequest)WebRequest.Create(this.m_mediaURL);
                    request.Method = "HEAD";
                    using (var httpResponse = request.GetResponse())
                    {
                        long sizeInBytes = 0;
                        // Without a parsable Content-Length header, no property is set and
                        // IsInfoRetrieved stays false.
                        if (long.TryParse(httpResponse.Headers.Get("Content-Length"), out sizeInBytes))
                        {
                            this.FileExists = true;
                            this.MediaPath = this.m_mediaURL.ToString();
                            this.SizeInBytes = sizeInBytes;
                            this.IsPathRooted = true;
                            this.Filename = Path.GetFileName(this.m_mediaURL.AbsolutePath);
                            this.IsInfoRetrieved = true;
                        }
                    }
                }
                else
                {
                    var fileInfo = new FileInfo(this.m_mediaURL.LocalPath);

                    if (this.m_mediaManager.IsRelativeToMediaRootDirBasePath(this.m_mediaURL.LocalPath))
                    {
                        this.MediaPath = this.m_mediaManager.GetRelativePath(this.m_mediaURL.LocalPath);
                    }
                    else
                    {
                        this.MediaPath = this.m_mediaURL.LocalPath;
                    }

                    this.FileExists = true;
                    this.IsPathRooted = Path.IsPathRooted(this.MediaPath);
                    this.Filename = fileInfo.Name;
                    // fileInfo.Length throws for a missing file, which ends the task before
                    // IsInfoRetrieved is set.
                    this.SizeInBytes = fileInfo.Length;
                    this.IsInfoRetrieved = true;
                }
            });

            // Wait rethrows any failure of the task, such as a failed request or failed file
            // access, wrapped in AggregateException. The exception is discarded, so callers see
            // failure only as IsInfoRetrieved staying false.
            try
            {
                task.Wait();
            }
            catch (Exception)
            {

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
