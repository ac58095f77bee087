
using Renmevik.Common;

using Renmevik.Model.Presenter;

using Renmevik.Component.Media;

namespace Renmevik.ViewModel.Media
{
	#region BasicVideoPlayerViewModel

	/// <summary>
	/// This class is a Viewmodel that deals with the basic functions of a video player (e.g. load video,
	/// kill the video...). The class is not responsible for the data and for the calibration features.
	/// </summary>
	public class BasicVideoPlayerViewModel : VideoPlayerViewModel
	{
		#region Constructor Method

		/// <summary>
		/// Constructor for the class BasicVideoPlayerViewModel
		/// </summary>
		/// <param name="videoComponentFactory">factory that creates video player</param>
		/// <param name="compositionView">the parent UI element of the video output</param>
		/// <param name="playbackSettings">contains playback preferences</param>
		public BasicVideoPlayerViewModel(IBasicVideoComponentFactory videoComponentFactory, ICompositionView compositionView, IPlaybackSettings playbackSettings) : base(videoComponentFactory, compositionView, playbackSettings)
		{
		}

		#endregion Constructor Method

		#region Disposition Method
		/// <summary>
		/// Method called by Base class Dispose
		/// This method should only be called by the class PlayerViewModelBase in the methods Dispose.
		/// If the method should be called somewhere else, a reference count needs to be used, for no to
		/// call the method twice
		/// </summary>
		protected override void DisposeDerived()
		{
			// This class holds nothing of its own to release. Keep the base call so the base class
			// still frees its resources.
			base.DisposeDerived();
		}
		#endregion Disposition Method

		#region Public Methods

		/// <summary>
		/// Creates the video document player
		/// </summary>
		/// <param name="videoComponentFactory">factory that creates video player</param>
		/// <param name="compositionView">the parent UI element of the video output</param>
		protected override void CreateVideoPlayer(IBasicVideoComponentFactory videoComponentFactory, ICompositionView compositionView)
		{
			// The player is built from the given factory and is bound to the composition view,
			// which hosts its video output.
			m_videoPlayerInterfaceProvider = videoComponentFactory.CreateVideoDocumentPlayer(compositionView);
		}

		/// <summary>
		/// Always true, so this player accepts a sector of any type. A player that may only show
		/// one kind of analysis track must override this rather than rely on this class.
		/// </summary>
		protected override bool SectorHasCorrectType(IPresenterItemSector sector)
		{
			// no analysis track limitation
			return true;
		}
		#endregion Public Methods
	}

	#endregion //BasicVideoPlayerViewModel

}
