/*
 * Flattens a node tree into a list in pre-order: each group is added before its children, and any
 * other node is added when it reaches Visit(INode).
 */
namespace Renmevik.Model.Drawing
{
	public class NodeListerVisitor : IVisitor<INode>, IVisitor<IGroup>
	{

		public NodeList Nodes
		{
			get;
			private set;
		}
		
		public NodeListerVisitor()
		{
			Nodes = new NodeList();
		}

		#region IVisitor<INode> Members

		public void Visit(INode node)
		{
			Nodes.Add(node);
		}

		#endregion

		#region IVisitor<IGroup> Members

		public void Visit(IGroup group)
		{
			Visit((INode)group);
			for (int i = 0; i < group.ChildCount; i++)
			{
				group.Children[i].Accept(this);
			}
		}

		#endregion
	}
}
