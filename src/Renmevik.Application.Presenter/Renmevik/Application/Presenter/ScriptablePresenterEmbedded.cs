using System.Windows.Browser;
using Renmevik.Component.Media;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Application.Presenter
{
	/// <summary>
	/// Expose the Presenter object to the javascript scripting layer in embedded mode.
	/// </summary>
	public class ScriptablePresenterEmbedded
	{
		#region Fields

		private IPresenterViewModel m_presenterViewModel;
		/// <summary>
		/// Set when script asks to play before the presenter or the video can play. It is consumed
		/// by whichever of MediaOpened, StartupFinished or a later Play comes first.
		/// </summary>
		private bool m_pendingPlay;
		private bool m_startupFinished;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new exported presenter object and register it in the html page window.
		/// </summary>
		public ScriptablePresenterEmbedded()
		{
			m_pendingPlay = false;
			m_startupFinished = false;

			HtmlPage.RegisterScriptableObject("ScriptablePresenterEmbedded", this);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Initialize the Presenter.
		/// </summary>
		public void Init(IPresenterViewModel presenterViewModel)
		{
			m_presenterViewModel = presenterViewModel;
			// Init must run once with a non-null view model. The player chain is dereferenced
			// without checks, and a second call would subscribe twice.
			m_presenterViewModel.StartupFinished += new StartupFinishedHandler(m_presenterViewModel_StartupFinished);

			IVideoElementEvents videoElementEvents = m_presenterViewModel.PlayerViewModel.VideoPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayerEvents;
			videoElementEvents.MediaOpened += new VideoEventHandler(vee_MediaOpened);
		}

		/// <summary>
		/// Handles the event raised when the video is loaded.
		/// </summary>
		void vee_MediaOpened(object sender, VideoEventArgs e)
		{
			if (m_pendingPlay)
			{
				// A play request made before the media was ready starts as soon as the media
				// opens.
				m_presenterViewModel.PlayerViewModel.VideoPlayerViewModel.Play();
				m_pendingPlay = false;
			}
		}

		/// <summary>
		/// Startup finished. The application has started.
		/// </summary>
		void m_presenterViewModel_StartupFinished()
		{
			m_startupFinished = true;
			if (m_pendingPlay)
			{
				// At startup no match is loaded yet, so the pending request becomes auto-play for
				// the next opened document instead of a direct Play.
				m_presenterViewModel.PlayerViewModel.VideoPlayerViewModel.AutoPlayOnOpenDocument = true;
				m_pendingPlay = false;
			}
		}

		#endregion

		#region Scriptable methods

		/// <summary>
		/// Launch the video.
		/// </summary>
		[ScriptableMember]
		public void Play()
		{
			if (m_presenterViewModel == null)
			{
				m_pendingPlay = true;
				return;
			}

			// A loaded match plays at once. Otherwise the request waits for startup, or becomes
			// auto-play after it.
			if (m_presenterViewModel.PlayerViewModel.IsMatchLoaded)
			{
                m_presenterViewModel.PlayerViewModel.VideoPlayerViewModel.Play();
				m_pendingPlay = false;
				return;
			}

			if (!m_startupFinished)
			{
				m_pendingPlay = true;
				return;
			}

			m_presenterViewModel.PlayerViewModel.VideoPlayerViewModel.AutoPlayOnOpenDocument = true;
			m_pendingPlay = false;
		}

		/// <summary>
		/// Stop the video.
		/// </summary>
		[ScriptableMember]
		public void Stop()
		{
			// Cleared first, so a Stop cancels a queued play even when nothing can be stopped yet.
			m_pendingPlay = false;

			if (m_presenterViewModel != null && m_presenterViewModel.PlayerViewModel != null 
				&& m_presenterViewModel.PlayerViewModel.VideoPlayerViewModel != null)
			{
                m_presenterViewModel.PlayerViewModel.VideoPlayerViewModel.Stop();
			}
		}

		#endregion
	}
}
