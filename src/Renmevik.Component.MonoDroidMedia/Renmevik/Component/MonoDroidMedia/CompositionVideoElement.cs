/*
 * Presents two ExtractorVideoElement players as one video element on a shared composition
 * timeline. Each track occupies a [TrackStart, TrackEnd) range, and a track's own position is the
 * composition time minus its TrackStart. Play, Pause, SetPosition, StepFields and Volume go to
 * both tracks, and each track is seeked, started or deferred depending on whether the composition
 * position falls inside its range. Events from the tracks are re-raised with this object as
 * sender. Position events start deferred tracks, and a change from playing to paused moves the
 * lagging track to the leading one. SetTrackRange or SetTrackRect must register both media ids
 * before the transport members read the track infos.
 */
using System;
using System.Linq;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Android.Views;
using Renmevik.Math;

using MediaComponentCore = Renmevik.Component.MediaCore;

namespace Renmevik.Component.MonoDroidMedia
{
  /// <summary>
  /// Exactly MAX_VIDEOS track players are created up front. Track i's player is always used
  /// together with m_trackInfos[i], so the composition never creates players while running.
  /// </summary>
  public class CompositionVideoElement : DisposableObject, IVideoElement, IInternalVideoElement, MediaComponentCore.IVideoElementComposition
  {
      public CompositionVideoElement(VideoSurfaceType videoSurfaceType)
      {
        m_videoSurfaceType = videoSurfaceType;

        // The players are subscribed to here so that every track event goes through the handlers
        // below before it reaches this object's own subscribers.
        for (int videoIndex = 0; videoIndex < MAX_VIDEOS; videoIndex++)
        {
          // create a non internally-synchronized video element:
          ExtractorVideoElement videoElement = new ExtractorVideoElement(videoSurfaceType);

          // Hook video elem events:
          videoElement.MediaOpened += VideoElement_MediaOpened;
          videoElement.MediaFailed += VideoElement_MediaFailed;
          videoElement.TransportStateChanged += VideoElement_TransportStateChanged;
          videoElement.VideoPositionChanged += VideoElement_VideoPositionChanged;
          videoElement.EndOfStreamReached += VideoElement_EndOfStreamReached;
          videoElement.PositioningModeChanged += VideoElement_PositioningModeChanged;

          m_videoElements[videoIndex] = videoElement;
        }
      }
  
      /// <summary>
      /// Each player is unsubscribed before it is disposed, so a disposed player cannot call back
      /// into this object. Its slot is then nulled, so members that index m_videoElements cannot be
      /// used after disposal.
      /// </summary>
      protected override void DisposeDerived()
      {
        for (int videoIndex = 0; videoIndex < MAX_VIDEOS; videoIndex++)
        {
          ExtractorVideoElement videoElement = m_videoElements[videoIndex];

          // UNHook video elem events:
          videoElement.MediaOpened -= VideoElement_MediaOpened;
          videoElement.MediaFailed -= VideoElement_MediaFailed;
          videoElement.TransportStateChanged -= VideoElement_TransportStateChanged;
          videoElement.VideoPositionChanged -= VideoElement_VideoPositionChanged;
          videoElement.EndOfStreamReached -= VideoElement_EndOfStreamReached;
          videoElement.PositioningModeChanged -= VideoElement_PositioningModeChanged;

          videoElement.Dispose();

          m_videoElements[videoIndex] = null;
        }
      }

      /**
       * Returns the next video element that was pre-created during construction,
       * or null when all of them have already been handed out.
       * 
       * @param id
       * the id of the track.*/
      public ExtractorVideoElement CreateTrackVideoElement(string id)
      {
        // The counter is never decremented, so the first call returns element 0, the second
        // returns element 1, and every later call returns null.
        if (m_trackVideoElementCount >= MAX_VIDEOS)
        {
          try
          {
            // The exception is thrown and caught only to capture a stack trace for the debug
            // output.
            throw new Exception();
          }
          catch (Exception ex)
          {
            System.Diagnostics.Debug.WriteLine("CreateTrackVideoElement - ERROR - you are requesting more track video elements than were pre-opened during construction");
            System.Diagnostics.Debug.WriteLine("  current  m_trackVideoElementCount=" + m_trackVideoElementCount);
            System.Diagnostics.Debug.WriteLine("  " + ex.StackTrace);
          }

          return null;
        }

        return m_videoElements[m_trackVideoElementCount++];
      }

