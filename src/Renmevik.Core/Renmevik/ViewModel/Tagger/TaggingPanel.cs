using System.Collections.Generic;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The buttons the tagger offers for creating events.
	/// </summary>
	public class TaggingPanel
	{
		public TaggingPanel()
		{
			Tools = new List<EventButton>();
		}

		public List<EventButton> Tools { get; private set; }
	}
}
