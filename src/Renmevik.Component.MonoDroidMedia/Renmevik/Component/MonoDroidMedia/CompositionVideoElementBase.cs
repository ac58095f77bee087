using System;
using System.Linq;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Math;

#if __ANDROID__
using AVRational = System.Int64 ;
#endif


namespace Renmevik.Component.MonoDroidMedia
{
  public abstract class CompositionVideoElementBase : Renmevik.Common.DisposableObject, IVideoElement, IVideoElementComposition
  {
    private class TrackInfo
    {
      public long TrackStart;
      public long TrackEnd;
      public Rect2 TrackRect;
      public Rect2 ClipRect;
      public Matrix3 CurrentCumulativeTransform;

      public bool IsPlayPending;

      public TrackInfo(string mediaId)
      {
        this.MediaId = mediaId;
        this.TrackStart = long.MinValue;
        this.TrackEnd = long.MinValue;
        this.IsPlayPending = false;
      }
      public string  MediaId
      {
        get;
        private set;
      }
    }

    private Media.MediaPathList m_source;
    private bool m_isVisible;
    private double  m_volume;


    private FrameRate m_frameRate;
    private long m_compositionStart;
    private long m_compositionEnd;
    private Rect2 m_renderViewPort;
    private Rect2 m_renderViewBox;
    private Rect2 m_compositionRect;

    protected const int  MAX_VIDEOS = 2;

    protected IInternalTrackVideoElement[]  m_videoElements = new IInternalTrackVideoElement[CompositionVideoElementBase.MAX_VIDEOS];
    private TrackInfo[]  m_trackInfos = new TrackInfo[CompositionVideoElementBase.MAX_VIDEOS];

    protected int m_trackVideoElementCount;

    private int m_currentTrackIndexForGetPosition;

    private TransportState m_lastTransportState = TransportState.NoSource;

    private bool m_isPlaying;

    private long  m_composerPosition;

    private PlatformVideoCapabilites m_platformVideoCapabilites = new PlatformVideoCapabilites();

    protected CompositionVideoElementBase()
    {
    }
    protected override void DisposeDerived()
    {
    }

    #region Events
    protected void RegisterVideoElementEvents(IInternalTrackVideoElement videoElement)
    {
      videoElement.MediaOpened += this.VideoElement_MediaOpened;
      videoElement.MediaFailed += this.VideoElement_MediaFailed;
      videoElement.TransportStateChanged += this.VideoElement_TransportStateChanged;
      videoElement.VideoPositionChanged+= this.VideoElement_VideoPositionChanged;
      videoElement.EndOfStreamReached+= this.VideoElement_EndOfStreamReached;
    }
    protected void UnregisterVideoElementEvents(IInternalTrackVideoElement videoElement)
    {
      videoElement.MediaOpened -= this.VideoElement_MediaOpened;
      videoElement.MediaFailed -= this.VideoElement_MediaFailed;
      videoElement.TransportStateChanged -= this.VideoElement_TransportStateChanged;
      videoElement.VideoPositionChanged -= this.VideoElement_VideoPositionChanged;
      videoElement.EndOfStreamReached -= this.VideoElement_EndOfStreamReached;
    }
    public event VideoEventHandler MediaReady;
    public event VideoEventHandler MediaOpened;
    public event VideoExceptionEventHandler MediaFailed;

    public event VideoEventHandler TransportStateChanged;

    public event VideoEventHandler BufferingProgressChanged;
    public event VideoEventHandler DownloadProgressChanged;

    public event VideoEventHandler VideoPositionChanged;
    public event VideoEventHandler EndOfStreamReached;
    #endregion

