using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// What a drawing tool works on: pointer events in model coordinates, and the drawing document
	/// it adds its shape to, with an undo point taken before each shape.
	/// </summary>
	public interface IDrawingEventSource
	{
		event MouseDrawingEventHandler MouseDown;
		event MouseDrawingEventHandler MouseMove;
		event MouseDrawingEventHandler MouseUp;

		/// <summary>
		/// A length in logical pixels of the view, in model units.
		/// </summary>
		double TransformLogicalPixelToModel(double logicalPixels);

		/// <summary>
		/// Takes the undo point of the shape that follows; clearSelection drops the current
		/// selection first.
		/// </summary>
		void PushDocument(bool clearSelection);
		void AddShape(INode shape);
		/// <summary>
		/// Gives the document back as it was at the last PushDocument.
		/// </summary>
		void Rollback();
		/// <summary>
		/// Keeps the changes made since the last PushDocument, as one step to undo.
		/// </summary>
		void Commit();
		/// <summary>
		/// Hands the finished shape over to be selected.
		/// </summary>
		void PushSelectionTool(INode shape);
	}
}
