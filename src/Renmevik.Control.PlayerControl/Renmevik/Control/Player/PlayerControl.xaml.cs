/*
 * Hosts a video player with match panels and an overlay whose opacity follows the view model,
 * sizing them from view settings or from the available area. Init must run first: it hands the
 * view model's parts to the child controls, sets the data context and hooks the fullscreen, size,
 * mouse and property events. Mouse enter and leave over the video or the overlay ask the view
 * model to show or hide it, and its IsOSDVisible change then starts a fade here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Renmevik.Windows;
using Renmevik.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Player;
using Renmevik.Control.Presenter;

namespace Renmevik.Control.Player
{
	public partial class PlayerControl : DFUserControl
	{
		public PlayerControl ()
		{
			this.InitializeComponent ();
		}

		/// <summary>
		/// All three match panel controls share one match panel view model; their heights are set
		/// later by ConfigureLayout and the fullscreen handler.
		/// </summary>
		public void Init (IPlayerViewModel playerViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
		{
			base.Init (playerViewModel, commandBindings);
			this.m_matchPanelControl.Init (playerViewModel.MatchPanelViewModel, commandBindings);
			this.m_embeddedMatchPanelControl.Init (playerViewModel.MatchPanelViewModel, commandBindings);
			this.m_fullscreenMatchPanelControl.Init (playerViewModel.MatchPanelViewModel, commandBindings);
			this.m_videoPlayerControl.Init (playerViewModel.VideoPlayerViewModel, commandBindings);
			playerViewModel.VideoPlayerViewModel.AudioPlayerContainer = this.m_audioPlayerContainer;

			this.SetDataContext ();
			this.SystemUIHandler.FullscreenHandler.FullscreenChanged += new FullscreenChangedHandler (SystemUIHandler_FullscreenChanged);
			this.m_videoPlayerControl.VideoCompositionContainer.SizeChanged += new SizeChangedEventHandler (m_videoCompositionContainer_SizeChanged);
			this.m_videoPlayerControl.MouseEventsElement.MouseEnter += new MouseEventHandler (m_mouseEventsElement_MouseEnter);
			this.m_videoPlayerControl.MouseEventsElement.MouseLeave += new MouseEventHandler (m_mouseEventsElement_MouseLeave);
			this.m_osdContainer.MouseEnter += new MouseEventHandler (m_osdContainer_MouseEnter);
			this.m_osdContainer.MouseLeave += new MouseEventHandler (m_osdContainer_MouseLeave);
			// In embedded presenters the match panel container is pinned to the top.
			if (playerViewModel.PresenterContext.IsEmbedded)
			{
				this.m_matchPanelContainer.VerticalAlignment = VerticalAlignment.Top;
			}
			playerViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler (playerViewModel_PropertyChanged);
			if (System.Windows.Application.Current.IsRunningOutOfBrowser)
			{
				// Passing true also receives key events a child already marked handled, so Escape
				// still leaves fullscreen; this is done only out of browser.
				this.AddHandler (PlayerControl.KeyDownEvent, new KeyEventHandler (this.PlayerControl_KeyDown), true);
			}
		}

		void PlayerControl_KeyDown (object sender, System.Windows.Input.KeyEventArgs e)
		{
			// Forwarded to OnKeyDown first so the control's usual key handling still sees the
			// event.
			this.OnKeyDown (e);
			if (e.Key == Key.Escape)
			{
				System.Windows.Application.Current.Host.Content.IsFullScreen = false;
			}
		}

		void SystemUIHandler_FullscreenChanged (bool newStateIsFullscreen)
		{
			if (newStateIsFullscreen)
			{
				// Saved before it is replaced so leaving fullscreen can restore it; leaving
				// without an entry here restores the field's initial 400.
				this.m_originalVideoPlayerPlusControlsHeight = this.m_videoPlayerControl.Height;
				double fullscreenHeight = this.SystemUIHandler.FullscreenHandler.FullscreenRect.Height;
				this.m_videoPlayerControl.Height = fullscreenHeight;
				this.m_fullscreenMatchPanelControl.Height = fullscreenHeight;
			}
			else
			{
				this.m_videoPlayerControl.Height = this.m_originalVideoPlayerPlusControlsHeight;
			}
		}

		/// <summary>
		/// Returns the height needed by the player plus the match panel below it, with width always
		/// 0. Example: VideoHeight 0 falls back to 352, so the player is 392 high; MatchPanelHeight
		/// 300 with MatchPanelBelow false goes to the embedded panel, is capped at 352 * 0.75 =
		/// 264, and the result is 392 + 0 = 392.
		/// </summary>
		public System.Windows.Size ConfigureLayout (IPresenterViewSettings pvs, IPresenterItemMatch piMatch)
		{
			System.Windows.Size result = new System.Windows.Size (0.0, 0.0);

			int videoHeight = 352;
			if (pvs.VideoHeight > 0)
			{
				videoHeight = pvs.VideoHeight;
			}
			// The player is 40 higher than the video; the same 40 is used below as the bottom
			// margin of both overlays.
			this.m_videoPlayerControl.Height = (videoHeight + 40);

			if (pvs.MatchPanelHeight >= 0)
			{
				if (pvs.MatchPanelBelow)
				{
					this.m_matchPanelControl.Height = pvs.MatchPanelHeight;
					this.m_embeddedMatchPanelControl.Height = 0.0;
				}
				else
				{
					this.m_matchPanelControl.Height = 0.0;
					this.m_embeddedMatchPanelControl.Height = pvs.MatchPanelHeight;
				}
			}
			else
			{
				// A negative MatchPanelHeight zeroes only the panel below; the embedded panel
				// keeps its height.
				this.m_matchPanelControl.Height = 0.0;
			}

			if (this.m_embeddedMatchPanelControl.Height > 0.0)
			{
				double maxHeight = videoHeight * 0.75;
				if (this.m_embeddedMatchPanelControl.Height > maxHeight)
				{
					this.m_embeddedMatchPanelControl.Height = maxHeight;
				}
				this.m_videoPlayerControl.EmbeddedMatchPanelPlaceHolder.Height = this.m_embeddedMatchPanelControl.Height;
				this.m_embeddedMatchPanelContainer.Margin = new Thickness (0, 0, 0, 40);
				this.m_osdContainer.Margin = new Thickness (0, 0, 0, 40);
			}


			result.Width = 0.0;
			result.Height = this.m_videoPlayerControl.Height + this.m_matchPanelControl.Height;
			return result;
		}

		/// <summary>
		/// Ignored while fullscreen, so the fullscreen height set by the fullscreen handler is not
		/// overwritten.
		/// </summary>
		public void ConfigureLayout (double width, double height)
		{
			if (this.SystemUIHandler.FullscreenHandler.IsFullscreen)
			{
				return;
			}

			const double MinWidth = 580.0;
			// A width of 560 should be sufficient, 
			// but for some reason the info panel (for instance in View 1) reaches out of the layout root grid;
			// Therefore we add a safety margin of 2 * 8
			if (width < MinWidth)
			{
				width = MinWidth;
			}
			const double MinHeight = 450.0;
			if (height < MinHeight)
			{
				height = MinHeight;
			}
			// Example: a height of 300 is raised to 450 and the player becomes 450 - 202 + 4 = 252
			// high.
			this.Width = width;

			// The height of the video player container must be subtracted the height of the buttons under the controller and 
			// the height of the border around the container
			this.m_videoPlayerControl.Height = height - (4+68+130) + 4;
		}

		private bool IsVideoPlainWPF ()
		{
			bool result = true;
			IPlayerViewModel playerViewModel = this.DataContext as IPlayerViewModel;
			if (playerViewModel != null)
			{
				if (playerViewModel.VideoPlayerViewModel != null)
				{
					IVideoPlayerCapabilities capabilities = playerViewModel.VideoPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayerCapabilities;
					if (capabilities != null)
					{
						if (capabilities.VideoRenderingTechnology == VideoRenderingTechnology.WPF)
						{
							result = false;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Centers the replay button horizontally through its left margin: a 600 wide container and
		/// a 100 wide button give 250.
		/// </summary>
		void m_videoCompositionContainer_SizeChanged (object sender, SizeChangedEventArgs e)
		{
			double centerMarginLeft = (e.NewSize.Width - this.m_replayButtonOverSmallVideo.Width) * 0.5;
			this.m_replayButtonOverSmallVideo.Margin = new Thickness (centerMarginLeft, 0, 0, 0);
		}

		void m_mouseEventsElement_MouseEnter (object sender, MouseEventArgs e)
		{
			this.DoMouseEventsElementMouseEnter ();
		}

		void m_mouseEventsElement_MouseLeave (object sender, MouseEventArgs e)
		{
			// Queued on the dispatcher so the pointer test in DoMouseEventsElementMouseLeave runs
			// after the current input event is done.
			ExtendedDispatcher.Dispatcher.BeginInvoke (this.DoMouseEventsElementMouseLeave);
		}

		void m_osdContainer_MouseEnter (object sender, MouseEventArgs e)
		{
			this.DoMouseEventsElementMouseEnter ();
		}

		void m_osdContainer_MouseLeave (object sender, MouseEventArgs e)
		{
			ExtendedDispatcher.Dispatcher.BeginInvoke (this.DoMouseEventsElementMouseLeave);
		}

		void DoMouseEventsElementMouseEnter ()
		{
			IPlayerViewModel playerViewModel = this.DataContext as IPlayerViewModel;
			if (playerViewModel != null)
			{
				playerViewModel.ShowOSD2 ();
			}
		}

		void DoMouseEventsElementMouseLeave ()
		{
			// While the pointer is still over the video's mouse element the overlay stays;
			// otherwise hiding is requested with a value of 1000.
			if (MouseHelper.IsMouseOver (this.m_videoPlayerControl.MouseEventsElement, 0, 0, -1, -1))
			{
				return;
			}

			IPlayerViewModel playerViewModel = this.DataContext as IPlayerViewModel;
			if (playerViewModel != null)
			{
				playerViewModel.HideOSD2 (1000);
			}
		}

		void playerViewModel_PropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			IPlayerViewModel playerViewModel = this.DataContext as IPlayerViewModel;
			if (IsProperty (sender, e, "IsOSDVisible") && playerViewModel != null)
			{
				double oldOpacity = this.m_osdContainer.Opacity;
				// A running fade is paused and detached so the new one starts from the current
				// opacity; turning the overlay off mid fade-in fades out from there instead of
				// jumping.
				if (this.m_osdAnimation != null)
				{
					this.m_osdAnimation.Pause ();
					this.m_osdAnimation.Completed -= new System.EventHandler (this.m_osdAnimation_Completed);
					this.m_osdAnimation = null;
				}
				if (this.m_osdAnimation == null)
				{
					double startOpacity = oldOpacity;
					double endOpacity = playerViewModel.IsOSDVisible ? 1.0 : 0.0;
					if (startOpacity != endOpacity)
					{
						// An inactive player gets a duration of 1 instead of 1000.
						double duration = playerViewModel.IsActivated ? 1000 : 1;
						this.m_osdAnimation = AnimationHelper.CreatePropertyAnimation (this.m_osdContainer, OverlayPanel.OpacityProperty, startOpacity, endOpacity, duration);
						this.m_osdAnimationTargetValue = playerViewModel.IsOSDVisible;
						this.m_osdAnimation.Completed += new System.EventHandler (this.m_osdAnimation_Completed);
						this.m_osdAnimation.Begin ();
					}
				}
			}
		}
		private Storyboard m_osdAnimation = null;

		private bool m_osdAnimationTargetValue;

		/// <summary>
		/// Clears the finished storyboard so the next IsOSDVisible change has nothing to pause.
		/// </summary>
		private void m_osdAnimation_Completed (object sender, System.EventArgs e)
		{
			if (this.m_osdAnimation != null)
			{
				this.m_osdAnimation.Completed -= new System.EventHandler (this.m_osdAnimation_Completed);
			}
			this.m_osdAnimation = null;
		}

		private double m_originalVideoPlayerPlusControlsHeight = 400.0;
	}
}
