/*
 * A group that holds only Document children; cloning relies on the base deep copy, and visitors
 * for IMultiViewDocument visit it directly while other visitors get the base handling.
 */
using Renmevik.Math;

namespace Renmevik.Model.Drawing
{
	public class MultiViewDocument : Group, IMultiViewDocument
	{
		public MultiViewDocument () : base ()
		{
		}

		public override bool AddChild(INode node)
		{
			// Null or any non-Document node throws DrawingException rather than returning false.
			if (node is Document) 
			{
				return base.AddChild(node);
			}
			else
			{
				throw new DrawingException("MultiViewDocument.AddChild: !(node is Document)");
			}
		}

		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			MultiViewDocument MultiViewDocument2D = (MultiViewDocument) target;
		}

		public override object Clone ()
		{
			MultiViewDocument copy = new MultiViewDocument();
			this.DeepCopyTo(copy);
			return copy;
		}

		public override void Accept(IVisitor visitor)
		{
			if (visitor is IVisitor<IMultiViewDocument>) 
			{
				((IVisitor<IMultiViewDocument>)visitor).Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}
		}
	}
}
