/*
 * Sits between a producer that hands in raw PCM bytes in Java ByteBuffers and a consumer that
 * pulls fixed-size blocks, holding the bytes in a CircularBuffer. Insertions into the ring and all
 * reads happen under m_lockObject, so producer and consumer threads can run side by side. The long
 * counters record how many input bytes have gone in and come out in total. When input and output
 * rate and channel count match, reads copy straight through. Otherwise a read works out how many
 * input bytes match the requested output bytes and keeps a fractional position so that truncation
 * is made up by skipping frames. SetEndOfStream puts reads into draining mode, which zero-fills
 * past the remaining data, while SetFinished stops TryWrite from waiting for space.
 */
using Android.Util;
using Renmevik.Component.Media;
using System;
using System.Threading;
using Renmevik.Component.MonoDroidMedia.VideoComposition;

namespace Renmevik.Component.MonoDroidMedia
{
    public class AudioBuffer
    {
        private object m_lockObject = new object();
        /// <summary>
        /// Total bytes ever written into the ring. Once end of stream is set, subtracting
        /// m_circularBufferReadPosition gives the unread byte count.
        /// </summary>
        private long m_circularBufferWritePosition;
        private long m_circularBufferReadPosition;
        /// <summary>
        /// Ideal input read position, advanced by the unrounded input size of each converting read.
        /// When it runs ahead of m_circularBufferReadPosition, the next read skips whole frames to
        /// catch up.
        /// </summary>
        private double m_exactCircularBufferReadPosition;
        /// <summary>
        /// Total bytes handed to callers, counted in output bytes rather than input bytes.
        /// </summary>
        private long m_readPosition;
        private CircularBuffer m_circularBuffer;
        /// <summary>
        /// Staging array for one write, grown to the largest size seen and then reused. It starts
        /// empty, so the first non-empty write allocates it.
        /// </summary>
        private byte[] m_tempWriteBuffer;
        private byte[] m_tempReadBuffer;
        private int m_inputSampleRate;
        private int m_inputChannelCount;
        private int m_outputSampleRate;
        private int m_outputChannelCount;
        /// <summary>
        /// Set by SetFinished; once true, TryWrite stops retrying and returns false.
        /// </summary>
        private bool m_isFinished;
        /// <summary>
        /// Once true, writes throw and reads cap themselves at the bytes still unread.
        /// </summary>
        private bool m_isEndOfStream;

        public AudioBuffer(int size,
            int inputSampleRate, int inputChannelCount,
            int outputSampleRate, int outputChannelCount)
        {
            this.m_circularBuffer = new CircularBuffer(size);
            this.m_tempWriteBuffer = new byte[0];
            this.m_inputSampleRate = inputSampleRate;
            this.m_inputChannelCount = inputChannelCount;
            this.m_outputSampleRate = outputSampleRate;
            this.m_outputChannelCount = outputChannelCount;
            m_circularBufferWritePosition = 0;
            m_readPosition = 0;
            m_circularBufferReadPosition = 0;
            m_exactCircularBufferReadPosition = 0.0;
        }

        public void SetFinished()
        {
            lock (m_lockObject)
            {
                m_isFinished = true;
            }
        }

        public void SetEndOfStream()
        {
            lock (m_lockObject)
            {
                m_isEndOfStream = true;
            }
        }

        /// <summary>
        /// Copies size bytes starting at offsetInSrcBuffer into the ring. The offset is an absolute
        /// index because the duplicate is rewound first. The duplicate has its own position, so the
        /// caller's ByteBuffer position is left as it was. The whole chunk must fit, because
        /// CircularBuffer.Write throws when free space is short, whereas TryWrite waits.
        /// </summary>
        public void Write(Java.Nio.ByteBuffer srcBuffer, int offsetInSrcBuffer, int size)
        {
            lock (m_lockObject)
            {
                // A zero or negative size does nothing, even after end of stream.
                if (size <= 0)
                {
                    return;
                }
                if (m_isEndOfStream)
                {
                    throw new Exception("AudioBuffer.Write: m_isEndOfStream == true");
                }
                if (size > m_tempWriteBuffer.Length)
                {
                    m_tempWriteBuffer = new byte[size];
                }
                var tempBuffer = srcBuffer.Duplicate();
                var pos = tempBuffer.Position();
                tempBuffer.Rewind();
                if (offsetInSrcBuffer > 0)
                {
                    pos = tempBuffer.Position();
                    tempBuffer.Position(offsetInSrcBuffer);
                }
                pos = tempBuffer.Position();
                tempBuffer.Get(m_tempWriteBuffer, 0, size);
                pos = tempBuffer.Position();
                m_circularBuffer.Write(m_tempWriteBuffer, 0, size);
                m_circularBufferWritePosition += size;
            }
        }

