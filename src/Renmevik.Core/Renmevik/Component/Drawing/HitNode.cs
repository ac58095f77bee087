using Renmevik.Common;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Renmevik.Component.Drawing
{
	// A simple List<NodeVisual> that can be stored in collection (Array, ArrayList, etc...)
	// Normally a simple List<NodeVisual> would work just fine; however, there is a confusion between 
	// List<T>.Add() (which appends the element at the end of the list) and also the collection initializer which always
	// calls ICollection.Add() to add the element in the list. Much simpler to have NodeVisualList... 

	public class NodeVisualList : List<INodeVisual>
	{
		public NodeVisualList() : base() { }
	}

	/// <summary>
	/// Wraps the given list without copying it, so later changes to that list show through this
	/// view.
	/// </summary>
	public class ReadOnlyNodeVisualList : ReadOnlyCollection<INodeVisual>
	{
		public ReadOnlyNodeVisualList(IList<INodeVisual> nodeVisualList) : base(nodeVisualList) { }
	}

	/// <summary>
	/// Nodes can intercept an HitNode list and store whatever info they need in their HitNode to act upon it.
	/// </summary>
	public class HitNodeList : List<HitNode>
	{
		public HitNodeList() : base() { }
	}

	/// <summary>
	/// Node starts null and stays null until set, so check it before use.
	/// </summary>
	public class HitNode
	{
		private Model.Drawing.INode m_node;
		/// <summary>
		/// Created with the HitNode and has no setter, so HitParts is never null; callers add to it
		/// rather than replace it.
		/// </summary>
		private List<int> m_hitParts = new List<int>();

		public HitNode()
		{
			
		}

		/// <summary>
		///     'Primary' node hit. This is a temporary racourci (in the sense that it return the first node hit; etc...).
		///     Because currently, although the canvas supports hit test on multiple roi (e.g. if an other user clicks on an other node), 
		///     only one node can be edited at the time.
		///     
		/// </summary>
		public Model.Drawing.INode Node 
		{
			get { return m_node; }
			set { m_node = value; }
		}
		/// <summary>
		/// Hit parts are not supposed to be cascaded (ROI.1, Part.2, Part.3, etc...). If you need a tree then store whatever you need in the Node Visual Intercept method (and use this list to hold
		///  an other tree if you wish...)
		/// </summary>
		public List<int> HitParts
		{
			get { return m_hitParts; }
		}
	}

	// Small cheat to limit the number of ROI.? parts required in the HitTest...
	public enum HitPart
	{
		/// <summary>
		/// Values are negative so they never clash with a node's own zero-based part indices stored
		/// in the same HitParts list.
		/// </summary>
		BBoxPart			= -1,
		BBox				= -2,
		BBoxTopLeft			= -3,
		BBoxTopMiddle		= -4,
		BBoxTopRight		= -5,
		BBoxLeftMiddle		= -6,
		BBoxRightMiddle		= -7,
		BBoxBottomLeft		= -8,
		BBoxBottomMiddle	= -9,
		BBoxBottomRight		= -10,
		Anchor				= -11,
		Rotate				= -12,
		/// <summary>
		/// Pin corners sit in their own range starting at -1000, leaving -13 to -999 free for more
		/// bounding box parts.
		/// </summary>
		PinCornerPart		= -1000,
		PinCornerTopLeft		= -1001,
		PinCornerTopRight	= -1002,
		PinCornerBottomLeft	= -1003,
		PinCornerBottomRight= -1004,
	}


    public interface IDrawingCanvasFactory
    {
        IDrawingCanvas CreateCanvas();
    }
}
