/*
 * Wraps a Silverlight MediaElement so the rest of the media component can drive it through
 * IVideoElement. Both constructors subscribe to the player's routed events, and each handler
 * re-raises them as the matching VideoEventHandler events with this wrapper as sender. Playback
 * calls, position, duration, volume and progress are passed through to the player, and times are
 * converted between seconds and reference time by TimeConversion. Capability queries are answered
 * by a PlatformVideoCapabilites instance that each constructor creates. DisposeDerived detaches
 * the handlers and drops the player, after which only TransportState and Duration still guard
 * against the missing element.
 */
extern alias silverlight;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;

using Renmevik.Common;

using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using MediaElement = silverlight::System.Windows.Controls.MediaElement;

namespace Renmevik.Component.WebMedia
{
    public class WebVideoElement : DisposableObject, IVideoElement
    {
        /// <summary>
        /// The wrapped player; it is set by a constructor and becomes null in DisposeDerived.
        /// </summary>
        MediaElement m_videoElement = null;
        /// <summary>
        /// The last list accepted by the Source setter; it stays null until a source is assigned,
        /// including when the player-taking constructor is used.
        /// </summary>
        MediaPathList m_source = null;

        IPlatformVideoCapabilities m_platformVideoCapabilities = null;

        #region Events

        public event VideoEventHandler MediaReady;
        public event VideoEventHandler MediaOpened;
        public event VideoExceptionEventHandler MediaFailed;
        public event VideoEventHandler TransportStateChanged;
        public event VideoEventHandler BufferingProgressChanged;
        public event VideoEventHandler DownloadProgressChanged;

        #endregion

        #region Ctors/Dtor

        /// <summary>
        /// Creates its own player that starts collapsed, muted, uniformly stretched and with three
        /// seconds of buffering, so nothing shows or sounds until a caller sets IsVisible and
        /// Volume.
        /// </summary>
        public WebVideoElement()
        {
            m_videoElement = new MediaElement();
            m_source = null;
            m_videoElement.Stretch = Stretch.Uniform;
            m_videoElement.Visibility = Visibility.Collapsed;
            m_videoElement.BufferingTime = TimeSpan.FromSeconds(3.0);
            m_videoElement.Volume = 0.0;
            m_platformVideoCapabilities = new PlatformVideoCapabilites();

            // AutoPlay always returns true, so the player starts playing as soon as a source
            // opens.
            m_videoElement.AutoPlay = AutoPlay;

            m_videoElement.MediaOpened += new RoutedEventHandler(m_videoElement_MediaOpened);
            m_videoElement.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(m_videoElement_MediaFailed);
            m_videoElement.BufferingProgressChanged += new RoutedEventHandler(m_videoElement_BufferingProgressChanged);
            m_videoElement.DownloadProgressChanged += new RoutedEventHandler(m_videoElement_DownloadProgressChanged);
            m_videoElement.CurrentStateChanged += new RoutedEventHandler(m_videoElement_CurrentStateChanged);
        }

        /// <summary>
        /// Wraps a player created elsewhere and keeps that player's stretch, visibility, volume and
        /// buffering settings; only AutoPlay is overwritten.
        /// </summary>
        public WebVideoElement(MediaElement videoElement)
        {
            m_videoElement = videoElement;
            m_platformVideoCapabilities = new PlatformVideoCapabilites();

            m_videoElement.AutoPlay = AutoPlay;

            m_videoElement.MediaOpened += new RoutedEventHandler(m_videoElement_MediaOpened);
            m_videoElement.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(m_videoElement_MediaFailed);
            m_videoElement.BufferingProgressChanged += new RoutedEventHandler(m_videoElement_BufferingProgressChanged);
            m_videoElement.DownloadProgressChanged += new RoutedEventHandler(m_videoElement_DownloadProgressChanged);
            m_videoElement.CurrentStateChanged += new RoutedEventHandler(m_videoElement_CurrentStateChanged);
        }

        /// <summary>
        /// Detaches all five handlers so the player no longer calls back into this disposed
        /// wrapper. Freshly created delegates remove the earlier ones because delegates with the
        /// same target and method compare equal.
        /// </summary>
        protected override void DisposeDerived()
        {
            m_videoElement.MediaOpened -= new RoutedEventHandler(m_videoElement_MediaOpened);
            m_videoElement.MediaFailed -= new EventHandler<ExceptionRoutedEventArgs>(m_videoElement_MediaFailed);
            m_videoElement.BufferingProgressChanged -= new RoutedEventHandler(m_videoElement_BufferingProgressChanged);
            m_videoElement.DownloadProgressChanged -= new RoutedEventHandler(m_videoElement_DownloadProgressChanged);
            m_videoElement.CurrentStateChanged -= new RoutedEventHandler(m_videoElement_CurrentStateChanged);

            m_videoElement = null; 
        }

