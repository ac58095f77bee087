/*
 * Adds a fixed offset to End on the visited node; for a group, it adds the offset to the group
 * and, recursively, to every child, so a whole subtree shifts by the same amount.
 */
using Renmevik.Model.Drawing;
using Renmevik.Model.Data;
using Renmevik.Math;

namespace Renmevik.ViewModel.Tagger
{
	internal class ShiftNodeEndVisitor : IVisitor<INode>, IVisitor<IGroup>
	{
		private long m_offset;
		
		public ShiftNodeEndVisitor(long offset)
		{
			m_offset = offset;
		}

		#region IVisitor<INode> Members

		public void Visit(INode node)
		{
			node.End += m_offset;
		}

		#endregion

		#region IVisitor<IGroup> Members

		public void Visit(IGroup group)
		{
			group.End += m_offset;
			
			for (int i = 0 ; i < group.ChildCount ; ++i)
				group.Children[i].Accept(this);
		}

		#endregion
	}
}
