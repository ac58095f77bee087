using System;
using System.Collections.Generic;
using AV = Android.Views;
using AU = Android.Util;
using AM = Android.Media;
using AOG = Android.Opengl;
using Java.Nio;
using Renmevik.Component.MonoDroidMedia.VideoComposition;

namespace Renmevik.Component.MonoDroidMedia
{
    // The MediaSampleQueue class manages a queue of mixed video/audio MediaSamples. The samples always come from a single VideoDecoder or AudioDecoder object,
    // so the Queue<MediaSample> m_q member may contain video or audio but not a mixture.
    // MediaSampleQueue operates perfectly well in single-threaded or multi-threaded environment, because it has no thread blocking logic.
    // EnqueueMediaSample is thread-safe on the assumption that separate decoder instances (video and audio) use separate MediaSampleQueues.
    // DequeueMediaSample is not thread-safe, because controller must own DequeueMediaSample.
    // We cannot rely on any exclusion mechanism in MediaSampeQueue because anything we do here could cause controller lockup (thread boundary format changed messages).
    // We could not also implement a DequeueMediaSampleIfAvailable blocking method in the MediaSampleQueue, for the same reason.
    public class MediaSampleQueue
    {
        MediaType m_mediaType;
        Queue<MediaSample> m_queue;
        /// <summary>
        /// long.MaxValue marks that no sample has been dequeued in the current block yet.
        /// Deactivate restores it.
        /// </summary>
        long m_currentBlockFirstDequeuedSampleTimesUs;
        long m_lastDequeuedSampleTimeUs;
        bool m_isEndOfInput;

        public MediaSampleQueue()
        {
            m_lastDequeuedSampleTimeUs = 0;
            m_isEndOfInput = false;
            m_mediaType = MediaType.Unknown;
            m_queue = new Queue<MediaSample>();
            Deactivate();
        }

        public void Deactivate()
        {
            m_currentBlockFirstDequeuedSampleTimesUs = long.MaxValue;
        }

        public int Count
        {
            get { return m_queue.Count; }
        }

        public long BlockDuration
        {
            get
            {
                if (m_currentBlockFirstDequeuedSampleTimesUs == long.MaxValue)
                {
                    return 0;
                }
                // The block span is measured only from the first sample dequeued since activation.
                // With first=1000000 and last=1400000 it is 400000 us.
                return m_lastDequeuedSampleTimeUs - m_currentBlockFirstDequeuedSampleTimesUs;
            }
        }

        public long LastDequeuedSampleTimeUs
        {
            get { return m_lastDequeuedSampleTimeUs; }
        }

        public bool IsAllDequeued
        {
            // Both conditions are needed. End of input alone still leaves queued samples to drain.
            get { return m_isEndOfInput && m_queue.Count == 0; }
        }

        public bool IsEndOfInput
        {
            get { return m_isEndOfInput; }
        }

        public MediaType MediaType
        {
            get { return m_mediaType; }
        }

        // called by VideoDecoder or AudioDecoder to announce that nothing more will appear in the queue
        public void SignalEndOfInput()
        {
            m_isEndOfInput = true;
        }

        // called by VideoDecoder or AudioDecoder - the decoded media sample is directly put into the queue
        public void Enqueue(MediaSample mediaSample)
        {
            // The first enqueued sample fixes the queue's media type, and any later sample of
            // another type throws.
            if (m_mediaType == MediaType.Unknown)
            {
                m_mediaType = mediaSample.MediaType;
            }
            else if (mediaSample.MediaType != m_mediaType)
            {
                throw new Exception("MediaSampleQueue.Enqueue mediaSample.MediaType != m_mediaType");
            }
            m_queue.Enqueue(mediaSample);
        }

        public MediaSample Dequeue()
        {
            if (m_queue.Count == 0)
            {
                // An empty queue gives null rather than throwing, unlike Peek and PeekSampleTime.
                return null;
            }
            MediaSample mediaSample = m_queue.Dequeue();

            if (m_currentBlockFirstDequeuedSampleTimesUs == long.MaxValue)
            {
                m_currentBlockFirstDequeuedSampleTimesUs = mediaSample.SampleTimeUs;
            }
            m_lastDequeuedSampleTimeUs = mediaSample.SampleTimeUs;

            return mediaSample;
        }

