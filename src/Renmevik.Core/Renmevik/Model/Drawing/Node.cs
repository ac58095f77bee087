#region Using directives

using System;


using MM = Renmevik.Math;
using MD = Renmevik.Model.Data;

#endregion

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Summary description for Node.
	/// </summary>
	public abstract class Node : ObjectBase, INode
	{
		#region Constructor.

		/// <summary>
		/// Constructor.
		/// </summary>
		protected Node()
			: base()
		{
			// MinValue and MaxValue stand for an open start and end, so a new node covers the
			// whole timeline.
			m_start = long.MinValue;
			m_end = long.MaxValue;
			m_flags = NodeFlags.None;
			m_tempFlags = TempNodeFlags.None;
			m_isVisible = true;
			m_isSelected = false;
			m_isEnabled = true;
			m_zOrder = 0;
			m_updateId = 0;
			m_anchors = new AnchorList();
		}
		#endregion

		#region Properties from INode.
		/// <summary>
		/// The parent (they can be nested).
		/// </summary>
		public IGroup Parent
		{
			get { return m_parent; }
			set 
			{
				m_parent = value;
				RaisePropertyChanged("Parent");
			}
		}
		protected IGroup m_parent;

		/// <summary>
		/// The start time.
		/// Initialized to time.MinValue == "starting at the beginning of movie".
		/// </summary>
		public long Start
		{
			get { return m_start; }
			set 
			{
				m_start = value;
				RaisePropertyChanged("Start");
				RaisePropertyChanged("AbsoluteStart");
				RaisePropertyChanged("Duration");
			}
		}
		protected long m_start;

		/// <summary>
		/// The end time.
		/// Initialized to time.MaxValue == "ending at the end of movie".
		/// Must be >= m_start
		/// </summary>
		public long End
		{
			get { return m_end; }
			set 
			{
				m_end = value;
				RaisePropertyChanged("End");
				RaisePropertyChanged("AbsoluteEnd");
				RaisePropertyChanged("Duration");
			}
		}
		protected long m_end;

		/// <summary>
		/// The start absolute for the node and all parent groups.
		/// </summary>
		public long AbsoluteStart
		{
			get
			{
				// An open start counts as 0, and each parent with a set Start adds its offset.
				// Example: Start 100 under a group starting at 50 gives 150.
				long val = m_start != long.MinValue ? m_start : 0;
				for(INode node = this.Parent; node != null; node = node.Parent)
				{
					if(node.Start != long.MinValue)
					{
						val += node.Start;
					}
				}
				return val;
			}
		}

		/// <summary>
		/// The end absolute for the node and all parent groups.
		/// </summary>
		public long AbsoluteEnd
		{
			get
			{
				// Exception max value.
				if(m_end == long.MaxValue)
				{
					return long.MaxValue;
				}

				// Include parents.

				// First make node start values rooted.
				long start = this.AbsoluteStart;
				
				// Then get node end from rooted start.
				long start_orig = m_start != long.MinValue ? m_start : 0;
				// The local duration is laid onto the rooted start. Example: Start 100, End 300,
				// parent Start 50 gives 350.
				long duration = m_end - start_orig;
				return start + duration;
			}
		}
		/// <summary>
		/// End-Start.
		/// </summary>
		public long Duration
		{
			// With the default open window this subtraction overflows and wraps to -1.
			get { return m_end - m_start; }
		}

		/// <summary>
		/// Opacity for node in the range [0.0, 1.0].
		/// Synchonization ignored.
		/// </summary>
		public MD.IData<double> Opacity
		{
			get { return m_opacity; }
			set 
			{
				m_opacity = value;
				RaisePropertyChanged("Opacity");
			}
		}
		/// <summary>
		/// Checks if a node is visible at a given time.
		/// </summary>
		/// <param name="time">Search time.</param>
		/// <param name="eps">Tolerance around the search time.</param>
		/// <returns>True if visible.</returns>
		public bool IsVisibleAtTime(long time, long eps)
		{
			if (!IsVisible)
			{
				return false;
			}

			// The request window is [time-eps, time+eps]; End is exclusive and Start inclusive for
			// the overlap test.
			long start = time - eps;
			long end = time + eps;
			if (start >= End || end < Start)
			{
				// Shape does not overlap requested time.
				return false;
			}
			return true;
		}
	
		/// <summary>
		/// Mouse editing is not allowed on "invisible" shapes.
		/// </summary>
		public bool IsVisible
		{
			get { return m_isVisible; }
			set
			{
				m_isVisible = value;
				RaisePropertyChanged("IsVisible");
			}
		}

		/// <summary>
		/// Selection state of the node.
		/// </summary>
		public bool IsSelected
		{
			get { return m_isSelected; }
			set 
			{
				m_isSelected = value;
				RaisePropertyChanged("IsSelected");
			}
		}

		/// <summary>
		/// Enabled state of the node.
		/// </summary>
		public bool IsEnabled
		{
			get { return m_isEnabled; }
			set 
			{
				m_isEnabled = value;
				RaisePropertyChanged("IsEnabled");
			}
		}

		/// <summary>
		/// The Z-Order of the node.
		/// </summary>
		public int ZOrder
		{
			get { return m_zOrder; }
			set 
			{
				m_zOrder = value;
				RaisePropertyChanged("ZOrder");
			}
		}

		/// <summary>
		/// Temporary flags.
		/// These flags are not stored in any template XML, so they will not persist after the client has changed a template.
		/// </summary>
		public TempNodeFlags TempFlags
		{
			get { return m_tempFlags; }
			set 
			{
				m_tempFlags = value; 
				RaisePropertyChanged("TempFlags");
			}
		}

		/// <summary>
		/// Flags defining properties of a node like protected, locked, etc.
		/// </summary>
		public NodeFlags Flags
		{
			get { return m_flags; }
			set
			{
				m_flags = value; 
				RaisePropertyChanged("Flags");
			}
		}

		/// <summary>
		/// Set/reset flag bits.
		/// </summary>
		/// <param name="flags">Flag combination to set/reset.</param>
		/// <param name="val">True/false.</param>
		public void SetFlags(NodeFlags flags, bool val)
		{
			if (val)
			{
				m_flags = m_flags | flags;
			}
			else
			{
				m_flags &= (~flags);
			}
			RaisePropertyChanged("Flags");
		}

		/// <summary>
		/// Set flag bits.
		/// </summary>
		/// <param name="flags">Flag combination to set.</param>
		public void SetFlags(NodeFlags flags)
		{
			m_flags = m_flags | flags;
			RaisePropertyChanged("Flags");
		}

		/// <summary>
		/// Reset flag bits.
		/// </summary>
		/// <param name="flags">Flag combination to reset.</param>
		public void ClearFlags(NodeFlags flags)
		{
			m_flags = m_flags & (~flags);
			RaisePropertyChanged("Flags");
		}

		/// <summary>
		/// Check if one flag bit is set.
		/// </summary>
		/// <param name="singleFlag">flag bit.
		/// If singleFlag does not correspond to exactly one bit, an exception is raised.
		/// </param>
		/// <returns>True/false.</returns>
		public bool IsFlagSet(NodeFlags singleFlag)
		{
			// Sanity check: singleFlag must "contain" exactly one bit.
			int flags = (int)singleFlag;
			// Checks bits 0 to 30 only; a combination of several bits throws, while zero passes
			// and then always returns true.
			int bitMask = 1;
			for (int bit = 0; bit < 31; bit++)
			{
				int masked = flags & bitMask;

				// At this bit position masked must either be zero 
				//or exactly equal to the mask.
				if(masked != 0 && masked != bitMask)
				{
					throw new DrawingException("Node.IsFlagSet: singleFlag expected");
				}
				bitMask <<= 1;
			}

			return (m_flags & singleFlag) == singleFlag;
		}

		/// <summary>
		/// Shifts the start and end times of the node.
		/// </summary>
		/// <param name="deltaTime">Time to add to start and end.</param>
		public void Shift(long deltaTime)
		{
			// An open start or end stays open and is not shifted.
			if (m_start != long.MinValue)
			{
				m_start += deltaTime;
			}
			if (m_end != long.MaxValue)
			{
				m_end += deltaTime;
			}

			RaisePropertyChanged("Start");
			RaisePropertyChanged("End");
		}

		protected NodeFlags m_flags;
		protected MD.IData<double> m_opacity;
		protected bool m_isVisible;
		protected bool m_isSelected;
		protected bool m_isEnabled;
		protected int m_zOrder;
		private TempNodeFlags m_tempFlags;

		/// <summary>
		/// UpdateId: a token to quickly determine if node has been modified.
		/// </summary>
		public int UpdateId
		{
			get { return m_updateId; }
			private set 
			{
				m_updateId = value;
				RaisePropertyChanged("UpdateId");
			}
		}

		/// <summary>
		/// Increment the update id. Do not increment the UpdateId directly since
		/// that does not generate a property change event.
		/// </summary>
		public void Commit()
		{
			// Going through the private setter raises the UpdateId change event.
			UpdateId++;
		}
		private int m_updateId;
		#endregion

		#region Generic anchoring support.

		/// <summary>
		/// Anchors for supported anchoring.
		/// </summary>
		public virtual AnchorList Anchors
		{
			get { return m_anchors; }
		}

		/// <summary>
		/// Number of anchor points.
		/// </summary>
		public virtual int AnchorCount
		{
			get { return m_anchors.Count; }
		}

		/// <summary>
		/// Access to a specific anchor.
		/// </summary>
		/// <param name="index">Anchor index.</param>
		/// <returns>Specified anchor.</returns>
		public virtual Anchor GetAnchor(int index)
		{
			Anchor anchor = null;
			if (index >= 0 && index < m_anchors.Count)
			{
				anchor = m_anchors[index];
			}
			else
			{
				throw new IndexOutOfRangeException("Node.GetAnchor()");
			}
			return anchor;
		}

		/// <summary>
		/// Get position for one of the anchors.
		/// </summary>
		public abstract MM.Vector2 GetAnchorPos(int index, MD.DataTime time);

		/// <summary>
		/// Set the position for one of the anchors.
		/// </summary>
		public abstract void SetAnchorPos(int index, MD.DataTime time, MM.Vector2 pos);

		protected AnchorList m_anchors;
		#endregion

		#region Overrides from ObjectBase.
		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			Node t = (Node) target;
			t.m_start = m_start;
			t.m_end = m_end;
			t.m_flags = m_flags;
			t.m_tempFlags = m_tempFlags;
			t.m_isVisible = m_isVisible;
			t.m_isEnabled = m_isEnabled;
			t.m_isSelected = m_isSelected;
			t.m_zOrder = m_zOrder;
			// A copy starts with UpdateId 0, so it reads as unmodified regardless of the source's
			// history.
			t.m_updateId = 0;
			t.m_opacity = m_opacity != null ? (MD.IData<double>)m_opacity.Clone() : null;

			// Anchors are copied into the target's existing list, which the target constructor
			// must already have created with a matching shape.
			this.Anchors.DeepCopyTo(t.m_anchors);
		}

		public override void Accept(IVisitor visitor)
		{
			IVisitor<INode> visitorT = visitor as IVisitor<INode>;
			if (visitorT != null)
			{
				visitorT.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}
		}
		#endregion
	}
}
