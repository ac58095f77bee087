/*
 * A list cell for a scene or playlist section that redraws through ViewModelToView, the method the
 * shared base class calls, using the base helpers UpdateKeywords and UpdateRest. It shows the
 * section length, an event count for scenes, and a replay button only while selected. Tapping an
 * unselected cell presents the scene until its end, and the replay button plays only its range.
 * Dispose clears PresenterItem before the base disposal.
 */
using System;
using Android.Runtime;
using Android.Content;
using Android.Views;
using Android.Widget;
using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture
{
	public class MatchNavigatorSceneItemView : MatchNavigatorItemViewCommon
	{
		private TextView m_eventCountLabel;
		private View m_circleView;
		private View m_topLineView;
		private View m_bottomLineView;

		public MatchNavigatorSceneItemView(Context context)
			: base(context)
		{
			Initialize(context);
		}

		protected MatchNavigatorSceneItemView(System.IntPtr javaReference, JniHandleOwnership transfer)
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
			View view = LayoutInflater.From(context).Inflate(Resource.Layout.matchnavigator_scene_view, null, false);
			AddView(view);

			base.Initialize(view);

			m_eventCountLabel = view.FindViewById<TextView>(Resource.Id.eventCountLabel);

			InitEventHandlers();
		}

		/// <summary>
		/// A direct cast, so an item that is not a section throws InvalidCastException when any
		/// caller reads this.
		/// </summary>
		private Renmevik.Model.Presenter.IPresenterItemSection Section
		{
			get
			{
				return (Renmevik.Model.Presenter.IPresenterItemSection)m_presenterItem;
			}
		}

		protected override void ViewModelToView()
		{
			if (m_presenterItem == null || m_presenterItemViewModel == null)
				return;

			UpdateKeywords();

			UpdateRest();

			// The duration is CueOut minus CueIn; for example, a cue-in of 1000 and a cue-out of
			// 4000 format the value 3000.
			m_durationLabel.Text = DataFormatter.FormatReferenceTime(Section.CueOut - Section.CueIn, 0);

			var presentScene = Section as Renmevik.Model.Presenter.IPresenterItemScene;
			var presentPlaylistSection = Section as Renmevik.Model.Presenter.IPlaylistSection;
			// Scenes show their expanded child count against NormalSegmentCount, as the match cell
			// does for each scene.
			if (presentScene != null)
			{
				m_eventCountLabel.Text = string.Format(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_MATCHNAV_EVENTCOUNT, m_presenterItemViewModel.ExpandedChildrenCount, presentScene.NormalSegmentCount);
			}
			else if (presentPlaylistSection != null)
			{
				m_eventCountLabel.Text = "TODO EVENTCOUNT";
			}

			if (m_presenterItemViewModel.IsSelected)
			{
				CanToggleAudioPlayStop();

				// If we're selected, show the 'replay' button - an invisible button steals clicks from the main
				// container and prevent tap-to-select
				m_replayButton.Visibility = ViewStates.Visible;
				m_replayButton.Enabled = true;
			}
			else
			{
				// Only the deselected state sets a background here; the selected colour comes from
				// OnCellSelected.
				this.SetBackgroundColor(this.DarkBackgroundColor());

				// If we are deselected, the user shouldn't be able to tap the invisible replay button.	
				m_replayButton.Visibility = ViewStates.Gone;
				m_replayButton.Enabled = false;
			}
		}

		protected void InitEventHandlers()
		{
			base.InitEventHandlers();
		}

		public override void OnCellSelected(bool selected)
		{
			if (m_presenterItem == null || m_presenterItemViewModel == null)
				return;
		
			// Taps on a cell that is already selected do nothing, so replaying from there goes
			// through the replay button.
			if (!m_presenterItemViewModel.IsSelected)
			{
				SetBackgroundColor(this.SelectedForegroundColor());

				ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
				{
					PresenterCommands.PresentSceneCommand.Execute(new PresentCommandParameter(m_presenterItem, Renmevik.ViewModel.Media.PlayModeEnum.PlayUntilEnd, false), this);
				});
			}
		}

		protected override void ReplayPresenterItem()
		{    
			// Replay uses PlayRangePlay to limit playback to the scene's range, while a tap uses
			// PlayUntilEnd.
			PresenterCommands.PresentSceneCommand.Execute(new PresentCommandParameter(m_presenterItem, Renmevik.ViewModel.Media.PlayModeEnum.PlayRangePlay, false), this);
		}
	}
}
