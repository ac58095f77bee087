/*
 * Compound view showing a record or pause icon next to the elapsed recording time, driven by an
 * assigned screen-recorder view model. Assigning the model moves the PropertyChanged subscription
 * to it and pushes its current state to the views. State changes update the icon and the label,
 * and duration changes update only the label. While the state is Recording or Paused, a 500 ms
 * dispatcher timer makes the icon blink; in any other state everything is hidden by setting alpha
 * to 0 rather than visibility.
 */
using System;
using System.ComponentModel;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Renmevik.ViewModel.Media;
using Android.Graphics.Drawables;
using Renmevik.Common;
using Renmevik.Component.Media;

namespace Renmevik.Application.EasyCapture.Tagger
{
	public class ScreenRecorderTimer : LinearLayout
	{
		ImageView m_recordingIndicator;
		TextView m_currentTimeLabel;
		System.Windows.Threading.DispatcherTimer m_timer;
		LinearLayout m_layoutContainer;
		Drawable recordDrawable;
		Drawable pauseDrawable;

		#region ViewModel

		IScreenRecorderViewModel m_screenRecorderViewModel;

		/// <summary>
		/// Unsubscribes from the previous model before taking the new one. Assigning null only
		/// unsubscribes, because ViewModelToView returns early and the views keep their last
		/// appearance.
		/// </summary>
		public IScreenRecorderViewModel ScreenViewModel
		{
			get => m_screenRecorderViewModel;
			set
			{
				if (m_screenRecorderViewModel != null)
				{
					m_screenRecorderViewModel.PropertyChanged -= ScreenRecorderViewModel_PropertyChanged;
				}

				m_screenRecorderViewModel = value;

				if (m_screenRecorderViewModel != null)
				{
					m_screenRecorderViewModel.PropertyChanged += ScreenRecorderViewModel_PropertyChanged;
				}

				ViewModelToView();
			}
		}

		#endregion

		public ScreenRecorderTimer(Context context) :
			base(context)
		{
			Initialize(context);
		}

		public ScreenRecorderTimer(Context context, IAttributeSet attrs) :
			base(context, attrs)
		{
			Initialize(context);
		}

		/// <summary>
		/// Inflates the layout into this view itself. Icon and label start fully transparent, so
		/// nothing shows until a model reports Recording or Paused. Both icons are loaded once here
		/// and swapped by UpdateRecordState.
		/// </summary>
		protected void Initialize(Context context)
		{
			using (LayoutInflater inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService))
			{
				var view = inflater.Inflate(Resource.Layout.ScreenRecordTimer, this);

				if (view != null)
				{
					m_layoutContainer = view.FindViewById<LinearLayout>(Resource.Id.LayoutContainer);
					m_recordingIndicator = view.FindViewById<ImageView>(Resource.Id.RecordingIndicator);
					m_currentTimeLabel = view.FindViewById<TextView>(Resource.Id.TimeLabel);

					if (m_recordingIndicator != null)
						m_recordingIndicator.Alpha = 0;

					if (m_currentTimeLabel != null)
						m_currentTimeLabel.Alpha = 0;
				}
			}

			recordDrawable = UIHelper.GetDrawable(Context, Resource.Drawable.video_record);
			pauseDrawable = UIHelper.GetDrawable(Context, Resource.Drawable.video_recorder_pause);
		}

		void ViewModelToView()
		{
			if (m_screenRecorderViewModel == null)
				return;

			UpdateRecordState();
			UpdateTimeLabel();
		}

		void UpdateRecordState()
		{
			// The condition reads as null, or neither Recording nor Paused, because && binds
			// tighter than ||.
			if (m_screenRecorderViewModel == null || m_screenRecorderViewModel.State != RecorderState.Recording && m_screenRecorderViewModel.State != RecorderState.Paused)
			{
				m_recordingIndicator.Alpha = 0.0f;
				m_currentTimeLabel.Alpha = 0.0f;
				m_layoutContainer.Alpha = 0.0f;
			}
			else
			{
				m_recordingIndicator.Alpha = 1.0f;
				m_currentTimeLabel.Alpha = 1.0f;
				m_layoutContainer.Alpha = 1.0f;

				if (m_screenRecorderViewModel.State == RecorderState.Recording)
				{
					// The timer is started for both active states; only the icon differs between
					// them.
					StartRecordingAnimationTimer();
					m_recordingIndicator.SetImageDrawable(recordDrawable);
				}
				else if (m_screenRecorderViewModel.State == RecorderState.Paused)
				{
					StartRecordingAnimationTimer();
					m_recordingIndicator.SetImageDrawable(pauseDrawable);
				}
				else
				{
					StopRecordingAnimationTimer();
				}
			}
		}

