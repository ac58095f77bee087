using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The view opens a text editor on the node; the edited text is set at the given time.
	/// </summary>
	public delegate void EditTextRequestedHandler(ITextNode textNode, DataTime time);

	/// <summary>
	/// The view asks for the real length of the reference measure, then calls UpdateMeasures.
	/// </summary>
	public delegate void EditReferenceMeasureRequestedHandler(IMeasure measure);
}
