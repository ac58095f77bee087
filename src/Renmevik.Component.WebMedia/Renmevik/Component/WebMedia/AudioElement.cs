/*
 * Forwards every playback call and property straight to one MediaElement. It converts positions
 * and durations from seconds to reference time. The element is owned by this object and belongs to
 * at most one Panel at a time. It is attached when the object is built and moved each time the
 * composition view reports a new container. DisposeDerived first removes the subscriptions that
 * could re-attach the element or raise events, then clears the media and takes the element out of
 * the tree.
 */
extern alias silverlight;
using System;
using System.Windows;
using System.Windows.Controls;
using Renmevik.Common;
using Renmevik.Component.Media;
using MediaElement = silverlight::System.Windows.Controls.MediaElement;

namespace Renmevik.Component.WebMedia
{
    /// <summary>
    /// Plays one audio clip on a MediaElement kept in the composition view's audio player
    /// container (a media element plays only inside the visual tree); it follows the view when
    /// the container is replaced.
    /// </summary>
    public class AudioElement : DisposableObject, IAudioElement
    {
        private ICompositionView m_compositionView;
        private MediaElement m_mediaElement;

        public AudioElement(ICompositionView compositionView)
        {
            m_compositionView = compositionView;
            m_mediaElement = new MediaElement();
            // Collapsed, the element takes no space in the container's layout and still plays
            // sound.
            m_mediaElement.Visibility = Visibility.Collapsed;
            m_mediaElement.MediaEnded += m_mediaElement_MediaEnded;
            m_mediaElement.MediaFailed += m_mediaElement_MediaFailed;
            // Subscribing before the first attach means a container that appears later still
            // receives the element.
            m_compositionView.AudioPlayerContainerChanged += compositionView_AudioPlayerContainerChanged;
            AttachToContainer();
        }

        protected override void DisposeDerived()
        {
            // Unsubscribing from the view comes first so that a container change during teardown
            // cannot add the element back.
            m_compositionView.AudioPlayerContainerChanged -= compositionView_AudioPlayerContainerChanged;
            m_mediaElement.MediaEnded -= m_mediaElement_MediaEnded;
            m_mediaElement.MediaFailed -= m_mediaElement_MediaFailed;
            // The media is cleared while the element is still in the tree.
            m_mediaElement.Source = null;
            DetachFromContainer();
            // After disposal, any member that touches the element throws a NullReferenceException.
            m_mediaElement = null;
            m_compositionView = null;
        }

        #region IAudioElement

        public event AudioExceptionEventHandler MediaFailed;
        public event AudioEventHandler MediaEnded;

        public void Play()
        {
            m_mediaElement.Play();
        }

        public void Pause()
        {
            m_mediaElement.Pause();
        }

        public void Stop()
        {
            m_mediaElement.Stop();
        }

        public Uri Source
        {
            get { return m_mediaElement.Source; }
            set { m_mediaElement.Source = value; }
        }

        public bool AutoPlay
        {
            get { return m_mediaElement.AutoPlay; }
            set { m_mediaElement.AutoPlay = value; }
        }

        public double Volume
        {
            get { return m_mediaElement.Volume; }
            set { m_mediaElement.Volume = value; }
        }

        /// <summary>
        /// In reference time.
        /// </summary>
        public long Position
        {
            // Converts the element's position in seconds to reference time.
            get { return TimeConversion.SecondsToReferenceTime(m_mediaElement.Position.TotalSeconds); }
        }

        /// <summary>
        /// In reference time; 0 while the length of the media is not known.
        /// </summary>
        public long Duration
        {
            get
            {
                Duration duration = m_mediaElement.NaturalDuration;
                // HasTimeSpan is false while the duration is still Automatic, or when it is
                // Forever; both cases give 0.
                return duration.HasTimeSpan ? TimeConversion.SecondsToReferenceTime(duration.TimeSpan.TotalSeconds) : 0;
            }
        }

        #endregion

        private void AttachToContainer()
        {
            // An element can have only one parent, so it leaves its old panel before being added
            // to the new one.
            DetachFromContainer();
            // A container that is null or not a Panel leaves the element out of the tree, so it
            // cannot play until a Panel container is reported.
            Panel container = m_compositionView.AudioPlayerContainer as Panel;
            if (container != null)
            {
                container.Children.Add(m_mediaElement);
            }
        }

        private void DetachFromContainer()
        {
            // Uses the element's actual parent, because the view may already report a different
            // container.
            Panel parent = m_mediaElement.Parent as Panel;
            if (parent != null)
            {
                parent.Children.Remove(m_mediaElement);
            }
        }

        private void compositionView_AudioPlayerContainerChanged(ICompositionView sender)
        {
            AttachToContainer();
        }

        private void m_mediaElement_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Without subscribers, the element's end of media is dropped.
            if (MediaEnded != null)
            {
                MediaEnded(this, new AudioEventArgs());
            }
        }

        private void m_mediaElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            if (MediaFailed != null)
            {
                AudioExceptionEventArgs args = new AudioExceptionEventArgs();
                // Only the element's exception is passed on; the routed event's other data is not.
                args.ErrorException = e.ErrorException;
                MediaFailed(this, args);
            }
        }
    }
}
