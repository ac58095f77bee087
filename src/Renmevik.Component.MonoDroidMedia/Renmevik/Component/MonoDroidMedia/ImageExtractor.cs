/*
 * Decodes one still frame from a video at a requested position and returns it as an Android
 * bitmap. ExtractImage stores its arguments in fields, starts a worker thread running
 * DoExtractImage, and blocks on an auto-reset event until that thread has produced a bitmap or
 * logged a failure. The worker opens the source with a MediaExtractor, configures a decoder for
 * the video track to render into an OutputSurface, and seeks to the preceding sync sample. It then
 * loops: feed compressed samples through a queue of temporary buffers into the codec, drain
 * decoded buffers, drop frames before the target and render the first one that reaches it. The
 * surface's frame-available callback quits the worker's looper so the rendered image can be read
 * back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Android.Graphics;
using Android.Media;
using Java.Nio;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MonoDroidMedia.Implementations.AndroidComponents;

namespace Renmevik.Component.MonoDroidMedia
{
  using Math = System.Math;
  public class ImageExtractor : DisposableObject
  {
    private readonly string decoderType = "ImageExtractor";
    private MediaExtractor m_mediaExtractor;
    private DecoderState m_videoDecoderState;
    private int m_videoWidth;
    private int m_videoHeight;
    private long m_videoDuration;
    /// <summary>
    /// Consulted by AverageTimePerFrame only when IsValid; otherwise the decoder's sample duration
    /// or a 25 fps default is used.
    /// </summary>
    FrameRate m_frameRate = new FrameRate(0, 0);
    private string m_url;
    private long m_position;
    private VideoOrientationEnum m_videoOrientation;
    Bitmap m_bitmap;
    private EventWaitHandle m_finishedEvent;
    private bool m_isRunning;
    private object m_runningLock;
    private ByteBuffer m_byteBuffer;
    /// <summary>
    /// Initial capacity of the reusable sample buffer; it grows by 50000 bytes each time
    /// ReadSampleData throws.
    /// </summary>
    private int m_byteBufferSize = 800000;
    public ImageExtractor()
    {
      m_runningLock = new object();
    }
    protected override void DisposeDerived()
    {
    }
    /// <summary>
    /// Blocks the caller until the worker thread finishes and returns its bitmap, or null when the
    /// source cannot be opened, has no video track, or decoding throws. A second call while one is
    /// running is rejected through m_isRunning, which is checked and set under m_runningLock.
    /// </summary>
    public Bitmap ExtractImage(string url, long position, VideoOrientationEnum videoOrientation)
    {
      lock (m_runningLock)
      {
        if (m_isRunning)
          throw new MediaComponentException("ImageExtractor.ExtractImage can only be called from one client at a time");
        m_isRunning = true;
      }

      m_finishedEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
      m_url = url;
      m_position = position;
      m_videoOrientation = videoOrientation;
      // A fresh thread has no Looper yet, so the Looper.Prepare call in DoExtractImage can succeed
      // and the later Looper.Loop blocks only this worker.
      var thread = new Thread(DoExtractImage);
      thread.Start();
      m_finishedEvent.WaitOne();
      // The result is taken and the shared fields cleared so the next call starts with no leftover
      // bitmap or event.
      var result = m_bitmap;
      m_bitmap = null;
      m_finishedEvent = null;
      m_isRunning = false;
      return result;
    }

    private void DoExtractImage()
    {
      try
      {
        // Looper.Loop in ExtractImagePrivate needs a looper on this thread; it returns once
        // OutputSurface_FrameAvailable quits it.
        Android.OS.Looper.Prepare();
        m_bitmap = ExtractImagePrivate(m_url, m_position, m_videoOrientation);
      }
      catch (Exception e)
      {
        m_bitmap = null;
        LogError("ImageExtractor.ExtractImage failed with exception {0}", e.Message);
      }
      finally
      {
        // Set in finally so the waiting caller is released on success and on failure alike.
        m_finishedEvent.Set();
      }
    }

    private Bitmap ExtractImagePrivate(string url, long position, VideoOrientationEnum videoOrientationEnum)
    {
      Bitmap bitmap = null;
      m_mediaExtractor = new MediaExtractor();
      try
      {
        m_mediaExtractor.SetDataSource(url);
      }
      catch (Exception e)
      {
        m_mediaExtractor.Release();
        m_mediaExtractor = null;
        LogError("ExtractorMediaPlayer.SetSource failed for {0} with exception {1}", url, e.Message);
        return null;
      }
      if (m_mediaExtractor.TrackCount == 0)
      {
        m_mediaExtractor.Release();
        m_mediaExtractor = null;
        LogError("ExtractorMediaPlayer.SetSource m_mediaExtractor.TrackCount == 0 for {0}", url);
        return null;
      }
      DecoderState decoderState = null;
      OutputSurface outputSurface = null;
      // Every video track is selected and given its own decoder; if there are several,
      // decoderState ends up holding the last one.
      for (int iTrack = 0; iTrack < m_mediaExtractor.TrackCount; iTrack++)
      {
        MediaFormat format = m_mediaExtractor.GetTrackFormat(iTrack);
        String mime = format.GetString(MediaFormat.KeyMime);
        if (mime.StartsWith("video/"))
        {
          m_videoWidth = format.GetInteger(MediaFormat.KeyWidth);
          m_videoHeight = format.GetInteger(MediaFormat.KeyHeight);
          m_mediaExtractor.SelectTrack(iTrack);
          var mediaCodec = MediaCodec.CreateDecoderByType(mime);
          decoderState = new DecoderState(mediaCodec);
          decoderState.m_isVideo = true;
          System.Windows.Point transformedSize = new VideoOrientation(videoOrientationEnum).GetTransformedSize(new System.Windows.Size(m_videoWidth, m_videoHeight));
          // Abs keeps the surface dimensions positive whatever sign the orientation transform
          // gives the components.
          int videoWidth = (int)Math.Abs(transformedSize.X);
          int videoHeight = (int)Math.Abs(transformedSize.Y);

          outputSurface = new OutputSurface(videoWidth, videoHeight);
          // The handler is attached before the codec is configured, so it is in place before any
          // frame can be rendered into the surface.
          outputSurface.FrameAvailable += OutputSurface_FrameAvailable;
          Android.Views.Surface surface = outputSurface.GetSurface();
          bool isConfigured = false;
          // Configure is retried every second while the codec reports a transient or recoverable
          // error; any other failure propagates to the caller.
          while (!isConfigured)
          {
            try
            {
              mediaCodec.Configure(format, surface, (MediaCrypto)null, 0);
              isConfigured = true;
            }
            catch (MediaCodec.CodecException e) when (e.IsTransient || e.IsRecoverable)
            {
              isConfigured = false;
              Thread.Sleep(1000);
            }
          }
          m_videoDuration = ExtractorMediaPlayer.USecsToReferenceTime(format.GetLong(MediaFormat.KeyDuration));
          decoderState.m_duration = this.m_videoDuration;
          m_videoDecoderState = decoderState;
        }
      }

      if (decoderState == null)
        return null;

      decoderState.Start();


      // The position is in reference time; seeking to the previous sync sample makes decoding
      // start at a keyframe, and the frames between it and the target are decoded and then
      // dropped.
      long timeUs = ExtractorMediaPlayer.ReferenceTimeToUSecs(position);
      m_mediaExtractor.SeekTo(timeUs, MediaExtractorSeekTo.PreviousSync);

      // Each pass collects free input buffers, reads at most one more sample into the temporary
      // queue, queues as many samples as there are free input buffers, then drains output until a
      // frame is rendered or none is pending.
      do
      {
        DequeueInputBuffers(decoderState);
        ReadSampleDataToTempBufferAndHandleEOS(decoderState);
        bool continueWhile = true;
        while (continueWhile)
        {
          continueWhile = QueueInputBufferFromTempBuffer(decoderState);
        }

        bool doContinue = true;
        while (doContinue)
        {
          DequeueOutputBuffer(decoderState);
          bool bConsumedOutputBuffer = false;
          if (RenderVideoAndReleaseOutputBuffer(decoderState, position, out bConsumedOutputBuffer))
          {

            // Blocks until the frame-available handler quits the looper, after which the image is
            // awaited, drawn and read back into a bitmap.
            Android.OS.Looper.Loop();
            outputSurface.AwaitNewImage();
            outputSurface.DrawImage(true);
            bitmap = outputSurface.CreateBitmap();
            break;
          }
          // Draining continues only while buffers are being consumed; when none is pending the
          // outer loop feeds more input.
          doContinue = bConsumedOutputBuffer;
        }

      } while (bitmap == null);
      m_mediaExtractor.Release();
      m_mediaExtractor = null;
      decoderState.Reset(true);
      decoderState = null;
      m_videoDecoderState = null;
      outputSurface.FrameAvailable -= OutputSurface_FrameAvailable;
      outputSurface.Release();
      outputSurface = null;
      return bitmap;
    }

    /// <summary>
    /// Quits the looper of the thread raising the event, which ends the Looper.Loop call in
    /// ExtractImagePrivate when that thread is the worker.
    /// </summary>
    private void OutputSurface_FrameAvailable(OutputSurface outputSurface)
    {
      var looper = Android.OS.Looper.MyLooper();
      looper.Quit();
    }

    /// <summary>
    /// A SampleTrackIndex of -1 means the extractor has no samples left, so end of stream is marked
    /// without reading. Otherwise one sample is read only while fewer than 10 are waiting, which
    /// caps read-ahead. Returns whether the end has been reached.
    /// </summary>
    private bool ReadSampleDataToTempBufferAndHandleEOS(DecoderState decoderState)
    {
      var track = m_mediaExtractor.SampleTrackIndex;
      bool isEosReached = false;
      if (track == -1)
      {
        isEosReached = true;
        bool bEosReached;
        long maxSampleTime;
        decoderState.GetEosReachedAndMaxSampleTime(out bEosReached, out maxSampleTime);
        decoderState.SetEosReached();
      }

      const int minTempBufferCountForReading = 10;

      var tempBufferCountForCurDecoderState = decoderState.TempBufferCount;
      if (tempBufferCountForCurDecoderState < minTempBufferCountForReading && !isEosReached)
      {
        isEosReached = ReadSampleDataToTempBuffer(decoderState);
        // The sample just read may be the last one: the end is marked now, so that sample still
        // carries the end-of-stream flag when it is queued.
        if (isEosReached)
        {
          decoderState.SetEosReached();
        }
      }

      return isEosReached;
    }

    /// <summary>
    /// Polls with a zero timeout until the decoder reports no free input buffer; the indices are
    /// not kept here, as QueueInputBufferFromTempBuffer later gets them from decoderState.
    /// </summary>
    private void DequeueInputBuffers(DecoderState decoderState)
    {
      int bufferIndex = 0;
      long zeroTimeOut = 0;
      do
      {
        try
        {
          bufferIndex = decoderState.DequeueInputBuffer(zeroTimeOut);
        }
        catch (Exception)
        {
          bufferIndex = -1;
          throw;
        }
      } while (bufferIndex >= 0);
    }

    /// <summary>
    /// Reads the current sample into the shared m_byteBuffer, rewound to its start, and copies it
    /// into a temporary buffer with its time. Returns true when the end was already marked, the
    /// read was empty, Advance fails, or no next sample follows; false while samples remain.
    /// </summary>
    private bool ReadSampleDataToTempBuffer(DecoderState decoderState)
    {
      bool bEosReached;
      long maxSampleTime;

      decoderState.GetEosReachedAndMaxSampleTime(out bEosReached, out maxSampleTime);

      if (bEosReached)
      {
        return true;
      }

      int buffSize = 0;

      if (m_byteBuffer == null)
      {
        m_byteBuffer = ByteBuffer.Allocate(m_byteBufferSize);
      }
      m_byteBuffer.Rewind();

      bool done = true;
      do
      {
        try
        {
          buffSize = m_mediaExtractor.ReadSampleData(m_byteBuffer, 0);
          done = true;
        }
        catch (Exception)
        {
          // Starting at 800000 bytes, failures grow the buffer to 850000, 900000 and so on; the
          // 385th failure takes it to 20050000, which exceeds the limit and throws.
          m_byteBufferSize += 50000;
          if (m_byteBufferSize > 20000000)
          {
            throw new MediaComponentException("m_byteBufferSize > 2000000");
          }
          m_byteBuffer = ByteBuffer.Allocate(m_byteBufferSize);
          done = false;
        }
      } while (done == false);

      if (buffSize <= 0)
      {
        return true;
      }

      long sampleTime = ExtractorMediaPlayer.USecsToReferenceTime(m_mediaExtractor.SampleTime);

      var sampleFlags = m_mediaExtractor.SampleFlags;

      var sampleDuration = decoderState.m_sampleDuration;

      decoderState.AddTempBuffer(sampleTime, m_byteBuffer, buffSize);

      decoderState.GetEosReachedAndMaxSampleTime(out bEosReached, out maxSampleTime);

      bool hasAdvanced = m_mediaExtractor.Advance();
      if (!hasAdvanced)
      {
        return true;
      }

      if (m_mediaExtractor.SampleTrackIndex < 0)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Pairs the oldest queued sample with a free input buffer and returns false when either is
    /// missing, which ends the queuing loop. A sample is flagged EndOfStream only when the end is
    /// marked and its time equals the maximum sample time, so just the last sample carries the
    /// flag.
    /// </summary>
    private bool QueueInputBufferFromTempBuffer(DecoderState decoderState)
    {
      TempBuffer tempBuffer = null;
      int bufferIndex = -1;
      if (!decoderState.DequeueTempBufferAndInputBufferIndex(out tempBuffer, out bufferIndex))
      {
        return false;
      }

      bool bEosReached;
      long maxSampleTime;

      decoderState.GetEosReachedAndMaxSampleTime(out bEosReached, out maxSampleTime);

      long sampleTime = tempBuffer.m_sampleTime;
      long sampleTimeUs = ExtractorMediaPlayer.ReferenceTimeToUSecs(tempBuffer.m_sampleTime);
      int size = tempBuffer.m_size;

      tempBuffer.CopyTo(decoderState.m_inputBuffers[bufferIndex]);

      decoderState.ReleaseTempBuffer(tempBuffer);
      tempBuffer = null;

      MediaCodecBufferFlags sampleFlags2 = 0;
      if ((bEosReached == true) && (sampleTime == maxSampleTime))
      {
        sampleFlags2 = MediaCodecBufferFlags.EndOfStream;
      }

      try
      {
        decoderState.m_decoder.QueueInputBuffer(bufferIndex, 0, size, sampleTimeUs, sampleFlags2);
      }
      catch (Exception)
      {
        throw;
      }

      return true;
    }

    /// <summary>
    /// Polls with a zero timeout; a non-negative index is recorded with its buffer info for
    /// RenderVideoAndReleaseOutputBuffer. Negative values are codec info codes: buffers-changed
    /// refreshes the cached output buffers, and the rest are ignored.
    /// </summary>
    private int DequeueOutputBuffer(DecoderState decoderState)
    {
      var bufferInfo = decoderState.GetBufferInfo();
      const long timeOut = 0;

      int bufferIndex = -1;
      try
      {
        bufferIndex = decoderState.m_decoder.DequeueOutputBuffer(bufferInfo, timeOut);
      }
      catch (Exception)
      {
        throw;
      }

      if (bufferIndex >= 0)
      {
        decoderState.AddOutputBuffer(bufferIndex, bufferInfo);
        return bufferIndex;
      }

      MediaCodecInfoState mediaCodecInfoState = (MediaCodecInfoState)bufferIndex;

      switch (mediaCodecInfoState)
      {
        case MediaCodecInfoState.OutputFormatChanged:
          {
            break;
          }

        case MediaCodecInfoState.OutputBuffersChanged:
          {
            decoderState.RefreshOutputBuffers();
            break;
          }
      }

      return bufferIndex;
    }

    /// <summary>
    /// Looks at the oldest decoded buffer and reports it consumed whenever one exists. Once the end
    /// is reached, the target is clamped to the maximum sample time so a position past the last
    /// frame still renders the last frame.
    /// </summary>
    private bool RenderVideoAndReleaseOutputBuffer(DecoderState decoderState, long position, out bool bConsumedOutputBuffer)
    {
      bConsumedOutputBuffer = false;
      OutputBufferState outputBufferState = decoderState.PeekOutputBuffer();
      if (outputBufferState == null)
      {
        return false;
      }
      bConsumedOutputBuffer = true;

      bool bEosReached;
      long maxSampleTime;

      decoderState.GetEosReachedAndMaxSampleTime(out bEosReached, out maxSampleTime);

      if (bEosReached == true)
      {
        if (position > maxSampleTime)
        {
          position = maxSampleTime;
        }
      }

      int bufferIndex = outputBufferState.m_bufferIndex;
      long outputBufferPositionRT = ExtractorMediaPlayer.USecsToReferenceTime(outputBufferState.m_bufferInfo.PresentationTimeUs);
      long averageTimePerFrame = this.AverageTimePerFrame;

      // A frame at time p with average frame time T is dropped when p - T/12 + T <= position. With
      // T = 12 and position 100, a frame at 89 gives 100 and is dropped, while one at 90 gives 101
      // and is released with the render flag set.
      if ((outputBufferPositionRT - (averageTimePerFrame / 12)) + averageTimePerFrame <= position)
      {
        decoderState.ReleaseOutputBuffer(bufferIndex, false);
        return false;
      }
      else
      {
        decoderState.ReleaseOutputBuffer(bufferIndex, true);
        return true;
      }
    }

    /// <summary>
    /// Prefers a valid frame rate, then a positive sample duration from the current decoder state,
    /// and otherwise 0.04 seconds per frame.
    /// </summary>
    long AverageTimePerFrame
    {
      get
      {
        long result = (long)TimeConversion.SecondsToReferenceTime(0.04); // 25 fps

        FrameRate frameRate = this.m_frameRate;
        if (frameRate.IsValid)
        {
          result = frameRate.AverageTimePerFrameRoundedAsLong;
        }
        else if (m_videoDecoderState != null)
        {
          if (m_videoDecoderState.m_sampleDuration > 0)
          {
            result = m_videoDecoderState.m_sampleDuration;
          }
        }
        return result;
      }
    }

    /// <summary>
    /// The Conditional attribute removes calls to this method from non-DEBUG builds.
    /// </summary>
    [Conditional("DEBUG")]
    void Log(string format, params object[] args)
    {
      Console.WriteLine(format, args);
    }

    /// <summary>
    /// Sends the formatted message both to the Renmevik logger with an ERROR prefix and to the
    /// Android log under the ExtractorMediaPlayer tag.
    /// </summary>
    void LogError(string format, params object[] args)
    {
      string message = string.Format(format, args);
      string error = "ERROR " + message;
      Logger.LogError("ExtractorMediaPlayer " + error);
      Android.Util.Log.Error("ExtractorMediaPlayer", message);
    }
  }
}
