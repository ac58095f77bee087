/*
 * Walks a group's children in index order, handing each this visitor through Accept.
 */
namespace Renmevik.Model.Drawing
{
	public class GroupVisitor : IVisitor<IGroup>
	{
		#region IVisitor<IGroup> Members

		public void Visit(IGroup group)
		{
			for (int i = 0; i < group.ChildCount; i++)
			{
				group.Children[i].Accept(this);
			}
		}

		#endregion
	}
}
