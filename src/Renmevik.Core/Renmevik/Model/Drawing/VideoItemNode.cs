/*
 * A frame node that refers elsewhere through two integer IDs, a reference ID and a device track
 * reference ID, and holds a multi-view drawing document owner. Both IDs start at -1, and none of
 * the properties raises a change event. Cloning copies both IDs after the Frame state but leaves
 * the owner null on the clone. Visitors handling IVideoItemNode receive it; others get the Frame
 * dispatch.
 */
using System;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	public class VideoItemNode : Frame, IVideoItemNode
	{
		//===============================================================
		// Members
		//===============================================================
		private int m_deviceTrackReferenceId;
		private int m_referenceId;
		
		private IMultiViewDrawingDocumentOwner m_drawingDocumentOwner;
		
		//===============================================================
		// Construction
		//===============================================================
		public VideoItemNode()
		{
			// Both IDs start at -1 rather than 0, so a clone of an unassigned node also reports
			// -1.
			m_referenceId = -1;
			m_deviceTrackReferenceId = -1;
		}

		//===============================================================
		// IVideoItemNode Implementation
		//===============================================================

		public int DeviceTrackReferenceId
		{
			get { return m_deviceTrackReferenceId; }
			set { m_deviceTrackReferenceId = value; }
		}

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
		
		//===============================================================
		// ICloneable
		//===============================================================
		
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
			VideoItemNode clone = (VideoItemNode)target;
			// DrawingDocumentOwner is not copied, so the clone's owner stays null.
			clone.m_referenceId = m_referenceId;
			clone.m_deviceTrackReferenceId = m_deviceTrackReferenceId;
		}
		
		override public object Clone()
		{
			VideoItemNode clone = new VideoItemNode();
			this.DeepCopyTo( clone );
			return clone;
		}

		//===============================================================
		// IVisitable
		//===============================================================

		override public void Accept(IVisitor visitor)
		{
			IVisitor<IVideoItemNode> meVisitor = visitor as IVisitor<IVideoItemNode>;
			if ( meVisitor != null )
			{
				// A matched visitor returns right after this call, so it never also sees the Frame
				// dispatch.
				meVisitor.Visit( this );
				return;
			}

			base.Accept( visitor );
		}
	}
}
