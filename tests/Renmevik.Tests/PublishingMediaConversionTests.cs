/*
 * Drives MediaConversionManager jobs against a scripted converter that the manager gets through
 * its VideoComponentFactory. A job goes from NotReady to Pending once source, target and profile
 * are all set. Resume starts the converter, whose Start raises StateChanged with Converting and
 * then Completed or Failed on the calling thread, and the job turns that into its own completed or
 * failed event. Jobs are found by Id and by session, and removing them disposes the converter.
 * Tests that may finish on another thread wait on the job's event for up to five seconds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Renmevik.Component.Media;
using Renmevik.Publishing.MediaConversionService;
using Xunit;

namespace Renmevik.Tests
{
    public class PublishingMediaConversionTests
    {
        // The platform's converter is a device/engine; this one plays its part: on Start it reports
        // Converting, then the outcome queued for that start.
        class Converter : IVideoConverter, IAudioConverter
        {
            /// <summary>
            /// One queued outcome is used per Start: null or an empty queue means Completed, and an
            /// exception means Failed with that exception as Error.
            /// </summary>
            public readonly Queue<Exception> Outcomes = new Queue<Exception>();
            /// <summary>
            /// The retry test reads these counts: two starts and one reset show a single retry.
            /// </summary>
            public int Starts, Resets;
            public bool Disposed;
            public IConversionDocument Document;
            /// <summary>
            /// Thrown before Starts is counted or any state event is raised.
            /// </summary>
            public Exception StartError;

            public void Start(IConversionDocument conversionDocument)
            {
                if (StartError != null)
                    throw StartError;
                Starts++;
                // Document is stored before the first Set so the handler receives it; Error is
                // assigned before the final Set so a handler reacting to Failed can already read
                // it.
                Document = conversionDocument;
                Set(MediaConverterState.Converting);
                Progress = new Progress(500, 1000);
                Exception error = Outcomes.Count > 0 ? Outcomes.Dequeue() : null;
                Error = error;
                Set(error == null ? MediaConverterState.Completed : MediaConverterState.Failed);
            }

            void Set(MediaConverterState state)
            {
                var old = State;
                State = state;
                // Handlers run synchronously inside Start, before Start returns.
                StateChanged?.Invoke(this, Document, old, state);
            }

            public void Cancel() { Set(MediaConverterState.Cancelled); }
            /// <summary>
            /// Goes back to Ready without raising StateChanged.
            /// </summary>
            public void Reset() { Resets++; State = MediaConverterState.Ready; }
            public MediaConverterState State { get; private set; }
            public Progress Progress { get; private set; }
            public Exception Error { get; private set; }
            public event MediaConverterStateChangedHandler StateChanged;
            /// <summary>
            /// Subscriptions are dropped, so no progress event ever reaches the job.
            /// </summary>
            public event MediaConverterProgressChangedHandler ProgressChanged { add { } remove { } }
            public void Dispose() { Disposed = true; }
        }

        // The platform's component factory, as the application sets it on the manager.
        class Factory : IVideoComponentFactory
        {
            readonly Converter m_converter;
            public Factory(Converter converter) { m_converter = converter; }
            /// <summary>
            /// Video and audio requests get the same converter instance, so the test can inspect it
            /// whatever the job type; every other component throws if requested.
            /// </summary>
            public IVideoConverter CreateVideoConverter() { return m_converter; }
            public IAudioConverter CreateAudioConverter() { return m_converter; }
            public IImageConverter CreateImageConverter() { throw new NotSupportedException(); }
            public IImageComposer CreateImageComposer() { throw new NotSupportedException(); }
            public IImageCreator CreateImageCreator() { throw new NotSupportedException(); }
            public IPresenterItemThumbnailCreator CreatePresenterItemThumbnailCreator() { throw new NotSupportedException(); }
            public IEncodingProfileEnumerator CreateConversionEncodingProfileEnumerator() { throw new NotSupportedException(); }
            public IMediaPropertiesRetriever CreateMediaPropertiesRetriever() { throw new NotSupportedException(); }
            public IMediaStreamComposer CreateMediaStreamComposer(ICaptureDevice captureDevice) { throw new NotSupportedException(); }
            public IMediaBufferDevice CreateMediaBufferDevice() { throw new NotSupportedException(); }
            public IVideoComposer CreateVideoComposer(ICompositionView compositionView) { throw new NotSupportedException(); }
            public IVideoPlayerInterfaceProvider CreateVideoDocumentPlayer(ICompositionView compositionView) { throw new NotSupportedException(); }
            public IAudioPlayer CreateAudioPlayer(ICompositionView compositionView) { throw new NotSupportedException(); }
        }

        static MediaConversionManager Manager(Converter converter)
        {
            return new MediaConversionManager { VideoComponentFactory = new Factory(converter) };
        }

        /// <summary>
        /// Writes length zero bytes so the file size is known; a length of 1000 becomes the
        /// session's progress total.
        /// </summary>
        static string TempFile(int length)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, new byte[length]);
            return path;
        }

        static IVideoAudioEncodingProfile Profile720p()
        {
            return new VideoAudioEncodingProfile("720p", "HD 720p", MediaContainerType.MP4, 1280, 720, 2000, 128, 30);
        }

        [Fact]
        public void VideoJobInSessionConvertsCompletesAndIsRemovedWithItsConverter()
        {
            var converter = new Converter();
            var manager = Manager(converter);
            Guid session = Guid.NewGuid();
            string source = TempFile(1000), target = Path.GetTempFileName();

            IMediaConversionJob job = manager.CreateJobInSession(session, MediaType.Video);
            var completed = new ManualResetEventSlim();
            job.ConversionJobCompleted += j => completed.Set();
            job.Source = new Uri(source);
            // With only Source set the job is still NotReady.
            Assert.Equal(ConversionJobState.NotReady, job.State);
            job.Target = new Uri(target);
            job.EncodingProfile = Profile720p();
            Assert.Equal(ConversionJobState.Pending, job.State);

            job.Resume();
            Assert.True(completed.Wait(5000));
            Assert.Equal(ConversionJobState.Completed, job.State);
            // The converter's document carries the job's source and profile through unchanged.
            Assert.Equal(new Uri(source), converter.Document.InputPath);
            Assert.Equal(1280, ((IVideoAudioEncodingProfile)converter.Document.EncodingProfile).VideoSize.Width);

            IConversionJobSession jobs = manager.GetJobsInSession(session);
            Assert.Same(job, Assert.Single(jobs));
            // A completed job counts its whole source: 1000 of 1000 bytes
            Assert.Equal(1000, jobs.SessionProgress.Total);
            // Ratio is 1000 / 1000 = 1.0, even though the converter last reported 500 of 1000.
            Assert.Equal(1.0, jobs.SessionProgress.Ratio);

            // Removing the session drops the job from both Id and session lookup and disposes its
            // converter.
            manager.RemoveJobsOfSession(session);
            Assert.Null(manager.GetJob(job.Id));
            Assert.Empty(manager.GetJobsInSession(session));
            Assert.True(converter.Disposed);
        }

        [Fact]
        public void AudioJobFailsWithTheConverterError()
        {
            var converter = new Converter();
            // The false flag, unlike the true one in the retry test, leaves the failure final, so
            // the job fails with this very exception.
            var error = new MediaConverterException(MediaConverterErrorType.WriteError, false, "disk full");
            converter.Outcomes.Enqueue(error);
            var manager = Manager(converter);
            IMediaConversionJob job = manager.CreateJobInSession(Guid.NewGuid(), MediaType.Audio);
            IMediaConversionJob failed = null;
            job.ConversionJobFailed += j => failed = j;
            job.Source = new Uri(TempFile(10));
            job.Target = new Uri(Path.GetTempFileName());
            job.EncodingProfile = new AudioEncodingProfile("aac", "AAC", MediaContainerType.M4A, AudioFormatType.AAC, 128, 44100, 2);

            job.Resume();

            // Checked without waiting: the test expects the failed event to have fired before
            // Resume returned.
            Assert.Same(job, failed);
            Assert.Equal(ConversionJobState.Failed, job.State);
            Assert.Same(error, job.Error);
            manager.RemoveJob(job.Id);
            Assert.Null(manager.GetJob(job.Id));
        }

        [Fact]
        public void RetryableConverterErrorDeletesTheOutputResetsAndConvertsAgain()
        {
            var converter = new Converter();
            // The first start fails with a retryable error; the second finds the queue empty and
            // completes.
            converter.Outcomes.Enqueue(new MediaConverterException(MediaConverterErrorType.ReadError, true, "network hiccup"));
            IMediaConversionJob job = Manager(converter).CreateJob(MediaType.Video);
            var completed = new ManualResetEventSlim();
            job.ConversionJobCompleted += j => completed.Set();
            job.Source = new Uri(TempFile(100));
            job.Target = new Uri(Path.GetTempFileName());
            job.EncodingProfile = Profile720p();
            // The target takes the profile's extension; a partial output stands there
            string target = job.Target.LocalPath;
            // Target was set to a temporary name before the profile, yet it now ends in .mp4, so
            // setting an MP4 profile changed the target's extension.
            Assert.EndsWith(".mp4", target);
            File.WriteAllBytes(target, new byte[5]);

            job.Resume();

            Assert.True(completed.Wait(5000));
            Assert.Equal(2, converter.Starts);
            Assert.Equal(1, converter.Resets);
            // The scripted converter writes no file, so the missing target shows that the job
            // deleted the partial output before retrying.
            Assert.False(File.Exists(target));
            // CreateJob without a session leaves SessionId as Guid.Empty.
            Assert.Equal(Guid.Empty, job.SessionId);
        }

        [Fact]
        public void VideoJobWhoseConverterCannotStartFails()
        {
            var converter = new Converter { StartError = new IOException("no encoder") };
            IMediaConversionJob job = Manager(converter).CreateJob(MediaType.Video);
            var failed = new ManualResetEventSlim();
            job.ConversionJobFailed += j => failed.Set();
            job.Source = new Uri(TempFile(100));
            job.Target = new Uri(Path.GetTempFileName());
            job.EncodingProfile = Profile720p();

            // Start throws before raising any state event, and the job still reports failure, with
            // the thrown exception as its Error.
            job.Resume();

            Assert.True(failed.Wait(5000));
            Assert.Equal(ConversionJobState.Failed, job.State);
            Assert.Same(converter.StartError, job.Error);
        }

        [Fact]
        public void ManagerAndJobsRejectWhatTheyCannotTake()
        {
            var manager = Manager(new Converter());
            // Guid.Empty is rejected as a job Id and as a session Id, while an unknown Id simply
            // finds nothing.
            Assert.Throws<ArgumentException>(() => manager.GetJob(Guid.Empty));
            Assert.Throws<ArgumentException>(() => manager.GetJobsInSession(Guid.Empty));
            Assert.Null(manager.GetJob(Guid.NewGuid()));

            IMediaConversionJob video = manager.CreateJob(MediaType.Video);
            // A video job takes only video-and-audio profiles; an unconfigured job cannot resume
            Assert.Throws<ArgumentException>(() => video.EncodingProfile = new AudioEncodingProfile("aac", "AAC", MediaContainerType.M4A, AudioFormatType.AAC, 128, 44100, 2));
            // Source, target and profile are all unset, so Resume throws.
            Assert.Throws<InvalidOperationException>(() => video.Resume());
        }
    }
}
