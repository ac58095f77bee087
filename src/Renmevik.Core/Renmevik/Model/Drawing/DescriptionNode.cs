/*
 * A text node that adds an integer description id, which is -1 when the node is built without one.
 * Cloning copies the text node's state through the base and then the id. Visitors for
 * IDescriptionNode are served before falling back to text node handling.
 */
using System;
using Renmevik.Math;
using Renmevik.Common;
using Renmevik.Model.Data;


namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// DescriptionNode class
	/// </summary>
	public class DescriptionNode : TextNode, IDescriptionNode
	{
		public DescriptionNode() : this (-1) { }

		public DescriptionNode(int descriptionId)
		{
			m_descriptionId = descriptionId;
		}

		public int DescriptionId
		{
			get { return m_descriptionId; }
			set { m_descriptionId = value; }
		}

		#region ICloneable methods


		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			((DescriptionNode)target).m_descriptionId = m_descriptionId;
		}



		public override object Clone()
		{
			// The fresh node starts with id -1. DeepCopyTo then overwrites the id after the base
			// has copied the text node's state.
			DescriptionNode placeholder = new DescriptionNode();
			DeepCopyTo(placeholder);
			return placeholder;
		}

		#endregion

		#region IVisitable interface


		public override void Accept(IVisitor visitor)
		{
			// Visitors without IDescriptionNode support are passed on to the text node's Accept.
			IVisitor<IDescriptionNode> descNodeVisitor = visitor as IVisitor<IDescriptionNode>;
			if (descNodeVisitor != null)
			{
				descNodeVisitor.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}		
		}

		#endregion

		private int m_descriptionId;
	}
}
