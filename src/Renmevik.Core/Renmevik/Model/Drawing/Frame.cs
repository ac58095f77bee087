/*
 * A group whose transform maps its children's view box rectangle onto a view port rectangle; both
 * come from time-varying data. An optional clip rectangle is left null by both constructors. The
 * transform translates the view box's first corner to the origin, scales by view port size over
 * view box size on each axis, and then translates to the view port's first corner. An invalid
 * rectangle or a zero-width or zero-height view box yields Matrix3.Invalid(), the same as a plain
 * Group.
 */
using System;
using Renmevik.Math;
using Renmevik.Common;
using Renmevik.Model.Data;


namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Applies a view port transformation to all its children
	/// </summary>
	public class Frame : Group, IFrame
	{
		public Frame() : this(Rect2.Invalid(), Rect2.Invalid()) { }

		public Frame(Rect2 viewPort, Rect2 viewBox)
		{
			// Plain rectangles are wrapped as constant data. The parameterless constructor passes
			// invalid rectangles, so its transform stays invalid until real rectangles are set.
			m_viewPort = new Rect2ConstData(viewPort);
			m_viewBox = new Rect2ConstData(viewBox);
			m_clipViewPort = null;
		}

		public Frame(IData<Rect2> viewPort, IData<Rect2> viewBox)
		{
			m_viewPort = viewPort;
			m_viewBox = viewBox;
			m_clipViewPort = null;
		}

		public IData<Rect2> ViewPort
		{
			get { return m_viewPort; }
			set { m_viewPort = value; RaisePropertyChanged("ViewPort"); }
		}
		
		public IData<Rect2> ViewBox
		{
			get { return m_viewBox; }
			set { m_viewBox = value; RaisePropertyChanged("ViewBox"); }
		}

		public IData<Rect2> ClipViewPort
		{
			set { m_clipViewPort = value; RaisePropertyChanged("ClipViewPort"); }
			get { return m_clipViewPort; }
		}

		/// <see cref="Group"/>
		public override Matrix3 GetTransformMatrix(DataTime time)
		{
			Rect2 viewPort = m_viewPort.GetValue(time);
			Rect2 viewBox = m_viewBox.GetValue(time);

			Matrix3 trans = Matrix3.Invalid();

			// The zero-size check on the view box prevents division by zero, while a zero-size
			// view port is allowed and scales to zero. For example, a view box from (0,0) to
			// (100,50) and a view port from (200,100) to (400,200) give a scale of 2 on both axes,
			// so the point (50,25) moves to (50,25), then to (100,50), then to (300,150).
			if (viewBox.IsValid 
				&& viewPort.IsValid
				&& viewBox.Width != 0 && viewBox.Height != 0)
			{
				Matrix3 localTrans = Matrix3.Translate(viewPort[0]);
				double scalex = viewPort.Width / viewBox.Width;
				double scaley = viewPort.Height / viewBox.Height;
				Matrix3 scaleMatrix = Matrix3.Scale(scalex, scaley);

				trans = Matrix3.Translate(-viewBox[0]) * scaleMatrix * localTrans;
			}
			return trans;
		}

		/// <see cref="Group"/>
		public override Matrix3 GetInverseTransformMatrix(DataTime time)
		{
			// The two rectangles swap roles here, so the same formula maps view port coordinates
			// back into the view box. In the example above the scale becomes 0.5 and (300,150)
			// returns to (50,25). The zero-size check now applies to the view port.
			Rect2 viewPort = m_viewBox.GetValue(time);
			Rect2 viewBox = m_viewPort.GetValue(time);

			Matrix3 trans = Matrix3.Invalid();
			if (viewBox.IsValid 
				&& viewPort.IsValid
				&& viewBox.Width != 0 && viewBox.Height != 0)
			{
				Matrix3 localTrans = Matrix3.Translate(viewPort[0]);
				double scalex = viewPort.Width / viewBox.Width;
				double scaley = viewPort.Height / viewBox.Height;
				Matrix3 scaleMatrix = Matrix3.Scale(scalex, scaley);

				trans = Matrix3.Translate(-viewBox[0]) * scaleMatrix * localTrans;
			}
			return trans;
		}

		#region ICloneable methods

		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			
			Frame frame = (Frame)target;

			frame.m_viewPort = (IData<Rect2>)m_viewPort.Clone();
			frame.m_viewBox = (IData<Rect2>)m_viewBox.Clone();
			// The clip rectangle is optional: it is cloned only when set and stays null otherwise.
			frame.m_clipViewPort = m_clipViewPort != null ? (IData<Rect2>)m_clipViewPort.Clone() : null;
		}


		public override object Clone()
		{
			// The fresh frame starts with invalid rectangles, and DeepCopyTo replaces them with
			// clones of this frame's data.
			Frame frame = new Frame();
			DeepCopyTo(frame);
			return frame;
		}

		#endregion

		#region IVisitable interface

		public override void Accept(IVisitor visitor)
		{
			IVisitor<IFrame> frameVisitor = visitor as IVisitor<IFrame>;
			if (frameVisitor != null)
			{
				frameVisitor.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}		
		}

		#endregion

		private IData<Rect2> m_viewPort;
		private IData<Rect2> m_viewBox;
		private IData<Rect2> m_clipViewPort;
	}
}