        public MediaSample Peek()
        {
            if (m_queue.Count == 0)
            {
                throw new Exception();
            }
            return m_queue.Peek();
        }

        public long PeekSampleTime()
        {
            if (m_queue.Count == 0)
            {
                throw new Exception();
            }
            return m_queue.Peek().SampleTimeUs;
        }

        public override string ToString()
        {
            string s = m_mediaType.ToString();
            // The name is cut to its last 5 characters, so a type name shorter than 5 characters
            // throws here.
            return string.Format("{0} count={1} endOfInput={2}", s.Substring(s.Length - 5), Count, m_isEndOfInput);
        }
    }

    // this class manages the two MediaSampleQueues for video and audio
    // it controls DequeueMediaSample() to return MediaSamples from either video queue or audio queue
    // this enqueued samples are in their presentation time order according to the maxSampleTimeOffset and minBlockDuration parameters
    // the idea is that we dequeue audio sample only when we must, because sending audio to the output stream 
    // tends to "fill up" the audio context and increase its actual presentation time leading to lack of synchronization (the audio starts playing later than the video)
    public class MediaSampleSmartQueue
    {
        MediaSampleQueue[] m_queues;
        int m_currentTrackIndex = -1;
        long m_maxSampleTimeOffsetUs;
        long m_minBlockDurationUs;
        object m_lockObject = new object();
        bool m_isEarlyEndOfInput;

        /// <summary>
        /// trackCount must be 1 or 2, because SwitchTrack flips the index with 1 - index.
        /// </summary>
        public MediaSampleSmartQueue(int trackCount, long maxSampleTimeOffsetUs, long minBlockDurationUs)
        {
            if (trackCount != 1 && trackCount != 2)
            {
                throw new Exception("MediaSampleQueue.ctr: trackCount != 1 && trackCount != 2");
            }
            m_maxSampleTimeOffsetUs = maxSampleTimeOffsetUs;
            m_minBlockDurationUs = minBlockDurationUs;
            m_queues = new MediaSampleQueue[trackCount];
            for (int i = 0; i < trackCount; i++)
            {
                m_queues[i] = new MediaSampleQueue();
            }
        }

        public void SignalEndOfInput(int trackIndex)
        {
            lock (m_lockObject)
            {
                if (trackIndex < 0 || trackIndex >= m_queues.Length)
                {
                    // An out-of-range track index ends the whole stream early. IsAllDequeued then
                    // reports true, whatever is still queued.
                    m_isEarlyEndOfInput = true;
                    return;
                }
                m_queues[trackIndex].SignalEndOfInput();
            }
        }

        public void EnqueueMediaSample(MediaSample mediaSample, bool isLastSample)
        {
            lock (m_lockObject)
            {
                if (mediaSample.TrackIndex < 0 || mediaSample.TrackIndex >= m_queues.Length)
                {
                    throw new ArgumentOutOfRangeException("MediaSampleQueue.EnqueueMediaSample: trackIndex");
                }
                // A second last-sample for a track that has already ended is rejected.
                if (isLastSample && m_queues[mediaSample.TrackIndex].IsEndOfInput)
                {
                    throw new ArgumentOutOfRangeException("MediaSampleQueue.EnqueueMediaSample: isLastSample && m_queues[trackIndex].IsEndOfInput");
                }

                MediaSampleQueue q = m_queues[mediaSample.TrackIndex];
                long lastSampleTimeUs = long.MinValue;
                if (q.Count > 0)
                {
                    lastSampleTimeUs = q.Peek().SampleTimeUs;
                }
                long sampleTimeUs = mediaSample.SampleTimeUs;

                if (isLastSample)
                {
                    // End of input is marked before the sample is added, but the shared lock keeps
                    // dequeuers from seeing the gap.
                    m_queues[mediaSample.TrackIndex].SignalEndOfInput();
                }
                q.Enqueue(mediaSample);
            }
        }

        public bool IsAllDequeued
        {
            get
            {
                if (m_isEarlyEndOfInput)
                {
                    return true;
                }
                bool result = true;
                for (int i = 0; i < m_queues.Length; i++)
                {
                    if (!m_queues[i].IsAllDequeued)
                    {
                        result = false;
                    }
                }
                return result;
            }
        }

