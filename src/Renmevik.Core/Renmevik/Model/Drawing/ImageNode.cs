#region Using directives


using MM = Renmevik.Math;
using MD = Renmevik.Model.Data;

#endregion

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Implementation of IImageNode.
	/// </summary>
	public class ImageNode : Node, IImageNode
	{
		#region Constructor.

		/// <summary>
		/// Constructor.
		/// </summary>
		public ImageNode()
			: base()
		{
			// A default image node is an image occupying the whole rendering surface.
			m_anchors = Anchor.CreateAnchorListForRect();
		}
		#endregion

		#region Properties from IImageNode.

		/// <summary>
		/// Source rectangle to extract from the image (in image coordinates).
		/// </summary>
		public MD.IData<MM.Rect2> SourceRect
		{
			get { return m_sourceRect; }
			set
			{
				m_sourceRect = value;
				RaisePropertyChanged("SourceRect");
			}
		}
		private MD.IData<MM.Rect2> m_sourceRect;

		/// <summary>
		/// Destination rectangle where the bitmap will be drawn (in drawing surface coordinates).
		/// </summary>
		public MD.IData<MM.Rect2> DestRect
		{
			get { return m_destRect; }
			set
			{
				m_destRect = value;
				RaisePropertyChanged("DestRect");
			}
		}
		private MD.IData<MM.Rect2> m_destRect;

		/// <summary>
		/// Path to the actual image file. Allowed values:
		/// <list type="bullet">
		/// <item>A local file path (e.g. "c:\images\tennis.gif")</item>
		/// <item>A URL</item>
		/// <item>An embedded file (e.g. "resource:\\tennisplayer.png")</item>
		/// </list>
		/// </summary>
		public string Path
		{
			get { return m_path; }
			set
			{
				m_path = value;
				RaisePropertyChanged("Path");
			}
		}
		private string m_path;

		/// <summary>
		/// If set this is the identifier to a resource containing the image.
		/// </summary>
		public string ResourceId
		{
			get { return m_resourceId; }
			set
			{
				m_resourceId = value;
				RaisePropertyChanged("ResourceId");
			}
		}
		private string m_resourceId;
		#endregion

		#region Overrides from Node.

		/// <summary>
		/// Get position for one of the anchors.
		/// As the 'SourceRect' coords for the rect are in bitmap coords we choose to always use the 'DestRect' 
		/// for the anchor coordinates.
		/// </summary>
		public override MM.Vector2 GetAnchorPos(int index, MD.DataTime time)
		{
			// The anchors always come from DestRect at the given time, so DestRect must be set
			// before any anchor is read or dragged.
			return Anchor.GetAnchorPosFromRect(m_destRect.GetValue(time), index);
		}

		/// <summary>
		/// Set the position for one of the anchors.
		/// As the 'SourceRect' coords for the rect are in bitmap coords we choose to always use the 'DestRect' 
		/// for the anchor coordinates.
		/// </summary>
		public override void SetAnchorPos(int index, MD.DataTime time, MM.Vector2 pos)
		{
			MM.Rect2 modifiedDestRect = Anchor.GetRectFromModifiedAnchorPos(m_destRect.GetValue(time), index, pos);
			// SetValue writes back through the data object, so a time-varying DestRect is changed
			// only at this time.
			MD.DataHelper.SetValue(m_destRect, time, modifiedDestRect);
		}

		/// <summary>
		/// Path and ResourceId are strings and are copied by reference after the base copy of
		/// times, flags and anchors.
		/// </summary>
		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			ImageNode t = (ImageNode) target;
			t.m_path = m_path;
			t.m_resourceId = this.m_resourceId;
			// Each rectangle is cloned through ICloneable, so the copy does not share data objects
			// with the source; null stays null.
			t.m_sourceRect = m_sourceRect != null ? (MD.IData<MM.Rect2>)m_sourceRect.Clone() : null;
			t.m_destRect = m_destRect != null ? (MD.IData<MM.Rect2>)m_destRect.Clone() : null;
		}

		public override object Clone()
		{
			ImageNode t = new ImageNode();
			this.DeepCopyTo(t);
			return t;
		}

		public override void Accept(IVisitor visitor)
		{
			// A visitor that does not handle IImageNode falls back to the base Node dispatch.
			IVisitor<IImageNode> visitorT = visitor as IVisitor<IImageNode>;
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
