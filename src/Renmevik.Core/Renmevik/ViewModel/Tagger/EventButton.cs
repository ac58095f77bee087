using System;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// One button of the tagging panel: the event it creates when pressed (the CreateEvent
	/// command's parameter).
	/// </summary>
	public class EventButton
	{
		public EventButton()
		{
			// A negative position makes the event start at the playhead.
			Position = new TimeSpan(-1);
		}

		public string Label { get; set; }
		public TimeSpan Position { get; set; }
		public TimeSpan Preroll { get; set; }
		public TimeSpan Duration { get; set; }
		public ColorTag Color { get; set; }
	}
}
