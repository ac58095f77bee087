#region Using directives

using MM = Renmevik.Math;
using System;
using MD = Renmevik.Model.Data;

#endregion

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Implementation of IPolyline.
	/// </summary>
	public class Polyline : Shape, IPolyline
	{
		protected PointList m_points;
		protected ArrowAttribute m_beginArrowAttribute;
		protected ArrowAttribute m_endArrowAttribute;

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public Polyline()
		{
			m_points = new PointList();
			m_beginArrowAttribute = new ArrowAttribute();
			m_endArrowAttribute = new ArrowAttribute();
			// The anchor list starts empty and is resized lazily to match the point count.
			m_anchors = Anchor.CreateAnchorList(0);
		}
		#endregion

		#region Properties from IPolyline.

		/// <summary>
		/// List of node points for a polygon or polyline.
		/// These points are anchored within an underlying data set and varies in value through time.
		/// It is only possible to retrieve the points by index in this list, not iterate through the list.
		/// </summary>
		public PointList Points
		{
			get { return m_points; }
		}

		/// <summary>
		/// Implementation of IPolyline.BeginArrowAttribute.
		/// </summary>
		public ArrowAttribute BeginArrowAttribute 
		{
			get { return m_beginArrowAttribute; }
			set { m_beginArrowAttribute = value; }
		}

		/// <summary>
		/// Implementation of IPolyline.EndArrowAttribute.
		/// </summary>
		public ArrowAttribute EndArrowAttribute 
		{
			get { return m_endArrowAttribute; }
			set { m_endArrowAttribute = value; }
		}

		public override AnchorList Anchors
		{
			get 
			{
				// The list is rebuilt whenever the point count changes, so old anchor objects are
				// discarded after points are added or removed.
				UpdateAnchorList();
				return m_anchors;
			}
		}

		public override int AnchorCount
		{
			// We want to iterate through the Points in an explicit way, which we can not do
			// from the Node base class. Therefore we create the anchorlist dynamically in the
			// appropriate child classes.
			get { return 0; }
		}

		public override Anchor GetAnchor(int index)
		{
			UpdateAnchorList();
			return base.GetAnchor(index);
		}

		public override MM.Vector2 GetAnchorPos(int index, MD.DataTime time)
		{
			MM.Vector2 pos = MM.Vector2.Invalid();
			if (index >= 0 && index < m_points.Count)
			{
				pos = m_points[index].GetValue(time);
			}
			else
			{
				throw new IndexOutOfRangeException("Polyline.GetAnchorPos()");
			}
			return pos;
		}

		public override void SetAnchorPos(int index, MD.DataTime time, MM.Vector2 pos)
		{
			if (index >= 0 && index < m_points.Count)
			{
				MD.DataHelper.SetValue(m_points[index], time, pos);
			}
			else
			{
				throw new IndexOutOfRangeException("Polyline.GetAnchorPos()");
			}
		}

		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			Polyline t = (Polyline) target;
			// Points are copied into the target's existing list rather than replacing it.
			this.Points.DeepCopyTo(t.Points);
			t.m_beginArrowAttribute = m_beginArrowAttribute.Clone();
			t.m_endArrowAttribute = m_endArrowAttribute.Clone();
		}

		public override object Clone()
		{
			Polyline t = new Polyline();
			this.DeepCopyTo(t);
			return t;
		}

		public override void Accept(IVisitor visitor)
		{
			IVisitor<IPolyline> visitorT = visitor as IVisitor<IPolyline>;
			if (visitorT != null)
			{
				visitorT.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}
		}

		private void UpdateAnchorList()
		{
			if (m_anchors.Count != m_points.Count)
			{
				// Anchor state is reset whenever the counts differ; it is kept only while the
				// number of points stays the same.
				m_anchors = Anchor.CreateAnchorList(m_points.Count);
			}
		}
		#endregion
	}
}
