#region Using directives

using MM = Renmevik.Math;
using System;
using MD = Renmevik.Model.Data;

#endregion

namespace Renmevik.Model.Drawing
{

	/// <summary>
	/// Implementation of IMeasure.
	/// </summary>
	public class Measure : Line, IMeasure
	{
		#region Constructors.
		/// <summary>
		/// Default Constructor.
		/// </summary>
		public Measure()
			: this(MM.Vector2.Invalid(), MM.Vector2.Invalid())
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="p0">First measurement point.</param>
		/// <param name="p1">Second measurement point.</param>
		public Measure(MM.Vector2 p0, MM.Vector2 p1)
			: this(new MD.Vector2ConstData(p0), new MD.Vector2ConstData(p1))
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="p0">First measurement point.</param>
		/// <param name="p1">Second measurement point.</param>
		public Measure(MD.IData<MM.Vector2> p0, MD.IData<MM.Vector2> p1)
			: base(p0, p1)
		{
			m_isReference = false;
			// Length starts at 1 with no unit (pixels), so a new measure has a usable scale before a
			// reference length is entered.
			m_length = 1;
			m_unit = MD.LengthUnit.None;
			m_textAttribute = new TextAttribute();
		}

		#endregion

		#region Properties.
		/// <summary>
		/// Implementation of IMeasure.IsReference.
		/// </summary>
		public bool IsReference
		{
			get { return m_isReference; }
			set 
			{
				m_isReference = value;

				RaisePropertyChanged("IsReference");
				// Changing the reference flag also signals Length, since listeners may show or
				// compute it differently.
				RaisePropertyChanged("Length");
			}
		}
		private bool m_isReference;

		/// <summary>
		/// Implementation of IMeasure.Length.
		/// </summary>
		public double Length
		{
			get { return m_length; }
			set 
			{
				m_length = value; 

				RaisePropertyChanged("Length");
			}
		}
		private double m_length;

		/// <summary>
		/// Implementation of IMeasure.Unit.
		/// </summary>
		public MD.LengthUnit Unit
		{
			get { return m_unit; }
			set 
			{
				m_unit = value; 
				RaisePropertyChanged("Unit");
			}
		}
		private MD.LengthUnit m_unit;

		/// <summary>
		/// Implementation of IMeasure.TextAttribute.
		/// </summary>
		public TextAttribute TextAttribute
		{
			get { return m_textAttribute; }
			set 
			{
				m_textAttribute = value;
				RaisePropertyChanged("TextAttribute");
			}
		}
		private TextAttribute m_textAttribute;

		/// <summary>
		/// Implementation of IMeasure.RenderedTextBoundingBox.
		/// </summary>
		public MM.Rect2 RenderedTextBoundingBox
		{
			get { return m_renderedTextBoundingBox; }
			set { m_renderedTextBoundingBox = value; }
		}
		private MM.Rect2 m_renderedTextBoundingBox;
		#endregion

		#region Implementation of Node.
		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			Measure t = (Measure) target;
			t.m_isReference = m_isReference;
			t.m_length = m_length;
			t.m_unit = m_unit;
			// The rendered text bounding box is not copied; it is render output and is filled in
			// again when drawn.
			t.m_textAttribute = m_textAttribute.Clone();
		}

		public override object Clone()
		{
			Measure t = new Measure();
			this.DeepCopyTo(t);
			return t;
		}

		public override void Accept(IVisitor visitor)
		{
			IVisitor<IMeasure> visitorT = visitor as IVisitor<IMeasure>;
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
