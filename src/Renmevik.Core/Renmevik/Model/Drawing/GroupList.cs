/*
 * Declares the callback signatures for group changes: the group was cleared, or a child was added,
 * removed or moved, with its index positions.
 */
namespace Renmevik.Model.Drawing
{
    public delegate void GroupClearedHandler(IGroup group);
    public delegate void GroupChildAddedHandler(IGroup group, INode node, int index);
    public delegate void GroupChildRemovedHandler(IGroup group, INode node, int index);
    public delegate void GroupChildMovedHandler(IGroup group, INode node, int oldIndex, int newIndex);
}
