using System.Windows;

using Renmevik.Common;
using Renmevik.ViewModel;

namespace Renmevik.Control.Presenter
{
	using Application = System.Windows.Application;
	/// <summary>
	/// Tracks plugin full screen on the host content; the monitor index is always 0 and video
	/// screen mode is always reported as false.
	/// </summary>
	public class FullscreenHandler : BindableObject, IFullscreenHandler
	{
		#region Construction
		public FullscreenHandler()
		{
			// The host content holds a reference to this handler, so the instance stays reachable
			// while the application runs.
			Application.Current.Host.Content.FullScreenChanged += Content_FullScreenChanged;
		}
		#endregion

		#region IFullscreenHandler Members

		///<summary>Reports that the fullscreen has been entered or left</summary>
		/// <remarks>
		///<para>
		///Once you register with this event, you will be notified o the enter fullscreen or left fullscreen.
		///</para>
		///<para>
		///These events will always be on the UI thread.
		///</para>
		/// </remarks>
		public event FullscreenChangedHandler FullscreenChanged;

		///<summary>Reports that the video screen has been entered or left</summary>
		public event VideoscreenChangedHandler VideoscreenChanged;


		///<summary>Enter Fullscreen</summary>
		/// <param name="monitorIndex">The display to go to fullscreen to</param>
		/// <remarks>This method will switch the application to fullscreen mode. it won't take
		/// effect if it is already fullscreen</remarks>
		public void EnterFullscreen(int monitorIndex)
		{
			// monitorIndex is not used. Silverlight only honours entering full screen when it is
			// requested from a user-initiated input handler.
			if (!IsFullscreen)
				IsFullscreen = true;
		}

		///<summary>Leave Fullscreen</summary>
		/// <remarks>This method will switch the application out of fullscreen mode. it won't take
		/// effect if it is not fullscreen</remarks>
		public void LeaveFullscreen()
		{
			if (IsFullscreen)
				IsFullscreen = false;
		}

		///<summary>Report fullscreen mode</summary>
		///<value>
		///<c>true</c> if application is in fullscreen mode; <c>false</c> otherwise
		///</value>
		public bool IsFullscreen
		{
			get { return Application.Current.Host.Content.IsFullScreen; }
			// Setting this raises no change notification itself; notifications come from the
			// host's FullScreenChanged event.
			set { Application.Current.Host.Content.IsFullScreen = value; }
		}

		public bool IsVideoscreen
		{
			get { return false; }
		}

		///<summary>Returns whether this application is currently running in any kind of fullscreen mode</summary>
		///<value>
		///<c>true</c> if application is fullscreen (video or control); <c>false</c> otherwise
		///</value>
		public bool IsAnyFullscreen
		{
			get { return IsFullscreen; }
		}

		///<summary>The Rect of the fullscreen monitor if IsAnyFullscreen is <c>true</c></summary>
		/// <value>
		/// Fullscreen Rect
		/// </value>
		public Rect FullscreenRect
		{
			get
			{
				var host = Application.Current.Host.Content;
				// In full screen the host content fills the screen, so this is then the screen
				// size.
				return new Rect(0, 0, host.ActualWidth, host.ActualHeight);
			}
		}

		///<summary>Gets the monitor index of the monitor displaying in fullscreen mode</summary>
		/// <value>
		/// Index of the monitor in full screen mode
		/// </value>
		public int FullscreenMonitorIndex
		{
			get { return 0; }
		}

		#endregion

		#region private Methods

		///<summary>Handles when the plugin full screen is changed</summary>
		/// <param name="sender">A System.Object that contains the event data.</param>
		/// <param name="e">A System.EventArgs that contains the event data.</param>
		void Content_FullScreenChanged(object sender, System.EventArgs e)
		{
			// Bindings are updated before FullscreenChanged subscribers run, and both see the new
			// state.
			RaisePropertyChanged("IsFullscreen");
			RaisePropertyChanged("IsAnyFullscreen");

			if (FullscreenChanged != null)
				FullscreenChanged(IsFullscreen);
		}

		#endregion
	}
}