        #endregion

        #region public MediaElement VideoElement 

        public MediaElement VideoElement
        {
            get
            {
                return m_videoElement;
            }
        }

        #endregion

        #region IVideoElement members

        public void Play()
        {
            m_videoElement.Play(); 
        }

        public void Pause()
        {
            m_videoElement.Pause(); 
        }

        public void StepFields(long nFields, PositioningMode positioningMode)
        {
            if (!SupportsNativeStepping)
                return;
        }

        /// <summary>
        /// The positioning mode is ignored, and the position goes straight to the Position setter.
        /// </summary>
        public void SetPosition(long position, PositioningMode positioningMode)
        {
            Position = position;
        }

        /// <summary>
        /// This and the following capability properties read the PlatformVideoCapabilites object
        /// without consulting the player.
        /// </summary>
        public bool SupportsNativeStepping
        {
            get
            {
                return m_platformVideoCapabilities.SupportsNativeStepping; 
            }
        }

        public bool SupportsPreloading
        {
            get
            {
                return m_platformVideoCapabilities.SupportsPreloading; 
            }
        }

        public bool IsSingleton
        {
            get
            {
                return m_platformVideoCapabilities.IsSingleton; 
            }
        }

        public int MaxConnectedCount
        {
            get
            {
                return m_platformVideoCapabilities.MaxConnectedCount; 
            }
        }

        public int MaxIncompleteCount
        {
            get
            {
                return m_platformVideoCapabilities.MaxIncompleteCount; 
            }
        }

        public long CorrectionForPositioning
        {
            get
            {
                return m_platformVideoCapabilities.CorrectionForPositioning; 
            }
        }

