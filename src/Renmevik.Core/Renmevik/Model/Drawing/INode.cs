using System;
using System.ComponentModel;
using Renmevik.Math;
using Renmevik.Model.Data;


namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Flags for a node, controling its behavior
	/// </summary>
	[Flags]	
	public enum NodeFlags {
		/// <summary>
		/// no flags set
		/// </summary>
		None = 0,

		/// <summary>
		/// this node is a child of a vector path.
		/// these nodes should be read-only most of the time
		/// </summary>
		Grouped = 1,

		/// <summary>
		/// Locks the position of the node
		/// </summary>
		PositionLocked = 2,

		/// <summary>
		/// Locks the size of the node
		/// </summary>
		SizeLocked = 4,

		/// <summary>
		/// Locks the text in the node
		/// </summary>
		TextLocked = 8,
		Locked = 16, StrongBackground = 32,
		/// <summary>
		/// The text of this text node has been evaluated to a constant.
		/// </summary>
		TextNodeContentResolved = 64,
	};

	/// <summary>
	/// Runtime-only flags. The low four bits each mark one anchor point (0 to 3) to draw, so 0x0005
	/// asks for anchors 0 and 2.
	/// </summary>
	[Flags]
	public enum TempNodeFlags {
		None = 0,
		DrawAnchorPoint0 = 0x0001,
		DrawAnchorPoint1 = 0x0002,
		DrawAnchorPoint2 = 0x0004,
		DrawAnchorPoint3 = 0x0008,
		/// <summary>
		/// The values have gaps, so new flags must take an unused bit and not reuse one.
		/// </summary>
		RemovedNodes = 0x0010,
		DataStart = 0x0100,
		ResetDrawingObjectTime	= 0x1000,
		ReadOnly = 0x2000,
		Temporary = 0x4000,	//use this in the drawing renderer to force temporary creation of a drawing object
		Dead = 0x8000,
		Selected = 0x0020, SelectionChanged = 0x0040, Section = 0x0080, Template = 0x0200, ResetVisualObjects = 0x0400, AddSourceProcessors = 0x0800,
	};

	/// <summary>
	/// Base interface for nodes in a tree
	///
	/// The node tree is what's used to create and check the shapes
	/// on a drawing.
	///
	/// Both Start and End must be >= 0 and End must be equal or greater than Start
	/// Setting End to timeinfo.end will cause the node to never end
	/// 
	/// </summary>
	public interface INode : IObjectBase
	{
		/// <summary>
		/// Null for a root node. Absolute times and transforms are resolved through this chain.
		/// </summary>
		IGroup Parent	{get;set;}

		/// <summary>
		/// Start and End are relative to the parent. AbsoluteStart and AbsoluteEnd add the parents'
		/// offsets.
		/// </summary>
		long Start	{get;set;}
		long End	{get;set;}

		/// <summary>
		/// For example, Start 50 under a parent whose absolute start is 1000 gives an AbsoluteStart
		/// of 1050.
		/// </summary>
		long AbsoluteStart {get;}
		long AbsoluteEnd {get;}

		/// <summary>
		/// A bit field built from NodeFlags, so test it with IsFlagSet and do not compare it with
		/// ==.
		/// </summary>
		NodeFlags Flags	{get;set;}

		/// <summary>
		/// Get the duration of this node
		/// This is equal to End-Start
		/// </summary>
		long Duration {get;}

		/// <summary>
		/// Shortcut for the opacity of the node, pretty much anything
		/// can have an opacity
		/// Opacity needs to be in the 0-1 range and will defaults to 1
		/// (normal opacity)
		/// </summary>
		IData<double> Opacity {get;set;}

		/// <summary>
		/// returns if the node is visible at the given time
		/// </summary>
		/// <param name="time">The current time</param>
		/// <param name="eps">How close the time should be to the node start/end to be considered visible</param>
		/// <returns>True if visible, false otherwise</returns>
		bool IsVisibleAtTime(long time, long eps);

		/// <summary>
		/// IsVisible is a stored state that does not depend on time. Time-based visibility is given
		/// by IsVisibleAtTime.
		/// </summary>
		bool IsVisible {get;set;}
		bool IsSelected {get;set;}
		bool IsEnabled {get;set;}
		
		/// <summary>
		/// For data storage in the upper layers
		/// </summary>
		int ZOrder {get;set;}
		
		/// <summary>
		/// For temporary storage on the lower layers.
		/// Used internally by g2d to detect drawing invalidation
		/// </summary>
		TempNodeFlags TempFlags {get;set;}

		/// <summary>
		/// Set multiple flags in one step
		/// Use members of NodeFlags to form a bitfield
		/// </summary>
		void SetFlags(NodeFlags flags);

		/// <summary>
		/// Set/Unset the given flags depending on
		/// the value of val
		/// </summary>
		void SetFlags(NodeFlags flags, bool val);

		/// <summary>
		/// Clear the given flags
		/// </summary>
		void ClearFlags(NodeFlags flags);

		/// <summary>
		/// Is this flag set on this node
		/// </summary>
		bool IsFlagSet(NodeFlags singleFlag);

		/// <summary>
		/// Move the node amount
		/// </summary>
		void Shift(long deltaTime);
		
		/// <summary>
		/// The node should transfer whatever it has cached in the UI to the backend
		/// (Drawing or the current data set in the data models and clear its cached data)
		/// </summary>
		void Commit();

        /// <summary>
        /// Numeric non-persistent id of the update
        /// This is used to detect node changes in the Drawing Objects and their
        /// image caches
        /// </summary>
        int UpdateId { get; }

		// Anchor abstraction
		// The idea is to have an abstraction above the unnamed pts/named point approach
		// Anchors are named points but the editor allows you to select these points so we need
		// to detect them and update the node state correctly

        AnchorList Anchors { get; }

		/// <summary>
		/// Valid indices run from 0 to AnchorCount - 1. Positions depend on time because the node's
		/// data can be animated.
		/// </summary>
		int AnchorCount {get;}
		Anchor GetAnchor(int index);
		Vector2 GetAnchorPos(int index, DataTime time);
		/// <summary>
		/// Writing an anchor changes the node's own data for that anchor, for example moving a line
		/// end point.
		/// </summary>
		void SetAnchorPos(int index, DataTime time, Vector2 pos);
	}
}
