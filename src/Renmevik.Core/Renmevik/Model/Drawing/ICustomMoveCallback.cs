using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// Lets a caller replace MoveVisitor's default point-offset move for a node.
    /// </summary>
    public interface ICustomMoveCallback
    {
        // Returns true if the move has been custom handled
        bool MoveNode(INode node, DataTime time, Vector2 offset);
    }
}
