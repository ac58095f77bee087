namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// A drawing tool turns the pointer input of its event source into a shape of the drawing
	/// document.
	/// </summary>
	public interface IDrawingTool
	{
		DrawingToolIdsEnum Id { get; }

		/// <summary>
		/// Listens to the given source from now on; null detaches the tool.
		/// </summary>
		void Activate(IDrawingEventSource drawingEventSource);

		/// <summary>
		/// Ends the shape in progress as a release of the pointer would.
		/// </summary>
		void Finish();

		/// <summary>
		/// True while a shape is in progress.
		/// </summary>
		bool IsWorking { get; }
	}
}