        void SwitchTrack()
        {
            // Deactivating the track that is being left makes its next BlockDuration count from
            // the first sample dequeued after it becomes current again.
            m_queues[m_currentTrackIndex].Deactivate();
            m_currentTrackIndex = 1 - m_currentTrackIndex;
        }

        // returns a thread-safe MediaSample dequeued from video or audio queue according the minBlockDuration and maxSampleTimeOffset parameters (from ctr)
        // An open question is whether we could return video and audio in equal chunks (as before).
        // The samples would have to be time stamped, so the timeline would have to know which was the earlier block (eg audio) and grant presentation time to it
        // until it caught up to the later one (video). Perhaps the timeline should know that if A & V were grouped there should be a memU size bound.
        public MediaSample DequeueMediaSample()
        {
            lock (m_lockObject)
            {
                return DequeueMediaSamplePrivate();
            }
        }

        /// <summary>
        /// This is public but takes no lock, so callers other than DequeueMediaSample must hold
        /// m_lockObject themselves.
        /// </summary>
        public MediaSample DequeueMediaSamplePrivate()
        {
            int trackCount = m_queues.Length;

            int totalSampleCount = 0;
            for (int i = 0; i < trackCount; i++)
            {
                totalSampleCount += m_queues[i].Count;
            }
            if (totalSampleCount == 0)
            {
                return null;
            }
            if (trackCount == 1)
            {
                return m_queues[0].Dequeue();
            }

            // from now on we know that there are two tracks
            // and that at least one queue is not empty

            if (m_currentTrackIndex < 0)
            {
                // first init
                if (m_queues[0].Count > 0)
                {
                    m_currentTrackIndex = 0;
                }
                else
                {
                    m_currentTrackIndex = 1;
                }
            }

            MediaSampleQueue currentQ = m_queues[m_currentTrackIndex];
            MediaSampleQueue otherQ = m_queues[1 - m_currentTrackIndex];

            if (currentQ.IsAllDequeued && otherQ.IsAllDequeued)
            {
                throw new Exception("MediaSampleQueue.DequeueMediaSample: totalSampleCount == 0");
            }

            if (currentQ.Count > 0)
            {
                if (otherQ.IsAllDequeued)
                {
                    return currentQ.Dequeue(); // we have samples to spare and no samples from the other track
                }
                else
                {
                    // Switch when the current head runs more than maxOffset ahead of the other
                    // track. With head=2000000, other last=1500000 and offset=300000, the lead of
                    // 500000 exceeds 300000, so it switches.
                    if (currentQ.PeekSampleTime() - otherQ.LastDequeuedSampleTimeUs > m_maxSampleTimeOffsetUs)
                    {
                        SwitchTrack();
                        if (otherQ.Count > 0)
                        {
                            return otherQ.Dequeue();
                        }
                        else
                        {
                            // Null means nothing is ready yet, not that the stream ended. Callers
                            // should poll again and use IsAllDequeued to know when to stop.
                            return null; // return of null must be protected from complete lockup by the controller
                        }
                    }
                    else
                    {
                        return currentQ.Dequeue();
                    }
                }
            }
            else
            {
                if (currentQ.IsAllDequeued)
                {
                    SwitchTrack();
                    if (otherQ.Count > 0)
                    {
                        return otherQ.Dequeue();
                    }
                    else
                    {
                        throw new Exception("MediaSampleQueue.DequeueMediaSample: q0.IsAllDequeued && q1.Count == 0");
                    }
                }
                else
                {
                    // An empty current track that is not finished stays current until its block
                    // has lasted minBlockDuration.
                    if (currentQ.BlockDuration < m_minBlockDurationUs)
                    {
                        return null; // give a chance to sample producer on another queue to queue some samples
                    }
                    else
                    {
                        if (otherQ.Count > 0)
                        {
                            SwitchTrack();
                            return otherQ.Dequeue();
                        }
                        else
                        {
                            return null; // give a chance to sample producer on another queue to queue some samples
                        }
                    }
                }
            }
        }
    }
}
