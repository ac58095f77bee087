using System;
using Renmevik.Math;
using Renmevik.Common;
using Renmevik.Model.Data;


namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Angle class
	/// </summary>
	public class Angle : Shape, IAngle
	{		
		public Angle() : this(Vector2.Invalid(), Vector2.Invalid(), Vector2.Invalid()) { }

		public Angle(Vector2 p0, Vector2 p1, Vector2 p2) 
			: this (new Vector2ConstData(p0), new Vector2ConstData(p1), new Vector2ConstData(p2)) { }

		public Angle(IData<Vector2> p0, IData<Vector2> p1, IData<Vector2> p2)
		{
			m_p0 = p0;
			m_p1 = p1;
			m_p2 = p2;
			m_angleType = AngleTypeEnum.AbsoluteSmall;
			m_relativeArcRadius = 0.8;
			m_maxArcRadius = -1;
			m_angleTextPlacement = AngleTextPlacementEnum.Inside;
			m_textAttribute = new TextAttribute();
		
			m_anchors = Anchor.CreateAnchorList(3);
		}

		public IData<Vector2> P0
		{
			get { return m_p0; }
			set { m_p0 = value; RaisePropertyChanged("P0"); }
		}

		public IData<Vector2> P1
		{
			get { return m_p1; }
			set { m_p1 = value; RaisePropertyChanged("P1"); }
		}

		public IData<Vector2> P2
		{
			get { return m_p2; }
			set { m_p2 = value; RaisePropertyChanged("P2"); }
		}

		public AngleTypeEnum AngleType
		{
			get { return m_angleType; }
			set { m_angleType = value; RaisePropertyChanged("AngleType"); }
		}

		public double RelativeArcRadius
		{
			get { return m_relativeArcRadius; }
			set { m_relativeArcRadius = value; RaisePropertyChanged("RelativeArcRadius"); }
		}

		public double MaxArcRadius
		{
			get { return m_maxArcRadius; }
			set { m_maxArcRadius = value; RaisePropertyChanged("MaxArcRadius"); }
		}

		public TextAttribute TextAttribute
		{
			get { return m_textAttribute; }
			set { m_textAttribute = value; RaisePropertyChanged("TextAttribute"); }
		}

		public AngleTextPlacementEnum AngleTextPlacement
		{
			get { return m_angleTextPlacement; }
			set { m_angleTextPlacement = value; RaisePropertyChanged("AngleTextPlacement"); }
		}

		/// <summary>
		/// Returns the arc span in radians, and the start and end angles in radians measured from
		/// the +X axis around P0. With P0 as the vertex, P1 gives the start ray and P2 gives the
		/// end ray.
		/// </summary>
		public double GetAngle(DataTime t, out double startAngle, out double endAngle)
		{
			Vector2 a = m_p0.GetValue(t);
			Vector2 b = m_p1.GetValue(t);
			Vector2 c = m_p2.GetValue(t);

			startAngle = 0;				
			endAngle = 0;

			// If p2 == p0 the angle is 0
			if (c == a || b == a)
			{
				// If either ray has zero length, no direction can be formed, so the result is 0
				// and both out angles stay 0.
				return 0;
			}

			// Compute start angle
			Vector2 d = new Vector2(1, 0);
			Vector2 e0 = (b - a).Normalized();			
			// Acos of the dot product with (1,0) only gives 0..180 degrees. The Y test below
			// extends this to the full circle.
			startAngle = Util.Deg(System.Math.Acos(e0 ^ d));

			// Compute end angle
			Vector2 e1 = (c - a).Normalized();
			endAngle = Util.Deg(System.Math.Acos(e1 ^ d));

			// Y grows downward here, so a point below the vertex is mapped to 360 minus the angle.
			// For example, a ray at 45 degrees that points downward becomes 315.
			if (b.Y > a.Y)
			{
				startAngle = 360d - startAngle;
			}

			if (c.Y > a.Y)
			{
				endAngle = 360d - endAngle;
			}
			
			// Compute the desired output angle depending on the granted conditions
			bool absoluteAngle = (m_angleType == AngleTypeEnum.AbsoluteSmall 
				|| m_angleType == AngleTypeEnum.AbsoluteBig);
			// absoluteAngle is true for both Absolute types, and smallAngle is true
			// for both Small types.
			bool smallAngle = (m_angleType == AngleTypeEnum.SignedSmall 
				|| m_angleType == AngleTypeEnum.AbsoluteSmall);

			// Check if arc endpoints must be rotated counter-clockwise,
			// that is, if diff angle must be positive
			if (absoluteAngle && endAngle < startAngle)
			{
				// Keeps endAngle >= startAngle. For example, start 300 and end 30 becomes end 390,
				// a span of 90.
				endAngle += 360d;
			}

			// Check if arc angle must be in between -180 and 180, or has to be rotated accordingly
			if (smallAngle)
			{
				// For Small types the span is folded into -180..180. For example, start 10 and end
				// 350 becomes end -10, a span of -20, and start 350 and end 10 becomes end 370.
				if (System.Math.Abs(endAngle - startAngle) > 180)
				{
					endAngle += (endAngle < startAngle) ? 360d : -360d;
				}
			}
			else
			{
				// For the other types the span is pushed beyond 180 in magnitude, keeping the
				// opposite sign. For example, a span of 90 becomes -270 and a span of -90 becomes 270.
				if (System.Math.Abs(endAngle - startAngle) < 180)
				{
					endAngle += (endAngle < startAngle) ? 360d : -360d;
				}
			}

			// Convert angles from degrees to rad
			startAngle = Util.Rad(startAngle);
			endAngle = Util.Rad(endAngle);

			// Compute final difference angle
			double signedDiffAngle = endAngle - startAngle;
			if (absoluteAngle)
			{
				// For the Absolute types only the magnitude is returned, while startAngle and
				// endAngle keep their direction.
				signedDiffAngle = System.Math.Abs(signedDiffAngle);
			}

			return signedDiffAngle;
		}


		/// <summary>
		/// Anchor indices 0, 1 and 2 map to P0, P1 and P2, matching the three anchors created in
		/// the constructor. Any other index throws.
		/// </summary>
		public override Vector2 GetAnchorPos(int index, DataTime time)
		{
			Vector2 anchorPos = Vector2.Invalid();

			if (index == 0)
			{
				anchorPos = m_p0.GetValue(time);
			}
			else if (index == 1)
			{
				anchorPos = m_p1.GetValue(time);
			}
			else if (index == 2)
			{
				anchorPos = m_p2.GetValue(time);
			}
			else
			{
				throw new IndexOutOfRangeException("Angle.GetAnchorPos()");
			}

			return anchorPos;
		}

		public override void SetAnchorPos(int index, DataTime time, Vector2 pos)
		{
			if (index == 0)
			{
				DataHelper.SetValue(m_p0, time, pos);
			}
			else if (index == 1)
			{
				DataHelper.SetValue(m_p1, time, pos);
			}
			else if (index == 2)
			{
				DataHelper.SetValue(m_p2, time, pos);
			}
			else
			{
				throw new IndexOutOfRangeException("Angle.GetAnchorPos()");
			}
		}

		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			Angle angle = (Angle) target;
			
			// The point data is cloned, so moving an anchor on the copy leaves the source
			// unchanged.
			angle.m_p0 = (IData<Vector2>)m_p0.Clone();
			angle.m_p1 = (IData<Vector2>)m_p1.Clone();
			angle.m_p2 = (IData<Vector2>)m_p2.Clone();
			angle.m_angleType = m_angleType;
			angle.m_relativeArcRadius = m_relativeArcRadius;
			angle.m_maxArcRadius = m_maxArcRadius;
			angle.m_textAttribute = m_textAttribute.Clone();
			angle.m_angleTextPlacement = m_angleTextPlacement;
		}

		public override object Clone()
		{
			Angle angle = new Angle();
			DeepCopyTo(angle);		
			return angle;
		}

		public override void Accept(IVisitor visitor)
		{
			IVisitor<IAngle> angleVisitor = visitor as IVisitor<IAngle>;
			if (angleVisitor != null)
			{
				angleVisitor.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}		
		}

		protected IData<Vector2> m_p0;
		protected IData<Vector2> m_p1;
		protected IData<Vector2> m_p2;
		protected AngleTypeEnum m_angleType;
		protected double m_relativeArcRadius;
		protected double m_maxArcRadius;
		protected TextAttribute m_textAttribute;
		protected AngleTextPlacementEnum m_angleTextPlacement;
	}
}
