/*
 * Abstract base for drawable nodes that carry line and fill styling in two forms: plain attribute
 * objects and optional animated data of the same attribute types. The constructor gives every
 * shape default line and fill attributes, while the animated data fields start null until set. The
 * setters only store the value and raise a change event named after the property. DeepCopyTo
 * clones the attributes and any data present, and subclasses call it before copying their own
 * fields.
 */
using System;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	abstract public class Shape : Node, IShape
	{
		//===============================================================
		// Members
		//===============================================================
		
		// static values
		protected LineAttribute m_lineAttribute;
		protected FillAttribute m_fillAttribute;

		// animated values
		protected IData<LineAttribute> m_lineAttributeData;
		/// <summary>
		/// These stay null unless assigned, and nothing here keeps them in step with the static
		/// attributes above.
		/// </summary>
		protected IData<FillAttribute> m_fillAttributeData;
		
		//===============================================================
		// Construction
		//===============================================================
		
		protected Shape()
		{
			// The static attributes are non-null after construction unless a caller later sets
			// null through the properties.
			m_lineAttribute = new LineAttribute();
			m_fillAttribute = new FillAttribute();
		}
		
		//===============================================================
		// Interface
		//===============================================================
		
		public LineAttribute LineAttribute
		{
			get { return m_lineAttribute; }
			set
			{
				m_lineAttribute = value;
				RaisePropertyChanged("LineAttribute");
			}
		}
		
		public FillAttribute FillAttribute
		{
			get { return m_fillAttribute; }
			set
			{
				m_fillAttribute = value;
				RaisePropertyChanged("FillAttribute");
			}
		}

		public IData<LineAttribute> LineAttributeData
		{
			get { return m_lineAttributeData; }
			set
			{
				m_lineAttributeData = value;
				RaisePropertyChanged("LineAttributeData");
			}
		}
		
		public IData<FillAttribute> FillAttributeData
		{
			get { return m_fillAttributeData; }
			set
			{
				m_fillAttributeData = value;
				RaisePropertyChanged("FillAttributeData");
			}
		}

		//===============================================================
		// ICloneable
		//===============================================================
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
			Shape clone = (Shape)target;
			clone.m_lineAttribute = m_lineAttribute.Clone();
			clone.m_fillAttribute = m_fillAttribute.Clone();
			// Null data stays null on the clone; otherwise the clone gets its own copy of the
			// data.
			clone.m_lineAttributeData = m_lineAttributeData != null ? (IData<LineAttribute>)m_lineAttributeData.Clone() : null;
			clone.m_fillAttributeData = m_fillAttributeData != null ? (IData<FillAttribute>)m_fillAttributeData.Clone() : null;
		}

		//===============================================================
		// IVisitable
		//===============================================================
		override public void Accept(IVisitor visitor)
		{
			IVisitor<IShape> meVisitor = visitor as IVisitor<IShape>;
			if ( meVisitor != null )
			{
				meVisitor.Visit( this );
				return;
			}

			// A visitor without an IShape handler falls back to the Node dispatch.
			base.Accept( visitor );
		}
		
	}
}