		void ScreenRecorderViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (m_screenRecorderViewModel == null)
				return;

			if (sender.IsProperty(e, nameof(IScreenRecorderViewModel.State)))
			{
				UpdateRecordState();
				UpdateTimeLabel();
			}
			else if (sender.IsProperty(e, nameof(IScreenRecorderViewModel.RecordingDuration)))
			{
				UpdateTimeLabel();
			}
		}

		void UpdateTimeLabel()
		{
			var milliseconds = 0;
			if (m_currentTimeLabel == null)
				return;

			// Outside Recording and Paused the label is only hidden and its text is left as it
			// was.
			if (m_screenRecorderViewModel == null || m_screenRecorderViewModel.State != RecorderState.Recording && m_screenRecorderViewModel.State != RecorderState.Paused)
			{
				m_currentTimeLabel.Alpha = 0.0f;
				return;
			}

			// The duration is formatted with a milliseconds argument of 0.
			var timeReference = DataFormatter.FormatReferenceTime(m_screenRecorderViewModel.RecordingDuration, milliseconds);
			m_currentTimeLabel.Text = string.Format("{0}", timeReference);
		}

		/// <summary>
		/// Only one timer runs at a time, so repeated state updates do not stack timers. A 500 ms
		/// interval gives one visible and one hidden phase per second.
		/// </summary>
		void StartRecordingAnimationTimer()
		{
			if (m_timer != null)
				return;

			m_recordingIndicator.Alpha = 1.0f;

			m_timer = new System.Windows.Threading.DispatcherTimer();
			m_timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
			m_timer.Tick += AnimateRecordingAnimator;
			m_timer.Start();
		}

		/// <summary>
		/// Besides stopping the timer, it hides both the icon and the label.
		/// </summary>
		void StopRecordingAnimationTimer()
		{
			if (m_timer != null)
			{
				m_timer.Stop();
				m_timer = null;
			}

			if (m_recordingIndicator != null)
				m_recordingIndicator.Alpha = 0.0f;

			if (m_currentTimeLabel != null)
				m_currentTimeLabel.Alpha = 0.0f;
		}

		/// <summary>
		/// While recording, the icon flips between 0 and 1 on each tick and the label stays
		/// visible. While paused, the icon and label flip together: both go to 0 when the icon is
		/// at 1, and otherwise both go to 1.
		/// </summary>
		void AnimateRecordingAnimator(object sender, EventArgs e)
		{
			if (m_timer == null)
				return;

			if (m_screenRecorderViewModel == null)
				return;

			if (m_screenRecorderViewModel.State == RecorderState.Recording)
			{
				m_recordingIndicator.Alpha = m_recordingIndicator.Alpha == 0.0f ? 1.0f : 0.0f;
				m_currentTimeLabel.Alpha = 1.0f;
			}
			else if (m_screenRecorderViewModel.State == RecorderState.Paused)
			{
				var zeroAlpha = m_recordingIndicator.Alpha == 1.0f ? true : false;
				m_recordingIndicator.Alpha = zeroAlpha ? 0.0f : 1.0f;
				m_currentTimeLabel.Alpha = zeroAlpha ? 0.0f : 1.0f;
			}
		}

		/// <summary>
		/// Detaches from the model and stops the timer so no handler touches the child views after
		/// they are disposed and cleared here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (m_screenRecorderViewModel != null)
				m_screenRecorderViewModel.PropertyChanged -= ScreenRecorderViewModel_PropertyChanged;

			if (m_timer != null)
			{
				m_timer.Stop();
				m_timer = null;
			}

			if (m_recordingIndicator != null)
			{
				m_recordingIndicator.Dispose();
				m_recordingIndicator = null;
			}

			if (m_currentTimeLabel != null)
			{
				m_currentTimeLabel.Dispose();
				m_currentTimeLabel = null;
			}
		}

		~ScreenRecorderTimer()
		{
		}
	}
}
