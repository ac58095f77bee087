/*
 * A frame node with a free-text description that raises a change event when set. Cloning creates
 * an empty section node, copies the frame state through the base, and then copies the description.
 * Visitors handling ISectionNode receive it directly; others get the Frame handling.
 */
using System;
using System.ComponentModel;

namespace Renmevik.Model.Drawing
{
	public class SectionNode : Frame, ISectionNode
	{
		//===============================================================
		// Members
		//===============================================================
		private string m_description;

		//===============================================================
		// Construction
		//===============================================================
		public SectionNode()
		{}
		
		//===============================================================
		// Interface
		//===============================================================

		public string Description
		{
			get { return m_description; }
			set
			{
				m_description = value;
				RaisePropertyChanged("Description");
			}
		}

		//===============================================================
		// ICloneable
		//===============================================================
		
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
			SectionNode clone = (SectionNode)target;
			// Strings are immutable, so sharing the reference gives the clone an independent
			// value.
			clone.m_description = m_description;
		}
		
		override public object Clone()
		{
			SectionNode clone = new SectionNode();
			this.DeepCopyTo( clone );
			return clone;
		}
		//===============================================================
		// IVisitable
		//===============================================================

		override public void Accept(IVisitor visitor)
		{
			IVisitor<ISectionNode> meVisitor = visitor as IVisitor<ISectionNode>;
			if ( meVisitor != null )
			{
				meVisitor.Visit( this );
				// Returning here keeps a matched visitor from also going through the Frame
				// dispatch.
				return;
			}

			base.Accept( visitor );
		}
	}
}