    private void ResynchronizeTracksIfRequired()
    {
      try
      {
        int nSeeking = 0;
        for (int i = 0; i < CompositionVideoElementBase.MAX_VIDEOS; ++i)
        {
          if( this.m_videoElements[i].PositioningMode== PositioningMode.Seek )
          {
            ++nSeeking;
          }
        }
        // both are seeking
        if (nSeeking == CompositionVideoElementBase.MAX_VIDEOS)
        {
          long p0 = this.m_videoElements[0].Position;
          long p1 = this.m_videoElements[1].Position;
          long absP0 = this.m_trackInfos[0].TrackStart + p0;
          long absP1 = this.m_trackInfos[1].TrackStart + p1;
          int dir0 = this.m_videoElements[0].LastJoggingDir;
          int dir1 = this.m_videoElements[1].LastJoggingDir;
          long correctedP0 = (absP1 - this.m_trackInfos[0].TrackStart);
          long correctedP1 = (absP0 - this.m_trackInfos[1].TrackStart);
          if ((dir1 > 0 && absP0 > absP1)
            || (dir1 < 0 && absP0 < absP1))
          {
            this.m_videoElements[1].SetPosition(correctedP1, PositioningMode.Seek);
            this.m_currentTrackIndexForGetPosition = 0;
          }
          else if ((dir0 > 0 && absP1 > absP0)
            || (dir0 < 0 && absP1 < absP0))
          {
            this.m_videoElements[0].SetPosition(correctedP0, PositioningMode.Seek);
            this.m_currentTrackIndexForGetPosition = 1;
          }
        }
      }
      catch(Exception)
      {}
    }
    private void  ResynchronizeTracksAfterPlayingIfRequired()
    { 
      try
      {
        long lastComposerPosition = this.Position;
        long p0 = this.m_videoElements[0].Position;
        long p1 = this.m_videoElements[1].Position;
        long absP0 = this.m_trackInfos[0].TrackStart + p0;
        long absP1 = this.m_trackInfos[1].TrackStart + p1;
        long thePoint1 = (absP1 - this.m_trackInfos[0].TrackStart);
        long thePoint0 = (absP0 - this.m_trackInfos[1].TrackStart);
        Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");
        Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");
        Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");
        Logger.Log(string.Format("ResynchronizeTracksAfterPlayingIfRequired {0}  {1}  {2}", p0, p1, p0-p1));
        Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");
        Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");
        Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");
        if (absP0 > absP1)
        {
          if (lastComposerPosition >= this.m_trackInfos[0].TrackStart
            && lastComposerPosition < this.m_trackInfos[0].TrackEnd)
          {
            // track-1 last position is still acceptable
            this.m_videoElements[1].SetPosition(thePoint0, PositioningMode.Play);
            this.m_currentTrackIndexForGetPosition = 0;
          }

        }
        else if (absP1 > absP0)
        {
          if (lastComposerPosition >= this.m_trackInfos[1].TrackStart
            && lastComposerPosition < this.m_trackInfos[1].TrackEnd)
          {
            // track-0 last position is still acceptable
            this.m_videoElements[0].SetPosition(thePoint1, PositioningMode.Play);
            this.m_currentTrackIndexForGetPosition = 1;
          }
        }
      }
      catch (Exception)
      {
      }
    }
    private void DoVideoPositionChanged(int trackIndex)
    {
      this.m_currentTrackIndexForGetPosition = trackIndex;
      long composerPosition = this.Position;
      if (this.TransportState == TransportState.Playing)
      {
        this.m_composerPosition = composerPosition;
      }
      for (int i = 0; i < CompositionVideoElementBase.MAX_VIDEOS; ++i)
      {
        long start = this.m_trackInfos[i].TrackStart;
        long end = this.m_trackInfos[i].TrackEnd;
        if (this.m_trackInfos[i].IsPlayPending)
        {
          if (composerPosition >= start && composerPosition < end)
          {
            this.m_videoElements[i].Play();
            this.m_trackInfos[i].IsPlayPending = false;
          }
        }
      }
    }

