using Renmevik.Math;
using Renmevik.Common;
using Renmevik.Model.Data;


namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Ellipse class
	/// </summary>
	public class Ellipse : Shape, IEllipse
	{
		public Ellipse() : this(Vector2.Invalid(), Vector2.Invalid()) { }

		public Ellipse(Vector2 center, Vector2 radius) 
			: this(new Vector2ConstData(center), new Vector2ConstData(radius)) { }

		public Ellipse(IData<Vector2> center, IData<Vector2> radius)
		{
			m_center = center;
			m_radius = radius;
			m_anchors = Anchor.CreateAnchorListForRect();
		}

		public IData<Vector2> Center
		{
			get { return m_center; }
			set { m_center = value; RaisePropertyChanged("Center"); }
		}

		public IData<Vector2> Radius
		{
			get { return m_radius; }
			set { m_radius = value; RaisePropertyChanged("Radius"); }
		}

		#region IShape methods

		/// <summary>
		/// Get the position of a specified anchor control point in this shape
		/// </summary>
		public override Vector2 GetAnchorPos(int index, DataTime time)
		{
			Vector2 center = m_center.GetValue(time);
			Vector2 radius = m_radius.GetValue(time);
			return Anchor.GetAnchorPosFromRect(new Rect2(center - radius, center + radius), index);
		}

		/// <summary>
		/// Set the position of a specified anchor control point in this shape
		/// </summary>
		public override void SetAnchorPos(int index, DataTime time, Vector2 pos)
		{
			Vector2 center = m_center.GetValue(time);
			Vector2 radius = m_radius.GetValue(time);
			Rect2 oldRect = new Rect2(center - radius, center + radius);
			Rect2 rect = Anchor.GetRectFromModifiedAnchorPos(oldRect, index, pos);
			// Both the center and the radius are updated, so the opposite side of the bounding
			// rectangle stays fixed while the dragged anchor reaches the requested position.
			Vector2 anchorShift = Anchor.GetAnchorPosFromRect(rect, index) - Anchor.GetAnchorPosFromRect(oldRect, index);
			DataHelper.SetValue(m_center, time, center + anchorShift * 0.5);
			DataHelper.SetValue(m_radius, time, rect.Size * 0.5);
		}

		#endregion

		#region ICopyable methods

		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			
			Ellipse ellipse = (Ellipse)target;
			
			ellipse.m_center = (IData<Vector2>)m_center.Clone();
			ellipse.m_radius = (IData<Vector2>)m_radius.Clone();
		}

		public override object Clone()
		{
			Ellipse ellipse = new Ellipse();
			DeepCopyTo(ellipse);
			return ellipse;
		}

		#endregion

		#region IVisitable

		public override void Accept(IVisitor visitor)
		{
			IVisitor<IEllipse> ellipseVisitor = visitor as IVisitor<IEllipse>;
			if (ellipseVisitor != null)
			{
				ellipseVisitor.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}		
		}

		#endregion

		protected IData<Vector2> m_center;
		protected IData<Vector2> m_radius;
	}
}
