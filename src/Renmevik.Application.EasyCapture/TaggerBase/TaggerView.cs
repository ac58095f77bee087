using System;
using System.Collections.Generic;
using System.ComponentModel;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Renmevik.Application.EasyCapture;
using Renmevik.Application.EasyCapture.Tagger;
using Renmevik.Application.EasyCapture.Tagger.MatchNavigator;
using Renmevik.Common;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Tagger;

namespace TaggerBase
{
	/// <summary>
	/// The tagger screen's view: the player (or the split screen while a composition is edited),
	/// the match navigator with its toolbar, the tagging panel with one button for each event
	/// button of the configuration's tagging panel, and the screen recorder bar and timer. The
	/// fragment hands it the view models and registers its UI handlers while it is started; it
	/// holds the tagger's command bindings, which the commands its rows execute reach.
	/// </summary>
	public class TaggerView : CommandBindingSourceFrameLayout
	{
		#region Members

		ITaggerViewModel m_taggerViewModel;
		TaggerViewModelConfiguration m_taggerViewModelConfiguration;
		IScreenRecorderViewModel m_screenRecorderViewModel;

		PlayerView m_playerView;
		SplitscreenView m_splitscreenView;
		MatchNavigatorView m_matchNavigatorView;
		MatchNavigatorToolbar m_matchNavigatorToolbar;
		LinearLayout m_taggingPanelView;
		ScreenRecorderBar m_screenRecorderBar;
		ScreenRecorderTimer m_screenRecorderTimer;

		/// <summary>
		/// The tagging panel's buttons and the event button each one adds.
		/// </summary>
		readonly Dictionary<Button, EventButton> m_eventButtons = new Dictionary<Button, EventButton>();

		bool m_areUIEventHandlersRegistered;

		#endregion

		#region Constructions

		public TaggerView(Context context) : base(context)
		{
		}

		public TaggerView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public TaggerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		protected TaggerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates the sub views. Called once the view is found in the inflated layout and before
		/// any view model is set.
		/// </summary>
		public void InitializeLate()
		{
			m_playerView = new PlayerView(Context);
			m_splitscreenView = new SplitscreenView(Context);
			m_matchNavigatorView = new MatchNavigatorView(Context);
			m_matchNavigatorToolbar = m_matchNavigatorView.FindViewById<MatchNavigatorToolbar>(Resource.Id.matchNavigatorToolbar);
			m_taggingPanelView = new LinearLayout(Context);
			m_screenRecorderBar = new ScreenRecorderBar(Context);
			m_screenRecorderTimer = new ScreenRecorderTimer(Context);

			AddView(m_playerView);
			AddView(m_splitscreenView);
			AddView(m_matchNavigatorView);
			AddView(m_taggingPanelView);
			AddView(m_screenRecorderBar);
			AddView(m_screenRecorderTimer);

			// The split screen shows only while the tagger is in split screen mode.
			m_splitscreenView.Visibility = ViewStates.Gone;
		}

		#endregion

		#region View models

		/// <summary>
		/// Setting null detaches the sub views from the previous tagger.
		/// </summary>
		public ITaggerViewModel TaggerViewModel
		{
			get { return m_taggerViewModel; }
			set
			{
				if (m_taggerViewModel != null)
				{
					m_taggerViewModel.PropertyChanged -= TaggerViewModel_PropertyChanged;
				}

				m_taggerViewModel = value;

				m_playerView.TaggerViewModel = m_taggerViewModel;
				m_matchNavigatorToolbar.TaggerViewModel = m_taggerViewModel;
				m_matchNavigatorView.MatchNavigatorViewModel = m_taggerViewModel != null ? m_taggerViewModel.PresenterItemNavigatorViewModel : null;
				m_matchNavigatorView.AudioAnnotationPlayerAndRecorderViewModel = m_taggerViewModel != null ? m_taggerViewModel.AudioAnnotationPlayerAndRecorderViewModel : null;
				m_splitscreenView.VideoCompositionViewModel = m_taggerViewModel != null ? m_taggerViewModel.VideoCompositionViewModel : null;

				if (m_taggerViewModel != null)
				{
					m_taggerViewModel.PropertyChanged += TaggerViewModel_PropertyChanged;
					UpdateView();
				}
			}
		}

		/// <summary>
		/// The configuration's tagging panel gives the event buttons of the tagging panel view.
		/// </summary>
		public TaggerViewModelConfiguration TaggerViewModelConfiguration
		{
			get { return m_taggerViewModelConfiguration; }
			set
			{
				m_taggerViewModelConfiguration = value;
				UpdateTaggingPanel();
			}
		}