        /// <summary>
        /// Makes the same copy as Write, but stages the source bytes before taking the lock, and
        /// only the ring insertion is retried. A retryIntervalMs below zero makes a single attempt,
        /// zero retries in a tight loop, and a positive value sleeps that long between attempts.
        /// The loop also returns false once SetFinished has been called, and it returns true only
        /// when all size bytes are in.
        /// </summary>
        public bool TryWrite(Java.Nio.ByteBuffer srcBuffer, int offsetInSrcBuffer, int size, int retryIntervalMs)
        {
            if (size <= 0)
            {
                return true;
            }
            if (m_isEndOfStream)
            {
                throw new Exception("AudioBuffer.TryWrite: m_isEndOfStream == true");
            }
            if (size > m_tempWriteBuffer.Length)
            {
                m_tempWriteBuffer = new byte[size];
            }
            var tempBuffer = srcBuffer.Duplicate();
            tempBuffer.Rewind();
            if (offsetInSrcBuffer > 0)
            {
                tempBuffer.Position(offsetInSrcBuffer);
            }
            tempBuffer.Get(m_tempWriteBuffer, 0, size);
            while (true)
            {
                lock (m_lockObject)
                {
                    if (m_circularBuffer.TryWrite(m_tempWriteBuffer, 0, size))
                    {
                        m_circularBufferWritePosition += size;
                        return true;
                    }
                }
                if (retryIntervalMs < 0)
                {
                    return false;
                }
                if (m_isFinished)
                {
                    return false;
                }
                if (retryIntervalMs > 0)
                {
                    Thread.Sleep(retryIntervalMs);
                }
            }
        }

        public void Read(byte[] destBuffer, int count, out bool hasReadToEndOfStream)
        {
            lock (m_lockObject)
            {
                ReadPrivate(destBuffer, count, false, out hasReadToEndOfStream);
            }
        }

        /// <summary>
        /// Retries ReadPrivate until it succeeds or errorOccurredHandler reports an error. The
        /// handler is called under the lock after every attempt. An error also makes the method
        /// return true, with hasErrorOccurred set, so callers must check that flag and not only the
        /// return value. retryIntervalMs means the same as in TryWrite, but there is no finished
        /// check here.
        /// </summary>
        public bool TryRead(
            byte[] destBuffer, int count, int retryIntervalMs,
            out bool hasReadToEndOfStream, out bool hasErrorOccurred, BoolHandler errorOccurredHandler)
        {
            while (true)
            {
                lock (m_lockObject)
                {
                    var successful = ReadPrivate(destBuffer, count, true, out hasReadToEndOfStream);
                    hasErrorOccurred = errorOccurredHandler();
                    if (successful || hasErrorOccurred)
                    {
                        return true;
                    }
                }
                if (retryIntervalMs < 0)
                {
                    return false;
                }
                if (retryIntervalMs > 0)
                {
                    Thread.Sleep(retryIntervalMs);
                }
            }
        }

