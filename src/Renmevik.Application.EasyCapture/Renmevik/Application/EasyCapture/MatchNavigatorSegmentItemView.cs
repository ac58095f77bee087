/*
 * A list cell for a segment or a marker that shows the cue-in timecode, an icon chosen by whether
 * the item has a duration, and a coloured circle. While selected it also shows a row of replay,
 * edit and delete buttons. Ranged segments get replay and duration, while zero-length markers get
 * edit, and edit and delete appear only when m_isEditable is set. Button clicks are routed through
 * EventProxy objects to the edit and delete handlers, which run presenter commands. Tapping an
 * unselected cell plays the segment's range.
 */
using System;
using System.Threading;
using System.Windows.Input;
using Android.Runtime;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Views;
using Android.Widget;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Control.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Tagger;
using Color = Android.Graphics.Color;

namespace Renmevik.Application.EasyCapture
{
	public class MatchNavigatorSegmentItemView : MatchNavigatorItemViewCommon
	{
		private View m_titleCell;
		private View m_buttonsCell;
		private TextView m_timecodeLabel;
		private View m_timecodeBgView;
		private View m_circleView;
		private ImageView m_iconView;
		private View m_topLineView;
		private View m_bottomLineView;
		private View m_timecodeBgArrowView;
		private View m_nameBgArrowView;
		protected ImageButton m_editButton;
		protected ImageButton m_deleteButton;
		/// <summary>
		/// One drawable per view, recoloured and reassigned as the circle's background on every
		/// redraw.
		/// </summary>
		private ShapeDrawable m_circleDrawable;

		private bool m_hasArrows = false;

		/// <summary>
		/// A static style shared by all segment cells, used to map colour tags to RGB values.
		/// </summary>
		private static Style g_style = Renmevik.Control.Presenter.Style.DefaultStyle;

		public MatchNavigatorSegmentItemView(Context context)
			: base(context)
		{
			Initialize(context);
		}