    #region Event triggering
    public event VideoEventHandler MediaReady;
    public event VideoEventHandler MediaOpened;
    public event VideoExceptionEventHandler MediaFailed;
    public event VideoEventHandler TransportStateChanged;
    public event VideoEventHandler BufferingProgressChanged;
    public event VideoEventHandler DownloadProgressChanged;
    public event VideoEventHandler VideoPositionChanged;
    public event VideoEventHandler EndOfStreamReached;
    #endregion

    #region private: Synchronization code
      /// <summary>
      /// Runs only when both tracks use Precise positioning. Track 1's last jog direction is
      /// checked first. If track 1 is moving forward while track 0 is ahead in composition time, or
      /// moving backward while track 0 is behind, track 1 is moved to track 0's composition time.
      /// Otherwise the same test is run for track 0 against track 1. A jog direction of 0 never
      /// triggers a correction.
      /// </summary>
      private void ResynchronizeTracksIfRequired()
      {
        try
        {
          int precisionTrackCount = 0;
          for (int videoIndex = 0; videoIndex < MAX_VIDEOS; videoIndex++)
          {
            if (m_videoElements[videoIndex].PositioningMode == PositioningMode.Precise)
            {
              ++precisionTrackCount;
            }
          }

          // With only one Precise track, the positions being compared could be approximate, so no
          // correction is made.
          if (precisionTrackCount == MAX_VIDEOS)
          {
            // synchronize tracks only if all of them are positioned precisely

            // get imediate position in each track
            long videoPosition0 = m_videoElements[0].Position;
            long videoPosition1 = m_videoElements[1].Position;

            // convert to composition timebase
            long playlistPosition0 = m_trackInfos[0].TrackStart + videoPosition0;
            long playlistPosition1 = m_trackInfos[1].TrackStart + videoPosition1;

            int direction0 = m_videoElements[0].LastJoggingDir;
            int direction1 = m_videoElements[1].LastJoggingDir;

            // A corrected position maps the other track's composition time into this track's local
            // time. For example, if track 1 is at composition time 4000 and track 0 starts at
            // 1500, track 0's corrected position is 2500.
            long videoPositionCorrected0 = playlistPosition1 - m_trackInfos[0].TrackStart;
            long videoPositionCorrected1 = playlistPosition0 - m_trackInfos[1].TrackStart;

            // apply position correction
            if ((direction1 > 0 && playlistPosition0 > playlistPosition1)
                  || (direction1 < 0 && playlistPosition0 < playlistPosition1))
            {
              m_videoElements[1].SetPosition(videoPositionCorrected1, PositioningMode.Precise);
              m_currentTrackIndexForGetPosition = 0;
            }
            else
              if ((direction0 > 0 && playlistPosition1 > playlistPosition0
                  || (direction0 < 0 && playlistPosition1 < playlistPosition0)))
              {
                m_videoElements[0].SetPosition(videoPositionCorrected0, PositioningMode.Precise);
                m_currentTrackIndexForGetPosition = 1;
              }
          }
        }
        catch (Exception ex)
        {
          System.Diagnostics.Debug.WriteLine("ResynchronizeTracksIfRequired-ERROR!!");
          System.Diagnostics.Debug.WriteLine("     " + ex.StackTrace);
        }
      }

