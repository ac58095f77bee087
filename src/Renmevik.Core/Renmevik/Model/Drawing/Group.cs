using System;
using Renmevik.Math;
using Renmevik.Common;
using Renmevik.Model.Data;


namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A node implementing this interface is a container for other nodes
	/// and can run updates on its decendants
	/// </summary>
	public class Group : Node, IGroup
	{
		public Group()
		{
			m_children = new NodeList();
			m_readOnlyChildren = new ReadOnlyNodeList(m_children);
		}
	
		/// <summary>
		/// The list of child nodes of this group
		/// </summary>
		public ReadOnlyNodeList Children
		{
			get { return m_readOnlyChildren; }
		}

		/// <summary>
		/// Add a node at the end of the list of child nodes
		/// </summary>
		public virtual bool AddChild(INode node)
		{
			// A node can belong to only one group at a time. It must be detached before it is
			// added here.
			if (node == null)
			{
				throw new DrawingException("Group.AddChild: node == null");
			}
			else if (node.Parent != null)
			{
				throw new DrawingException("Group.AddChild: node.Parent != null");  
			}

			// If the node is already a child, it is not added twice and the method returns false.
			if (ContainsChild(node) == false)
			{
				m_children.Add(node);
				// Parent is set after the node is added, so handlers of ChildAdded see a fully
				// linked child at the last index.
				node.Parent = this;

				if (ChildAdded != null)
				{
					int index = m_children.Count - 1;
					ChildAdded(this, node, index);
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Remove a node from this group
		/// </summary>
		public virtual bool RemoveChild(INode node)
		{
			if (node == null)
			{
				throw new DrawingException("Group.RemoveChild: node == null");
			}

			int index = m_children.IndexOf(node);
			if (index >= 0)
			{
				m_children.RemoveAt(index);
				node.Parent = null;
				NotifyChildRemoved(node, index);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Change position of a child node in the child list
		/// </summary>
		/// <param name="node">Node to move</param>
		/// <param name="newIndex">New position in the child list</param>
		public virtual bool MoveChild(INode node, int newIndex)
		{
			if (node == null)
			{
				throw new DrawingException("Group.MoveChild: node == null");
			}

			int oldIndex = m_children.IndexOf(node);

			if (oldIndex < 0)
			{
				throw new DrawingException("Group.MoveChild: node not in list");
			}
			else if (newIndex < 0 || newIndex >= m_children.Count)
			{
				throw new DrawingException("Group.MoveChild: newIndex invalid");	
			}

			if (newIndex == oldIndex)
			{
				return true;
			}

			// newIndex is taken as an index into the final list. Inserting after the removal
			// leaves the node exactly at newIndex.
			m_children.RemoveAt(oldIndex);
			m_children.Insert(newIndex, node);

			NotifyChildMoved(node, oldIndex, newIndex);
			return true;
		}

		/// <summary>
		/// The number of child nodes in this group
		/// </summary>
		public int ChildCount
		{
			get { return m_children.Count; }
		}

		/// <summary>
		/// Test whether a specified node is a child of this group
		/// </summary>
		/// <param name="node">the node must implement the INode interface</param>
		public bool ContainsChild(INode node)
		{
			return m_children.Contains(node);
		}

		/// <summary>
		/// Remove all child nodes from the group
		/// </summary>
		public void Clear()
		{
			// Parents are detached before the list is cleared, so each removed node can be added
			// to another group. ChildRemoved is not raised for these nodes.
			for (int i = 0; i < m_children.Count; ++i)
			{
				m_children[i].Parent = null;
			}

			m_children.Clear();

			if (Cleared != null)
			{
				Cleared(this);
			}
		}

		public long GetMinChildStart()
		{
			// With no children, the result is long.MaxValue, and GetMaxChildEnd returns
			// long.MinValue.
			long min = long.MaxValue;
			foreach (INode node in m_children)
			{
				if (node.Start < min)
				{
					min = node.Start;
				}
			}
			return min;
		}

		public long GetMaxChildEnd()
		{
			long max = long.MinValue;
			foreach (INode node in m_children)
			{
				if (node.End > max)
				{
					max = node.End;
				}
			}
			return max;
		}

		/// <summary>
		/// Transform matrix applied on all its children
		/// </summary>
		public virtual Matrix3 GetTransformMatrix(DataTime time)
		{
			return Matrix3.Invalid();
		}

		/// <summary>
		/// Inverse transform matrix applied on all its children
		/// </summary>
		public virtual Matrix3 GetInverseTransformMatrix(DataTime time)
		{
			return Matrix3.Invalid();
		}

		/// <summary>
		/// A group has no anchors of its own, so every index is out of range.
		/// </summary>
		public override Vector2 GetAnchorPos(int index, DataTime time)
		{
			throw new IndexOutOfRangeException("Group.GetAnchorPos()");
		}

		public override void SetAnchorPos(int index, DataTime time, Vector2 pos)
		{
			throw new IndexOutOfRangeException("Group.SetAnchorPos()");
		}

		#region ICloneable methods

		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			Group group = (Group) target;
			// The target's existing children are detached first, so the copy holds only cloned
			// children.
			group.Clear();
			
			foreach (INode child in m_children)
			{
				// Temporary nodes are skipped and never copied.
				if ((child.TempFlags & TempNodeFlags.Temporary) == 0)
				{
					// If the child node is not temporary, clone it an add it to the child list
					INode clonedChild = (INode) child.Clone();
					group.AddChild(clonedChild);
				}
			}
		}

		public override object Clone()
		{
			Group group = new Group();
			DeepCopyTo(group);
			return group;
		}

		#endregion

		#region IVisitable interface

		public override void Accept(IVisitor visitor)
		{
			IVisitor<IGroup> groupVisitor = visitor as IVisitor<IGroup>;
			if (groupVisitor != null)
			{
				groupVisitor.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}		
		}

		#endregion

		public event GroupChildAddedHandler ChildAdded;
		public event GroupChildRemovedHandler ChildRemoved;
		public event GroupChildMovedHandler ChildMoved;
		public event GroupClearedHandler Cleared;

		protected void NotifyChildRemoved(INode node, int index)
		{
			if (ChildRemoved != null)
			{
				ChildRemoved(this, node, index);
			}
		}

		protected void NotifyChildMoved(INode node, int oldIndex, int newIndex)
		{
			if (ChildMoved != null)
			{
				ChildMoved(this, node, oldIndex, newIndex);
			}
		}

		protected NodeList m_children;
		protected ReadOnlyNodeList m_readOnlyChildren;
	}
}
