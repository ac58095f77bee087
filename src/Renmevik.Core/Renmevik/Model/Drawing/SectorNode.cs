/*
 * A node that links elsewhere through an integer reference ID and a multi-view drawing document
 * owner, both plain fields whose setters raise no change events. The ID starts at -1. Both anchor
 * methods throw IndexOutOfRangeException for any index. Cloning copies the ID but not the owner,
 * so a clone starts with a null owner.
 */
using System;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	public class SectorNode : Node, ISectorNode
	{
		//===============================================================
		// Members
		//===============================================================
		private int m_referenceId;
		
		private IMultiViewDrawingDocumentOwner m_drawingDocumentOwner;
		
		//===============================================================
		// Construction
		//===============================================================
		public SectorNode()
		{
			// A fresh node, and any clone of one whose ID was never set, reports -1 rather than 0.
			m_referenceId = -1;
		}

		//===============================================================
		// ISectorNode Implementation
		//===============================================================
		
		public int ReferenceId
		{
			get { return m_referenceId; }
			set { m_referenceId = value; }
		}
		
		public IMultiViewDrawingDocumentOwner DrawingDocumentOwner 
		{
			get { return m_drawingDocumentOwner; }
			set { m_drawingDocumentOwner = value; }
		}

		/// <summary>
		/// A sector has no anchors, so every index is out of range.
		/// </summary>
		override public Vector2 GetAnchorPos(int index, DataTime time)
		{
			throw new IndexOutOfRangeException("SectorNode.GetAnchorPos()");
		}

		override public void SetAnchorPos(int index, DataTime time, Vector2 pos)
		{
			// Any index throws here as well, so nothing is ever stored through anchors.
			throw new IndexOutOfRangeException("SectorNode.SetAnchorPos()");
		}

		//===============================================================
		// ICloneable
		//===============================================================
		
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
			SectorNode clone = (SectorNode)target;
			// Only the ID is copied; DrawingDocumentOwner stays null on the clone.
			clone.m_referenceId = m_referenceId;
		}
		
		override public object Clone()
		{
			SectorNode clone = new SectorNode();
			this.DeepCopyTo( clone );
			return clone;
		}
		//===============================================================
		// IVisitable
		//===============================================================

		override public void Accept(IVisitor visitor)
		{
			IVisitor<ISectorNode> meVisitor = visitor as IVisitor<ISectorNode>;
			if ( meVisitor != null )
			{
				meVisitor.Visit( this );
				return;
			}

			base.Accept( visitor );
		}
	}
}