      /// <summary>
      /// Called when the aggregate state goes from Playing to Paused. Whichever track is further
      /// along in composition time is the reference, and the other track is moved to the same
      /// composition time with Optimal positioning. The move happens only if the composition
      /// position lies inside the leading track's range. Equal composition times cause no move.
      /// </summary>
      private void ResynchronizeTracksAfterPlayingIfRequired()
      {
        try
        {
          long compositionPosition = Position;

          // get immediate position in each track
          long videoPosition0 = m_videoElements[0].Position;
          long videoPosition1 = m_videoElements[1].Position;

          // convert to composition timebase
          long playlistPosition0 = m_trackInfos[0].TrackStart + videoPosition0;
          long playlistPosition1 = m_trackInfos[1].TrackStart + videoPosition1;

          long videoPositionCorrected0 = playlistPosition1 - m_trackInfos[0].TrackStart;
          long videoPositionCorrected1 = playlistPosition0 - m_trackInfos[1].TrackStart;

          Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");
          Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");
          Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");
          Logger.Log(string.Format("ResynchronizeTracksAfterPlayingIfRequired {0}  {1}  {2}",
                      videoPosition0 ,
                      videoPosition1,
                      (videoPosition0 - videoPosition1)));
          Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");
          Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");
          Logger.Log("ResynchronizeTracksAfterPlayingIfRequired");

          // apply position correction
          if (playlistPosition0 > playlistPosition1)
          {
            if (compositionPosition >= m_trackInfos[0].TrackStart && compositionPosition < m_trackInfos[0].TrackEnd)
            {
              // track 0 is ahead. bring track 1 to the same composition position
              m_videoElements[1].SetPosition(videoPositionCorrected1, PositioningMode.Optimal);

              m_currentTrackIndexForGetPosition = 0;
            }
          }
          else if (playlistPosition1 > playlistPosition0)
          {
            if (compositionPosition >= m_trackInfos[1].TrackStart && compositionPosition < m_trackInfos[1].TrackEnd)
            {
              // track 1 is ahead. bring track 0 to the same composition position
              m_videoElements[0].SetPosition(videoPositionCorrected0, PositioningMode.Optimal);

              m_currentTrackIndexForGetPosition = 1;
            }
          }
        }
        catch (Exception ex)
        {
          System.Diagnostics.Debug.WriteLine("ResynchronizeTracksAfterPlayingIfRequired-ERROR!!");
          System.Diagnostics.Debug.WriteLine("    " + ex.StackTrace);
        }
      }

    #endregion
     #region private synchronisation data and events

      /**
       * Notification that the video position has changed.
       *
       * It is important to know that this notification is sent to  
       * both synchronized video elements!
       * 
       * @param trackIndex
       * index of the master or slave track, either 0 or 1.*/
      private void DoVideoPositionChanged(int trackIndex)
      {
        m_currentTrackIndexForGetPosition = trackIndex;

        // get current position to verify in which playlist interval this event belongs to:
        long compositionPosition = Position;

        // Only positions reported during playback are kept, so positions seen while paused or
        // seeking do not overwrite the position set by SetPosition.
        if (TransportState == Component.Media.TransportState.Playing)
        {
          // Composition plays properly, remember this position.
          m_composerPosition = compositionPosition;
        }

        for (int videoIndex = 0; videoIndex < MAX_VIDEOS; videoIndex++)
        {
          long trackStart = m_trackInfos[videoIndex].TrackStart;
          long trackEnd = m_trackInfos[videoIndex].TrackEnd;

          // Clearing the flag after Play makes later position events leave the track alone.
          if (m_trackInfos[videoIndex].IsPlayPending
                  && (compositionPosition >= trackStart) && (compositionPosition < trackEnd))
          {
            m_videoElements[videoIndex].Play();

            m_trackInfos[videoIndex].IsPlayPending = false;
          }
        }
      }


      /// <summary>
      /// This will take care of synchronization, and will ensure that all the tracks
      /// start playing at the correct position
      /// </summary>
      public void Play()
      {
        long compositionPosition = Position;
        m_isPlaying = true;
        for (int videoIndex = 0; videoIndex < MAX_VIDEOS; videoIndex++)
        {
          long trackStart = m_trackInfos[videoIndex].TrackStart;
          long trackEnd = m_trackInfos[videoIndex].TrackEnd;

          // Tracks whose range contains the position play at once. A track that starts later is
          // marked pending and started by DoVideoPositionChanged when the position reaches it. A
          // track whose range has already ended is neither played nor marked.
          if ((compositionPosition >= trackStart) && (compositionPosition < trackEnd))
          {
            m_videoElements[videoIndex].Play();
            m_trackInfos[videoIndex].IsPlayPending = false;
          }
          else if (compositionPosition < trackStart)
          {
            m_trackInfos[videoIndex].IsPlayPending = true;
          }
        }
      }

      /// <summary>
      /// Pending flags are cleared as well, so a position event after the pause cannot start a
      /// deferred track.
      /// </summary>
      public void Pause()
      {
        for (int videoIndex = 0; videoIndex < MAX_VIDEOS; videoIndex++)
        {
          m_videoElements[videoIndex].Pause();
          m_trackInfos[videoIndex].IsPlayPending = false;
        }
        m_isPlaying = false;
      }