        /// <summary>
        /// Must be called with m_lockObject held. With tryRead false, the ring read throws if too
        /// few bytes are stored. With tryRead true, it returns false and leaves every position
        /// unchanged, so the caller can retry.
        /// </summary>
        private bool ReadPrivate(byte[] destBuffer, int count,
            bool tryRead, out bool hasReadToEndOfStream)
        {
            if (m_inputSampleRate == m_outputSampleRate &&
                m_inputChannelCount == m_outputChannelCount)
            {
                var localHasReachedEndOfStream = false;
                // After end of stream, a request that reaches past the stored data is cut down to
                // what is left, and the rest of destBuffer is zeroed. For example, with 300 unread
                // bytes and count 1024, it reads 300 bytes, zeroes indices 300 to 1023 and reports
                // end of stream.
                if (m_isEndOfStream)
                {
                    var unreadDataInInputBufferCount = (int)(m_circularBufferWritePosition - m_circularBufferReadPosition);
                    // A negative difference is treated as no data left.
                    if (unreadDataInInputBufferCount < 0)
                    {
                        try
                        {
                            throw new Exception();
                        }
                        catch (Exception) { }
                        unreadDataInInputBufferCount = 0;
                    }
                    if (unreadDataInInputBufferCount <= count)
                    {
                        for (var i = unreadDataInInputBufferCount; i < count; ++i)
                        {
                            destBuffer[i] = 0;
                        }
                        count = unreadDataInInputBufferCount;
                        localHasReachedEndOfStream = true;
                    }
                }
                if (tryRead)
                {
                    if (!m_circularBuffer.TryRead(destBuffer, 0, count, 0))
                    {
                        hasReadToEndOfStream = false;
                        return false;
                    }
                }
                else
                {
                    m_circularBuffer.Read(destBuffer, 0, count, 0);
                }

                m_circularBufferReadPosition += count;
                m_readPosition += count;
                hasReadToEndOfStream = localHasReachedEndOfStream;
            }
            else
            {
                // Two bytes per sample per channel, so one stereo input frame is 4 bytes. The
                // ratio turns output bytes into input bytes using the byte rates. For 44100 Hz
                // stereo in and 48000 Hz stereo out, ratio is 88200 / 96000 = 0.91875. Count 1000
                // then needs 918.75 input bytes, truncated to 918 and then to 916 to end on a
                // frame boundary.
                var bytesPerFrame = 2 * m_inputChannelCount;
                var ratio = (double)(m_inputSampleRate * m_inputChannelCount) /
                    (double)(m_outputSampleRate * m_outputChannelCount);
                var dbSizeInInputBuffer = (double)count * ratio;
                var sizeInInputBuffer = (int)dbSizeInInputBuffer;
                sizeInInputBuffer -= sizeInInputBuffer % bytesPerFrame;
                if (m_tempReadBuffer == null || sizeInInputBuffer > m_tempReadBuffer.Length)
                {
                    m_tempReadBuffer = new byte[sizeInInputBuffer];
                }
                // Truncation leaves the actual read position behind the exact one, so whole frames
                // are skipped until it catches up. Continuing the example, exact 918.75 against
                // actual 916 skips one frame, giving skipCount 4, so the next read consumes 4 +
                // 916 bytes.
                var skipCount = 0;
                while (m_exactCircularBufferReadPosition > m_circularBufferReadPosition + skipCount)
                {
                    skipCount += bytesPerFrame;
                }
                int readWriteCount;
                readWriteCount = skipCount + sizeInInputBuffer;
                var localHasReachedEndOfStream = false;
                // At end of stream, if the skip plus the needed input is not all stored,
                // destBuffer is zeroed. Only the remaining bytes are then read, with no skip, and
                // end of stream is reported.
                if (m_isEndOfStream)
                {
                    var unreadDataInInputBufferCount = (int)(m_circularBufferWritePosition - m_circularBufferReadPosition);
                    if (unreadDataInInputBufferCount < 0)
                    {
                        try
                        {
                            throw new Exception();
                        }
                        catch (Exception) { }
                        unreadDataInInputBufferCount = 0;
                    }
                    if (unreadDataInInputBufferCount <= readWriteCount)
                    {
                        for (var i = 0; i < count; ++i)
                        {
                            destBuffer[i] = 0;
                        }
                        readWriteCount = unreadDataInInputBufferCount;
                        sizeInInputBuffer = unreadDataInInputBufferCount;
                        if (sizeInInputBuffer > m_tempReadBuffer.Length)
                        {
                            m_tempReadBuffer = new byte[sizeInInputBuffer];
                        }
                        skipCount = 0;
                        localHasReachedEndOfStream = true;
                    }
                }
                if (tryRead)
                {
                    if (!m_circularBuffer.TryRead(m_tempReadBuffer, 0, sizeInInputBuffer, skipCount))
                    {
                        hasReadToEndOfStream = false;
                        return false;
                    }
                }
                else
                {
                    m_circularBuffer.Read(m_tempReadBuffer, 0, sizeInInputBuffer, skipCount);
                }

                // The actual position advances by the bytes consumed, skips included, while the
                // exact position advances by the unrounded amount. This is how truncation losses
                // build up and are later recovered through skipCount.
                m_circularBufferReadPosition += readWriteCount;
                m_exactCircularBufferReadPosition += dbSizeInInputBuffer;
                m_readPosition += count;
                for (var i = 0; i < count; ++i)
                {
                    destBuffer[i] = 0;
                }
                hasReadToEndOfStream = localHasReachedEndOfStream;
            }
            return true;
        }
    }
}