        /// <summary>
        /// The media is a file of fixed length.
        /// </summary>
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
                return m_source;
            }
            set
            {
                // A list flagged IsMedialess is rejected with an exception, but null is allowed
                // and clears the player.
                if ((value != null) && value.IsMedialess)
                {
                    throw new MediaComponentException("WebVideoElement.SetSource: value != null && value.IsMedialess");
                }

                // Assigning the same list instance, or one that Equals the current list, returns
                // early, so the player is not reloaded and playback is not restarted.
                if (m_source != null && m_source == value)
                {
                    return;
                }
                if (value != null && m_source != null && m_source.Equals(value))
                {
                    return;
                }
                m_source = value;

                // Currently, the web media component only supports setting the first source in the MediaPathList
                if ((m_source != null) && (m_source.MediaCount > 0))
                {
                    String path = m_source.GetPath(0);
                    // System.Uri(string) throws UriFormatException when the path is not an
                    // absolute URI, and by then m_source already holds the new list.
                    m_videoElement.Source = new System.Uri(path);
                }
                else
                {
                    m_videoElement.Source = null;
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                // Only Visible counts as shown, and the setter writes only Visible or Collapsed.
                return m_videoElement.Visibility == Visibility.Visible;
            }
            set
            {
                m_videoElement.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public bool AutoPlay
        {
            get
            {
                return true; 
            }
        }

  
        /// <summary>
        /// Five player states map one-to-one onto TransportState values of the same name.
        /// </summary>
        public TransportState TransportState
        {
            get
            {
                // A disposed wrapper has no player; it reports Closed instead of throwing.
                var mediaElementState = m_videoElement != null ? m_videoElement.CurrentState : MediaElementState.Closed;
                var ts = TransportState.Unknown;
                // Any state not listed here, such as Opening or AcquiringLicense, reports Unknown.
                switch (mediaElementState)
                {
                    case MediaElementState.Buffering:
                        ts = TransportState.Buffering;
                        break;
                    case MediaElementState.Closed:
                        ts = TransportState.Closed;
                        break;
                    case MediaElementState.Paused:
                        ts = TransportState.Paused;
                        break;
                    case MediaElementState.Playing:
                        ts = TransportState.Playing;
                        break;
                    case MediaElementState.Stopped:
                        ts =  TransportState.Stopped;
                        break;
                    default:
                        break;
                }
                return ts;
            }
        }
        public long Position
        {
            get
            {
                // The player's TimeSpan position goes through double seconds into reference time,
                // and the setter reverses this path, so any rounding comes from TimeConversion and
                // double precision.
                double dPosition = (double)m_videoElement.Position.TotalSeconds;
                long lPosition = TimeConversion.SecondsToReferenceTime(dPosition);
                return lPosition;
            }
            set
            {
                double dPosition = TimeConversion.ReferenceTimeToSeconds(value);
                m_videoElement.Position = TimeSpan.FromSeconds(dPosition);
            }
        }

        public long Duration
        {
            get
            {
                // After disposal there is no player, so 0 is returned instead of throwing.
                if (m_videoElement != null)
                {
                    Duration duration = m_videoElement.NaturalDuration;
                    // NaturalDuration has no TimeSpan before media opens or when it is Automatic
                    // or Forever, and 0 is reported in those cases.
                    if (duration.HasTimeSpan)
                    {
                        double dPosition = (double)m_videoElement.NaturalDuration.TimeSpan.TotalSeconds;

                        long lPosition = TimeConversion.SecondsToReferenceTime(dPosition);
                        return lPosition;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
        }

        public double Volume
        {
            get
            {
                return m_videoElement.Volume;
            }
            set
            {
                // The value is passed through without range checks, so limits are those of the
                // player's Volume property.
                m_videoElement.Volume = value;
            }
        }

        public double DownloadProgress
        {
            get
            {
                return m_videoElement.DownloadProgress;
            }
        }

        /// <summary>
        /// Returns the offset, in the range [0.0f, 1.0f], of the download progress of the underlying media
        /// </summary>
        public double DownloadProgressOffset
        {
            get
            {
                return m_videoElement.DownloadProgressOffset;
            }
        }

        /// <summary>
        /// Returns a value, in the range [0.0f, 1.0f], that indicates the buffering progress of the underlying media
        /// </summary>
        public double BufferingProgress
        {
            get
            {
                return m_videoElement.BufferingProgress;
            }
        }

        /// <summary>
        /// Gets the current buffering time of MediaElement.
        /// </summary>
        public long BufferingTime
        {
            get
            {
                // Reference time
                return TimeConversion.SecondsToReferenceTime(m_videoElement.BufferingTime.TotalSeconds);
            }
        }

        public System.Windows.Threading.Dispatcher Dispatcher
        {
            get
            {
                // The player's dispatcher is exposed so callers can marshal work onto the thread
                // that owns the element.
                return m_videoElement.Dispatcher;
            }
        }

        public double PlaybackRate
        {
            get
            {
                return 1.0;
            }
            set
            {
                // This is not supported in Silverlight (or the Web Media Component)
                // Note: Setting the playback rate to anything other than 1.0 should be the same as 
                //       setting it to 1.0 according to the IVideoElement spec.
            }
        }

        public FrameRate FrameRate
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                // If media file(s) do not specify frame rate, this should be called to specify the frame rate of the media
                // Otherwise, this should not be called since it is not supported on this platform. 
            }
        }

        #endregion

        #region Video Event Handling

        /// <summary>
        /// The re-raised progress, state and open events all receive the value returned here as
        /// their event arguments.
        /// </summary>
        VideoEventArgs CreateVideoEventArgs()
        {
            return null;
        }

        /// <summary>
        /// Each failure is marked ShouldRetry, so consumers reading that flag will try again no
        /// matter what the player's error was.
        /// </summary>
        VideoExceptionEventArgs CreateVideoExceptionEventArgs(Exception ex)
        {
            VideoExceptionEventArgs ret = new VideoExceptionEventArgs();
            ret.ErrorException = ex;
            ret.ShouldRetry = true;
            return ret;
        }

        #region m_videoElement events

        /// <summary>
        /// Each handler copies nothing from the routed event and only forwards when a subscriber
        /// exists, so events raised with no subscribers are dropped.
        /// </summary>
        void m_videoElement_MediaOpened(object sender, RoutedEventArgs e)
        {
            if (MediaOpened != null)
            {
                MediaOpened(this, CreateVideoEventArgs());
            }
        }

        void m_videoElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            if (MediaFailed != null)
            {
                // Every player failure is reported as a source error with an empty message, and
                // the player's own exception is kept as the inner exception. The wrapper exception
                // is built only when someone is listening.
                MediaFailedException ex = new MediaFailedException(MediaFailedErrorType.MediaFailedSourceError, "", e.ErrorException);
                MediaFailed(this, CreateVideoExceptionEventArgs(ex));
            }
        }

        void m_videoElement_BufferingProgressChanged(object sender, RoutedEventArgs e)
        {
            if (BufferingProgressChanged != null)
            {
                BufferingProgressChanged(this, CreateVideoEventArgs());
            }
        }

        void m_videoElement_DownloadProgressChanged(object sender, RoutedEventArgs e)
        {
            if (DownloadProgressChanged != null)
            {
                DownloadProgressChanged(this, CreateVideoEventArgs());
            }
        }

        /// <summary>
        /// The player's CurrentStateChanged becomes TransportStateChanged, and subscribers read the
        /// mapped value through the TransportState property.
        /// </summary>
        void m_videoElement_CurrentStateChanged(object sender, RoutedEventArgs e)
        {
            if (TransportStateChanged != null)
            {
                TransportStateChanged(this, CreateVideoEventArgs());
            }
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Exposes the FrameworkElement behind a visual object. WebVideoElement does not implement it
    /// and gives access to its player through VideoElement.
    /// </summary>
    public interface IVisualObjectInternal
    {
        FrameworkElement FrameworkElement { get; } 
    }
}
