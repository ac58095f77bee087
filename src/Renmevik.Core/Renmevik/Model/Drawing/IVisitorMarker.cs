namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Every visitor is an IVisitor. Accept finds the typed IVisitor&lt;T&gt; it can call by a cast.
	/// </summary>
	public interface IVisitor
	{
	}
}
