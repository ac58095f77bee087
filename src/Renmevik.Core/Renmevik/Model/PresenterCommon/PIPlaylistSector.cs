/*
 * Presents a single playlist segment as a read-mostly sector by passing almost every query
 * straight through to the wrapped segment. Its id and its index within the parent playlist are the
 * only state it keeps itself. Nearly all setters and every child-collection operation throw
 * NotSupportedException. Writes that do reach the segment are PresentationDuration, view drawing
 * documents and view creation. Property and per-view change events raised by the segment are
 * relayed through this object's own notification methods, so listeners bound to the sector see the
 * segment's changes.
 */
using System;
using System.ComponentModel;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;

namespace Renmevik.Model.PresenterCommon
{
	public class PIPlaylistSector : PresenterItemSectorBase, Renmevik.Model.Presenter.IPlaylistSector
	{
		/// <summary>
		/// No null check is made on the segment, so a null segment fails with a
		/// NullReferenceException when the handlers are attached.
		/// </summary>
		public PIPlaylistSector(long id, IPresenterItemSegment segment)
		{
			m_id = id;
			m_segment = segment;

			m_segment.PropertyChanged += new PropertyChangedEventHandler(Segment_PropertyChanged);
			m_segment.ViewPropertyChanged += new SectorViewPropertyChangedHandler(Segment_ViewPropertyChanged);
		}

		/// <summary>
		/// Removing a freshly constructed delegate detaches the handler added in the constructor,
		/// because delegates compare equal by target and method.
		/// </summary>
		~PIPlaylistSector()
		{
			m_segment.PropertyChanged -= new PropertyChangedEventHandler(Segment_PropertyChanged);
			m_segment.ViewPropertyChanged -= new SectorViewPropertyChangedHandler(Segment_ViewPropertyChanged);
		}

		#region ICloneable Members

		/// <summary>
		/// Cloning is rejected outright; copies are not made of this wrapper.
		/// </summary>
		public object Clone()
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IPresenterItemState Members

		/// <summary>
		/// PresenterItemState property
		/// </summary>
		public PresenterItemStateEnum State
		{
			get { return m_segment.State; }
		}

		/// <summary>
		/// IsUpdatingData property
		/// </summary>
		public bool IsUpdatingData
		{
			get { return m_segment.IsUpdatingData; }
		}

		#endregion	  

		#region IMultiViewDrawingDocumentOwner Members

		public bool HasViewDrawingDocument(int viewIndex)
		{
			return m_segment.HasViewDrawingDocument(viewIndex);
		}

		public Renmevik.Model.Drawing.IDocument GetViewDrawingDocument(int viewIndex)
		{
			return m_segment.GetViewDrawingDocument(viewIndex);
		}


		public void SetViewDrawingDocument(int viewIndex, Renmevik.Model.Drawing.IDocument document)
		{
			m_segment.SetViewDrawingDocument(viewIndex, document);
		}

		#endregion

		#region IPresenterItemSection Members

		/// <summary>
		/// The sector is a leaf, so every child query and mutation below throws instead of
		/// returning an empty result.
		/// </summary>
		public int GetChildCount()
		{
			throw new NotSupportedException();
		}

		public IPresenterItem GetChild(int index)
		{
			throw new NotSupportedException();
		}


		public void AddChild(IPresenterItem item)
		{
			throw new NotSupportedException();
		}


		public void InsertChild(int index, IPresenterItem item)
		{
			throw new NotSupportedException();
		}


		public bool RemoveChild(IPresenterItem item)
		{
			throw new NotSupportedException();
		}


		public bool MoveChild(IPresenterItem child, int newIndex)
		{
			throw new NotSupportedException();
		}


		public void AddChild(IPresenterItem item, bool updateDB)
		{
			throw new NotSupportedException();
		}


		public bool RemoveChild(IPresenterItem item, bool updateDB)
		{
			throw new NotSupportedException();
		}


		public bool MoveChild(IPresenterItem child, int newIndex, bool updateDB)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IPresenterItem Members

		/// <summary>
		/// Invalidation is not forwarded to the segment; callers must invalidate the segment
		/// itself.
		/// </summary>
		public void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
		{
			throw new NotSupportedException();
		}


		/// <summary>
		/// Id property
		/// </summary>
		public long Id
		{
			// The id belongs to this wrapper and is fixed at construction; it is not read from the
			// segment.
			get { return m_id; }
			set { throw new NotSupportedException(); }
		}


		/// <summary>
		/// Name property
		/// </summary>
		public virtual string Name
		{
			// Virtual so a subclass can present a different name; the setter still throws here.
			get { return m_segment.Name; }
			set { throw new NotSupportedException(); }
		}


		/// <summary>
		/// Description property
		/// </summary>
		public string Description
		{
			get { return m_segment.Description; }
			set { throw new NotSupportedException(); }
		}


