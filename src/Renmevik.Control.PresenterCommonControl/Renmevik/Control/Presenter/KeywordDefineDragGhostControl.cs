namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// Drag ghost of the keywords of the define tree: the same ghost as the manage tree's.
	/// </summary>
	public class KeywordDefineDragGhostControl : KeywordManageDragGhostControl
	{
	}
}
