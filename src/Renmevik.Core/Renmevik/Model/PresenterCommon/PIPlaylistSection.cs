/*
 * A playlist section that wraps one scene: state, name, description, keywords, media properties,
 * view map and cue points are read from that scene, and the scene's property and per-view change
 * events are raised again from this section. Its own sector children are kept in two parallel
 * collections, one typed as playlist sectors and one as generic sectors, and both are filled by
 * AddChild and exposed only through read-only wrappers. Drawing documents for each view live in an
 * in-memory map, and a document is created the first time a view asks for one.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;

using Renmevik.Library.Base;


namespace Renmevik.Model.PresenterCommon
{
	public partial class PIPlaylistSection : PresenterItemSectionBase, IPlaylistSection, IMultiViewDrawingDocumentOwner
	{
		/// <summary>
		/// Primitive Constructor
		/// </summary>
		/// <param name="id"></param>
		/// <param name="scene"></param>
		public PIPlaylistSection(long id, IPresenterItemScene scene)
		{
			m_id = id;
			m_scene = scene;

			m_playlistSectors = new ObservableCollection<IPlaylistSector>();
			m_readOnlyPlaylistSectors = new ReadOnlyObservableCollection<IPlaylistSector>(m_playlistSectors);

			m_sectors = new ObservableCollection<IPresenterItemSector>();
			m_readOnlySectors = new ReadOnlyObservableCollection<IPresenterItemSector>(m_sectors);

			m_tempDrawingDocumentMap = new Dictionary<int, IDocument>();

			// The scene is dereferenced here, so a null scene fails with a NullReferenceException
			// before any handler is attached.
			m_scene.PropertyChanged += Scene_PropertyChanged;
			m_scene.ViewPropertyChanged += Scene_ViewPropertyChanged;
		}

		~PIPlaylistSection()
		{
			// Detaches the two handlers added in the constructor.
			m_scene.PropertyChanged -= Scene_PropertyChanged;
			m_scene.ViewPropertyChanged -= Scene_ViewPropertyChanged;
		}

		#region IPresenterItemState
		
		public PresenterItemStateEnum State
		{
			get { return m_scene.State; }
		}

		public bool IsUpdatingData
		{
			get { return m_scene.IsUpdatingData; }
		}

		#endregion

		#region IMultiViewDrawingDocumentOwner

		public bool HasViewDrawingDocument(int viewIndex)
		{
			// Returns true for any view index because GetViewDrawingDocument creates a document
			// for a view that has none.
			return true;
		}

		public IDocument GetViewDrawingDocument(int viewIndex)
		{
			IDocument document;
			// On a miss an empty Document is created and stored, so repeated calls with the same
			// index, such as 2, return the same instance.
			if (!m_tempDrawingDocumentMap.TryGetValue(viewIndex, out document))
			{
				document = new Renmevik.Model.Drawing.Document();
				m_tempDrawingDocumentMap.Add(viewIndex, document);
			}

			return document;
		}

		public void SetViewDrawingDocument(int viewIndex, IDocument document)
		{
			// Indexer assignment adds a new entry or replaces an existing one, unlike the Add on a
			// miss above, which throws for a key already present.
			m_tempDrawingDocumentMap[viewIndex] = document;
		}

		#endregion

		#region IPresenterItemTimeRangeHandling

		#region IPresenterItem

		public int GetChildCount()
		{
			return m_sectors.Count;
		}
		public IPresenterItem GetChild(int index)
		{
			return (index < 0 || index >= m_sectors.Count) ? null : m_sectors[index];
		}
		public void AddChild(IPresenterItem item)
		{
			// Accepts only IPlaylistSector items that have no parent yet; anything else raises
			// PresenterModelException before any state changes.
			IPlaylistSector piSector = item as IPlaylistSector;
			if (piSector == null)
				throw new PresenterModelException("PIPlaylistSection.AddChild: PIPlaylistSector expected");

			if (item.Parent != null)
				throw new PresenterModelException("PIPlaylistSection.AddChild: item.Parent != null");

			// A child without a content reference gets a copy of this section's reference with
			// SegmentId set to the sector's own Id.
			if (item.ContentReference == null)
			{
				item.ContentReference = new DCPReference(ContentReference);
				item.ContentReference.SegmentId = piSector.Id;
			}

			item.Parent = this;

			// The same item goes into both collections, so PlaylistSectorList and SectorList keep
			// the same order; GetChild and GetChildCount read m_sectors.
			m_playlistSectors.Add(piSector);
			m_sectors.Add(piSector);

			NotifyPresenterItemAddedNoCache(item);
		}

		#endregion

		#endregion

		#region IPresenterItem

		public long Id
		{
			get { return m_id; }
		}
		
		public string Name
		{
			get { return m_scene.Name; }
		}
		public string Description
		{
			get { return m_scene.Description; }
		}
		public string Thumbnail
		{
			get { return m_scene.Thumbnail; }
		}
		public DateTime CreatedDate
		{
			get { return m_scene.CreatedDate; }
		}
		public DateTime ModifiedDate
		{
			get { return m_scene.ModifiedDate; }
		}
		public KeywordList KeywordList
		{
			get { return m_scene.KeywordList; }
		}
		public bool IsKeywordListNull
		{
			get { return m_scene.IsKeywordListNull; }
		}

		#endregion

		#region IPresenterItemSection

		public IPresenterItemDocument ParentDocument
		{
			// A direct cast, so this throws InvalidCastException when the parent is set but is not
			// an IPresenterItemDocument.
			get { return (IPresenterItemDocument)m_parent; }
		}

		public ReadOnlyObservableCollection<IPresenterItemSector> SectorList
		{
			get { return m_readOnlySectors; }
		}

		public MediaProperties MediaProperties
		{
			get { return m_scene.MediaProperties; }
		}

		public int[] ViewIndices
		{
			get { return m_scene.ViewIndices; }
		}

		public SectionViewMap SectionViewMap
		{
			get { return m_scene.SectionViewMap; }
		}

		public SectionView GetSectionView(int viewIndex)
		{
			return m_scene.GetSectionView(viewIndex);
		}

		public void InvalidateSectionViewMap()
		{
			m_scene.InvalidateSectionViewMap();
		}

		public long CueIn
		{
			get { return m_scene.CueIn; }
			set { m_cueIn = value; }
		}
		public long CueOut
		{
			get { return m_scene.CueOut; }
			set { m_cueOut = value; }
		}

		public bool IsMedialess
		{
			get { return m_scene.IsMedialess; }
		}

		#endregion

		#region IPlaylistSection

		public ISmartPlaylist ParentPlaylist
		{
			// A direct cast like ParentDocument's; a parent that is not an ISmartPlaylist throws
			// InvalidCastException here.
			get { return (ISmartPlaylist)m_parent; }
		}

		public ReadOnlyObservableCollection<IPlaylistSector> PlaylistSectorList
		{
			get { return m_readOnlyPlaylistSectors; }
		}

		public IPresenterItemScene Scene
		{
			get { return m_scene; }
		}

		#endregion

		private void Scene_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only SectionViewMap and DeviceTrackList are re-raised; other scene property changes
			// are not passed on from this section.
			if (BindableObject.IsProperty(sender, e, "SectionViewMap"))
			{
				RaisePropertyChanged("SectionViewMap");
			}
			else if (BindableObject.IsProperty(sender, e, "DeviceTrackList"))
			{
				RaisePropertyChanged("DeviceTrackList");
			}
		}

		private void Scene_ViewPropertyChanged(IPresenterItemSection sender, int viewIndex, string propertyName)
		{
			// Passes the scene's view index and property name on unchanged; the sending section is
			// not forwarded.
			RaiseViewPropertyChanged(viewIndex, propertyName);
		}

		#region Privates

		private IPresenterItemScene m_scene;

		private Dictionary<int, IDocument> m_tempDrawingDocumentMap;

		private long m_id;

		private long m_cueIn;
		private long m_cueOut;

		protected ObservableCollection<IPlaylistSector> m_playlistSectors;
		protected ReadOnlyObservableCollection<IPlaylistSector> m_readOnlyPlaylistSectors;

		protected ObservableCollection<IPresenterItemSector> m_sectors;
		protected ReadOnlyObservableCollection<IPresenterItemSector> m_readOnlySectors;

		#endregion
	}
}
