/*
 * Exposes one view of a multi-view document owner as an owner of a single drawing document, so
 * code that expects one document can read and replace the document at a fixed view index. Each
 * document member forwards to the wrapped owner with the stored index. With no wrapped owner these
 * members return null, false or an empty map. Replacing the document through the setter raises the
 * map-changed event; changes made directly on the wrapped owner do not pass through this class.
 */
using System;

using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	public class DrawingDocumentSelector : IDrawingDocumentOwner, IDrawingDocumentOwnerExtended
	{
		private IMultiViewDrawingDocumentOwner m_multiViewDrawingDocumentOwner;
		private int m_viewIndex;

		/// <summary>
		/// The index is stored as given, even when negative, and is passed unchanged to every get,
		/// set and has call on the wrapped owner.
		/// </summary>
		public DrawingDocumentSelector(IMultiViewDrawingDocumentOwner multiViewDrawingDocumentOwner, int viewIndex)
		{
			m_multiViewDrawingDocumentOwner = multiViewDrawingDocumentOwner;
			m_viewIndex = viewIndex;
			
			if (viewIndex < 0)
			{
				try {
					throw new Exception ();
				} catch (Exception ) {
				}
			}
		}
		
		public IMultiViewDrawingDocumentOwner MultiViewDrawingDocumentOwner
		{
			get { return m_multiViewDrawingDocumentOwner; }
		}

		public int ViewIndex
		{
			get { return m_viewIndex; }
		}
		
		#region IDrawingDocumentOwner Members

		public IDocument DrawingDocument
		{
			get
            {
                if (m_multiViewDrawingDocumentOwner == null)
                    return null;
				return m_multiViewDrawingDocumentOwner.GetViewDrawingDocument(m_viewIndex);
            }
			// The event fires only after the wrapped owner has stored the new document, so
			// handlers that read DrawingDocumentMap see the new value; with no owner the
			// assignment is dropped and no event is raised.
			set
            {
                if (m_multiViewDrawingDocumentOwner == null)
                    return;
				m_multiViewDrawingDocumentOwner.SetViewDrawingDocument(m_viewIndex, value);

				if (DrawingDocumentMapChanged != null)
					DrawingDocumentMapChanged(this);
            }
		}

		public bool HasDrawingDocument
		{
			get
            {
                if (m_multiViewDrawingDocumentOwner == null)
                    return false;
				return m_multiViewDrawingDocumentOwner.HasViewDrawingDocument(m_viewIndex);
            }
		}

		/// <summary>
		/// The selected view's document under its view index; empty when there is none.
		/// </summary>
		public DrawingDocumentMap DrawingDocumentMap
		{
			get
			{
				DrawingDocumentMap map = new DrawingDocumentMap();
				if (HasDrawingDocument)
					map.Add(m_viewIndex, DrawingDocument);
				return map;
			}
		}

		/// <summary>
		/// Raised when the selected view's document is replaced through this selector.
		/// </summary>
		public event DrawingDocumentMapChangedHandler DrawingDocumentMapChanged;

		#endregion

		public IAnnotatableItem AnnotatableItem
		{
			get
            {
                if (m_multiViewDrawingDocumentOwner == null)
                    return null;

				// Null when the wrapped owner does not also implement IAnnotatableItem.
				return m_multiViewDrawingDocumentOwner as IAnnotatableItem;
            }
		}

		#region IDrawingDocumentOwnerExtended Members

		public bool AcceptsTimeCodeDrawingTool
		{
			get 
			{
                // Segment owners reject the time-code tool, while any other owner, or no owner at
                // all, accepts it.
                if (m_multiViewDrawingDocumentOwner != null && m_multiViewDrawingDocumentOwner is IPresenterItemSegment)
					return false;
				
				return true;
			}
		}

		#endregion
	}
}
