using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Renmevik.Windows;
using Renmevik.Control.Common;
using Renmevik.Common;
using Renmevik.Control.Organizer;
using Renmevik.Windows.Controls;
using Renmevik.Control.Player;
using Renmevik.ViewModel;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;

namespace Renmevik.Control.Presenter
{
	public partial class PresenterControl : DFUserControl
	{
		#region ========== private attributes

		IPresenterViewModel m_presenterViewModel = null;
		double m_originalPlayerWidth = 640;
		double m_organizerAndMatchNavigatorContainerWidthInPlayerMode = 0;

		Storyboard m_animation1 = null;
		Storyboard m_animation2 = null;

		private bool m_isMatchNavigatorVisible = false;

		#endregion
		#region ========== public methods

		public PresenterControl()
		{
			InitializeComponent();

			// Each presenter control has the element morpher of its container as a container
			ElementMorpher.StaticElementMorpher = m_elementMorpher;

			this.Loaded += new RoutedEventHandler(PresenterControl_Loaded);

			m_organizerAndMatchNavigatorContainer.SizeChanged += new SizeChangedEventHandler(m_organizerAndMatchNavigatorContainer_SizeChanged);
		}

		void m_organizerAndMatchNavigatorContainer_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// When we are in player mode we save the width of organizer and match navigator container
			if (m_presenterViewModel != null && m_presenterViewModel.IsPresenterModePlayer)
				m_organizerAndMatchNavigatorContainerWidthInPlayerMode = e.NewSize.Width;

			// Both containers sit on the same canvas and are sized by hand, because a canvas does
			// not stretch its children.
			m_organizerControlContainer.Width = e.NewSize.Width;	//m_matchNavigatorControlContainer is on top of m_organizerControlContainer in PresenterControl.xaml
			m_organizerControlContainer.Height = e.NewSize.Height;

			// We stocked the width of organizer/match navigator container when we were
			// in player mode, we resize match navigator with this value.
			if (m_organizerAndMatchNavigatorContainerWidthInPlayerMode > 0)
				m_matchNavigatorControlContainer.Width = m_organizerAndMatchNavigatorContainerWidthInPlayerMode;

			m_matchNavigatorControlContainer.Height = e.NewSize.Height;	
		}

		public void Init(
			IPresenterViewModel presenterViewModel,
			CommandBindingCollection commandBindings)
		{
			base.Init(presenterViewModel, commandBindings);

			m_presenterViewModel = presenterViewModel;

			m_loginControl.Init(presenterViewModel.LoginViewModel, commandBindings);
			m_errorControl.Init(presenterViewModel.ErrorViewModel, commandBindings);
			this.m_presenterHeader.Init(presenterViewModel, commandBindings);
			this.m_playerControl.Init(presenterViewModel.PlayerViewModel, commandBindings);
			this.m_organizerControl.Init(presenterViewModel.OrganizerViewModel, commandBindings);
			m_matchNavigatorAndFilterControl.Init(presenterViewModel.MatchNavigatorAndFilterViewModel, commandBindings);
			this.m_shareControl.Init(presenterViewModel.ShareViewModel, commandBindings);

			// Child controls are initialized before the data context is set and before change
			// handlers are attached, so no notification reaches a control that is not yet ready.
			SetDataContext();

			presenterViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_presenterViewModel_PropertyChanged);

