namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A group whose children are the documents of the single views of a drawing.
	/// </summary>
	public interface IMultiViewDocument : IGroup
	{
	}
}
