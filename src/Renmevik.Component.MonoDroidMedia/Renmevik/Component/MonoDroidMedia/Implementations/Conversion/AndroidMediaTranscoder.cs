/*
 * Picks the first video and first audio track of the input and builds one track transcoder for
 * each that has a strategy. It then steps all of them in turn on one worker until every one is
 * finished. They share one extractor and one QueuedMuxer, so the order matters: Setup on each,
 * then the seek to the cue-in, then SetTimeRange with the start that was found. The outcome is
 * reported through TranscodeCompleted, TranscodeCanceled or TranscodeFailed, and the finally block
 * then releases everything.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Media;
using Renmevik.Component.Media;
using Renmevik.Component.MonoDroidMedia.Implementations.AndroidComponents;

namespace Renmevik.Component.MonoDroidMedia.Implementations.Conversion
{
    /// <summary>
    /// Converts a media file to MP4 on a worker task with the platform extractor, codecs and
    /// muxer: each track is re-encoded to the format its strategy chooses, copied unchanged when
    /// the strategy chooses none, and left out when there is no strategy. The cue range is in
    /// reference time (100 ns); an unset range keeps the whole file. Completion, failure,
    /// cancellation and progress (0..1) are raised from the worker task.
    /// </summary>
    public class AndroidMediaTranscoder
    {
        public event Action<object> TranscodeCompleted;
        public event Action<object, Exception> TranscodeFailed;
        public event Action<object> TranscodeCanceled;
        public event Action<object, double> TranscodeProgress;

        /// <summary>
        /// Written by Cancel on the caller's thread and read by the worker once per pass; volatile
        /// so the worker sees the new value.
        /// </summary>
        private volatile bool m_isCancelRequested;

        public Task Transcode(string inputPath, string outputPath, long cueIn, long cueOut, IVideoMediaFormatStrategy videoStrategy, IAudioMediaFormatStrategy audioStrategy)
        {
            // Cleared before the task starts, so a Cancel made before this call has no effect on
            // the new run.
            m_isCancelRequested = false;
            // Errors in the conversion itself are caught in Run and reported through
            // TranscodeFailed, not through this task.
            return Task.Run(() => Run(inputPath, outputPath, cueIn, cueOut, videoStrategy, audioStrategy));
        }

        /// <summary>
        /// The worker stops at its next step and reports TranscodeCanceled.
        /// </summary>
        public void Cancel()
        {
            m_isCancelRequested = true;
        }

        private void Run(string inputPath, string outputPath, long cueIn, long cueOut, IVideoMediaFormatStrategy videoStrategy, IAudioMediaFormatStrategy audioStrategy)
        {
            MediaExtractor extractor = null;
            MediaMuxer muxer = null;
            var transcoders = new List<ITrackTranscoder>();
            try
            {
                extractor = new MediaExtractor();
                extractor.SetDataSource(inputPath);

                int videoTrackIndex = -1;
                int audioTrackIndex = -1;
                // The longest duration among all tracks, used to cap the end time; it stays 0 if
                // no track reports one, and then no cap is applied.
                long durationUs = 0;
                for (int i = 0; i < extractor.TrackCount; i++)
                {
                    MediaFormat format = extractor.GetTrackFormat(i);
                    string mime = format.GetString(MediaFormat.KeyMime);
                    if (format.ContainsKey(MediaFormat.KeyDuration))
                    {
                        durationUs = System.Math.Max(durationUs, format.GetLong(MediaFormat.KeyDuration));
                    }
                    if (videoTrackIndex < 0 && mime != null && mime.StartsWith("video/"))
                    {
                        videoTrackIndex = i;
                    }
                    else if (audioTrackIndex < 0 && mime != null && mime.StartsWith("audio/"))
                    {
                        audioTrackIndex = i;
                    }
                }
                bool hasVideo = videoTrackIndex >= 0 && videoStrategy != null;
                bool hasAudio = audioTrackIndex >= 0 && audioStrategy != null;

                muxer = new MediaMuxer(outputPath, MuxerOutputType.Mpeg4);
                var queuedMuxer = new QueuedMuxer(muxer, hasVideo, hasAudio);

                if (hasVideo)
                {
                    MediaFormat inputFormat = extractor.GetTrackFormat(videoTrackIndex);
                    if (inputFormat.ContainsKey(MediaFormatExtraConstants.KEY_ROTATION_DEGREES))
                    {
                        // Copies the source's rotation to the output file as an orientation hint,
                        // which MediaMuxer accepts only before it starts.
                        muxer.SetOrientationHint(inputFormat.GetInteger(MediaFormatExtraConstants.KEY_ROTATION_DEGREES));
                    }
                    MediaFormat outputFormat = videoStrategy.CreateVideoOutputFormat(inputFormat);
                    // A null output format means the track is copied as it is, so a pass-through
                    // copier is used instead of a decoder and encoder.
                    transcoders.Add(outputFormat == null
                        ? (ITrackTranscoder)new PassThroughTrackTranscoder(extractor, videoTrackIndex, queuedMuxer, QueuedMuxer.SampleType.VIDEO)
                        : new VideoTrackTranscoder(extractor, videoTrackIndex, outputFormat, queuedMuxer));
                }
                if (hasAudio)
                {
                    MediaFormat outputFormat = audioStrategy.CreateAudioOutputFormat(extractor.GetTrackFormat(audioTrackIndex));
                    transcoders.Add(outputFormat == null
                        ? (ITrackTranscoder)new PassThroughTrackTranscoder(extractor, audioTrackIndex, queuedMuxer, QueuedMuxer.SampleType.AUDIO)
                        : new AudioTrackTranscoder(extractor, audioTrackIndex, outputFormat, queuedMuxer));
                }
                if (transcoders.Count == 0)
                {
                    throw new MediaComponentException("AndroidMediaTranscoder: no track to convert in " + inputPath);
                }

                foreach (var transcoder in transcoders)
                {
                    transcoder.Setup();
                }

                // The output starts at the sync sample at or before the cue-in.
                long cueInUs = cueIn > 0 ? cueIn / 10 : 0;
                // Cue times are in 100 ns units, so dividing by 10 gives microseconds: a cue-out
                // of 150,000,000 (15 s) becomes 15,000,000; long.MaxValue means no cue-out and
                // stays as no end.
                long endUs = cueOut != long.MaxValue ? cueOut / 10 : long.MaxValue;
                if (durationUs > 0)
                {
                    // With a cue-out past the end, or none at all, the end falls back to the
                    // file's duration: a 12 s file gives 12,000,000.
                    endUs = System.Math.Min(endUs, durationUs);
                }
                extractor.SeekTo(cueInUs, MediaExtractorSeekTo.PreviousSync);
                // The time of the sync sample the seek reached, such as 4,200,000 for a cue-in of
                // 5 s with a key frame at 4.2 s; SampleTime is -1 when no sample is left, and Max
                // turns that into 0.
                long startUs = System.Math.Max(0, extractor.SampleTime);
                foreach (var transcoder in transcoders)
                {
                    transcoder.SetTimeRange(startUs, endUs);
                }

                // The output length that progress is measured against; it stays long.MaxValue when
                // there is no cue-out, no known duration and the start is 0.
                long rangeUs = endUs - startUs;
                bool isFinished = false;
                while (!isFinished)
                {
                    // Leaves through the OperationCanceledException handler, so the finally block
                    // still releases everything.
                    if (m_isCancelRequested)
                    {
                        throw new OperationCanceledException();
                    }

                    bool stepped = false;
                    isFinished = true;
                    long writtenUs = long.MaxValue;
                    foreach (var transcoder in transcoders)
                    {
                        // Every transcoder gets one step per pass; the run is finished only when
                        // all report IsFinished, and progress follows the slowest one through the
                        // minimum written time.
                        stepped |= transcoder.StepPipeline();
                        isFinished &= transcoder.IsFinished;
                        writtenUs = System.Math.Min(writtenUs, transcoder.WrittenPresentationTimeUs);
                    }

                    if (rangeUs > 0 && rangeUs != long.MaxValue && TranscodeProgress != null)
                    {
                        // For example, 2,500,000 µs written of a 10,000,000 µs range reports 0.25;
                        // without a usable range, progress is reported only once, as 1.0 at the
                        // end.
                        TranscodeProgress(this, System.Math.Min(1.0, (double)writtenUs / rangeUs));
                    }
                    if (!stepped)
                    {
                        // When no transcoder could do any work, the worker waits 10 ms instead of
                        // spinning while the codecs catch up.
                        Thread.Sleep(10);
                    }
                }

                muxer.Stop();
                if (TranscodeProgress != null)
                {
                    TranscodeProgress(this, 1.0);
                }
                if (TranscodeCompleted != null)
                {
                    TranscodeCompleted(this);
                }
            }
            catch (OperationCanceledException)
            {
                if (TranscodeCanceled != null)
                {
                    TranscodeCanceled(this);
                }
            }
            catch (Exception e)
            {
                Logger.LogError("AndroidMediaTranscoder: " + e);
                if (TranscodeFailed != null)
                {
                    TranscodeFailed(this, e);
                }
            }
            finally
            {
                foreach (var transcoder in transcoders)
                {
                    transcoder.Release();
                }
                if (extractor != null)
                {
                    extractor.Release();
                }
                if (muxer != null)
                {
                    // Errors from muxer.Release are swallowed so that cleanup after a failure or a
                    // cancel does not throw out of the worker task.
                    try
                    {
                        muxer.Release();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
