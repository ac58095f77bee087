/*
 * Tests ThumbnailGeneratorJob. Given a segment and an IMediaManager, the job resolves the video
 * behind the segment's scene, asks the IImageCreator for a frame at the segment's cue in, and
 * stores the thumbnail path on the segment. The job stays Idle until both Segment and MediaManager
 * are set, then becomes Ready. Run resumes it and waits for either end event.
 * MediaGenerationJobSession gathers session progress, and each test works in its own temporary
 * root.
 */
using System;
using System.IO;
using System.Threading;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Publishing.MediaGenerationService;
using Xunit;

namespace Renmevik.Tests
{
    public class PublishingMediaGenerationTests
    {
        /// <summary>
        /// Ticks per second; CueIn and thumbnail positions use these units, so 5 * Second is
        /// 50,000,000.
        /// </summary>
        const long Second = 10000000;

        // The platform's frame grabber is a device/engine; this one records what it was asked.
        class ImageCreator : IImageCreator
        {
            public bool Succeeds = true;
            public Uri MediaPath;
            public FrameRate FrameRate;
            public ThumbnailDescriptor Thumbnail;
            /// <summary>
            /// Records its arguments and writes no file; Succeeds decides whether the grab reports
            /// success.
            /// </summary>
            public bool CreateFileImage(Uri mediaPath, FrameRate frameRate, VideoOrientationEnum videoOrientation, ThumbnailDescriptor thumbnailDescriptor)
            {
                MediaPath = mediaPath;
                FrameRate = frameRate;
                Thumbnail = thumbnailDescriptor;
                return Succeeds;
            }
            public IImage CreateMemoryImage(Uri mediaPath, FrameRate frameRate, VideoOrientationEnum videoOrientation, ThumbnailDescriptor thumbnailDescriptor) { throw new NotSupportedException(); }
            public void Dispose() { }
        }

        // The application's media manager: paths under the media root are stored relative to it.
        class MediaManager : IMediaManager
        {
            public string Root;
            public string GetFullPath(string relativePath) { return Path.Combine(Root, relativePath); }
            /// <summary>
            /// Strips Root and one separator, so it expects a full path under Root; GetFullPath
            /// reverses it.
            /// </summary>
            public string GetRelativePath(string fullPath) { return fullPath.Substring(Root.Length + 1); }
            public string DocumentDirBasePath { get { return Root; } }
            public string CachedMediaDirBasePath { get { return Root; } }
            public string MediaRootDirBasePath { get { return Root; } }
            public string DataCaptureTemplateDirPath { get { return Root; } }
            public bool IsRelativeToMediaRootDirBasePath(string path) { throw new NotSupportedException(); }
            public bool IsRelativeToMediaRootDirBasePath(Uri uri) { throw new NotSupportedException(); }
            public string GetFullDocumentPath(string relativePath) { throw new NotSupportedException(); }
            public Uri GetAbsoluteUri(Uri relativeUri) { throw new NotSupportedException(); }
            public Uri GetRelativeUri(Uri absoluteUri) { throw new NotSupportedException(); }
            public IMediaInfo CreateMediaInfo(Uri mediaURL) { throw new NotSupportedException(); }
            public long GetFileSizeInBytes(Uri mediaURL) { throw new NotSupportedException(); }
            public string GetSafeFileName(string filename) { throw new NotSupportedException(); }
            public string GetPathWithSafeFileName(string filepath) { throw new NotSupportedException(); }
            public string[] UnsupportedExtensions { get; set; }
        }

        // A document whose media root is "media" (relative, resolved by the media manager), with a
        // segment 5 s into a scene whose video track plays match.mp4 at 25 fps
        static Segment TaggedSegment(MediaManager mediaManager)
        {
            DefaultFactory f = DefaultFactory.Instance;
            Document doc = f.CreateDocument();
            // The document's media root is relative, and it is created on disk under Root.
            doc.MediaRootDir = "media";
            Directory.CreateDirectory(Path.Combine(mediaManager.Root, "media"));
            Media media = f.CreateMedia();
            media.LocalURL = "match.mp4";
            media.VideoProperties = f.CreateMediaProperties();
            media.VideoProperties.Width = 1280;
            media.VideoProperties.Height = 720;
            // 25 over 1 gives the 25 frames per second that the test expects in the grabber's
            // FrameRate.
            media.VideoProperties.FrameRateNumerator = 25;
            media.VideoProperties.FrameRateDenominator = 1;
            doc.Medias.Add(media);
            Scene scene = f.CreateScene();
            doc.Scenes.Add(scene);
            // One device track holding a trimmed media that points at match.mp4 links the scene,
            // and through it the segment, to the video.
            DeviceTrack videoTrack = f.CreateDeviceTrack(Guid.Empty);
            scene.DeviceTracks.Add(videoTrack);
            TrimmedMedia trimmed = f.CreateTrimmedMedia();
            videoTrack.MediaList.Add(trimmed);
            trimmed.Media = media;
            Segment segment = f.CreateSegment();
            doc.Segments.Add(segment);
            segment.Scene = scene;
            segment.CueIn = 5 * Second;
            return segment;
        }

