/*
 * A group that adds a view box rectangle and raises a change notification when the view box is set
 * through its property. Cloning copies the group's children first and then the view box. IDocument
 * visitors are served before the group fallback.
 */
using Renmevik.Math;
using Renmevik.Common;
using Renmevik.Model.Data;


namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A drawing document
	/// </summary>
	public class Document : Group, IDocument
	{
		public Document()
		{
		}

		public Rect2 ViewBox
		{
			get { return m_viewBox; }
			set { m_viewBox = value; RaisePropertyChanged("ViewBox"); }
		}

		#region ICLoneable methods

		public override void DeepCopyTo(IObjectBase target)
		{
			// The view box is assigned to the field directly, so copying it raises no change
			// notification.
			base.DeepCopyTo(target);
			((Document)target).m_viewBox = m_viewBox;
		}

		public override object Clone()
		{
			Document document = new Document();
			DeepCopyTo(document);		
			return document;
		}

		#endregion

		#region IVisitable interface

		public override void Accept(IVisitor visitor)
		{
			IVisitor<IDocument> docVisitor = visitor as IVisitor<IDocument>;
			if (docVisitor != null)
			{
				docVisitor.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}		
		}

		#endregion

		private Rect2 m_viewBox;
	}
}
