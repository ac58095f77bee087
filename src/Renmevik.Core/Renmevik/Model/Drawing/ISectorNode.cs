namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A library item placed in a storyboard item.
	/// </summary>
	public interface ISectorNode : ILibraryItemNode
	{
	}
}