        /// <summary>
        /// Subscribes to both end events so that a failed job also releases the wait; the state is
        /// read after the wait ends.
        /// </summary>
        static BackgroundWorkerState Run(IMediaGenerationJob job)
        {
            var done = new ManualResetEventSlim();
            job.BackgroundWorkCompleted += j => done.Set();
            job.BackgroundWorkFailed += j => done.Set();
            job.Resume();
            Assert.True(done.Wait(5000));
            return job.State;
        }

        static MediaManager NewMediaManager()
        {
            // A fresh directory under the temp path for each test keeps files from different runs
            // apart.
            return new MediaManager { Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) };
        }

        [Fact]
        public void ThumbnailJobInSessionGrabsTheSegmentFrameAndSetsItsThumbnail()
        {
            var imageCreator = new ImageCreator();
            var mediaManager = NewMediaManager();
            Guid session = Guid.NewGuid();
            var jobs = new MediaGenerationJobSession();
            // The session Id given here is what SessionId reports after the run.
            IMediaGenerationJob job = new ThumbnailGeneratorJob(session, imageCreator);
            jobs.Add(job);
            Segment segment = TaggedSegment(mediaManager);

            job.Segment = segment;
            Assert.Equal(BackgroundWorkerState.Idle, job.State);
            job.MediaManager = mediaManager;
            Assert.Equal(BackgroundWorkerState.Ready, job.State);
            // The job joined the session before it was configured, and session progress stays 0.0
            // until it runs.
            Assert.Equal(0.0, jobs.SessionProgress);

            Assert.Equal(BackgroundWorkerState.Completed, Run(job));

            Assert.Equal(session, job.SessionId);
            Assert.Equal(1.0, jobs.SessionProgress);
            string mediaRoot = Path.Combine(mediaManager.Root, "media");
            // The video path is resolved by the media manager alone, Root/match.mp4, not under the
            // document's media root.
            Assert.Equal(new Uri(Path.Combine(mediaManager.Root, "match.mp4")), imageCreator.MediaPath);
            Assert.Equal(25.0, imageCreator.FrameRate.FramesPerSec);
            Assert.Equal(5 * Second, imageCreator.Thumbnail.Position);
            // 480 is both the grab's maximum size and the last part of the file name.
            Assert.Equal(480, imageCreator.Thumbnail.MaxSize);
            // <utc time>_<cue in>_480.jpg in the media root, stored relative to the media manager
            string file = Path.GetFileName(imageCreator.Thumbnail.DestPath.LocalPath);
            Assert.EndsWith("_" + 5 * Second + "_480.jpg", file);
            Assert.Equal(mediaRoot, Path.GetDirectoryName(imageCreator.Thumbnail.DestPath.LocalPath));
            Assert.Equal(Path.Combine("media", file), segment.Thumbnail);

            jobs.Remove(job);
            // Removing the finished job leaves session progress at 1.0 rather than lowering it.
            Assert.Equal(1.0, jobs.SessionProgress);
        }

        [Fact]
        public void ThumbnailJobWhoseFrameCannotBeGrabbedLeavesTheSegmentAsItWas()
        {
            var imageCreator = new ImageCreator { Succeeds = false };
            var mediaManager = NewMediaManager();
            IMediaGenerationJob job = new ThumbnailGeneratorJob(Guid.NewGuid(), imageCreator);
            Segment segment = TaggedSegment(mediaManager);
            // An existing thumbnail stored as an absolute file URI; the job grabs into that same
            // place rather than a new timestamped name.
            segment.Thumbnail = new Uri(Path.Combine(mediaManager.Root, "old.jpg")).AbsoluteUri;
            job.MediaManager = mediaManager;
            job.Segment = segment;

            // The failure is logged; the job still ends, with its work done
            Assert.Equal(BackgroundWorkerState.Completed, Run(job));
            Assert.Equal(1.0, job.Progress);
            Assert.Equal(new Uri(segment.Thumbnail), imageCreator.Thumbnail.DestPath);
            // The grab failed, so the segment's Thumbnail is left exactly as it was set.
            Assert.Equal(new Uri(Path.Combine(mediaManager.Root, "old.jpg")).AbsoluteUri, segment.Thumbnail);
        }

        [Fact]
        public void ThumbnailJobRunAgainOverwritesTheThumbnailStoredByTheLastRun()
        {
            var imageCreator = new ImageCreator();
            var mediaManager = NewMediaManager();
            IMediaGenerationJob job = new ThumbnailGeneratorJob(Guid.NewGuid(), imageCreator);
            Segment segment = TaggedSegment(mediaManager);
            // A relative thumbnail from an earlier run; the job resolves it through the media
            // manager to Root/media/old.jpg and grabs there.
            segment.Thumbnail = Path.Combine("media", "old.jpg");
            job.MediaManager = mediaManager;
            job.Segment = segment;

            Assert.Equal(BackgroundWorkerState.Completed, Run(job));
            Assert.Equal(Path.Combine(mediaManager.Root, "media", "old.jpg"), imageCreator.Thumbnail.DestPath.LocalPath);
        }
    }
}