			presenterViewModel.ShareViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ShareViewModel_PropertyChanged);

			// Requesting UI services
			this.SystemUIHandler.CommandHandler = this;
			this.SystemUIHandler.FullscreenHandler.FullscreenChanged += new FullscreenChangedHandler(SystemUIHandler_FullscreenChanged);


			// Here we are in OOB we listen to the SizeChanged
			if (presenterViewModel.PresenterContext.IsOutOfBrowser)
			{
				this.SizeChanged += new SizeChangedEventHandler(OOBPresenterControl_SizeChanged);
			}

			// We adjust the size of the sharecontrol to its minimum size when there is no channel view visible
			// Only in non embedded mode (in embedded mode sharecontrol has its minimum size)
			if(!presenterViewModel.PresenterContext.IsEmbedded)
				m_shareControl.Height = 360;
			else
				m_shareControl.Height = 306;

		}

		void OOBPresenterControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// In out-of-browser windows the player gets the window width minus 320 pixels, e.g.
			// 1280 wide leaves 960.
			m_playerControl.ConfigureLayout(e.NewSize.Width - 320, e.NewSize.Height);
		}

		void ShareViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, ReflectionHelper.GetPropertyName<IShareViewModel>(p=>p.HasAddChannelHeadlineView)))
			{
				// when we are in embedded mode sharecontrol has its minimum size, we leave it.
				if (!m_presenterViewModel.PresenterContext.IsEmbedded)
				{
					// The share panel only grows to 421 here; clearing the flag does not shrink it
					// back.
					if (m_presenterViewModel.ShareViewModel.HasAddChannelHeadlineView)
						m_shareControl.Height = 421;
				}	
			}
		}


		void m_presenterViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (IsProperty(sender, e, ReflectionHelper.GetPropertyName<IPresenterViewModel>(p => p.IsMatchNavigatorVisible)))
			{
				ShowMatchNavigator(m_presenterViewModel.IsMatchNavigatorVisible);
			}

			if (IsProperty(sender, e, ReflectionHelper.GetPropertyName<IPresenterViewModel>(p => p.PresenterMode)))
			{
				// A mode switch cuts running slides short so their Completed handler cannot
				// collapse the navigator after the new layout is set.
				DiscardMatchNavigatorAnimations(true);

				if (m_presenterViewModel.IsPresenterModeOrganizer)
				{
					m_matchNavigatorControlContainer.Visibility = Visibility.Collapsed;
					m_organizerControlContainer.SetX(0);
				}
				else
				{
					if (m_presenterViewModel.IsMatchNavigatorVisible)
					{
						m_matchNavigatorControlContainer.Visibility = Visibility.Visible;
						m_matchNavigatorControlContainer.SetX(0);
						m_isMatchNavigatorVisible = true;
					}
					else
					{
						m_matchNavigatorControlContainer.Visibility = Visibility.Collapsed;
						m_matchNavigatorControlContainer.SetX(m_organizerAndMatchNavigatorContainerWidthInPlayerMode);
						// Parks the hidden navigator one container width to the right, so the next
						// show animation slides it in from w to 0.
						m_isMatchNavigatorVisible = false;
					}
				}
			}
		}

		void DiscardMatchNavigatorAnimations(bool stop)
		{
			if (m_animation1 != null)
			{
				if (stop)
					m_animation1.Stop();

				m_animation1 = null;
			}

			if (m_animation2 != null)
			{
				if (stop)
					m_animation2.Stop();

				m_animation2.Completed -= new EventHandler(m_animation2_Completed);
				m_animation2 = null;
			}
		}


		void AnimateMatchNavigator(double x10, double x11, double x20, double x21, bool collapseWhenFinished)
		{
			// Old storyboards are dropped without being stopped so the new ones start from where
			// they stand; the Completed handler is detached first so a stale hide cannot collapse
			// the navigator.
			DiscardMatchNavigatorAnimations(false);

			// 1000 ms is the time needed to move organizer from x10 to x11
			m_animation1 = AnimationHelper.CreatePropertyAnimation(m_organizerControlContainer, Canvas.LeftProperty, x10, x11, 1000);

			// 1000 ms is the time needed to move matchnavigator from x20 to x21
			m_animation2 = AnimationHelper.CreatePropertyAnimation(m_matchNavigatorControlContainer, Canvas.LeftProperty, x20, x21, 1000);

			m_animation1.Begin();
			m_animation2.Begin();

			if (collapseWhenFinished)
				m_animation2.Completed += new EventHandler(m_animation2_Completed);
		}

		void m_animation2_Completed(object sender, EventArgs e)
		{
			// Match Navigator visibility state at the end of the animation
			if (!m_presenterViewModel.IsMatchNavigatorVisible)
				m_matchNavigatorControlContainer.Visibility = Visibility.Collapsed;

			DiscardMatchNavigatorAnimations(false);
		}


		void ShowMatchNavigator(bool show)
		{
			// Compares with the last shown state, not the view model, so repeated notifications do
			// not restart the slide.
			if (show == m_isMatchNavigatorVisible)
				return;

			// In organizer mode only the view model flag changes; the navigator stays collapsed
			// until player mode applies it.
			if (m_presenterViewModel.IsPresenterModePlayer)
			{
				m_matchNavigatorControlContainer.Visibility = Visibility.Visible;

				// Width of organizer and match navigator container
				double w = m_organizerAndMatchNavigatorContainer.ActualWidth;
				if(show)
				{
					ExtendedDispatcher.Dispatcher.TimedInvoke(m_presenterViewModel.MatchNavigatorActivationDelay, () =>
					{
						// Show slides the organizer out to -w while the navigator enters from w to
						// 0; w is read before the delay, so a resize during the delay is not
						// picked up.
						AnimateMatchNavigator(0, -w, w, 0, false);
					});

					// The delay applies only to the first show after it is set; later shows
					// animate at once.
					m_presenterViewModel.MatchNavigatorActivationDelay = 0;
				}
				else
				{
					// Hide reverses the slide and asks for the navigator to be collapsed once its
					// animation completes.
					AnimateMatchNavigator(-w, 0, 0, w, true);
				}

				m_isMatchNavigatorVisible = show;
			}
		}

		public Size ConfigureLayout(IPresenterViewSettings pvs, IPresenterItemMatch piMatch)
		{
			Size ret = m_playerControl.ConfigureLayout(pvs, piMatch);

			if (pvs.VideoWidth > 0)
			{
				// The player is never narrower than 381, so a 320 wide video still gets a 381 wide
				// player.
				m_playerControl.Width = System.Math.Max(pvs.VideoWidth, 381);
			}

			// The returned width is the player width plus the playlist, e.g. 640 + 300 = 940.
			ret.Width = m_playerControl.Width + pvs.PlaylistWidth;

			return ret;
		}

		/// <summary>
		/// Method invoked when the fullscreen mode state changes
		/// </summary>
		/// <param name="newStateIsFullscreen"></param>
		void SystemUIHandler_FullscreenChanged(bool newStateIsFullscreen)
		{
			if (newStateIsFullscreen)
			{
				// The windowed width is saved on entering fullscreen so it can be put back on
				// leaving; it starts at 640.
				m_originalPlayerWidth = m_playerControl.Width;

				Rect r = this.SystemUIHandler.FullscreenHandler.FullscreenRect;

				m_playerControl.Width = r.Width;
			}
			else
			{
				m_playerControl.Width = m_originalPlayerWidth;
			}
		}
		#endregion
		#region ========== private methods

		void PresenterControl_Loaded(object sender, RoutedEventArgs e)
		{
			// The context is restored on Loaded only when the data context is a presenter view
			// model; otherwise nothing is restored.
			var model = DataContext as IPresenterViewModel;
			if (model != null)
				model.RestoreContext();
		}

		#endregion


	}
}
