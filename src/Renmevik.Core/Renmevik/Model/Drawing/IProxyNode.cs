namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// This node is used to group a set of nodes and duplicate them through the document
	/// IsFirstPass from the data interface is used to tell you you're filling for the first time or not
    /// </summary>
	public interface IProxyNode : INode
	{
		/// <summary>
		/// The wrapped node that is shown again each time this proxy appears in the document.
		/// </summary>
		INode Node {get;set;}
	}
}