    #endregion

    #region Track who owns what

      /// <summary>
      /// Timing and placement of one media item in the composition. Both range bounds start at
      /// Int64.MinValue, and no position x satisfies MinValue &lt;= x &lt; MinValue. Until
      /// SetTrackRange runs, Play and SetPosition therefore neither start, defer nor move this
      /// track.
      /// </summary>
      private class TrackInfo
      {
          public TrackInfo(string mediaId)
          {
              MediaId = mediaId;
              TrackStart = System.Int64.MinValue;
              TrackEnd = System.Int64.MinValue; // signifies an error state. invalid track
              IsPlayPending = false;
          }

          public string MediaId { get; private set; }
          public long TrackStart;
          public long TrackEnd;
          public Renmevik.Math.Rect2 TrackRect;
          public Renmevik.Math.Rect2 ClipRect;
          public Renmevik.Math.Matrix3 CurrentCumulativeTransform;
          public bool IsPlayPending;
      }
    #endregion

      #region IVideoElement Members

      /// <summary>
      /// One frame is taken as two fields, and the integer division drops odd remainders. For
      /// example, nFields 1 requests 0 frames and nFields 6 requests 3.
      /// </summary>
      public void StepFields(long nFields, PositioningMode positioningMode)
      {
        if (nFields != 0)
        {
          // Playback is paused first, so stepping starts from the last position stored while
          // playing.
          if (TransportState == Component.Media.TransportState.Playing)
          {
            Pause();
          }

          // Each track limits the request to what it can actually step. Math.Min keeps the smaller
          // count so both tracks move by the same amount.
          int steppableFrames0 = m_videoElements[0].GetLimitedSteppableFrames((int)(nFields / 2));
          int steppableFrames1 = m_videoElements[1].GetLimitedSteppableFrames((int)(nFields / 2));

          int steppableFrames = System.Math.Min(steppableFrames0, steppableFrames1);

          // For example, with m_composerPosition 10000, 2 steppable frames and 400 units per
          // frame, the result is 10800. This is then rounded to the nearest frame boundary.
          long newCompositionPosition = m_composerPosition + steppableFrames * m_frameRate.AverageTimePerFrameRoundedAsLong;

          // normalize the composition position (internal only, not exposed through the API)
          newCompositionPosition = VideoPositionHelperBase.RoundVideoPosition(newCompositionPosition, m_frameRate.AverageTimePerFrame, VideoPositionRoundingMode.ToNearestFrame);

          SetPosition(newCompositionPosition, positioningMode);
        }
      }

      /// <summary>
      /// Moves every track to the given composition position. Tracks that start later
      /// are parked at their beginning.
      /// </summary>
      public void SetPosition(long position, PositioningMode positioningMode)
      {
        m_composerPosition = position;

        for (int videoIndex = 0; videoIndex < MAX_VIDEOS; videoIndex++)
        {
          long trackStart = m_trackInfos[videoIndex].TrackStart;
          long trackEnd = m_trackInfos[videoIndex].TrackEnd;

          if ((position >= trackStart) && (position < trackEnd))
          {
            long videoPosition = position - trackStart;
            m_videoElements[videoIndex].SetPosition(videoPosition, positioningMode);
          }
          else if (position < trackStart)
          {
            m_videoElements[videoIndex].SetPosition(0, PositioningMode.Precise);
          }
        }
      }

      public bool SupportsNativeStepping
      {
        get { return m_platformVideoCapabilites.SupportsNativeStepping; }
      }


      public bool SupportsPreloading
      {
        get { return m_platformVideoCapabilites.SupportsPreloading; }
      }

      public bool IsSingleton
      {
        get { return m_platformVideoCapabilites.IsSingleton; }
      }

      public int MaxConnectedCount
      {
        get { return m_platformVideoCapabilites.MaxConnectedCount; }
      }

      public int MaxIncompleteCount
      {
        get { return m_platformVideoCapabilites.MaxIncompleteCount; }
      }

      public long CorrectionForPositioning
      {
        get { return m_platformVideoCapabilites.CorrectionForPositioning; }
      }
      public bool HasVariableDuration
      {
        get { return false; }
      }

