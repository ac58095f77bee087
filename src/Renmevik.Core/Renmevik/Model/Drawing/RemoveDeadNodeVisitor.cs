/*
 * Prunes nodes flagged Dead from a group tree, depth first.
 */
namespace Renmevik.Model.Drawing
{
    public class RemoveDeadNodeVisitor : IVisitor<IGroup>
    {
        #region IVisitor<IGroup> Members

        public void Visit(IGroup group)
        {
            // Walks backwards so that a removal never shifts a child still to be visited. Each
            // child gets the visitor before its own Dead test.
            for (int i = group.ChildCount - 1; i >= 0; i--)
            {
                INode child = group.Children[i];
                child.Accept(this);
                if (child.TempFlags.HasFlag(TempNodeFlags.Dead))
                    group.RemoveChild(child);
            }
        }
        #endregion
    }
}
