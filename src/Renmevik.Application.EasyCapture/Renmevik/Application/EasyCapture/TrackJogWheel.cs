/*
 * A jog wheel bound to a single video track, where scrolling shifts that track's Start within the
 * composition. It reports the composition span, converted to seconds, as its duration and the
 * track's Start as its position. The track model is assigned from outside through
 * VideoTrackViewModel. When Start drops back to 0 from a positive value outside a drag, the wheel
 * disables itself.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture
{
	public class TrackJogWheel : JogWheel
	{
		#region Member Variables

        IVideoTrackViewModel m_videoTrackViewModel = null;
		IPresenterItemSector m_lastSpecialsector = null;

		#endregion

		#region Constructors

		public TrackJogWheel (Context context) : base(context)
		{
		}

		public TrackJogWheel(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
		
		public TrackJogWheel(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{ }

		#endregion

		#region Constructors

		protected TrackJogWheel(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer){ }

		#endregion

		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
		}

		/// <summary>
		/// Time in MS between jog wheel pulse events.
		/// </summary>
		public int DelayMS
		{
			get;
			set;
		}

		protected override double Duration
        {
			get
            {
                if (m_videoTrackViewModel != null)
                {
                    return TimeConversion.ReferenceTimeToSeconds(m_videoTrackViewModel.CompositionEnd - m_videoTrackViewModel.CompositionStart);
                }
                // Without a track, the wheel reports a fixed 5-second duration.
                return 5;
			}
		}

		protected override long Position
        {
			get
            {
                if (m_videoTrackViewModel == null)
                    return 0;

                return m_videoTrackViewModel.Start;
			}
		}

		protected override void Step (int nframes)
        {
			if (m_videoTrackViewModel == null)
				return;

			// The sign is inverted: a step of +3 frames moves Start back by 3.
			m_videoTrackViewModel.ModifyStart (-nframes);
		}

		public IVideoTrackViewModel VideoTrackViewModel
		{
			private get
			{
				return m_videoTrackViewModel;
			}
			set
			{
				if (m_videoTrackViewModel != null)
				{
					m_videoTrackViewModel.PropertyChanged -= VideoTrackViewModel_PropertyChanged;
				}

				// Unsubscribing before replacing keeps a previously bound track from driving this
				// wheel.
				m_videoTrackViewModel = value;

				if (m_videoTrackViewModel != null)
				{
					m_videoTrackViewModel.PropertyChanged += VideoTrackViewModel_PropertyChanged;
				}
			}
		}

		void VideoTrackViewModel_PropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty (sender, e, "CompositionStart"))
			{
			}
			else if (BindableObject.IsProperty (sender, e, "CompositionEnd"))
			{
			}
			else if (BindableObject.IsProperty (sender, e, "Start"))
			{
				var position = Position;
				// The wheel is disabled only on a transition to 0: Start going from 12 to 0
				// outside a drag clears m_enabled, while a Start that is already 0 does nothing.
				// The last position is recorded either way.
				if (position == 0 && m_lastVideoPosition > 0 && !m_dragging)
				{
					this.m_enabled = false;// rewinded:  disable wheel except when dragging
				}
				m_lastVideoPosition = position;
			}
		}

		protected override void OnJogWheelScrolled ()
        {
            // Scroll events are dropped entirely while no track is bound.
            if (this.m_videoTrackViewModel == null)
            {
                return;
            }

            base.OnJogWheelScrolled();
        }
	}
}
