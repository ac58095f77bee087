using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A named list type for nodes, such as a group's children or the nodes a hit test found.
	/// </summary>
	public class NodeList : List<INode>
	{
	}

	/// <summary>
	/// A read-only view over the given list. Changes to the underlying list remain visible through
	/// it.
	/// </summary>
	public class ReadOnlyNodeList : ReadOnlyCollection<INode>
	{
		public ReadOnlyNodeList(IList<INode> nodeList)
			: base(nodeList)
		{
		}
	}
}
