using Renmevik.ViewModel.Media;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The tagger's editing-tool factory: it follows the tagger's player and mode, which its tools act on.
	/// </summary>
	public class TaggerEditingToolFactory : ITaggerEditingToolFactory
	{
		private IVideoPlayerViewModel m_videoPlayerViewModel;
		private TaggerMode m_taggerMode;

		public TaggerEditingToolFactory(ISystemUIHandler systemUIHandler, ITaggerViewModelStringProvider stringProvider, bool isReadOnly)
		{
		}

		public void SetVideoPlayerViewModel(IVideoPlayerViewModel videoPlayerViewModel)
		{
			m_videoPlayerViewModel = videoPlayerViewModel;
		}

		public void SetTaggerMode(TaggerMode taggerMode)
		{
			m_taggerMode = taggerMode;
		}
	}
}