    #region IVideoElement members
    public void Play()
    {
      long composerTime = this.Position;
      this.m_isPlaying = true;
      for (int i = 0; i < CompositionVideoElementBase.MAX_VIDEOS; ++i)
      {
        long start = this.m_trackInfos[i].TrackStart;
        long end = this.m_trackInfos[i].TrackEnd;
        if (composerTime >= start && composerTime < end)
        {
          this.m_videoElements[i].Play();
          this.m_trackInfos[i].IsPlayPending = false;
        }
        else if (composerTime < start)
        {
          this.m_trackInfos[i].IsPlayPending = true;
        }
      }
    }
    public void Pause()
    {
      for (int i = 0; i < CompositionVideoElementBase.MAX_VIDEOS; ++i)
      {
        this.m_videoElements[i].Pause();
        this.m_trackInfos[i].IsPlayPending = false;
      }
      this.m_isPlaying = false;
    }
    public void StepFields(long nFields, PositioningMode positioningMode)
    {
      if (nFields == 0)
      {
        return;
      }
      if (this.TransportState == TransportState.Playing)
      {
        this.Pause();
      }
      // we take the minimum
      int f0 = this.m_videoElements[0].GetLimitedSteppableFrames((int)(nFields / 2));
      int f1 = this.m_videoElements[1].GetLimitedSteppableFrames((int)(nFields / 2));
      int nFrames = System.Math.Min(f0, f1);
      long targetPos = m_composerPosition + nFrames * this.m_frameRate.AverageTimePerFrameRoundedAsLong;
      targetPos = VideoPositionHelperBase.RoundVideoPosition(targetPos, m_frameRate.AverageTimePerFrame, VideoPositionRoundingMode.Round);
      this.SetPosition(targetPos, positioningMode);
    }
    public void SetPosition(long position, PositioningMode positioningMode)
    {
      m_composerPosition = position;

      for (int i = 0; i < CompositionVideoElementBase.MAX_VIDEOS; ++i)
      {
        long start = this.m_trackInfos[i].TrackStart;
        long end = this.m_trackInfos[i].TrackEnd;
        if (position >= start && position < end)
        {
          long trackPosition = position - start;
          this.m_videoElements[i].SetPosition(trackPosition, positioningMode);
        }
        else if( position<start)
        {
          this.m_videoElements[i].SetPosition(0,PositioningMode.Seek);
        }
      }
    }
    public bool SupportsNativeStepping
    {
      get
      {
        return this.m_platformVideoCapabilites.SupportsNativeStepping;
      }
    }
    public bool SupportsPreloading
    {
      get
      {
        return this.m_platformVideoCapabilites.SupportsPreloading;
      }
    }
    public bool IsSingleton
    {
      get
      {
        return this.m_platformVideoCapabilites.IsSingleton;
      }
    }
    public int MaxConnectedCount
    {
      get
      {
        return this.m_platformVideoCapabilites.MaxConnectedCount;
      }
    }
    public int MaxIncompleteCount
    {
      get
      {
        return this.m_platformVideoCapabilites.MaxIncompleteCount;
      }
    }
    public long CorrectionForPositioning
    {
      get
      {
        return this.m_platformVideoCapabilites.CorrectionForPositioning;
      }
    }
    public bool HasVariableDuration
    {
      get
      {
        return false;
      }
    }
    public MediaPathList Source
    {
      get
      {
        return this.m_source;
      }
      set
      {
        if (object.ReferenceEquals(value, this.m_source))
        {
          return;
        }
        if (value == null)
        {
          for (int i = 0; i < CompositionVideoElementBase.MAX_VIDEOS; ++i)
          {
            this.m_videoElements[i].Source = null;
          }
          this.m_source = null;
          return;
        }
        if (value.MediaCount != CompositionVideoElementBase.MAX_VIDEOS) 
        {
          throw new System.NotImplementedException();
        }
        this.m_source = value;
        for (int i = 0; i < CompositionVideoElementBase.MAX_VIDEOS; ++i)
        {
          var medias = new MediaPathList(m_source.GetId(i), m_source.GetPath(i));
          this.m_videoElements[i].Source = medias;
        }
      }
    }
    public bool IsVisible
    {
      get
      {
        return this.m_isVisible;
      }
      set
      {
        this.m_isVisible = value;
      }
    }
    public bool AutoPlay
    {
      get
      {
        return false;
      }
    }
    public TransportState TransportState
    {
      get
      {
        if (this.m_videoElements[0] == null || this.m_videoElements[1] == null)
        {
          return TransportState.NoSource;
        }
        else
        {
          TransportState state0 = this.m_videoElements[0].TransportState;
          TransportState state1 = this.m_videoElements[1].TransportState;
          if (state0 == state1)
          {
            return state0;
          }
          else if( state0 == TransportState.NoSource || state1 == TransportState.NoSource)
          {
            return TransportState.NoSource;
          }
          else if (state0 == TransportState.Error || state1 == TransportState.Error)
          {
              return TransportState.Error;
          }
          else if (state0 == TransportState.EndOfStream || state1 == TransportState.EndOfStream)
          {
            return TransportState.EndOfStream;
          }
          else if (state0 == TransportState.Playing || state1 == TransportState.Playing)
          {
            return TransportState.Playing;
          }
          else if (state0 == TransportState.Paused)
          {
            if (state1 == TransportState.Paused)
            {
              return TransportState.Paused;
            }
            else
            {
              return state1;
            }
          }
          return state0;
        }
      }
    }
    public long Position
    {
      get
      {
        int trackIndex = -1;
        if (this.m_videoElements[0].TransportState == TransportState.Playing)
        {
          trackIndex = 0;
        }
        else if ( this.m_videoElements[1].TransportState == TransportState.Playing)
        {
          trackIndex = 1;
        }
        else
        {
          return this.m_composerPosition;
        }
        long trackPosition = this.m_videoElements[trackIndex].Position;
        return this.m_trackInfos[trackIndex].TrackStart + trackPosition;
      }
    }
    public long Duration
    {
      get
      {
        return 0;
      }
    }
    public double Volume
    {
      get
      {
        return this.m_volume;
      }
      set
      {
        this.m_volume = value;
        for (int i = 0; i < CompositionVideoElementBase.MAX_VIDEOS; ++i)
        {
          this.m_videoElements[i].Volume = value;
        }
      }
    }
    public double DownloadProgress
    {
      get
      {
        return 0;
      }
    }
    public double DownloadProgressOffset
    {
      get
      {
        return 0;
      }
    }
    public double BufferingProgress
    {
      get
      {
        return 0;
      }
    }
    public long BufferingTime
    {
      get
      {
        return 0;
      }
    }
    public double PlaybackRate
    {
      get
      {
        return this.m_videoElements[0].PlaybackRate;
      }
      set
      {
        this.m_videoElements[0].PlaybackRate = value;
        this.m_videoElements[1].PlaybackRate = value;
      }
    }
    public FrameRate FrameRate
    {
      get
      {
        return this.m_frameRate;
      }
      set
      {
        this.m_frameRate = value;
      }
    }

