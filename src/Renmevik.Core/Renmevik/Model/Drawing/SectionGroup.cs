/*
 * Keeps a group's children as back-to-back time sections: the first starts at 0, each later child
 * starts where the previous one ends, and the group's End follows the last child's End. AddChild
 * enforces this on entry. RemoveChild and MoveChild shift the Start and End of the other children
 * so that no gap or overlap appears. Visitors that handle ISectionGroup get this node; others fall
 * through to the Group dispatch.
 */
using System;

namespace Renmevik.Model.Drawing
{
	public class SectionGroup : Group, ISectionGroup 
	{
		//===============================================================
		// Construction
		//===============================================================
		public SectionGroup()
		{}
		
		//===============================================================
		// INode
		//===============================================================
		
		override public bool AddChild( INode node )
		{
			// ensure that nodes are not gaped
			if ( m_children.Count > 0 )
			{
				INode lastNode = m_children[m_children.Count-1];
				// Example: with children spanning 0–10 and 10–25, a new node must start at 25; one
				// starting at 20 throws.
				if ( node.Start != lastNode.End )
				{
					throw new DrawingException("SectionGroup.AddChild: node.Start != lastNode.End");
				}
			}
			else if ( node.Start != 0 )
			{
				throw new DrawingException("SectionGroup.AddChild: node.Start != 0 when adding first node");
			}

			// The group's End grows to the new node's End before the base Group stores the child.
			this.End = node.End;
			return base.AddChild( node );
		}
		
		override public bool RemoveChild( INode node )
		{
			if ( node == null )
			{
				throw new DrawingException("SectionGroup.RemoveChild: node == null");
			}
			
			int index = m_children.IndexOf(node);
			if (index < 0)
			{
				throw new DrawingException("SectionGroup.RemoveChild: node not in list");
			}
			
			// Example: removing the 10–25 child from 0–10, 10–25, 25–30 gives a duration of 15, so
			// the last child becomes 10–15 and End drops from 30 to 15.
			long duration = node.End - node.Start;
			m_children.RemoveAt(index);
			node.Parent = null;
			
			// shift all nodes after removed one by node duration
			for (int i = index; i < m_children.Count; i++ )
			{
				INode n = m_children[i];
				n.Start -= duration;
				n.End -= duration;
			}
			
			this.End -= duration;
			NotifyChildRemoved(node, index);
			
			return true;
		}
		
		override public bool MoveChild(INode node, int newIndex)
		{
			if ( node == null )
			{
				throw new DrawingException("SectionGroup.MoveChild: node == null");
			}
			
			int index = m_children.IndexOf(node);
			if ( index < 0 )
			{
				throw new DrawingException("SectionGroup.MoveChild: node not in list");
			}
			
			// newIndex is checked against the count before removal, so it names a final position
			// in a list of the same size.
			if ( newIndex < 0 || newIndex >= m_children.Count )
			{
				throw new DrawingException("SectionGroup.MoveChild: newIndex invalid");
			}
			
			if ( newIndex == index )
			{
				return true;
			}
			
			// The move works in three steps: take the node out and close its gap, open a gap of
			// the same duration at newIndex, then insert the node; the group End is unchanged.
			long duration = node.End - node.Start;
			m_children.RemoveAt(index);
			
			// shift all nodes after
			for (int i = index; i < m_children.Count; i++ )
			{
				INode n = m_children[i];
				n.Start -= duration;
				n.End -= duration;
			}
			
			// Otherwise the node takes over the start of the child now at newIndex, and the loop
			// below pushes that child and all later ones back by the duration.
			if ( newIndex < m_children.Count )
			{
				INode n = m_children[newIndex];
				node.Start = n.Start;
				node.End = node.Start + duration;
			}
			else
			{
				// newIndex equals the shortened count only when moving to the last place, and the
				// node then follows the current last child. Example: moving 0–10 from 0–10, 10–25,
				// 25–30 to index 2 first leaves 0–15 and 15–20, so the moved node becomes 20–30.
				INode n = m_children[newIndex-1];
				node.Start = n.End;
				node.End = node.Start + duration;
			}


			// shift all nodes after
			for (int i = newIndex; i < m_children.Count; i++ )
			{
				INode n = m_children[i];
				n.Start += duration;
				n.End += duration;
			}
			
			m_children.Insert(newIndex, node);

			NotifyChildMoved(node, index, newIndex);
			
			return true;
		}
		
		//===============================================================
		// ICloneable
		//===============================================================
		
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
		}
		
		override public object Clone()
		{
			SectionGroup clone = new SectionGroup();
			this.DeepCopyTo( clone );
			return clone;
		}

		//===============================================================
		// IVisitable
		//===============================================================

		override public void Accept(IVisitor visitor)
		{
			IVisitor<ISectionGroup> meVisitor = visitor as IVisitor<ISectionGroup>;
			if ( meVisitor != null )
			{
				meVisitor.Visit( this );
			}
			else
			{
				// A visitor without an ISectionGroup handler gets the Group dispatch instead.
				base.Accept( visitor );
			}
		}
	}
}
