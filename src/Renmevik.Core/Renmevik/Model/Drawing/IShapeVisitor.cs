namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Marks a visitor that handles the shapes itself, each through its own IVisitor&lt;T&gt;.
	/// </summary>
	public interface IShapeVisitor : IVisitor
	{
	}
}