    public void BeginFrame()
    {
    }
    public bool EndFrame()
    {
      return true;
    }
    public void SetCompositionRange(long compositionStart, long compositionEnd)
    {
      this.m_compositionStart = compositionStart;
      this.m_compositionEnd = compositionEnd;
    }

    public void SetCompositionRect(Rect2 renderViewPort, Rect2 renderViewBox, Rect2 compositionRect, Matrix3 currentCumulativeTransform)
    {
      this.m_renderViewPort = renderViewPort;
      this.m_renderViewBox = renderViewBox;
      this.m_compositionRect = compositionRect;
    }
    public bool SetTrackRange(string mediaId, long trackStart, long trackEnd)
    {
      var trackInfo = this.GetTrackInfo(mediaId);
      if (trackInfo != null)
      {
        long newPositionToApply = long.MinValue;
        if (trackStart != trackInfo.TrackStart && trackInfo.TrackStart != long.MinValue)
        {
          // track range has changed
          newPositionToApply = this.m_composerPosition;
        }
        trackInfo.TrackStart = trackStart;
        trackInfo.TrackEnd = trackEnd;
        if (newPositionToApply != long.MinValue)
        {
          this.SetPosition(newPositionToApply, PositioningMode.Play);
        }
        return true;
      }
      return false;
    }
    public bool SetTrackRect(string mediaId, Rect2 trackRect, Rect2 clipRect, Matrix3 currentCumulativeTransform)
    {
      var trackInfo = this.GetTrackInfo(mediaId);
      if (trackInfo != null)
      {
        trackInfo.TrackRect = trackRect;
        trackInfo.ClipRect = clipRect;
        trackInfo.CurrentCumulativeTransform = currentCumulativeTransform;

        return true;
      }
      return false;
    }
    private TrackInfo GetTrackInfo(string mediaId)
    {
      for (int i = 0; i < CompositionVideoElementBase.MAX_VIDEOS; ++i)
      {
        if (this.m_trackInfos[i] == null)
        {
          this.m_trackInfos[i] = new TrackInfo(mediaId);
        }
        if (mediaId == this.m_trackInfos[i].MediaId)
        {
          return this.m_trackInfos[i];
        }
      }
      try
      {
        throw new System.Exception();
      }
      catch (System.Exception)
      {
      }
      return null;
    }
    #endregion