		protected MatchNavigatorSegmentItemView(System.IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		protected override void Dispose(bool disposing)
		{
			PresenterItem = null;
			base.Dispose(disposing);
		}

		private void Initialize(Context context)
		{
			View view = LayoutInflater.From(context).Inflate(Resource.Layout.matchnavigator_segment_view, null, false);
			AddView(view);

			base.Initialize(view);

			m_titleCell = view.FindViewById<ViewGroup>(Resource.Id.titleCell);
			m_buttonsCell = view.FindViewById<ViewGroup>(Resource.Id.buttonsCell);
			m_timecodeLabel = view.FindViewById<TextView>(Resource.Id.timecodeLabel);
			m_editButton = view.FindViewById<ImageButton>(Resource.Id.editButton);
			m_deleteButton = view.FindViewById<ImageButton>(Resource.Id.deleteButton);
			m_circleView = view.FindViewById<View>(Resource.Id.circleView);
			m_iconView = view.FindViewById<ImageView>(Resource.Id.iconView);

			m_circleDrawable = new ShapeDrawable(new OvalShape());

			InitEventHandlers();
		}

		private Renmevik.Model.Presenter.IPresenterItemSector Sector
		{
			get
			{
				return (Renmevik.Model.Presenter.IPresenterItemSector)m_presenterItem;
			}
		}

		protected override void ViewModelToView()
		{
			if (m_presenterItem == null || m_presenterItemViewModel == null)
				return;

			UpdateKeywords();

			var timecodePrecision = 2;
			// Cue-ins at or beyond 6000 seconds are formatted with precision argument 0 instead of
			// 2.
			if (Sector.CueIn >= TimeConversion.SecondsToReferenceTime(6000))
				timecodePrecision = 0;
			var timecode = DataFormatter.FormatReferenceTime(Sector.CueIn, timecodePrecision, false);
			m_timecodeLabel.Text = timecode;

			UpdateRest();

			// Items with a nonzero duration get the scene icon, and zero-length items get the
			// filled marker icon.
			if (Sector.IsDurationNotZero)
			{
				m_iconView.SetImageDrawable(UIHelper.GetDrawable(Context, Resource.Drawable.icon_scene_small));
			}
			else
			{
				m_iconView.SetImageDrawable(UIHelper.GetDrawable(Context, Resource.Drawable.icon_marker_filled_small));
			}

			Android.Graphics.Color circleColor = this.DarkBackgroundColor();
			var presentSegment = Sector as Renmevik.Model.Presenter.IPresenterItemSegment;
			// Segments with no colour, or with ColorTag.ColorUndefined, keep the dark background colour for
			// their circle.
			if (presentSegment != null && presentSegment.HasColor && presentSegment.Color != Renmevik.Model.Presenter.ColorTag.ColorUndefined)
			{
				var color = g_style.GetStyleStandardColor(presentSegment.Color);
				// Builds an opaque Android colour from the style colour's red, green and blue
				// channels.
				circleColor = new Android.Graphics.Color(color.Red, color.Green, color.Blue);
			}

			m_circleDrawable.Paint.Color = circleColor;
			// The circle's intrinsic size is 23 points on each side, converted to pixels for this
			// context.
			m_circleDrawable.SetIntrinsicWidth(UIHelper.PointsToPixels(Context, 23));
			m_circleDrawable.SetIntrinsicHeight(UIHelper.PointsToPixels(Context, 23));
			m_circleView.Background = m_circleDrawable;

			if (m_presenterItemViewModel.IsSelected)
			{
				m_buttonsCell.Visibility = ViewStates.Visible;

				// A ranged segment offers replay but not edit; a zero-length marker offers edit
				// only when editable.
				if (Sector.IsDurationNotZero)
				{
					m_durationLabel.Text = DataFormatter.FormatReferenceTime(Sector.CueOut - Sector.CueIn, 0);
					m_durationLabel.Visibility = ViewStates.Visible;

					m_replayButton.Visibility = ViewStates.Visible;
					m_replayButton.Enabled = true;

					m_editButton.Visibility = ViewStates.Invisible;
					m_editButton.Enabled = false;
				}
				else
				{
					m_durationLabel.Visibility = ViewStates.Invisible;

					m_replayButton.Visibility = ViewStates.Invisible;
					m_replayButton.Enabled = false;

					m_editButton.Visibility = m_isEditable ? ViewStates.Visible : ViewStates.Invisible;
					m_editButton.Enabled = m_isEditable;
				}

				m_deleteButton.Visibility = m_isEditable ? ViewStates.Visible : ViewStates.Invisible;
				m_deleteButton.Enabled = m_isEditable;

				// The row collapses when no button is visible, for example on a marker that is not
				// editable.
				if (m_replayButton.Visibility != ViewStates.Visible && m_editButton.Visibility != ViewStates.Visible && m_deleteButton.Visibility != ViewStates.Visible)
				{
					m_buttonsCell.Visibility = ViewStates.Gone;
				}
				else
				{
					m_buttonsCell.Visibility = ViewStates.Visible;
				}
			}
			else
			{
				// Deselected cells use the normal background, and all buttons are hidden and
				// disabled so they cannot take taps.
				SetBackgroundColor(this.BackgroundColor());

				m_durationLabel.Visibility = ViewStates.Invisible;

				m_replayButton.Visibility = ViewStates.Invisible;
				m_replayButton.Enabled = false;

				m_editButton.Visibility = ViewStates.Invisible;
				m_editButton.Enabled = false;

				m_deleteButton.Visibility = ViewStates.Invisible;
				m_deleteButton.Enabled = false;

				m_buttonsCell.Visibility = ViewStates.Gone;
			}
		}

		protected void InitEventHandlers()
		{
			base.InitEventHandlers();

			if (m_editButton != null)
			{
				// The proxy's Handle callback receives this view as listItem and skips the call
				// when that is null.
				var proxy = new EventProxy<MatchNavigatorSegmentItemView, EventArgs>(this);
				proxy.Handle = (listItem, s, args) =>
				{
					if (listItem != null)
						listItem.OnEditButtonClicked(s, args);
				};
				m_editButton.Click += proxy.HandleEvent;
			}

			if (m_deleteButton != null)
			{
				var proxy = new EventProxy<MatchNavigatorSegmentItemView, EventArgs>(this);
				proxy.Handle = (listItem, s, args) =>
				{
					if (listItem != null)
						listItem.OnDeleteButtonClicked(s, args);
				};
				m_deleteButton.Click += proxy.HandleEvent;
			}
		}

		public void OnEditButtonClicked(object sender, EventArgs e)
		{
			if (m_presenterItem == null)
				return;

			(PresenterCommands.EnterEditKeyPositionCommand as RoutedCommand).Execute(m_presenterItem, this);
		}

		public void OnDeleteButtonClicked(object sender, EventArgs e)
		{
			if (m_presenterItem == null)
				return;

			// The confirmation runs on a new thread, and the delete command and the status-bar
			// call are posted back through the dispatcher.
			new Thread(() =>
			{
				if (ViewModelBase.SystemUIHandlerStatic.LocalShellHandler.Confirm(EasyCaptureStrings.IDS_DELETE_ITEM, EasyCaptureStrings.IDS_CONFIRM_DELETE_SEGMENT, EasyCaptureStrings.IDS_DELETE, EasyCaptureStrings.IDS_CANCEL))
				{
					ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
					{
						PresenterCommands.DeleteSegmentCommand.Execute(m_presenterItem, this);
					});
				}
				// The status bar is hidden again whether the user confirmed or cancelled.
				ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
				{
					UIHelper.HideStatusBar(Context);
				});
			}).Start();
		}

		public override void OnCellSelected(bool selected)
		{
			if (m_presenterItem == null || m_presenterItemViewModel == null)
				return;

			// Only a tap on an unselected cell starts playback; the selected background is set at
			// once, before the posted command runs.
			if (!m_presenterItemViewModel.IsSelected)
			{
				SetBackgroundColor(this.SelectedForegroundColor());


				ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
				{
					ReplayPresenterItem();
				});
			}
		}

		protected override void ReplayPresenterItem()
		{
			// PlayRangePlay limits playback to the segment's own range.
			PresenterCommands.PresentSegmentCommand.Execute(new PresentCommandParameter(m_presenterItem, Renmevik.ViewModel.Media.PlayModeEnum.PlayRangePlay, false), this);
		}
	}
}
