/*
 * A section group that admits only storyboard items as children, so each child is also a section
 * node laid end to end in time by SectionGroup's rules. Cloning and visiting follow the same
 * pattern as the other nodes.
 */
using System;

namespace Renmevik.Model.Drawing
{
	public class Storyboard : SectionGroup, IStoryboard
	{
		//===============================================================
		// Construction
		//===============================================================
		public Storyboard()
		{}
		
		//===============================================================
		// INode Interface
		//===============================================================
		
		override public bool AddChild( INode node )
		{
			// The type check runs before SectionGroup's start and end checks, so a node that is
			// not an item throws even when its times would fit.
			if ( !(node is IStoryboardItem) )
			{
				throw new DrawingException("Storyboard.AddChild: !(node is IStoryboardItem)");
			}
			
			return base.AddChild( node );
		}
		
		//===============================================================
		// ICloneable Interface
		//===============================================================
		
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
		}
		
		override public object Clone()
		{
			Storyboard clone = new Storyboard();
			this.DeepCopyTo( clone );
			return clone;
		}

		//===============================================================
		// IVisitable
		//===============================================================

		override public void Accept(IVisitor visitor)
		{
			// An IStoryboard visitor takes precedence; otherwise dispatch goes to SectionGroup's.
			IVisitor<IStoryboard> meVisitor = visitor as IVisitor<IStoryboard>;
			if ( meVisitor != null )
			{
				meVisitor.Visit( this );
				return;
			}

			base.Accept( visitor );
		}
	}
}
