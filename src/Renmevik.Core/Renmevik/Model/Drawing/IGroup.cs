using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A node that owns an ordered list of child nodes and reports every change to that list
	/// through these events.
	/// </summary>
	public interface IGroup : INode
	{
		event GroupChildAddedHandler ChildAdded;
		event GroupChildRemovedHandler ChildRemoved;
		event GroupChildMovedHandler ChildMoved;
        event GroupClearedHandler Cleared;

		ReadOnlyNodeList Children {get;}
		/// <summary>
		/// Returns whether the child list changed, so a false result means nothing was added and no
		/// event should follow.
		/// </summary>
		bool AddChild(INode node);
		bool RemoveChild(INode node);
		bool MoveChild(INode node, int newIndex);
		int ChildCount {get;}
		bool ContainsChild(INode node);
		void Clear();

		/// <summary>
		/// Derived from the children's times, e.g. children spanning 100-300 and 200-500 give 100
		/// and 500.
		/// </summary>
		long GetMinChildStart();
		long GetMaxChildEnd();
		
        /// <summary>
        /// compute the matrix from the node coordinate system to its parent
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        Matrix3 GetTransformMatrix(DataTime time);

        /// <summary>
        /// computes the inverse transform matrix from the node's parent to this node
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        Matrix3 GetInverseTransformMatrix(DataTime time);

    }
}
