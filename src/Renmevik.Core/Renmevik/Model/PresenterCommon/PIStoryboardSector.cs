/*
 * Wraps a sector node as a child of a storyboard item. It forwards metadata, persistence and
 * drawing-document access to the presenter item taken from the node's drawing document owner. Id
 * is a segment id stamped from a class-wide counter at construction. For drawing-document and view
 * calls, the wrapped item is checked first as an item document with a single document, and then as
 * a multi-view owner, section or sector. Cue points and presentation duration are stored locally,
 * and Duration is derived from the cues.
 */
#region Using Directives

using System;
using Renmevik.Library.Base;
using Renmevik.Model;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;

#endregion

namespace Renmevik.Model.PresenterCommon
{
	public class
	PIStoryboardSector
		:
		PresenterItemSectorBase,
		IStoryboardSector
	{
	#region Construction / Destruction

		public
		PIStoryboardSector (
			DCPReference		parentContentReference,
			ISectorNode		sectorNode
			)
		{
			m_contentReference	= new DCPReference (parentContentReference);
			// Copies the parent reference and overwrites its segment id with the next value of
			// this class's own counter.
			m_contentReference.SegmentId = g_nextId++;

			m_sectorNode		= sectorNode;
			// Captured once at construction; the forwarding members below dereference this field,
			// so they need it to be non-null.
			m_presenterItem		= sectorNode.DrawingDocumentOwner as IPresenterItem;
		}

		/// <summary>
		/// Static counter shared by every sector instance; each constructor call takes the current
		/// value and then increments it.
		/// </summary>
		private static long	g_nextId		= 1300000001;

	#region Public Properties

		public Renmevik.Model.Presenter.IStoryboardItem
		ParentStoryboardItem
		{
			get
			{
				// m_parent comes from the base class; this is null when unparented or when the
				// parent is not a storyboard item.
				return (m_parent as Renmevik.Model.Presenter.IStoryboardItem);
			}
		}

		public IPresenterItem
		PresenterItem
		{
			get {return m_presenterItem;}
		}

		public ISectorNode
		SectorNode
		{
			get {return m_sectorNode;}
		}

	#endregion

	#endregion

	#region IPresenterItem Implementation

		public int
		GetChildCount ()
		{
			throw new NotImplementedException ();
		}

		public IPresenterItem
		GetChild (
			int	index
			)
		{
			throw new NotImplementedException ();
		}

		public void
		AddChild (
			IPresenterItem	item
			)
		{
			throw new NotImplementedException ();
		}

		public void
		InsertChild (
			int		index,
			IPresenterItem	item
			)
		{
			throw new NotImplementedException ();
		}

		public bool
		MoveChild (
			IPresenterItem	item,
			int		newIndex
			)
		{
			throw new NotImplementedException ();
		}

		public bool
		RemoveChild (
			IPresenterItem	item
			)
		{
			throw new NotImplementedException ();
		}

		public void
		AddChild (
			IPresenterItem	item,
			bool		updateDB
			)
		{
			throw new NotImplementedException ();
		}

		public bool
		RemoveChild (
			IPresenterItem	item,
			bool		updateDB
			)
		{
			throw new NotImplementedException ();
		}

		public bool
		MoveChild (
			IPresenterItem	item,
			int		newIndex,
			bool		updateDB
			)
		{
			throw new NotImplementedException ();
		}

		public void
		InvalidateData (
			PresenterItemInvalidateEnum	invalidateFlags
			)
		{
			throw new NotImplementedException ();
		}

		public override string
		WebUrl
		{
			get
			{
				throw new NotImplementedException ();
			}
		}

	#endregion

	#region IObjectBase Implementation

		public long
		Id
		{
			get {return m_contentReference.SegmentId;}
			set {throw new NotImplementedException ();}
		}

		public string
		Name
		{
			get
			{
				// Name, Description, Thumbnail, dates and keywords are all read from and written
				// to the wrapped presenter item, so setting them here changes that item.
				return m_presenterItem.Name;
			}

			set
			{
				m_presenterItem.Name = value;
			}
		}

		public string
		Description
		{
			get
			{
				return m_presenterItem.Description;
			}

			set
			{
				m_presenterItem.Description = value;
			}
		}

		public string
		Thumbnail
		{
			get
			{
				return m_presenterItem.Thumbnail;
			}

			set
			{
				m_presenterItem.Thumbnail = value;
			}
		}

		public DateTime
		CreatedDate
		{
			get {return m_presenterItem.CreatedDate;}
		}

		public DateTime
		ModifiedDate
		{
			get {return m_presenterItem.ModifiedDate;}
			set {m_presenterItem.ModifiedDate = value;}
		}

		public KeywordList
		KeywordList
		{
			get {return m_presenterItem.KeywordList;}
			set {m_presenterItem.KeywordList = value;}
		}

		public bool
		IsKeywordListNull
		{
			get {return m_presenterItem.IsKeywordListNull;}
		}

		public object
		Clone ()
		{
			throw new NotImplementedException ();
		}

	#endregion

	#region IPresenterItemState implementation

		public PresenterItemStateEnum
		State
		{
			get
			{
				throw new NotImplementedException ();
			}
		}

		public bool
		IsUpdatingData
		{
			get {throw new NotImplementedException ();}
		}

	#endregion

	#region IMultiViewDrawingDocumentOwner Implementation

		public bool
		HasViewDrawingDocument (
			int	viewIndex
			)
		{
			// An item document answers from its single HasDrawingDocument flag whatever the view
			// index; only other owners are asked per view, and anything else reports false.
			IPresenterItemDocument	presenterItemDocument	= m_presenterItem as IPresenterItemDocument;
			if (presenterItemDocument != null)
				return presenterItemDocument.HasDrawingDocument;

			IMultiViewDrawingDocumentOwner	documentOwner	= m_presenterItem as IMultiViewDrawingDocumentOwner;
			if (documentOwner == null)
				return false;

			return documentOwner.HasViewDrawingDocument (viewIndex);
		}

		public Renmevik.Model.Drawing.IDocument
		GetViewDrawingDocument (
			int	viewIndex
			)
		{
			// Uses the same order as HasViewDrawingDocument: an item document returns its one
			// document and ignores viewIndex, and an item that is neither returns null.
			IPresenterItemDocument	presenterItemDocument	= m_presenterItem as IPresenterItemDocument;
			if (presenterItemDocument != null)
				return presenterItemDocument.DrawingDocument;

			IMultiViewDrawingDocumentOwner	documentOwner	= m_presenterItem as IMultiViewDrawingDocumentOwner;
			if (documentOwner == null)
				return null;

			return documentOwner.GetViewDrawingDocument (viewIndex);
		}

		public void
		SetViewDrawingDocument (
			int	viewIndex, Renmevik.Model.Drawing.IDocument	drawingDocument
			)
		{
			IPresenterItemDocument	presenterItemDocument	= m_presenterItem as IPresenterItemDocument;
			// Unlike the two methods above, this branch does not return, so an item that is both a
			// document and a multi-view owner receives the document twice: once as DrawingDocument
			// and once in the view slot.
			if (presenterItemDocument != null)
				presenterItemDocument.DrawingDocument = drawingDocument;

			IMultiViewDrawingDocumentOwner	documentOwner	= m_presenterItem as IMultiViewDrawingDocumentOwner;
			if (documentOwner == null)
				return;

			documentOwner.SetViewDrawingDocument (viewIndex, drawingDocument);
		}

	#endregion

	#region IPresenterItemSector Implementation

		public IPresenterItemSection
		ParentSection
		{
			// Returns the same object as ParentStoryboardItem, typed as a section.
			get {return this.ParentStoryboardItem;}
		}

		public void
		CreateViews (
			int[]	viewIndices
			)
		{
			throw new NotImplementedException ();
		}

		public int[]
		ViewIndices
		{
			get
			{
				// Order of checks: an item document gives the single view 0, a section or sector
				// gives its own indices, and any other item falls back to view 0.
				if (m_presenterItem is IPresenterItemDocument)
					return g_viewIndices0;

				IPresenterItemSection	presenterItemSection	= m_presenterItem as IPresenterItemSection;
				if (presenterItemSection != null)
					return presenterItemSection.ViewIndices;

				IPresenterItemSector	presenterItemSector	= m_presenterItem as IPresenterItemSector;
				if (presenterItemSector != null)
					return presenterItemSector.ViewIndices;

				return g_viewIndices0;
			}
		}

		public long
		CueIn
		{
			get {return m_cueIn;}
			set {m_cueIn = value;}
		}

		public long
		CueOut
		{
			get {return m_cueOut;}
			set {m_cueOut = value;}
		}

		public long
		Duration
		{
			// Derived from the stored cues, e.g. cue-in 100 and cue-out 250 give 150; if CueOut is
			// before CueIn the result is negative and IsDurationNotZero reports false because it
			// tests for greater than zero.
			get {return (CueOut - CueIn);}
		}

		public long
		PresentationDuration
		{
			// Stored independently and not derived from the cue points.
			get {return m_presentationDuration;}
			set {m_presentationDuration = value;}
		}

		public bool
		IsDurationNotZero
		{
			get {return (Duration > 0);}
		}

		public bool
		HasValidCues
		{
			// Reports true whatever the current cue values are.
			get {return true;}
			set {throw new NotImplementedException ();}
		}

		public bool
		IsMedialess
		{
			get {return false;}
		}

		public void 
		SetClippedCueIn (
			long clippedCueIn
			)
		{
			CueIn = clippedCueIn;
		}

		public void 
		SetClippedCueOut (
			long clippedCueOut
			)
		{
			CueOut = clippedCueOut;
		}

	#endregion

	#region IPresenterItemPersist Implementation

		public void
		UpdateDB (
			PresenterItemPropertyEnum	presenterItemPropertyEnumCombination
			)
		{
			// The wrapped item must support persistence, otherwise a PresenterModelException is
			// thrown before anything is written.
			IPresenterItemPersist	persist	= m_presenterItem as IPresenterItemPersist;
			if (persist == null)
				throw new PresenterModelException ("PIStoryboardSector.UpdateDB: persist == null");

			persist.UpdateDB (presenterItemPropertyEnumCombination);
		}

		public void
		UpdateDB (
			PresenterItemPropertyEnum	presenterItemPropertyEnumCombination,
			IDocumentFastUpdateHint	hint
			)
		{
			throw new NotImplementedException ();
		}

	#endregion

		private IPresenterItem		m_presenterItem;
		private ISectorNode		m_sectorNode;
		private long			m_cueIn;
		private	long			m_cueOut;
		private long			m_presentationDuration;
		/// <summary>
		/// Zero-initialised single-element array shared by all instances and returned directly by
		/// ViewIndices.
		/// </summary>
		static int[]			g_viewIndices0 = new int[1];
	}
}
