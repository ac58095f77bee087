/*
 * Overlays section and sector details for the current presenter item. It inflates its layout once
 * and then reacts to two view models. Changes to the info model's PresenterItem decide which
 * panels show and briefly flash the name labels, and three-second timers hide the labels again.
 * Video position changes drive a progress bar and a time label for sectors with a nonzero
 * duration. ViewModelToView needs both models, and only the info-model setter and its
 * PresenterItem changes call it. So VideoPlayerViewModel should be set first, or nothing is drawn
 * until the next item change.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

using Renmevik.Component.Media;
using Renmevik.Common;
using Renmevik.Math;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Tagger;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Player;

namespace Renmevik.Application.EasyCapture
{
	public class PresenterItemInfoView : FrameLayout
	{
		public PresenterItemInfoView(Context context) : base(context)
		{
			Initialize(context);
		}

		public PresenterItemInfoView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context);
		}

		public PresenterItemInfoView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context);
		}

		protected PresenterItemInfoView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// The layout is inflated without a root and then added as the only child. The
		/// null-forgiving lookups mean the layout must contain every id, or later access throws
		/// NullReferenceException. The progress bar is built in code inside the event-range
		/// background. The timers are created last, which is why the setter tests them for null.
		/// </summary>
		private void Initialize(Context context)
		{
			var view = LayoutInflater.From(context).Inflate(Resource.Layout.PresenterItemInfoView, null, false);
			AddView(view);

			m_sectionView = view.FindViewById(Resource.Id.SectionView)!;
			m_sectionNameLabel = view.FindViewById<TextView>(Resource.Id.SectionNameLabel)!;
			m_sectorView = view.FindViewById(Resource.Id.SectorView)!;
			m_eventView = view.FindViewById(Resource.Id.EventView)!;
			m_eventRangeLabel = view.FindViewById<TextView>(Resource.Id.EventRangeLabel)!;
			m_eventRangeBgView = view.FindViewById<FrameLayout>(Resource.Id.EventRangeBgView)!;
			m_sectorNameLabel = view.FindViewById<TextView>(Resource.Id.SectorNameLabel)!;
			m_stillshotImageView = view.FindViewById<ImageView>(Resource.Id.StillshotImageView)!;

			m_progressView = new ProgressView(context);
			m_progressView.SetColors(
				this.HighlightColor(), 
				UIHelper.ColorFromWhiteAlpha(0.5f, 1f)
			);
			m_eventRangeBgView.AddView(m_progressView);
			m_hideSectionNameLabelTimer = new LastActionDispatcherTimer();
			m_hideSectorNameLabelTimer = new LastActionDispatcherTimer();
		}

		/// <summary>
		/// Only swaps the position subscription. It does not redraw, so setting it alone leaves the
		/// panels untouched.
		/// </summary>
		public IVideoPlayerViewModel VideoPlayerViewModel
		{
			private get
			{
				return m_videoPlayerViewModel;
			}
			set
			{
				if (m_videoPlayerViewModel != null)
				{
					m_videoPlayerViewModel.PropertyChanged -= VideoPlayerViewModel_PropertyChanged;
				}

				m_videoPlayerViewModel = value;

				if (m_videoPlayerViewModel != null)
				{
					m_videoPlayerViewModel.PropertyChanged += VideoPlayerViewModel_PropertyChanged;
				}
			}
		}

		public IPresenterItemInfoViewModel PresenterItemInfoViewModel
		{
			get
			{
				return m_presenterItemInfoViewModel;
			}
			set
			{
				if (m_presenterItemInfoViewModel != null)
				{
					m_presenterItemInfoViewModel.PropertyChanged -= PresenterItemInfoViewModel_PropertyChanged;
				}

				// Pending hides are cancelled so that a timer started for the previous item cannot
				// hide the labels of the new one.
				if (m_hideSectionNameLabelTimer != null)
				{
					m_hideSectionNameLabelTimer.Cancel();
				}
				if (m_hideSectorNameLabelTimer != null)
				{
					m_hideSectorNameLabelTimer.Cancel();
				}

				m_presenterItemInfoViewModel = value;

				if (m_presenterItemInfoViewModel != null)
				{
					m_presenterItemInfoViewModel.PropertyChanged += PresenterItemInfoViewModel_PropertyChanged;
				}

				// Also runs when value is null. ViewModelToView then returns early, and the views
				// keep whatever they last showed.
				ViewModelToView();
			}
		}

		private void ViewModelToView()
		{
			if (m_presenterItemInfoViewModel == null || m_videoPlayerViewModel == null)
			{
				return;
			}

			var section = Section;
			var sector = Sector;
			if (sector != null)
			{
				// A sector with nonzero duration is shown as an event, with the progress area
				// replacing the still image. Invisible keeps the replaced view's space in the
				// layout, while Gone below removes the panel from layout.
				bool isEventMode = sector.IsDurationNotZero;

				m_sectorView.Visibility = ViewStates.Visible;
				m_stillshotImageView.Visibility = isEventMode ? ViewStates.Invisible : ViewStates.Visible;
				m_eventView.Visibility = isEventMode ? ViewStates.Visible : ViewStates.Invisible;

				m_sectorNameLabel.Text = sector.Name;
			}
			else
			{
				m_sectorView.Visibility = ViewStates.Gone;
				m_sectorNameLabel.Text = String.Empty;
			}

			if (section != null)
			{
				m_sectionView.Visibility = ViewStates.Visible;
				m_sectionNameLabel.Text = section.Name;
			}
			else
			{
				m_sectionView.Visibility = ViewStates.Gone;
				m_sectionNameLabel.Text = String.Empty;
			}

			// The hide is scheduled before the label is shown. Each rebuild restarts the 3000 ms
			// window, and the label stays visible until it elapses.
			if (m_presenterItemInfoViewModel.IsExpanded && sector != null)
			{
				m_hideSectorNameLabelTimer.TimedInvoke(3000, HideSectorNameLabel);
				ShowSectorNameLabel();
			}
			else
			{
				m_hideSectorNameLabelTimer.Cancel();
				HideSectorNameLabel();
			}


			if (m_presenterItemInfoViewModel.IsExpanded && section != null)
			{
				m_hideSectionNameLabelTimer.TimedInvoke(3000, HideSectionNameLabel);
				ShowSectionNameLabel();
			}
			else
			{
				m_hideSectionNameLabelTimer.Cancel();
				HideSectionNameLabel();
			}
		}

		private void ShowSectorNameLabel()
		{
			m_sectorNameLabel.Visibility = ViewStates.Visible;
			m_sectorView.SetBackgroundColor(UIHelper.ColorFromWhiteAlpha(1, 0.5f));
		}

		private void HideSectorNameLabel()
		{
			m_sectorNameLabel.Visibility = ViewStates.Invisible;
			m_sectorView.SetBackgroundColor(Color.Transparent);
		}

		private void ShowSectionNameLabel()
		{
			m_sectionNameLabel.Visibility = ViewStates.Visible;
			m_sectionView.SetBackgroundColor(UIHelper.ColorFromWhiteAlpha(1, 0.5f));
		}

		private void HideSectionNameLabel()
		{
			m_sectionNameLabel.Visibility = ViewStates.Invisible;
			m_sectionView.SetBackgroundColor(Color.Transparent);
		}

		/// <summary>
		/// Both this property and Section cast the same PresenterItem. Each is null when the item
		/// is not of that type, so one item may fill either panel, both or neither.
		/// </summary>
		private IPresenterItemSector Sector
		{
			get
			{
				if (m_presenterItemInfoViewModel == null)
				{
					return null;
				}

				return m_presenterItemInfoViewModel.PresenterItem as IPresenterItemSector;
			}
		}
		private IPresenterItemSection Section
		{
			get
			{
				if (m_presenterItemInfoViewModel == null)
				{
					return null;
				}

				return m_presenterItemInfoViewModel.PresenterItem as IPresenterItemSection;
			}
		}

		/// <summary>
		/// Runs on every position change, but it only updates a sector with nonzero duration.
		/// Otherwise the bar and label keep their last values.
		/// </summary>
		private void UpdateEventRange()
		{
			if (m_progressView == null || m_eventRangeLabel == null)
			{
				return;
			}

			var sector = Sector;
			if (sector != null && sector.IsDurationNotZero && m_videoPlayerViewModel != null)
			{
				long currentPos = m_videoPlayerViewModel.VideoPosition;
				// With CueIn 1000, CueOut 3000 and position 1500, this gives 500 / 2000 = 0.25.
				// Positions outside the range are clamped to 0 or 1 below.
				double progress = (double)(currentPos - sector.CueIn) / (sector.CueOut - sector.CueIn);
				if (progress < 0)
				{
					progress = 0;
				}
				if (progress > 1)
				{
					progress = 1;
				}
				m_progressView.SetProgress(progress);
				m_progressView.RequestLayout();

				double eventDurationSeconds = TimeConversion.ReferenceTimeToSeconds(sector.CueOut - sector.CueIn);
				string eventDurationString;
				// Under a minute, 0.099999 is added and the sum is rounded to one decimal: 12.34
				// becomes "12.4" and 12.36 becomes "12.5". From a minute up, 0.99999 is added and
				// the sum is rounded to a whole number: 75.2 becomes "76".
				if (eventDurationSeconds < 60)
				{
					eventDurationString = String.Format("{0:0.0}", eventDurationSeconds + 0.099999);
				}
				else
				{
					eventDurationString = String.Format("{0:0}", eventDurationSeconds + 0.99999);
				}

				double currentOffsetSeconds = TimeConversion.ReferenceTimeToSeconds(currentPos - sector.CueIn);
				// The offset is not clamped, unlike the bar, so it can be negative or exceed the
				// duration. An offset of 0.5 with a 2.0 duration shows "0.50 / 2.1s".
				var currentOffsetString = String.Format("{0:0.00}", currentOffsetSeconds);
				m_eventRangeLabel.Text = String.Format("{0} / {1}s", currentOffsetString, eventDurationString);
			}
		}

		#region UI event handlers

		private void PresenterItemInfoViewModel_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only a PresenterItem change rebuilds the panels. An IsExpanded change alone does
			// not.
			if (BindableObject.IsProperty(sender, e, "PresenterItem"))
			{
				ViewModelToView();
			}
		}

		private void VideoPlayerViewModel_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "VideoPosition"))
			{
				UpdateEventRange();
			}
		}

		#endregion UI event handlers

		#region Progress view

		/// <summary>
		/// A track whose background is the bar colour, with one child view stretched across a
		/// fraction of the width.
		/// </summary>
		public class ProgressView : ViewGroup
		{
			public ProgressView(Context context) : base(context)
			{
				Initialize(context);
			}

			private void Initialize(Context context)
			{
				SetBackgroundColor(Color.Transparent);
				m_fgView = new View(context);
				AddView(m_fgView);
			}

			public void SetColors(Color fgColor, Color bgColor)
			{
				SetBackgroundColor(bgColor);
				m_fgView.SetBackgroundColor(fgColor);
			}

			public void SetProgress(double progress)
			{
				m_progress = progress;
				RequestLayout();
			}

			protected override void OnLayout(bool changed, int l, int t, int r, int b)
			{
				int hMargin = 1;
				int vMargin = 1;
				// Margins are 1 px on each side. With a width of 202 and progress 0.25, the fill
				// is round(200 × 0.25) = 50, so the child spans x 1 to 51 and runs from 1 px below
				// the top to 1 px above the bottom.
				int progressWidth = (int)global::System.Math.Round((r - l - 2 * hMargin) * m_progress);
				m_fgView.Layout(hMargin, vMargin, hMargin + progressWidth, b - t - vMargin);
			}

			private View m_fgView;
			private double m_progress;
		}
		#endregion

		#region Fields

		private IPresenterItemInfoViewModel m_presenterItemInfoViewModel;
		private IVideoPlayerViewModel m_videoPlayerViewModel;

		/// <summary>
		/// Each timer hides one name label. They are cancelled whenever the info model changes or
		/// the label is hidden directly.
		/// </summary>
		private LastActionDispatcherTimer m_hideSectionNameLabelTimer;
		private LastActionDispatcherTimer m_hideSectorNameLabelTimer;

		private View m_sectionView;
		private TextView m_sectionNameLabel;
		private View m_sectorView;
		private View m_eventView;
		private FrameLayout m_eventRangeBgView;
		private ProgressView m_progressView;
		private TextView m_eventRangeLabel;
		private TextView m_sectorNameLabel;
		private ImageView m_stillshotImageView;
		#endregion
	}
}