      public Renmevik.Component.Media.MediaPathList Source
      {
        get
        {
          return m_source;
        }
        set
        {
          // Assigning a list that compares equal with == does nothing, so the players are not
          // reloaded.
          if (m_source == value)
            return;

          if (value == null)
          {
            for (int videoIndex = 0; videoIndex < MAX_VIDEOS; videoIndex++)
              m_videoElements[videoIndex].Source = null;

            m_source = null;
          }
          else
          {
            // A non-null source must hold exactly two media. Media i becomes a one-item
            // MediaPathList given to player i, so the source order decides which player plays
            // which media.
            if (value.MediaCount != MAX_VIDEOS)
              throw new NotSupportedException("Only compositions of two media are supported.");

            m_source = value;

            for (int videoIndex = 0; videoIndex < MAX_VIDEOS; videoIndex++)
            {
              MediaPathList mediaPathList = new MediaPathList(m_source.GetId(videoIndex), m_source.GetPath(videoIndex));
              m_videoElements[videoIndex].Source = mediaPathList;
            }
          }
        }
      }

      public bool IsVisible
      {
        get
        {
          return m_isVisible;
        }
        set
        {
          m_isVisible = value;
        }
      }

      public bool AutoPlay
      {
        get { return false; }
      }

      /// <summary>
      /// When the two states differ they are merged by priority: Error, then Opening, then
      /// EndOfStreamReached, then Playing. After that comes any other state that is not Paused,
      /// with track 0 first. For example, Playing with Paused gives Playing, and Opening with Error
      /// gives Error.
      /// </summary>
      public TransportState TransportState
      {
        get
        {
          TransportState transportState0 = m_videoElements[0].TransportState;
          TransportState transportState1 = m_videoElements[1].TransportState;

          if (transportState0 == transportState1)
            return transportState0;

          // the order of these checks is important
          if (transportState0 == Component.Media.TransportState.Error || transportState1 == Component.Media.TransportState.Error)
            return Component.Media.TransportState.Error;

          if (transportState0 == Component.Media.TransportState.Opening || transportState1 == Component.Media.TransportState.Opening)
            return Component.Media.TransportState.Opening;

          if (transportState0 == Component.Media.TransportState.EndOfStreamReached || transportState1 == Component.Media.TransportState.EndOfStreamReached)
            return Component.Media.TransportState.EndOfStreamReached;

          if (transportState0 == Component.Media.TransportState.Playing || transportState1 == Component.Media.TransportState.Playing)
            return Component.Media.TransportState.Playing;

          if (transportState0 != Component.Media.TransportState.Paused)
            return transportState0;

          if (transportState1 != Component.Media.TransportState.Paused)
            return transportState1;

          return Component.Media.TransportState.Paused;
        }
      }

      /// <summary>
      /// While a track plays, the composition position is computed from it. For example, if track 1
      /// starts at 5000 and is at 200, the result is 5200. Track 0 is preferred when both are
      /// playing. With neither playing, the last stored m_composerPosition is returned, and the
      /// track infos are not read.
      /// </summary>
      public long Position
      {
        get
        {
          int videoIndex = -1;
          if (m_videoElements[0].TransportState == TransportState.Playing)
          {
            videoIndex = 0;
          }
          else if (m_videoElements[1].TransportState == TransportState.Playing)
          {
            videoIndex = 1;
          }
          else
          {
            return m_composerPosition;
          }

          long videoPosition = m_videoElements[videoIndex].Position;
          long compositionPosition = m_trackInfos[videoIndex].TrackStart + videoPosition;
          return compositionPosition;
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
          return m_volume;
        }
        set
        {
          m_volume = value;

          for (int videoIndex = 0; videoIndex < MAX_VIDEOS; videoIndex++)
            m_videoElements[videoIndex].Volume = value;
        }
      }

      public double DownloadProgress
      {
        get { return 0; }
      }

      public double DownloadProgressOffset
      {
        get { return 0; }
      }

      public double BufferingProgress
      {
        get { return 0; }
      }

      public long BufferingTime
      {
        get { return 0; }
      }

      public double PlaybackRate
      {
        // Only track 0 is read; the setter always writes the same value to both tracks.
        get { return m_videoElements[0].PlaybackRate; }
        set
        {
          m_videoElements[0].PlaybackRate = value;
          m_videoElements[1].PlaybackRate = value;
        }
      }

      public FrameRate FrameRate
      {
        get { return m_frameRate; }
        set { m_frameRate = value; }
      }

