using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Media;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Parameter of the present commands: the item to present, how to play it, and whether
	/// next/previous navigation moves between events only.
	/// </summary>
	public class PresentCommandParameter
	{
		public PresentCommandParameter(IPresenterItem presenterItem, PlayModeEnum playMode, bool eventsOnly)
		{
			PresenterItem = presenterItem;
			PlayMode = playMode;
			EventsOnly = eventsOnly;
		}

		public IPresenterItem PresenterItem { get; private set; }
		public PlayModeEnum PlayMode { get; private set; }
		public bool EventsOnly { get; private set; }
	}
}
