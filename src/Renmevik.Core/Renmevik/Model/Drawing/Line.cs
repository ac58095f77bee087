#region Using directives

using MM = Renmevik.Math;
using System;
using MD = Renmevik.Model.Data;

#endregion

namespace Renmevik.Model.Drawing
{

	/// <summary>
	/// Implementation of ILine.
	/// </summary>
	public class Line : Shape, ILine
	{
		protected MD.IData<MM.Vector2> m_p0;
		protected MD.IData<MM.Vector2> m_p1;
		protected ArrowAttribute m_beginArrowAttribute;
		protected ArrowAttribute m_endArrowAttribute;

		#region Constructors.
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public Line()
			: this(MM.Vector2.Invalid(), MM.Vector2.Invalid())
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="p0">Start point for line anchored in 2D.</param>
		/// <param name="p1">End point for line anchored in 2D.</param>
		public Line(MM.Vector2 p0, MM.Vector2 p1)
			: this(new MD.Vector2ConstData(p0), new MD.Vector2ConstData(p1))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="p0">Start point for line anchored in 2D.</param>
		/// <param name="p1">End point for line anchored in 2D.</param>
		public Line(MD.IData<MM.Vector2> p0, MD.IData<MM.Vector2> p1)
		{
			m_p0 = p0;
			m_p1 = p1;
			m_beginArrowAttribute = new ArrowAttribute();
			m_endArrowAttribute = new ArrowAttribute();

			// Line default has 2 anchors - one for each end point.
			m_anchors = Anchor.CreateAnchorList(2);
		}
		#endregion

		/// <summary>
		/// Implementation of ILine.P0.
		/// </summary>
		public MD.IData<MM.Vector2> P0 
		{ 
			get { return m_p0; }
			set 
			{
				m_p0 = value;
				RaisePropertyChanged("P0");
			}
		}

		/// <summary>
		/// Implementation of ILine.P1.
		/// </summary>
		public MD.IData<MM.Vector2> P1 
		{ 
			get { return m_p1; }
			set 
			{
				m_p1 = value;
				RaisePropertyChanged("P1");
			}
		}

		/// <summary>
		/// Implementation of ILine.BeginArrowAttribute.
		/// </summary>
		public ArrowAttribute BeginArrowAttribute 
		{
			get { return m_beginArrowAttribute; }
			set { m_beginArrowAttribute = value; }
		}

		/// <summary>
		/// Implementation of ILine.EndArrowAttribute.
		/// </summary>
		public ArrowAttribute EndArrowAttribute 
		{
			get { return m_endArrowAttribute; }
			set { m_endArrowAttribute = value; }
		}

		#region Implementation of Node.
		public override MM.Vector2 GetAnchorPos(int index, MD.DataTime time)
		{
			MM.Vector2 pos = MM.Vector2.Invalid();
			if (index == 0)
			{
				// The value is taken from the data object at the given time, so animated end
				// points yield their position at that moment.
				pos = m_p0.GetValue(time);
			}
			else if (index == 1)
			{
				pos = m_p1.GetValue(time);
			}
			else
			{
				throw new IndexOutOfRangeException("Line.GetAnchorPos()");
			}
			return pos;
		}
		
		public override void SetAnchorPos(int index, MD.DataTime time, MM.Vector2 pos)
		{
			if (index == 0)
			{
				MD.DataHelper.SetValue(m_p0, time, pos);
			}
			else if (index == 1)
			{
				MD.DataHelper.SetValue(m_p1, time, pos);
			}
			else
			{
				throw new IndexOutOfRangeException("Line.GetAnchorPos()");
			}
		}

		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			Line t = (Line) target;
			// End points are cloned through ICloneable and must not be null here, unlike the null
			// checks used in ImageNode.
			t.m_p0 = (MD.IData<MM.Vector2>) m_p0.Clone();
			t.m_p1 = (MD.IData<MM.Vector2>) m_p1.Clone();
			// Arrow attributes are cloned so edits to the copy's arrows do not affect this line.
			t.m_beginArrowAttribute = m_beginArrowAttribute.Clone();
			t.m_endArrowAttribute = m_endArrowAttribute.Clone();
		}

		public override object Clone()
		{
			Line t = new Line();
			this.DeepCopyTo(t);
			return t;
		}

		public override void Accept(IVisitor visitor)
		{
			IVisitor<ILine> visitorT = visitor as IVisitor<ILine>;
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
