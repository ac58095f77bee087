namespace Renmevik.Library.Base {
	/// <summary>
	/// Resolves the references an element holds; handed to a drawing document with its parent.
	/// </summary>
	public interface IDereferencer {
	}
}
