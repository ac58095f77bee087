/*
 * Wraps a MediaCodec and tracks what the input side and the output side need around it. On the
 * input side, AddTempBuffer stores compressed samples in pooled TempBuffers and DequeueInputBuffer
 * records the codec input indices. DequeueTempBufferAndInputBufferIndex then hands out the oldest
 * sample and the oldest index as a pair. On the output side, GetBufferInfo supplies a BufferInfo
 * and AddOutputBuffer records the dequeued index with that same object; ReleaseOutputBuffer
 * returns entries to the codec strictly oldest first. m_lock guards the input lists and the
 * sample-time and end-of-stream state, and m_lock2 guards the output lists. Start must run before
 * any buffer use, Flush clears both sides, and Reset releases the codec.
 */
using Android.Media;
using Android.Views;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MonoDroidMedia;
using Java.Nio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renmevik.Component.MonoDroidMedia
{
    class DecoderState
    {
        /// <summary>
        /// Set to null by Reset; every codec call on this class fails after that until a new codec
        /// is assigned.
        /// </summary>
        public MediaCodec m_decoder;
        public bool m_isVideo;
        /// <summary>
        /// Turned on by AddTempBuffer while no positive sample duration is known, and turned off
        /// once nine sample times give a usable estimate.
        /// </summary>
        public bool m_useSampleDurationHeuristics;

        /// <summary>
        /// -1 means unknown; AddTempBuffer only tracks and extends the duration when this is
        /// positive.
        /// </summary>
        public long m_duration = -1;
        /// <summary>
        /// Same time units as the sample times; it is either given up front or estimated from the
        /// frame rate of the incoming samples.
        /// </summary>
        public long m_sampleDuration = -1;
        /// <summary>
        /// Largest sample time added since the last Flush; -1 until the first sample arrives.
        /// </summary>
        long m_maxSampleTime = -1;
        public long m_minSampleTime = -1;
        bool m_eosReached;
        /// <summary>
        /// Every sample time collected while the heuristics are on; the frame rate is recomputed
        /// from the whole list on each add.
        /// </summary>
        List<long> m_sampleTimesForSampleDurationHeuristics;

        /// <summary>
        /// Codec input buffer indices obtained but not yet paired with a sample, oldest first.
        /// </summary>
        public List<int> m_availableInputBufferIndices;
        /// <summary>
        /// Decoded buffers dequeued from the codec and waiting to be released, oldest first;
        /// ReleaseOutputBuffer only accepts the head.
        /// </summary>
        List<OutputBufferState> m_availableOutputBuffers;
        public List<TempBuffer> m_tempBuffers;

        /// <summary>
        /// Arrays that codec buffer indices refer to; filled by Start and RefreshOutputBuffers, and
        /// set to null by Reset.
        /// </summary>
        public ByteBuffer[] m_inputBuffers;
        public ByteBuffer[] m_outputBuffers;
        /// <summary>
        /// Reusable BufferInfo objects; element 0 is the one GetBufferInfo hands out and the one
        /// AddOutputBuffer expects to receive back.
        /// </summary>
        List<MediaCodec.BufferInfo> m_bufferInfoPool;

        public object m_lock, m_lock2;

        ObjectPool<TempBuffer> m_tempBufferPool;
        ObjectPool<OutputBufferState> m_outputBufferPool;
        ByteBufferPool m_byteBufferPool;

        /// <summary>
        /// The codec is stored but not started; Reset later stops and releases it.
        /// </summary>
        public DecoderState(MediaCodec decoder)
        {
            m_decoder = decoder;
            m_availableInputBufferIndices = new List<int>();
            m_availableOutputBuffers = new List<OutputBufferState>();
            m_tempBuffers = new List<TempBuffer>();
            m_sampleTimesForSampleDurationHeuristics = new List<long>();
            m_tempBufferPool = new ObjectPool<TempBuffer>();
            m_outputBufferPool = new ObjectPool<OutputBufferState>();
            m_bufferInfoPool = new List<MediaCodec.BufferInfo>();
            m_byteBufferPool = new ByteBufferPool();

            m_lock = new object();
            m_lock2 = new object();
        }

        /// <summary>
        /// Caches the buffer arrays only after the codec has started, because the indices that
        /// DequeueInputBuffer and AddOutputBuffer record refer into them.
        /// </summary>
        public void Start()
        {
            m_decoder.Start();
            m_inputBuffers = m_decoder.GetInputBuffers();
            m_outputBuffers = m_decoder.GetOutputBuffers();
        }

        /// <summary>
        /// Flush and Stop failures are swallowed so that Release always runs and the codec is always dropped.
        /// After this call m_decoder is null, and the state cannot be used again until a new
        /// decoder is assigned.
        /// </summary>
        public void Reset(bool flush)
        {
            // Flush takes both locks and flushes the codec; any exception it throws is ignored so
            // that stopping and releasing still run.
            if (flush)
            {
                try
                {
                    Flush();
                }
                catch (Exception)
                {
                }
            }

            try
            {
                m_decoder.Stop();
            }
            catch (Exception)
            {
            }
            m_decoder.Release();
            m_decoder = null;

            // Pooled byte buffers are dropped along with the codec.
            m_byteBufferPool.Clear();

            m_inputBuffers = null;
            m_outputBuffers = null;
        }

        /// <summary>
        /// Indices obtained before a codec flush no longer belong to the caller, so both lists are
        /// emptied. Pooled objects go back to their pools rather than being discarded.
        /// </summary>
        public void Flush()
        {
            lock (m_lock)
            {
                m_availableInputBufferIndices.Clear();
                // Each pending sample returns its byte buffer and its TempBuffer object to their
                // pools before the list is cleared.
                for (int i = 0; i < m_tempBuffers.Count; i++)
                {
                    var tempBuffer = m_tempBuffers[i];
                    ReleaseTempBuffer(tempBuffer);
                }
                m_tempBuffers.Clear();

                // Sample-duration estimation starts over from the next sample after the flush.
                m_sampleTimesForSampleDurationHeuristics.Clear();
            }

            lock (m_lock2)
            {
                ReleaseOutputBuffers();
                m_availableOutputBuffers.Clear();
                // Dropping the BufferInfo pool makes the next GetBufferInfo call allocate a new
                // object.
                m_bufferInfoPool.Clear();

                // The codec is flushed while m_lock2 is still held, so no ReleaseOutputBuffer call
                // can slip in between clearing the list and flushing the codec.
                m_decoder.Flush();
            }

            // Sample-time tracking and end of stream are reset so the next AddTempBuffer call
            // starts fresh.
            m_minSampleTime = -1;
            m_maxSampleTime = -1;
            m_eosReached = false;
        }

        /// <summary>
        /// 
        /// This code changes the content of srcBuffer.
        /// 
        /// </summary>
        public TempBuffer AddTempBuffer(long sampleTime, ByteBuffer srcBuffer, int size)
        {
            lock (m_lock)
            {
                // Buffers of the given size come from the byte-buffer pool. TempBuffer.Init
                // receives both srcBuffer and this pooled buffer.
                var buffer = m_byteBufferPool.RequestBuffer(size);

                TempBuffer tempBuffer = m_tempBufferPool.RequestObject();
                tempBuffer.Init(sampleTime, srcBuffer, size, buffer);

                m_tempBuffers.Add(tempBuffer);

                // The first sample always passes this test because m_maxSampleTime starts at -1.
                if (tempBuffer.m_sampleTime >= m_maxSampleTime)
                    m_maxSampleTime = tempBuffer.m_sampleTime;

                // A negative minimum means no sample has arrived yet, so the first sample sets it.
                if (m_minSampleTime < 0 || tempBuffer.m_sampleTime < m_minSampleTime)
                    m_minSampleTime = tempBuffer.m_sampleTime;

                if (m_duration > 0)
                {
                    // While the sample duration is not positive, the heuristics are switched back
                    // on at every call, even after they had been stopped.
                    if (m_sampleDuration <= 0)
                    {
                        m_useSampleDurationHeuristics = true;
                    }

                    if (m_useSampleDurationHeuristics)
                    {
                        m_sampleTimesForSampleDurationHeuristics.Add(tempBuffer.m_sampleTime);

                        FrameRate frameRate = FrameRate.ComputeFrameRateFromSampleTimes(m_sampleTimesForSampleDurationHeuristics);
                        if (frameRate.IsValid)
                            m_sampleDuration = frameRate.AverageTimePerFrameRoundedAsLong;

                        // After nine samples with an estimate of at least 0, the estimate is
                        // frozen.
                        if (m_sampleTimesForSampleDurationHeuristics.Count >= 9 && m_sampleDuration >= 0)
                        {
                            // Stop updating m_sampleDuration hereafter.
                            m_useSampleDurationHeuristics = false;
                        }
                    }

                    // If no sample duration is known, 20 ms converted to reference time is used
                    // instead.
                    long sampleDurationRoundedUp = TimeConversion.SecondsToReferenceTime(0.020);
                    if (m_sampleDuration > 0)
                        sampleDurationRoundedUp = m_sampleDuration;

                    // For example, with a duration of 10,000,000 and a sample duration of 400,000,
                    // a sample at 9,800,000 is past 9,600,000. The duration is therefore extended
                    // to 10,200,000.
                    if (tempBuffer.m_sampleTime > m_duration - sampleDurationRoundedUp)
                        m_duration = tempBuffer.m_sampleTime + sampleDurationRoundedUp;

                    // Continuing that example, t = 10,200,000 - 600,000 = 9,600,000 and 9,800,000
                    // ≥ t, so end of stream is flagged. A sample at 9,000,000 against a duration
                    // of 10,000,000 gives t = 9,400,000 and does not set the flag.
                    long t = m_duration - (long)(1.5 * sampleDurationRoundedUp);
                    if (tempBuffer.m_sampleTime >= t)
                        m_eosReached = true;
                }

                return tempBuffer;
            }
        }
        /// <summary>
        /// Does not take m_lock itself; Flush calls it while holding m_lock. Fields are cleared
        /// before the object returns to the pool.
        /// </summary>
        public void ReleaseTempBuffer(TempBuffer tempBuffer)
        {
            m_byteBufferPool.ReleaseBuffer(tempBuffer.m_buffer);
            tempBuffer.m_buffer = null;

            tempBuffer.m_sampleTime = -1;
            tempBuffer.m_size = 0;

            m_tempBufferPool.ReleaseObject(tempBuffer);
        }

        /// <summary>
        /// The value is a snapshot taken under the lock and may change as soon as the lock is
        /// released.
        /// </summary>
        public int TempBufferCount
        {
            get
            {
                int count = 0;
                lock (m_lock)
                {
                    count = m_tempBuffers.Count;
                }
                return count;
            }
        }

        public int InputBufferCount
        {
            get
            {
                int count = 0;
                lock (m_lock)
                {
                    count = m_availableInputBufferIndices.Count;
                }
                return count;
            }
        }
        public int OutputBufferCount
        {
            get
            {
                int count = 0;
                lock (m_lock2)
                {
                    count = m_availableOutputBuffers.Count;
                }
                return count;
            }
        }
        
        /// <summary>
        /// Marks end of stream directly, apart from the duration-based check in AddTempBuffer;
        /// Flush clears the flag again.
        /// </summary>
        public void SetEosReached()
        {
            lock (m_lock)
            {
                m_eosReached = true;
            }
        }

        /// <summary>
        /// Both values are read under one lock, so they form a consistent pair.
        /// </summary>
        public void GetEosReachedAndMaxSampleTime(out bool eosReached, out long maxSampleTime)
        {
            lock (m_lock)
            {
                eosReached = m_eosReached;
                maxSampleTime = m_maxSampleTime;
            }
        }

        /// <summary>
        /// A duplicate index would let two samples be queued into one codec buffer, so it is
        /// treated as an error.
        /// </summary>
        private void AddInputBuffer(int inIndex)
        {
            lock (m_lock)
            {
                if (m_availableInputBufferIndices.Contains(inIndex))
                    throw new MediaComponentException("UNEXPECTED: m_availableInputBufferIndices.Contains(inIndex)");

                m_availableInputBufferIndices.Add(inIndex);
            }
        }
        /// <summary>
        /// The codec call runs outside any lock. A negative result, such as a timeout, is returned
        /// unchanged and is not recorded.
        /// </summary>
        public int DequeueInputBuffer(long timeOutInUSecs)
        {
            // Append newly acquired input buffer indices to m_availableInputBufferIndices
            int inIndex = m_decoder.DequeueInputBuffer(timeOutInUSecs);
            if (inIndex >= 0)
            {
                AddInputBuffer(inIndex);
            }

            return inIndex;
        }

        /// <summary>
        /// Returns the time of the oldest pending sample, or -1 when there is none; nothing is
        /// removed.
        /// </summary>
        public long PeekTempBufferSampletime()
        {
            lock (m_lock)
            {
                long sampleTime = -1;
                if (m_tempBuffers.Count > 0)
                {
                    sampleTime = m_tempBuffers[0].m_sampleTime;
                }

                return sampleTime;
            }
        
        }

        /// <summary>
        /// Items are removed only when both a sample and an index exist. For example, with two
        /// samples and no index, tempBuffer holds the oldest sample and inputBufferIndex is -1. The
        /// method then returns false and both lists stay as they were.
        /// </summary>
        public bool DequeueTempBufferAndInputBufferIndex(out TempBuffer tempBuffer, out int inputBufferIndex)
        {
            lock (m_lock)
            {
                tempBuffer = null;
                inputBufferIndex = -1;

                bool tempBufferAndInputBufferIndexAreAvailable = true;

                if (m_tempBuffers.Count > 0)
                    tempBuffer = m_tempBuffers[0];
                else
                    tempBufferAndInputBufferIndexAreAvailable = false;

                if (m_availableInputBufferIndices.Count > 0)
                    inputBufferIndex = m_availableInputBufferIndices[0];
                else
                    tempBufferAndInputBufferIndexAreAvailable = false;


                if (!tempBufferAndInputBufferIndexAreAvailable)
                    return false;

                // Consume temp buffer and input buffer

                m_tempBuffers.RemoveAt(0);
                m_availableInputBufferIndices.RemoveAt(0);

                return true;
            }
        }

        /// <summary>
        /// bufferInfo must be the object GetBufferInfo returned, which is still at the head of the
        /// pool. Removing it stops it from being handed out again while this entry holds it.
        /// </summary>
        public void AddOutputBuffer(int bufferIndex, MediaCodec.BufferInfo bufferInfo)
        {
            lock (m_lock2)
            {
                OutputBufferState outputBuffer = m_outputBufferPool.RequestObject();
                outputBuffer.Init(bufferIndex, bufferInfo);

                if (outputBuffer.m_bufferIndex < 0)
                    throw new MediaComponentException("DecoderState.AddOutputBuffer: outputBuffer.m_bufferIndex =" + outputBuffer.m_bufferIndex);

                if (outputBuffer.m_bufferInfo == null)
                    throw new MediaComponentException("DecoderState.AddOutputBuffer: outputBuffer.m_bufferInfo == null");

                if (m_bufferInfoPool.Count == 0)
                    throw new MediaComponentException("DecoderState.AddOutputBuffer: m_bufferInfoPool.Count == 0");


                if (m_bufferInfoPool[0] != outputBuffer.m_bufferInfo)
                    throw new MediaComponentException("DecoderState.AddOutputBuffer: bufferInfo != outputBuffer.m_bufferInfo");

                // consume m_bufferInfo
                m_bufferInfoPool.RemoveAt(0);

                m_availableOutputBuffers.Add(outputBuffer);
            }
        }

        /// <summary>
        /// Returns the oldest decoded buffer without removing it, or null when none is waiting.
        /// </summary>
        public OutputBufferState PeekOutputBuffer()
        {
            lock (m_lock2)
            {
                if (m_availableOutputBuffers.Count == 0)
                    return null;

                return m_availableOutputBuffers[0];
            }
        }

        /// <summary>
        /// Output buffers must be released in the order they were added: outIndex has to match the
        /// oldest entry, or an exception is thrown. Its BufferInfo goes back to the pool for reuse
        /// before the codec releases the buffer with the given render flag.
        /// </summary>
        public void ReleaseOutputBuffer(int outIndex, bool render)
        {
            lock (m_lock2)
            {
                // Release buffer
                if (m_availableOutputBuffers.Count == 0)
                    throw new MediaComponentException("DecoderState.ReleaseOutputBuffer: m_availableOutputBuffers.Count == 0");

                OutputBufferState outputBuffer = m_availableOutputBuffers[0];

                if (outputBuffer.m_bufferInfo == null)
                    throw new MediaComponentException("DecoderState.ReleaseOutputBuffer: outputBuffer.m_bufferInfo == null");

                if (outIndex != outputBuffer.m_bufferIndex)
                    throw new MediaComponentException("DecoderState.ReleaseOutputBuffer: ");

                // Keep the mediaInfoBuffer around
                m_bufferInfoPool.Add(outputBuffer.m_bufferInfo);

                m_decoder.ReleaseOutputBuffer(outIndex, render);

                // Consume output buffer
                m_availableOutputBuffers.RemoveAt(0);

                ReleaseOutputBuffer(outputBuffer);
            }
        }

        /// <summary>
        /// Clears the entry so a stale index or BufferInfo cannot be mistaken for a live one once
        /// the object is reused.
        /// </summary>
        private void ReleaseOutputBuffer(OutputBufferState outputBuffer)
        {
            outputBuffer.m_bufferIndex = -1;
            outputBuffer.m_bufferInfo = null;
            outputBuffer.m_offset = 0;

            m_outputBufferPool.ReleaseObject(outputBuffer);
        }

        /// <summary>
        /// Takes no lock and leaves the list intact; callers hold m_lock2 and clear the list
        /// afterwards.
        /// </summary>
        private void ReleaseOutputBuffers()
        {
            for (int i = 0; i < m_availableOutputBuffers.Count; i++)
            {
                var outputBuffer = m_availableOutputBuffers[i];
                ReleaseOutputBuffer(outputBuffer);
            }
        }

        /// <summary>
        /// Reloads the output array after the codec reports new output buffers. Pending entries are
        /// returned to the object pool and the BufferInfo pool is emptied.
        /// </summary>
        public void RefreshOutputBuffers()
        {
            lock (m_lock2)
            {
                // Reset output buffer information
                // These actions are necessary based on the documentation of Configure
                m_outputBuffers = m_decoder.GetOutputBuffers();
                ReleaseOutputBuffers();
                m_availableOutputBuffers.Clear();
                m_bufferInfoPool.Clear();
            }
        }

        /// <summary>
        /// Returns the head of the pool without removing it, so repeated calls before
        /// AddOutputBuffer return the same object. If the pool is empty, a new object is allocated
        /// and becomes the head.
        /// </summary>
        public MediaCodec.BufferInfo GetBufferInfo()
        {
            lock (m_lock2)
            {
                MediaCodec.BufferInfo bufferInfo = null;

                // find unused MediaCodec.BufferInfo object
                if (m_bufferInfoPool.Count == 0)
                {
                    // Need to create new object
                    bufferInfo = new MediaCodec.BufferInfo();
                    m_bufferInfoPool.Add(bufferInfo);
                }
                else
                {
                    bufferInfo = m_bufferInfoPool[0];
                }
                return bufferInfo;
            }
        }
    }
}
