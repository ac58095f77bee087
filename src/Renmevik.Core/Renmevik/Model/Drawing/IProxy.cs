namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// A proxy wraps a node component
    ///
    /// This interface is used internally to build document trees
    /// Use this interface when you're not sure about the type of the node you're querying
    /// </summary>
	public interface IProxy : IVisitable
	{
		/// <summary>
		/// Unique string id for the proxy. This is different from
		/// the node id because we do not expect all nodes to have ids
		/// 
		/// This id is mostly used as a tree hash code to for optimization
		/// </summary>
		string Id {get;}

		/// <summary>
		/// The node this proxy wraps. The proxy tree mirrors the node tree.
		/// </summary>
		INode Node {get;}

		/// <summary>
		/// The proxy parent is separate from Node.Parent, so the two trees must be kept in step.
		/// </summary>
		IProxy Parent {get;set;}
		ReadOnlyProxyList Children {get;}

		bool AddChild(IProxy proxy);
		bool RemoveChild(IProxy proxy);
		int ChildCount {get;}
		bool ContainsChild(IProxy proxy);

		/// <summary>
		/// The wrapped nodes of the child proxies, in the same order.
		/// </summary>
		ReadOnlyNodeList NodeChildren {get;}
	}
}
