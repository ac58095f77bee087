/*
 * Presents a storyboard drawing node as a presenter section whose children are storyboard sectors,
 * kept in ascending cue-in order. Two collections hold the same sectors under different element
 * types, and each is exposed through a read-only wrapper. AddChild and RemoveChild change both
 * collections at the same index before raising the add or remove notification. Name and
 * Description are read from and written to the drawing node, while Id is a scene id stamped from a
 * class-wide counter at construction. Drawing documents are created per view index on first
 * request and cached in a dictionary.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Renmevik.Library.Base;
using Renmevik.Common;
using Renmevik.Model;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Model.SessionCommon;
using System.Collections;
using IStoryboard = Renmevik.Model.Presenter.IStoryboard;

#endregion

namespace Renmevik.Model.PresenterCommon
{
	public class
	PIStoryboardItem
		:
		PresenterItemSectionBase,
		Renmevik.Model.Presenter.IStoryboardItem
	{
	#region Construction

		public
		PIStoryboardItem (
			DCPReference					parentContentReference,
			Renmevik.Model.Drawing.IStoryboardItem	storyboardItemNode
			)
		{
			// Copies the parent reference and then overwrites its scene id with the next counter
			// value, so Id differs between instances built in this process whatever their parent.
			m_contentReference = new DCPReference (parentContentReference);
			m_contentReference.SceneId	= g_nextId++;

			m_storyboardItemNode		= storyboardItemNode;
			// The read-only wrappers are live views over the collections created just before them,
			// so callers see later inserts and removals and their change events but cannot modify
			// the lists.
			m_storyboardSectors		= new ObservableCollection <IStoryboardSector> ();
			m_readOnlyStoryboardSectors	= new ReadOnlyObservableCollection <IStoryboardSector> (m_storyboardSectors);
			m_sectors			= new ObservableCollection <IPresenterItemSector> ();
			m_readOnlySectors		= new ReadOnlyObservableCollection <IPresenterItemSector> (m_sectors);
			m_tempDrawingDocumentMap	= new Dictionary <int, Renmevik.Model.Drawing.IDocument> ();
		}

		/// <summary>
		/// Static, so the counter is shared by every instance; each constructor call takes the
		/// current value and then increments it.
		/// </summary>
		private static long	g_nextId			= 1200000001;

	#region Public Properties

		public IStoryboard
		ParentStoryboard
		{
			get
			{
				// Yields null when Parent is unset or is not a storyboard; ParentDocument passes
				// that null through.
				return (Parent as IStoryboard);
			}
		}

		public ReadOnlyObservableCollection <IStoryboardSector>
		StoryboardSectorList
		{
			get {return m_readOnlyStoryboardSectors;}
		}

		public Renmevik.Model.Drawing.IStoryboardItem
		StoryboardItemNode
		{
			get {return m_storyboardItemNode;}
		}

	#endregion

	#endregion

	#region IPresenterItem Implementation

		public int
		GetChildCount ()
		{
			return m_storyboardSectors.Count;
		}

		public IPresenterItem
		GetChild (
			int	index
			)
		{
			// An out-of-range index returns null rather than throwing.
			if (index < 0 || index >= m_storyboardSectors.Count)
				return null;

			return m_storyboardSectors[index];
		}

		public void
		AddChild (
			IPresenterItem	item
			)
		{
			// Both checks run before any state changes, so a rejected item leaves this object and
			// the item untouched.
			IStoryboardSector storyboardSector = item as IStoryboardSector;
			if (storyboardSector == null)
				throw new PresenterModelException ("PIStoryboardItem.AddChild: piStoryboardSector expected");
			if (item.Parent != null)
				throw new PresenterModelException ("PIStoryboardItem.AddChild: item.Parent != null");

			item.Parent		= this;

			long sectorCueIn	= storyboardSector.CueIn;
			// Ties go after existing sectors: with cue-ins [0, 100, 200] and a new cue-in of 100,
			// the scan stops at index 1 and the sector is inserted at index 2.
			int sectorIndex		= GetSectorInsertionIndexFromPosition (sectorCueIn);

			// Both lists are inserted at the same index so they stay in lockstep; RemoveChild
			// relies on this to use one index for both.
			m_storyboardSectors.Insert (sectorIndex, storyboardSector);
			m_sectors.Insert (sectorIndex, storyboardSector);

			// Raised only after both lists are updated, so handlers see a consistent state.
			NotifyPresenterItemAdded (item);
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
		RemoveChild (
			IPresenterItem	item
			)
		{
			IStoryboardSector storyboardSector = item as IStoryboardSector;
			if (storyboardSector == null)
				throw new PresenterModelException ("PIStoryboardItem.RemoveChild: piStoryboardSector expected");

			// The index found in m_storyboardSectors is valid for m_sectors because AddChild keeps
			// the two lists in the same order.
			int sectorIndex = m_storyboardSectors.IndexOf (storyboardSector);
			if (sectorIndex < 0)
				throw new PresenterModelException ("PIStoryboardItem.RemoveChild: item not in list");

			m_storyboardSectors.RemoveAt (sectorIndex);
			m_sectors.RemoveAt (sectorIndex);

			item.Parent     = null;

			// Passes the former index so listeners can tell which position was vacated.
			NotifyPresenterItemRemoved (item, sectorIndex);

			// Failures throw instead of returning false, so this path always reports true.
			return true;
		}

		public bool
		MoveChild (
			IPresenterItem	item,
			int		newIndex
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
			get {return m_contentReference.SceneId;}
			set {throw new NotImplementedException ();}
		}

		public string
		Name
		{
			get
			{
				// Name and Description are not copied locally; reads and writes go straight to the
				// drawing node.
				return m_storyboardItemNode.Name;
			}

			set
			{
				m_storyboardItemNode.Name = value;
			}
		}

		public string
		Description
		{
			get
			{
				return m_storyboardItemNode.Description;
			}

			set
			{
				m_storyboardItemNode.Description = value;
			}
		}

		public string
		Thumbnail
		{
			get
			{
				throw new NotImplementedException ();
			}

			set
			{
				throw new NotImplementedException ();
			}
		}

		public DateTime
		CreatedDate
		{
			get {throw new NotImplementedException ();}
		}

		public DateTime
		ModifiedDate
		{
			get {throw new NotImplementedException ();}
			set {throw new NotImplementedException ();}
		}

		public KeywordList
		KeywordList
		{
			get {throw new NotImplementedException ();}
			set {throw new NotImplementedException ();}
		}

		public bool
		IsKeywordListNull
		{
			get {throw new NotImplementedException ();}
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
			// Reports a document for every view index because GetViewDrawingDocument creates one
			// on demand.
			return true;
		}

		public Renmevik.Model.Drawing.IDocument
		GetViewDrawingDocument (
			int	viewIndex
			)
		{
			Renmevik.Model.Drawing.IDocument	drawingDocument;
			// On the first request for a view index, an empty Document is created and cached;
			// later calls with the same index return that same instance.
			if (!m_tempDrawingDocumentMap.TryGetValue (viewIndex, out drawingDocument))
			{
				drawingDocument	= new Renmevik.Model.Drawing.Document ();
				m_tempDrawingDocumentMap.Add (viewIndex, drawingDocument);
			}

			return drawingDocument;
		}

		public void
		SetViewDrawingDocument (
			int	viewIndex, Renmevik.Model.Drawing.IDocument	document
			)
		{
			// The indexer adds the entry or replaces an existing cached or lazily created
			// document, and GetViewDrawingDocument then returns the new one.
			m_tempDrawingDocumentMap[viewIndex] = document;
		}

	#endregion

	#region IPresenterItemSection Implementation

		public IPresenterItemDocument ParentDocument
		{
			get
			{
				// Returns the same object as ParentStoryboard, typed as a document, and is null
				// under the same conditions.
				return ParentStoryboard;
			}
		}

		public ReadOnlyObservableCollection <IPresenterItemSector>
		SectorList
		{
			get {return m_readOnlySectors;}
		}

		public MediaProperties
		MediaProperties
		{
			get
			{
				return null;
			}

			set
			{
				throw new NotImplementedException ();
			}
		}

		public int[]
		ViewIndices
		{
			get
			{
			try
			{
				throw new Exception ();
			}
			catch (Exception) {}

				// Returns the shared static single-element array, so every instance reports one
				// view with index 0.
				return g_viewIndices0;
			}
		}

	#region Not Supported

		public SectionViewMap
		SectionViewMap
		{
			get {return null;}
		}

		public SectionView
		GetSectionView (
			int	viewIndex
			)
		{
		try
		{
			throw new Exception ();
		}
		catch (Exception) {}

			return null;
		}

		public void
		InvalidateSectionViewMap ()
		{
			throw new NotImplementedException ();
		}

	#endregion

	#endregion

	#region IPresenterItemSector implementation

		public long
		CueIn
		{
			// CueIn and CueOut are stored as given, with no check against each other or against
			// the child sectors.
			get {return m_cueIn;}
			set {m_cueIn = value;}
		}

		public long
		CueOut
		{
			get {return m_cueOut;}
			set {m_cueOut = value;}
		}

		public bool
		IsMedialess
		{
			get {return false;}
		}

		public void
		RepositionSector (
			IPresenterItemSector	sector
			)
		{
			throw new NotImplementedException ();
		}

		public int
		GetSectorInsertionIndexFromPosition (
			long	position
			)
		{
			// Searches m_sectors; since it holds the same sequence as m_storyboardSectors, the
			// result is valid for both.
			return GetSectorInsertionIndexFromPosition (m_sectors, position);
		}

		public int
		GetSectorInsertionIndexFromPosition (
			IList <IPresenterItemSector>	sectorList,
			long				position
			)
		{
			// Scans from the end for the last sector whose CueIn is at or before position and
			// returns the index just after it. If the list is empty, or every CueIn is later than
			// position, the result is 0. For example, with cue-ins [50, 150], position 10 gives 0
			// and position 150 gives 2. The result assumes the list is already sorted by CueIn.
			int insertionIndex = 0;

			for (int sectorIndex = sectorList.Count - 1; sectorIndex >= 0; sectorIndex--)
			{
				if (sectorList[sectorIndex].CueIn <= position)
				{
					insertionIndex = sectorIndex + 1;
					break;
				}
			}

			return insertionIndex;
		}

		public void
		ClipSectors ()
		{
			throw new NotImplementedException ();
		}

		public void
		ClipSector (
			IPresenterItemSector	sector
			)
		{
			throw new NotImplementedException ();
		}

		public void 
		SetClippedCueIn (
			long clippedCueIn
			)
		{
			// Stores the value through the CueIn property with no clipping calculation of its own.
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
			throw new NotImplementedException ();
		}

		public void
		UpdateDB (
			PresenterItemPropertyEnum	presenterItemPropertyEnumCombination,
			IDocumentFastUpdateHint		hint
			)
		{
			throw new NotImplementedException ();
		}

	#endregion

		private Renmevik.Model.Drawing.IStoryboardItem									m_storyboardItemNode;
		protected ObservableCollection <IStoryboardSector>		m_storyboardSectors;
		protected ReadOnlyObservableCollection <IStoryboardSector>	m_readOnlyStoryboardSectors;
		protected ObservableCollection <IPresenterItemSector>		m_sectors;
		protected ReadOnlyObservableCollection <IPresenterItemSector>	m_readOnlySectors;
		/// <summary>
		/// Keyed by view index and filled lazily by GetViewDrawingDocument or directly by
		/// SetViewDrawingDocument.
		/// </summary>
		private Dictionary <int, Renmevik.Model.Drawing.IDocument>	m_tempDrawingDocumentMap;
		private long							m_cueIn;
		private long							m_cueOut;
		/// <summary>
		/// Zero-initialised single-element array shared by all instances and handed out directly by
		/// ViewIndices.
		/// </summary>
		static int[]							g_viewIndices0 = new int[1];
	}
}