      /// <summary>
      /// Not supported by the composition: the tracks are placed through SetTrackRect.
      /// </summary>
      /// <param name="rect">The rect.</param>
      /// <param name="clipRect">The clip rect.</param>
      public void SetRect(Renmevik.Math.Rect2 rect, Renmevik.Math.Rect2 clipRect)
      {
        throw new NotSupportedException();
      }


      public View VideoView
      {
        get { return m_videoView; }
        set { m_videoView = value; }
      }

      public ViewGroup Anchor
      {
        get { return m_anchor; }
        set { m_anchor = value; }
      }

      public bool IsReady
      {
        get { return m_isReady; }
        set { m_isReady = value; }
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
        m_compositionStart = compositionStart;
        m_compositionEnd = compositionEnd;
      }

      public void SetCompositionRect(Renmevik.Math.Rect2 renderViewPort, Renmevik.Math.Rect2 renderViewBox, Renmevik.Math.Rect2 compositionRect, Renmevik.Math.Matrix3 currentCumulativeTransform)
      {
        m_renderViewPort = renderViewPort;
        m_renderViewBox = renderViewBox;
        m_compositionRect = compositionRect;
        return;
      }

      /// <summary>
      /// Returns false when no slot is available for the media id. The first range set for a track
      /// replaces the MinValue placeholder without seeking. A later change of start re-seeks every
      /// track to the stored composition position. For example, if the start moves from 0 to 2000
      /// at composition time 6000, this track seeks to 4000.
      /// </summary>
      public bool SetTrackRange(string mediaId, long trackStart, long trackEnd)
      {
        TrackInfo trackInfo = GetTrackInfo(mediaId);

        if (trackInfo == null)
          return false;

        long newCompositionPosition = System.Int64.MinValue;  // leave the current one
        if (trackStart != trackInfo.TrackStart && trackInfo.TrackStart != System.Int64.MinValue)
        {
          // new track. snap to it at the old current local position time
          newCompositionPosition = m_composerPosition;
        }

        trackInfo.TrackStart = trackStart;
        trackInfo.TrackEnd = trackEnd;

        if (newCompositionPosition != System.Int64.MinValue)
          SetPosition(newCompositionPosition, Component.Media.PositioningMode.Optimal);

        return true;
      }

      public bool SetTrackRect(string mediaId, Renmevik.Math.Rect2 trackRect, Renmevik.Math.Rect2 clipRect, Renmevik.Math.Matrix3 currentCumulativeTransform)
      {
        TrackInfo trackInfo = GetTrackInfo(mediaId);

        if (trackInfo == null)
          return false;

        trackInfo.TrackRect = trackRect;
        trackInfo.ClipRect = clipRect;
        trackInfo.CurrentCumulativeTransform = currentCumulativeTransform;

        return true;
    
      }

      /// <summary>
      /// Slots are claimed in the order media ids are first seen. The first unknown id fills slot
      /// 0, the next fills slot 1, and a third distinct id gets null. Because slot i pairs with
      /// player i, this call order decides which player a media id drives.
      /// </summary>
      private TrackInfo GetTrackInfo(string mediaId)
      {
        // this version relies on the fact that there are only two videos in the whole application
        for (int i = 0; i < MAX_VIDEOS; i++ )
        {
            if (m_trackInfos[i] == null)
            {
                m_trackInfos[i] = new TrackInfo(mediaId);
            }
            if (mediaId == m_trackInfos[i].MediaId)
            {
                return m_trackInfos[i];
            }
        }

        // error
        try
        {
            // The exception is thrown and caught only so the error goes to the debug output.
            throw new Exception();
        }
        catch (Exception)
        {
            System.Diagnostics.Debug.WriteLine("CompositionVideoElement::SetTrackRange ERROR - was it youtube?");
        }

        return null;
      }

      #endregion
   
     #region private: Events from video elements

      private void VideoElement_MediaOpened(object sender, VideoEventArgs e)
      {
        if (MediaOpened != null)
        {
          MediaOpened(this, e);
        }
      }

      private void VideoElement_MediaFailed(object sender, VideoExceptionEventArgs e)
      {
        if (MediaFailed != null)
        {
          MediaFailed(this, e);
        }
      }