		/// <summary>
		/// Thumbnail property
		/// </summary>
		public string Thumbnail
		{
			get { return m_segment.Thumbnail; }
			set { throw new NotSupportedException(); }
		}


		/// <summary>
		/// CreatedDate property
		/// </summary>
		public System.DateTime CreatedDate
		{
			get { return m_segment.CreatedDate; }
		}


		/// <summary>
		/// ModifiedDate property
		/// </summary>
		public System.DateTime ModifiedDate
		{
			get { return m_segment.ModifiedDate; }
			set { throw new NotSupportedException(); }
		}


		/// <summary>
		/// KeywordList property
		/// </summary>
		public KeywordList KeywordList
		{
			get { return m_segment.KeywordList; }
			set { throw new NotSupportedException(); }
		}

		public bool IsKeywordListNull
		{
			get { return m_segment.IsKeywordListNull; }
		}


		/// <summary>
		/// The parent comes from the base class; a direct cast throws InvalidCastException when the
		/// parent is not a section, while a null parent yields null.
		/// </summary>
		public IPresenterItemSection ParentSection
		{
			get { return (IPresenterItemSection)m_parent; }
		}

		#endregion

		#region IPlaylistSector Members

		/// <summary>
		/// View creation is passed through, so the indices later reported by ViewIndices are
		/// whatever the segment keeps.
		/// </summary>
		public void CreateViews(int[] viewIndices)
		{
			m_segment.CreateViews(viewIndices);
		}

		public int[] ViewIndices
		{
			get { return m_segment.ViewIndices; }
		}

		#endregion

		#region IPresenterItemSector Members

		/// <summary>
		/// CueIn property
		/// </summary>
		public long CueIn
		{
			get { return m_segment.CueIn; }
			set { throw new NotSupportedException(); }
		}


		/// <summary>
		/// CueOut property
		/// </summary>
		public long CueOut
		{
			get { return m_segment.CueOut; }
			set { throw new NotSupportedException(); }
		}


		/// <summary>
		/// Duration property
		/// </summary>
		public long Duration
		{
			get { return m_segment.Duration; }
		}


		/// <summary>
		/// PresentationDuration property
		/// </summary>
		public long PresentationDuration
		{
			// Unlike the other sector values, this one is writable and changes the underlying
			// segment.
			get { return m_segment.PresentationDuration; }
			set { m_segment.PresentationDuration = value; }
		}


		/// <summary>
		/// IsDurationNotZero property
		/// </summary>
		public bool IsDurationNotZero
		{
			get { return m_segment.IsDurationNotZero; }
		}


		/// <summary>
		/// HasValidCuesproperty
		/// </summary>
		public bool HasValidCues
		{
			get { return m_segment.HasValidCues; }
			set { throw new NotSupportedException(); }
		}


		/// <summary>
		/// IsMedialess property
		/// </summary>
		public bool IsMedialess
		{
			get { return m_segment.IsMedialess; }
		}


		/// <summary>
		/// Clipping is not supported on this wrapper, so cue values are only those of the segment.
		/// </summary>
		public void SetClippedCueIn(long clippedCueIn)
		{
			throw new NotSupportedException();
		}


		public void SetClippedCueOut(long clippedCueOut)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IPlaylistSegmentO Members

		/// <summary>
		/// Same cast rule as ParentSection, but to the playlist section type.
		/// </summary>
		public IPlaylistSection ParentPlaylistSection
		{
			get { return (IPlaylistSection)m_parent; }
		}

		/// <summary>
		/// Exposes the wrapped segment itself, giving callers the writable object behind the
		/// read-only facade.
		/// </summary>
		public IPresenterItem PresenterItem
		{
			get { return m_segment; }
		}

		private int m_indexInParentPlaylist;
		public int IndexInParentPlaylist
		{
			get
			{
				return m_indexInParentPlaylist;
			}
			// Change notification is raised on every assignment, even when the value is unchanged.
			set
			{
				m_indexInParentPlaylist = value;
				this.RaisePropertyChanged("IndexInParentPlaylist");
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Reuses the segment's property name, so a segment change to Name appears as a Name change
		/// on this sector.
		/// </summary>
		private void Segment_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(e.PropertyName);
		}

		/// <summary>
		/// The segment's sender argument is dropped; the relayed event carries only the view index
		/// and property name.
		/// </summary>
		private void Segment_ViewPropertyChanged(IPresenterItemSector sender, int viewIndex, string propertyName)
		{
			RaiseViewPropertyChanged(viewIndex, propertyName);
		}

		#endregion
		
		#region Private Data

		/// <summary>
		/// Every delegated member dereferences this segment; it is set once in the constructor and
		/// never replaced.
		/// </summary>
		private IPresenterItemSegment m_segment = null;
		private long m_id = 0;

		#endregion
	}
}
