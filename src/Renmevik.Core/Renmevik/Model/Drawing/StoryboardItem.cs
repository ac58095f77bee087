/*
 * A section node type that Storyboard accepts as a child; it adds no state of its own, only its
 * own clone type and visitor dispatch.
 */
using System;

namespace Renmevik.Model.Drawing
{
	public class StoryboardItem : SectionNode, IStoryboardItem
	{
		//===============================================================
		// Construction
		//===============================================================
		public StoryboardItem()
		{}
		
		//===============================================================
		// ICloneable Interface
		//===============================================================
		
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
			// The cast throws InvalidCastException when the target is not a StoryboardItem; there
			// are no fields of its own to copy.
			StoryboardItem clone = (StoryboardItem)target;
		}
		
		override public object Clone()
		{
			StoryboardItem clone = new StoryboardItem();
			this.DeepCopyTo( clone );
			return clone;
		}

		//===============================================================
		// IVisitable
		//===============================================================

		override public void Accept(IVisitor visitor)
		{
			IVisitor<IStoryboardItem> meVisitor = visitor as IVisitor<IStoryboardItem>;
			if ( meVisitor != null )
			{
				meVisitor.Visit( this );
				return;
			}

			base.Accept( visitor );
		}
	}
}