      /// <summary>
      /// Starts as Error, so the first state change can never count as a change from Playing to
      /// Paused.
      /// </summary>
      private TransportState m_lastTransportState = TransportState.Error;
      /// <summary>
      /// Compares the merged state of both tracks, not the sender's own state, with the previous
      /// merged state. Realignment therefore runs once when the composition as a whole stops
      /// playing, and before subscribers are notified.
      /// </summary>
      private void VideoElement_TransportStateChanged(object sender, VideoEventArgs e)
      {
        TransportState newTransportState = TransportState;

        TransportState lastTransportState = m_lastTransportState;
        m_lastTransportState = newTransportState;

        Logger.Log(string.Format("VideoElement_TransportStateChanged   last={0} new={1}"
          , lastTransportState
          , newTransportState));
        if ((newTransportState == TransportState.Paused)
          && (lastTransportState == TransportState.Playing))
        {
          // we just transitionned from playing to paused. This is a good opportunity 
          // to used the PoorMansSnapshot idea to resynch to the exact frame we need.

          Logger.Log("VideoElement_TransportStateChanged BEFORE ResynchronizeTracksAfterPlayingIfRequired");
          ResynchronizeTracksAfterPlayingIfRequired();
          Logger.Log("VideoElement_TransportStateChanged AFTER ResynchronizeTracksAfterPlayingIfRequired");
        }

        Logger.Log("VideoElement_TransportStateChanged before notifying clients");

        if (TransportStateChanged != null)
        {
          TransportStateChanged(this, e);
        }

        Logger.Log("VideoElement_TransportStateChanged after notifying clients");
      }

      private void VideoElement_VideoPositionChanged(object sender, VideoEventArgs e)
      {
          // Any sender other than element 0 is treated as track 1.
          int videoIndex = (sender == m_videoElements[0]) ? 0 : 1;

          DoVideoPositionChanged(videoIndex);

          if (VideoPositionChanged != null)
          {
            VideoPositionChanged(this, e);
          }
      }

      private void VideoElement_EndOfStreamReached(object sender, VideoEventArgs e)
      {
          int videoIndex = (sender == m_videoElements[0]) ? 0 : 1;

          long compositionPosition = Position;

        // only fire EOSR on the sender if the composition is not trimmed
        if (((m_trackInfos[0].TrackEnd == m_trackInfos[1].TrackEnd) && (videoIndex == 0))
                    // the current self track is still the longest one in the composition...
                    || (m_trackInfos[videoIndex].TrackEnd > m_trackInfos[1-videoIndex].TrackEnd))
        {
          if (EndOfStreamReached != null)
          {
            EndOfStreamReached(this, null);
          }
        }
      }

      /// <summary>
      /// Nothing to do with that
      /// signal.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The event arguments.</param>
      private void VideoElement_PositioningModeChanged(object sender, EventArgs e)
      {

      }
      #endregion
     #region private data

      private Renmevik.Component.Media.MediaPathList m_source = null;
      private bool m_isVisible = false;
      private double m_volume = 0;
      private FrameRate m_frameRate;

      #region platform specific rendering objects
      private View m_videoView;
      private ViewGroup m_anchor;
      #endregion


      private bool m_isReady = false;

      private long m_compositionStart;
      private long m_compositionEnd;

      private Renmevik.Math.Rect2 m_renderViewPort;
      private Renmevik.Math.Rect2 m_renderViewBox;
      private Renmevik.Math.Rect2 m_compositionRect;
      #endregion


      #region Track private data
      /// <summary>
      /// Several members index tracks 0 and 1 directly, and Source rejects other media counts, so
      /// the code depends on this being 2.
      /// </summary>
      private const int MAX_VIDEOS = 2;
      private ExtractorVideoElement[] m_videoElements = new ExtractorVideoElement[MAX_VIDEOS];

      private CompositionVideoElement.TrackInfo[] m_trackInfos = new CompositionVideoElement.TrackInfo[MAX_VIDEOS];

      private PlatformVideoCapabilites m_platformVideoCapabilites = new PlatformVideoCapabilites();

      private int m_trackVideoElementCount = 0;

      private VideoSurfaceType m_videoSurfaceType;

      // aggregated playback state
      private bool m_isPlaying = false;

      // position in local playlist coordinates
      private long m_composerPosition = 0;

      // cache the master player for the getPosition method
      private int m_currentTrackIndexForGetPosition = 0;

      #endregion

  }
}
