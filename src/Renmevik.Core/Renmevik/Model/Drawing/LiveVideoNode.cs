using System;
using MM = Renmevik.Math;
using MD = Renmevik.Model.Data;
namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Summary description for LiveVideoNode.
	/// </summary>
	public class LiveVideoNode : Node, ILiveVideoNode
	{
		private MD.IData<MM.Rect2> m_destRect;
		private string m_captureDevicePath;
		private VideoOrientationEnum m_videoOrientation;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public LiveVideoNode()
			: base()
		{
			m_videoOrientation = VideoOrientationEnum.Landscape;

			// A default live video node is a live video occupying the whole rendering surface.
			m_anchors = Anchor.CreateAnchorListForRect();
		}

		/// <summary>
		/// Destination rectangle where the live video will be drawn(in surface coords).
		/// </summary>
		public MD.IData<MM.Rect2> DestRect
		{
			get { return m_destRect; }
			set
			{
				// These setters raise no property change events, unlike the other node types.
				m_destRect = value; 
			}
		}

		/// <summary>
		/// Path to the live capture device.
		/// </summary>
		public string CaptureDevicePath
		{
			get { return m_captureDevicePath; }
			set
			{
				m_captureDevicePath = value;
			}
		}
		
		/// <summary>
		/// Orientation of the displayed video.
		/// </summary>
		public VideoOrientationEnum VideoOrientation
		{
			get { return m_videoOrientation; }
			set
			{
				m_videoOrientation = value;
			}
		}

		/// <summary>
		/// Get position for one of the anchors.
		/// </summary>
		public override MM.Vector2 GetAnchorPos(int index, MD.DataTime time)
		{
			// Anchors follow DestRect, which is not created by the constructor and must be
			// assigned before anchors are used.
			return Anchor.GetAnchorPosFromRect(m_destRect.GetValue(time), index);
		}

		/// <summary>
		/// Set the position for one of the anchors.
		/// </summary>
		public override void SetAnchorPos(int index, MD.DataTime time, MM.Vector2 pos)
		{
			MM.Rect2 modifiedDestRect = Anchor.GetRectFromModifiedAnchorPos(m_destRect.GetValue(time), index, pos);
			MD.DataHelper.SetValue(m_destRect, time, modifiedDestRect);
		}

		public override void DeepCopyTo(IObjectBase target)
		{
			// The Node state is copied, followed by DestRect, CaptureDevicePath and VideoOrientation.
			base.DeepCopyTo(target);
			LiveVideoNode node = target as LiveVideoNode;
			if (node != null)
			{
				node.m_destRect = m_destRect != null ? (MD.IData<MM.Rect2>)m_destRect.Clone() : null;
				node.m_captureDevicePath = m_captureDevicePath;
				node.m_videoOrientation = m_videoOrientation;
			}
		}

		public override object Clone()
		{
			LiveVideoNode t = new LiveVideoNode();
			this.DeepCopyTo(t);
			return t;
		}

		public override void Accept(IVisitor visitor)
		{
			IVisitor<ILiveVideoNode> visitorT = visitor as IVisitor<ILiveVideoNode>;
			if (visitorT != null)
			{
				visitorT.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}
		}
	}
}