    #region Event forwarding
    private void VideoElement_MediaOpened(object sender, VideoEventArgs e)
    {
      if (this.MediaOpened != null)
      {
        this.MediaOpened(this, e);
      }
    }
    private void VideoElement_MediaFailed(object sender, Media.VideoExceptionEventArgs e)
    {
      if (this.MediaFailed != null)
      {
        this.MediaFailed(this, e);
      }
    }
    private void VideoElement_TransportStateChanged(object sender, VideoEventArgs e)
    {
      TransportState newTrans = this.TransportState;
      TransportState lastTrans = this.m_lastTransportState;
      this.m_lastTransportState = newTrans;
      Logger.Log(string.Format("VideoElement_TransportStateChanged   last={0} new={1}", lastTrans, newTrans));
      if (newTrans == TransportState.Paused
        && lastTrans == TransportState.Playing)
      {
        Logger.Log("VideoElement_TransportStateChanged BEFORE ResynchronizeTracksAfterPlayingIfRequired");
        this.ResynchronizeTracksAfterPlayingIfRequired();
        Logger.Log("VideoElement_TransportStateChanged AFTER ResynchronizeTracksAfterPlayingIfRequired");
      }
      Logger.Log("VideoElement_TransportStateChanged before notifying clients");
      if (this.TransportStateChanged != null)
      {
        this.TransportStateChanged(this, e);
      }
      Logger.Log("VideoElement_TransportStateChanged after notifying clients");
    }
    private void VideoElement_VideoPositionChanged(object sender, VideoEventArgs e)
    {
      int trackIndex = sender == this.m_videoElements[0] ? 0 : 1;
      this.DoVideoPositionChanged(trackIndex);
      if (this.VideoPositionChanged != null)
      {
        this.VideoPositionChanged(this, e);
      }
    }
    private void VideoElement_EndOfStreamReached(object sender, VideoEventArgs e)
    {
      int trackIndex = sender == this.m_videoElements[0] ? 0 : 1;
      long composerPosition = this.Position;
      bool tmpCondition1 = this.m_trackInfos[0].TrackEnd == this.m_trackInfos[1].TrackEnd
                     && trackIndex == 0;
      bool tmpCondition2 = this.m_trackInfos[trackIndex].TrackEnd > this.m_trackInfos[1 - trackIndex].TrackEnd;
      if ( tmpCondition1 || tmpCondition2)
      {
        if (this.EndOfStreamReached != null)
        {
          this.EndOfStreamReached(this, null);
        }
      }
    }
    #endregion
  }
}
