/*
 * Holds encoded samples per track and decides which track's sample goes out next when two tracks
 * are combined. MediaSample pairs a buffer with its codec BufferInfo. MediaSampleQueue is a
 * single-type FIFO that also tracks the time span of its current run of dequeues.
 * MediaSampleSmartQueue owns one or two such queues under a lock and interleaves them in blocks.
 * It switches tracks when the current one runs ahead by more than a set offset, or when a block is
 * long enough and the other track has data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AM = Android.Media;
using Java.Nio;

namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
	public class MediaSample
	{
		public MediaType MediaType;
		public int TrackIndex;
		public long SampleTimeUs;
		public AM.MediaCodec.BufferInfo BufferInfo;
		public ByteBuffer Buffer;

		public MediaSample(MediaType mediaType, int trackIndex, AM.MediaCodec.BufferInfo bufferInfo, ByteBuffer buffer)
		{
			this.MediaType = mediaType;
			this.TrackIndex = trackIndex;
			// The time is copied when the sample is created, so later changes to a reused
			// BufferInfo do not change SampleTimeUs.
			this.SampleTimeUs = bufferInfo.PresentationTimeUs;
			this.BufferInfo = bufferInfo;
			this.Buffer = buffer;
		}

		public override string ToString()
		{
			return string.Format("{0} {1} size={2}", MediaType, SampleTimeUs, BufferInfo.Size);
		}
	}

	public class MediaSampleQueue
	{
		MediaType m_mediaType;
		Queue<MediaSample> m_queue;
		/// <summary>
		/// long.MaxValue marks that no block is active; the next Dequeue starts a block at that
		/// sample's time.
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

		/// <summary>
		/// Example: a block whose first sample was dequeued at 2000000 µs and whose last was
		/// dequeued at 2500000 µs gives 500000; it returns 0 when no block is active.
		/// </summary>
		public long BlockDuration
		{
			get
			{
				if (m_currentBlockFirstDequeuedSampleTimesUs == long.MaxValue)
				{
					return 0;
				}
				return m_lastDequeuedSampleTimeUs - m_currentBlockFirstDequeuedSampleTimesUs;
			}
		}

		public long LastDequeuedSampleTimeUs
		{
			get { return m_lastDequeuedSampleTimeUs; }
		}

		public bool IsAllDequeued
		{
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

		public void SignalEndOfInput()
		{
			m_isEndOfInput = true;
		}

		/// <summary>
		/// The first sample fixes the queue's media type, and a sample of any other type afterwards
		/// throws.
		/// </summary>
		public void Enqueue(MediaSample mediaSample)
		{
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
				return null;
			}
			MediaSample rv = m_queue.Dequeue();
			if (m_currentBlockFirstDequeuedSampleTimesUs == long.MaxValue)
			{
				m_currentBlockFirstDequeuedSampleTimesUs = rv.SampleTimeUs;
			}
			m_lastDequeuedSampleTimeUs = rv.SampleTimeUs;
			return rv;
		}

		/// <summary>
		/// Unlike Dequeue, these throw on an empty queue, so callers check Count first.
		/// </summary>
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
			string s = MediaType.ToString();
			// Uses only the last five characters of the type name, which needs a name at least
			// five characters long.
			return string.Format("{0} count={1} endOfInput={2}", s.Substring(s.Length - 5), Count, m_isEndOfInput);
		}
	}

	public class MediaSampleSmartQueue
	{
		object m_lockObject = new object();
		MediaSampleQueue[] m_queues;
		int m_currentTrackIndex = -1;
		long m_maxSampleTimeOffsetUs;
		long m_minBlockDurationUs;
		bool m_isEarlyEndOfInput;

		/// <summary>
		/// Only one or two tracks are allowed; the offset and the minimum block length are compared
		/// with sample times in microseconds when choosing the next track.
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
			for (int inx = 0; inx < trackCount; inx++)
			{
				m_queues[inx] = new MediaSampleQueue();
			}
		}

		public void SignalEndOfInput(int trackIndex)
		{
			lock (m_lockObject)
			{
				// Any out-of-range index, -1 included, marks the whole queue finished, so
				// IsAllDequeued turns true at once.
				if (trackIndex < 0 || trackIndex >= m_queues.Length)
				{
					m_isEarlyEndOfInput = true; // this happens when MediaEnoder has a failure & exits early
				}
				else
				{
					bool prev = m_queues[trackIndex].IsEndOfInput;
					m_queues[trackIndex].SignalEndOfInput();
				}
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
				// Once a track has ended, either through SignalEndOfInput or through an earlier
				// last sample, another sample flagged as last throws.
				if (isLastSample && m_queues[mediaSample.TrackIndex].IsEndOfInput)
				{
					throw new ArgumentOutOfRangeException("MediaSampleQueue.EnqueueMediaSample: isLastSample && m_queues[trackIndex].IsEndOfInput");
				}

				MediaSampleQueue q = m_queues[mediaSample.TrackIndex];
				long prevQTime = long.MinValue;
				if (q.Count > 0)
				{
					prevQTime = q.Peek().SampleTimeUs;
				}
				long newSampleTime = mediaSample.SampleTimeUs;
				// The end flag is set before the sample is added, but the track's IsAllDequeued
				// stays false until this sample has been dequeued.
				if (isLastSample)
				{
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
					return true; // this happens when MediaEnoder has a failure & exits early
				}

				bool rv = true;
				for (int inx = 0; inx < m_queues.Length; inx++)
				{
					if (!m_queues[inx].IsAllDequeued)
					{
						rv = false;
					}
				}
				return rv;
			}
		}

		/// <summary>
		/// Ends the block on the track being left, so it starts a fresh block when it becomes
		/// current again.
		/// </summary>
		void SwitchTrack()
		{
			m_queues[m_currentTrackIndex].Deactivate();
			m_currentTrackIndex = 1 - m_currentTrackIndex;
		}

		public MediaSample DequeueMediaSample()
		{
			lock (m_lockObject)
			{
				return DequeueMediaSamplePrivate();
			}
		}

		public MediaSample DequeueMediaSamplePrivate()
		{
			int trackCount = m_queues.Length;
			int totalSample = 0;
			for (int inx = 0; inx < trackCount; inx++)
			{
				totalSample += m_queues[inx].Count;
			}
			if (totalSample == 0)
			{
				return null;
			}

			if (trackCount == 1)
			{
				return m_queues[0].Dequeue();
			}

			// The first two-track dequeue starts on track 0 if it has samples, otherwise on track
			// 1.
			if (m_currentTrackIndex < 0)
			{
				if (m_queues[0].Count > 0)
				{
					m_currentTrackIndex = 0;
				}
				else
				{
					m_currentTrackIndex = 1;
				}
			}

			// q0 is the current track and q1 the other one; after SwitchTrack these locals still
			// point at the same queues, so q1 is then the current track.
			MediaSampleQueue q0 = m_queues[m_currentTrackIndex];
			MediaSampleQueue q1 = m_queues[1 - m_currentTrackIndex];

			if (q0.IsAllDequeued && q1.IsAllDequeued)
			{
				throw new Exception("MediaSampleQueue.DequeueMediaSample: totalSampleCount == 0");
			}


			// priority order:
			// 1. one path has all of its data. Switch to the non empty one - use it until it has all of its data
			// 2. the one not in use is behind the in-use one by 1+ seconds
			// 3. there are more samples in one path than the other. Switch to the one with more than one sample or so				

			if (q0.Count > 0)
			{
				// The other track is finished, so this one keeps draining without any switch.
				if (q1.IsAllDequeued)
				{
					MediaSample ms = q0.Dequeue();
					return ms;
				}
				else if (q0.PeekSampleTime() - q1.LastDequeuedSampleTimeUs > m_maxSampleTimeOffsetUs)
				{
					// The current head is ahead of the other track's last output by more than the
					// offset. Example: an offset of 1000000, a head at 3200000 and the other
					// track's last at 2000000 give 1200000, so output switches; null means the
					// other track has nothing queued yet.
					SwitchTrack();
					if (q1.Count > 0)
					{
						MediaSample ms = q1.Dequeue();
						return ms;
					}
					else
					{
						return null; // very rare. There is a sample on the next track but it has not arrived yet
					}
				}
				else
				{
					MediaSample ms = q0.Dequeue();
					return ms;
				}
			}
			else
			{
				// q0.Count == 0
				// don't return a sample if the other track has more samples and we havent hit min duration on this track
				// because that causes too much switching between tracks
				if (q0.IsAllDequeued)
				{
					// The current track is finished, and the total count above was not zero, so
					// the samples have to be on the other track.
					SwitchTrack();
					MediaSample ms = q1.Count > 0 ? q1.Dequeue() : null;
					if (ms == null)
					{
						throw new Exception("MediaSampleQueue.DequeueMediaSample: q0.IsAllDequeued && q1.Count == 0");
					}

					return ms;
				}
				else
				{
					// The current track is empty but not finished: wait for more of it until its
					// block lasts at least the minimum, then switch if the other track has
					// samples, otherwise wait.
					if (q0.BlockDuration < m_minBlockDurationUs)
					{
						return null;
					}
					else if (q1.Count > 0)
					{
						SwitchTrack();
						return q1.Dequeue();
					}
					else
					{
						return null;
					}
				}
			}
		}
	}
}
