using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The time-code text: a text node whose text is a TimeCodeData, showing the time elapsed since
	/// its reference time.
	/// </summary>
	public class TimeCodeDrawingTool
	{
		/// <summary>
		/// The text is worked out from the reference time when it is drawn, so a node whose
		/// reference time changed is committed to be drawn again.
		/// </summary>
		public static void UpdateTimeCodeTextStroke(ITextNode textNode, long refTime)
		{
			textNode.Commit();
		}
	}
}
