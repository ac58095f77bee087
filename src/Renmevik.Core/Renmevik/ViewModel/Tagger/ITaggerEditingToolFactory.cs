/*
 * Extends the editing tool factory with setters for the video player view model and for the tagger
 * mode.
 */
namespace Renmevik.ViewModel.Tagger
{
	public interface ITaggerEditingToolFactory : IEditingToolFactory
	{
		void SetVideoPlayerViewModel(Renmevik.ViewModel.Media.IVideoPlayerViewModel videoPlayerViewModel);
		void SetTaggerMode(TaggerMode taggerMode);
	}
}
