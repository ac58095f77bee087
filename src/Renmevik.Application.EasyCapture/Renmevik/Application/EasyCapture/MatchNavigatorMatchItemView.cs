/*
 * A list cell for a match that inflates its own layout and shows the match name, its total video
 * duration, its event counts and a background for its selection state. The PresenterItem and
 * AudioAnnotationPlayerAndRecorderViewModel setters move weak property-change listeners from the
 * old objects to the new ones. ReceiveWeakEvent then calls ViewModelToView when a watched property
 * changes. Tapping the cell presents the match through a command posted to the dispatcher. Dispose
 * sets PresenterItem to null so that its listeners are removed.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Tagger;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Application.EasyCapture
{
	public class MatchNavigatorMatchItemView : MatchNavigatorItemViewBase
	{
		private TextView m_nameLabel;
		private TextView m_durationLabel;
		private TextView m_eventCountLabel;
		private View m_separator;

		public MatchNavigatorMatchItemView(Context context)
			: base(context)
		{
			Initialize(context);
		}

		protected MatchNavigatorMatchItemView(System.IntPtr javaReference, JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}

		protected override void Dispose(bool disposing)
		{
			// Goes through the PresenterItem setter so the weak listeners on the current item and
			// its view model are removed before disposal.
			PresenterItem = null;
			base.Dispose(disposing);
		}

		private void Initialize(Context context)
		{
			// The inflated view is added as a child before base.Initialize receives it, and the
			// labels are looked up inside it.
			View view = LayoutInflater.From(context).Inflate(Resource.Layout.matchnavigator_match_view, null, false);
			AddView(view);

			base.Initialize(view);

			m_nameLabel = view.FindViewById<TextView>(Resource.Id.nameLabel);
			m_durationLabel = view.FindViewById<TextView>(Resource.Id.durationLabel);
			m_eventCountLabel = view.FindViewById<TextView>(Resource.Id.eventCountLabel);

			InitEventHandlers();
		}

		public override Renmevik.Model.Presenter.IPresenterItem PresenterItem
		{
			get
			{
				return base.PresenterItem;
			}
			set
			{
				// Listeners leave the old item and view model before the base assignment, and are
				// then added to whatever m_presenterItem and m_presenterItemViewModel hold after
				// it.
				if (m_presenterItem != null)
				{
                    PropertyChangedEventManager.RemoveListener(m_presenterItem, this, "Name");
				}

				if (m_presenterItemViewModel != null)
				{
                    PropertyChangedEventManager.RemoveListener(m_presenterItemViewModel, this, "IsSelected");
				}

				base.PresenterItem = value;

				if (m_presenterItem != null)
				{
                    PropertyChangedEventManager.AddListener(m_presenterItem, this, "Name");
				}
				if (m_presenterItemViewModel != null)
				{
                    PropertyChangedEventManager.AddListener(m_presenterItemViewModel, this, "IsSelected");
				}

				// The first redraw is posted to the dispatcher and happens only when both the item
				// and its view model are present.
				if (m_presenterItem != null && m_presenterItemViewModel != null)
				{
					ExtendedDispatcher.Dispatcher.BeginInvoke(ViewModelToView);
				}
			}
		}

		public override Renmevik.ViewModel.Tagger.IAudioAnnotationPlayerAndRecorderViewModel AudioAnnotationPlayerAndRecorderViewModel
		{
			get
			{
				return base.AudioAnnotationPlayerAndRecorderViewModel;
			}
			set
			{
				// Read through the getter before the base assignment, so the listeners come off
				// the previous audio view model.
				var oldValue = AudioAnnotationPlayerAndRecorderViewModel;
				if (oldValue != null)
				{
                    PropertyChangedEventManager.RemoveListener(oldValue, this, "IsPlaying");
                    PropertyChangedEventManager.RemoveListener(oldValue, this, "IsPlayingEnabled");
				}

				base.AudioAnnotationPlayerAndRecorderViewModel = value;

				var newValue = value;
				if (newValue != null)
				{
                    PropertyChangedEventManager.AddListener(newValue, this, "IsPlaying");
                    PropertyChangedEventManager.AddListener(newValue, this, "IsPlayingEnabled");
				}
			}
		}

		public override bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			bool handled = false;

			// Events from a watched object are marked handled for any property name, but only the
			// named property triggers a redraw.
			if (managerType == typeof(PropertyChangedEventManager))
			{
				if (sender != null && sender == m_presenterItemViewModel)
				{
					if (BindableObject.IsProperty(sender, (System.ComponentModel.PropertyChangedEventArgs)e, "IsSelected"))
					{
						ViewModelToView();
					}
					handled = true;
				}
				else if (sender != null && sender == m_presenterItem)
				{
					if (BindableObject.IsProperty(sender, (System.ComponentModel.PropertyChangedEventArgs)e, "Name"))
					{
						ViewModelToView();
					}
					handled = true;
				}
				else if (sender != null && sender == AudioAnnotationPlayerAndRecorderViewModel)
				{
					if (BindableObject.IsProperty(sender, (System.ComponentModel.PropertyChangedEventArgs)e, "IsPlaying"))
					{
						ViewModelToView();
					}
					handled = true;
				}
			}

			return handled;
		}

		private void ViewModelToView()
		{
			// Nothing is drawn until both the item and its view model are set; the labels keep
			// their previous text.
			if (m_presenterItem == null || m_presenterItemViewModel == null)
				return;

			// Items that are not matches show a duration of 0 and event counts of 0 of 0.
			var presentMatch = m_presenterItem as Renmevik.Model.Presenter.IPresenterItemMatch;

			m_nameLabel.Text = m_presenterItem.Name;

			long duration = 0;
			int eventCount = 0;
			int totalEventCount = 0;
			if (presentMatch != null)
			{
				duration = presentMatch.OverallVideoDuration;

				// Example: scenes with NormalSegmentCount 4 and 3 whose view models have
				// ExpandedChildrenCount 2 and 0 produce the format arguments 2 and 7.
				for (int k = 0; k < presentMatch.GetChildCount(); k++)
				{
					var scene = presentMatch.GetChild(k) as Renmevik.Model.Presenter.IPresenterItemScene;
					if (scene != null)
					{
						totalEventCount += scene.NormalSegmentCount;

						// A scene adds to the first count only if its Extension is a presenter
						// item view model, but always adds to the total.
						var presenterItemViewModel = scene.Extension as Renmevik.ViewModel.Presenter.IPresenterItemViewModel;
						if (presenterItemViewModel != null)
						{
							eventCount += presenterItemViewModel.ExpandedChildrenCount;
						}
					}
				}
			}

			m_durationLabel.Text = DataFormatter.FormatReferenceTime(duration, 0);
			m_eventCountLabel.Text = string.Format(EasyCaptureStrings.IDS_MATCHNAV_EVENTCOUNT, eventCount, totalEventCount);

			UpdateAudioButton();

			// Selection is shown only through the background colour of this view.
			if (m_presenterItemViewModel.IsSelected)
			{
				SetBackgroundColor(this.SelectedForegroundColor());
			}
			else
			{
				SetBackgroundColor(this.BackgroundColor());
			}
		}

		protected void InitEventHandlers()
		{
			base.InitEventHandlers();
		}

		public override void OnCellSelected(bool selected)
		{
			// The selected argument is ignored: every tap colours the cell as selected and
			// presents the match with PlayUntilEnd.
			SetBackgroundColor(this.SelectedForegroundColor());

			ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
			{
                PresenterCommands.PresentMatchCommand.Execute(new PresentCommandParameter(m_presenterItem, Renmevik.ViewModel.Media.PlayModeEnum.PlayUntilEnd, false), this);
			});
		}

	}
}
