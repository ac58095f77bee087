using System;

using MD = Renmevik.Model.Data;
using MM = Renmevik.Math;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Implementation of IRectangle.
	/// </summary>
	public class Rectangle : Shape, IRectangle
	{
		protected MD.IData<MM.Vector2> m_p0;
		protected MD.IData<MM.Vector2> m_p1;

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public Rectangle()
			: this(MM.Vector2.Invalid(), MM.Vector2.Invalid())
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="p0">Upper left corner of rectangle.</param>
		/// <param name="p1">Bottom right corner of rectangle.</param>
		public Rectangle(MM.Vector2 p0, MM.Vector2 p1)
			: this(new MD.Vector2ConstData(p0), new MD.Vector2ConstData(p1))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="p0">Upper left corner of rectangle.</param>
		/// <param name="p1">Bottom right corner of rectangle.</param>
		public Rectangle(MD.IData<MM.Vector2> p0, MD.IData<MM.Vector2> p1)
		{
			m_p0 = p0;
			m_p1 = p1;

			// Rectangle has fixed number of anchors with the same size as for Image.
			m_anchors = Anchor.CreateAnchorListForRect();
		}
		#endregion

		#region Properties from IRectangle.
		/// <summary>
		/// Implementation of IRectangle.P0.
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
		/// Implementation of IRectangle.P1.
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
		#endregion

		#region Implementation of Node.
		public override MM.Vector2 GetAnchorPos(int index, MD.DataTime time)
		{
			MM.Rect2 rect = new MM.Rect2(m_p0.GetValue(time), m_p1.GetValue(time));
			return Anchor.GetAnchorPosFromRect(rect, index);
		}
		
		public override void SetAnchorPos(int index, MD.DataTime time, MM.Vector2 pos)
		{
			MM.Rect2 rect = new MM.Rect2(m_p0.GetValue(time), m_p1.GetValue(time));

			MM.Rect2 modifiedRect = Anchor.GetRectFromModifiedAnchorPos(rect, index, pos);

			// A drag may flip the rectangle; P0 and P1 are written back from the P00 and P11
			// corners of the result.
			MD.DataHelper.SetValue(m_p0, time, modifiedRect.P00);
			MD.DataHelper.SetValue(m_p1, time, modifiedRect.P11);
		}

		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			Rectangle t = (Rectangle) target;
			t.m_p0 = (MD.IData<MM.Vector2>) m_p0.Clone();
			t.m_p1 = (MD.IData<MM.Vector2>) m_p1.Clone();
		}

		public override object Clone()
		{
			Rectangle t = new Rectangle();
			this.DeepCopyTo(t);
			return t;
		}

		public override void Accept(IVisitor visitor)
		{
			IVisitor<IRectangle> visitorT = visitor as IVisitor<IRectangle>;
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
