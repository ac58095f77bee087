using System;
using System.ComponentModel;
using Android.Content;
using Android.Util;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Media;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
	/// JogWheel dedicated for navigating compositions: it relies on the VideoPlayerViewModel.
	/// It takes into account the eventual delay: it enables to actually seek in video when preview is disabled.
	/// </summary>
    public class CompositionJogWheel : JogWheel
    {
        #region variables

        IVideoPlayerViewModel m_videoPlayerViewModel;
        IPresenterItemSector m_lastSpecialsector;

        Renmevik.Common.LastActionDispatcherTimer m_seekTimer = new Renmevik.Common.LastActionDispatcherTimer();
        int m_nFrames;

        #endregion

        #region constructors

        public CompositionJogWheel (Context context) : base (context)
		{
		}

		public CompositionJogWheel (Context context, IAttributeSet attrs) : base (context, attrs)
		{
		}

		public CompositionJogWheel (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
		}

        protected CompositionJogWheel(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion

        #region public members

        public int DelayMS { get; set; }

        #endregion

        #region properties

        protected override double Duration
        {
            get
            {
                if (m_videoPlayerViewModel != null)
                {
                    var section = m_videoPlayerViewModel.CurrentSection;
					if (section != null)
						return TimeConversion.ReferenceTimeToSeconds (section.CueOut - section.CueIn);
                }
                // With no view model or current section, the wheel works on a fixed 5 second span.
                return 5;
            }
        }

        protected override long Position
        {
            get
            {
				if (m_videoPlayerViewModel == null) 
					return 0;
					
				return m_videoPlayerViewModel.VideoPosition;
			}
		}

        #endregion

        #region overridden members
		
		protected override void Step (int nframes)
		{
			if (m_videoPlayerViewModel == null)
				return;
			
			// Multiplay is turned off before every step, whether or not a delay applies.
			if (m_videoPlayerViewModel.IsMultiPlay) {
				// NB: when the preview is enabled, the embedded seek bar could be more finely
				// controlled in multiplay due to the decimation factor. To keep an homogeneous 
				// behavior, we disable the multiplay regardless of the enabled preview.
				m_videoPlayerViewModel.IsMultiPlay = false;
			}

			if (DelayMS <= 0) {
				// Seeking without delay: the decimation is simply forced to 1x.
				m_videoPlayerViewModel.StepFrames (nframes, 
												PositioningMode.ExactCanceled);
			} else {
				// Frames add up across calls so a burst of turns becomes one seek once the wheel
				// has been idle for DelayMS.
				m_nFrames += nframes;

				// Wait until the seek button is not touched DelayMS
				m_seekTimer.TimedInvoke (DelayMS, () =>
				{
					if (m_videoPlayerViewModel != null)
						m_videoPlayerViewModel.StepFrames (m_nFrames, 
															PositioningMode.ExactCanceled);
					// Reset after the deferred step so the next burst starts from zero; this runs
					// even when the view model was cleared meanwhile.
					m_nFrames = 0;
				});
			}
		}
		
		public IVideoPlayerViewModel VideoPlayerViewModel {
            private get { return m_videoPlayerViewModel; }
            set
            {
                if (m_videoPlayerViewModel != null) m_videoPlayerViewModel.PropertyChanged -= VideoPlayerViewModel_PropertyChanged;
                m_videoPlayerViewModel = value;
                if (m_videoPlayerViewModel != null) m_videoPlayerViewModel.PropertyChanged += VideoPlayerViewModel_PropertyChanged;
            }
        }
        #region VideoPlayerViewModel property changed

        private void VideoPlayerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "SectionDuration"))
            {
            }
			else if (BindableObject.IsProperty (sender, e, "IsPlaying")) {
				// The wheel is disabled when playback starts but is not enabled again when it
				// stops.
				if (m_videoPlayerViewModel.IsPlaying == true) {
					m_enabled = false;
				}
			}
			else if (BindableObject.IsProperty(sender, e, "VideoPosition"))
			{
				long position = m_videoPlayerViewModel.VideoPosition;
				// A jump back to 0 from a positive position counts as the clip ending; this is
				// ignored while dragging, since the user may scrub to the start.
				if (position == 0 && m_lastVideoPosition > 0 && ! m_dragging) {
					//when the video ends, the jogwheel is disabled
					//except if it is dragging (user scratching)
					m_enabled = false;
				}
				m_lastVideoPosition = position;
			}
		}

		#endregion

		protected override void OnJogWheelDraggingStarted ()
		{            
			// Remember the sector the drag started in so OnJogWheelScrolled can tell entering a
			// special sector from leaving one. With no view model, no sector is remembered.
			m_lastSpecialsector = m_videoPlayerViewModel != null ? m_videoPlayerViewModel.SpecialSector : null;
			base.OnJogWheelDraggingStarted ();
			
			UpdateJoggingState ();
		}

		protected override void OnJogWheelDraggingEnded ()
		{
			base.OnJogWheelDraggingEnded ();			

			UpdateJoggingState ();
		}

		protected override void OnJogWheelScrolled ()
		{
			// It is not a good idea to scroll to a special sector because this
			// special sector is about to end. However, we must allow scrolling
			// out of the special sector.
			// ex. video is in data zone, user is scrolling backwards to
			// get in video zone : it must not get stuck in data zone border.

			if (m_videoPlayerViewModel == null)
				return;

			var specialSector = m_videoPlayerViewModel.SpecialSector;
			// Only entering a special sector from outside stops the wheel; scrolling while already
			// in one goes on.
			if (specialSector != null && m_lastSpecialsector == null) {
				m_enabled = false;
				return;
			}

			base.OnJogWheelScrolled();
            // Updated only after a scroll is allowed, so the entering check compares with the last
            // accepted sector.
            m_lastSpecialsector = specialSector;
		}

		void UpdateJoggingState ()
		{			
            // Reports the drag state so the view model knows the user is jogging; it runs after
            // the base handler has updated m_dragging.
            if (m_videoPlayerViewModel != null)
                m_videoPlayerViewModel.IsJogging = m_dragging;
		}
        #endregion
    }
}
