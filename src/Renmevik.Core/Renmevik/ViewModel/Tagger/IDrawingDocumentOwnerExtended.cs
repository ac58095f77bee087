namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// What a drawing document owner accepts besides its document.
	/// </summary>
	public interface IDrawingDocumentOwnerExtended
	{
		bool AcceptsTimeCodeDrawingTool { get; }
	}
}