		public IScreenRecorderViewModel ScreenRecorderViewModel
		{
			get { return m_screenRecorderViewModel; }
			set
			{
				m_screenRecorderViewModel = value;
				m_screenRecorderBar.ScreenViewModel = m_screenRecorderViewModel;
				m_screenRecorderTimer.ScreenViewModel = m_screenRecorderViewModel;
			}
		}

		#endregion

		#region UI event handling

		/// <summary>
		/// Call with true and false in matching pairs, as the fragment does in OnStart and OnStop.
		/// </summary>
		public void RegisterUIEventHandlers(bool register)
		{
			m_areUIEventHandlersRegistered = register;

			m_playerView.RegisterUIEventHandlers(register);
			m_splitscreenView.RegisterUIEventHandlers(register);
			m_matchNavigatorView.RegisterUIEventHandlers(register);

			if (register)
			{
				m_screenRecorderBar.RegisterUIEventListeners();
			}
			else
			{
				m_screenRecorderBar.UnRegisterUIEventListeners();
			}

			foreach (Button button in m_eventButtons.Keys)
			{
				if (register)
				{
					button.Click += EventButton_Click;
				}
				else
				{
					button.Click -= EventButton_Click;
				}
			}
		}

		/// <summary>
		/// Adds the event of the tapped tagging panel button at the current position.
		/// </summary>
		void EventButton_Click(object sender, EventArgs e)
		{
			EventButton eventButton;
			if (m_taggerViewModel != null && m_eventButtons.TryGetValue((Button)sender, out eventButton))
			{
				m_taggerViewModel.AddEvent(eventButton);
			}
		}

		void TaggerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, nameof(ITaggerViewModel.VideoCompositionViewModel)))
			{
				m_splitscreenView.VideoCompositionViewModel = m_taggerViewModel.VideoCompositionViewModel;
			}
			else if (BindableObject.IsProperty(sender, e, nameof(ITaggerViewModel.IsInSplitScreenMode))
				|| BindableObject.IsProperty(sender, e, nameof(ITaggerViewModel.IsMatchNavigatorVisible))
				|| BindableObject.IsProperty(sender, e, nameof(ITaggerViewModel.IsDeviceLandscape)))
			{
				UpdateView();
			}
		}

		#endregion

		#region Updates

		/// <summary>
		/// Shows the split screen or the player, and the match navigator when the tagger shows it,
		/// then refreshes the navigator's list.
		/// </summary>
		public void UpdateView()
		{
			if (m_taggerViewModel == null)
			{
				return;
			}

			bool isInSplitScreenMode = m_taggerViewModel.IsInSplitScreenMode;
			m_splitscreenView.Visibility = isInSplitScreenMode ? ViewStates.Visible : ViewStates.Gone;
			m_playerView.Visibility = isInSplitScreenMode ? ViewStates.Gone : ViewStates.Visible;
			m_matchNavigatorView.Visibility = m_taggerViewModel.IsMatchNavigatorVisible ? ViewStates.Visible : ViewStates.Gone;
			m_matchNavigatorToolbar.IsDeviceHorizontal = m_taggerViewModel.IsDeviceLandscape;
			m_matchNavigatorView.UpdateView();
		}

		/// <summary>
		/// Leaves the split screen once its composition has been exported, and selects the match
		/// in the navigator again.
		/// </summary>
		public void CloseSplitscreenAndReopenMatchIfExportFinished()
		{
			if (m_taggerViewModel == null || !m_taggerViewModel.IsInSplitScreenMode)
			{
				return;
			}

			IVideoCompositionViewModel compositionViewModel = m_taggerViewModel.VideoCompositionViewModel;
			if (compositionViewModel == null || compositionViewModel.ExportState != VideoCompositionExportState.Finished)
			{
				return;
			}

			m_taggerViewModel.IsInSplitScreenMode = false;
			m_taggerViewModel.PresenterItemNavigatorViewModel.SelectDocument();
			UpdateView();
		}

		/// <summary>
		/// Makes one button for each event button of the configuration's tagging panel, labelled
		/// with the event button's label.
		/// </summary>
		void UpdateTaggingPanel()
		{
			foreach (Button button in m_eventButtons.Keys)
			{
				if (m_areUIEventHandlersRegistered)
				{
					button.Click -= EventButton_Click;
				}
				m_taggingPanelView.RemoveView(button);
			}
			m_eventButtons.Clear();

			if (m_taggerViewModelConfiguration == null || m_taggerViewModelConfiguration.TaggingPanel == null)
			{
				return;
			}

			foreach (EventButton eventButton in m_taggerViewModelConfiguration.TaggingPanel.Tools)
			{
				var button = new Button(Context);
				button.Text = eventButton.Label;
				m_eventButtons.Add(button, eventButton);
				m_taggingPanelView.AddView(button);
				if (m_areUIEventHandlersRegistered)
				{
					button.Click += EventButton_Click;
				}
			}
		}

		#endregion
	}
}
