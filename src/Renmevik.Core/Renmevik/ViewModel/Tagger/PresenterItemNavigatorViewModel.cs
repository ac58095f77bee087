/*
 * Keeps a flat, ordered list of a presenter document's items and a filtered copy of it, and tracks
 * which item is selected and which item is the video player's context. The full list holds the
 * document entry, then section entries when there are several sections, then each section's
 * sectors; the filtered list keeps every non-sector entry but only sectors whose view model is
 * expanded. Assigning PresenterItemDocument builds both lists at once if the document's State is
 * Complete; otherwise the build waits for the document's State change. A SelectSector or
 * SelectSection call made before completion is stored and replayed after the build. Single sector
 * changes patch both lists in place and raise index-carrying events, and one filter-stats object
 * shares every document and sector change.
 */
namespace Renmevik.ViewModel.Tagger
{
	using Renmevik.Model.Presenter;
	using Renmevik.ViewModel.Presenter;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using Renmevik.Common;


	internal class PresenterItemNavigatorViewModel : DisposableViewModelBase, IPresenterItemNavigatorViewModel, IViewModelBase, IDisposable, INotifyPropertyChanged {
		private FilterStatsViewModel m_filterStatsViewModel;
		private IPresenterItemDocument m_presenterItemDocument;
		private IPresenterItem m_selectedPresenterItem;
		private IPresenterItem m_selectedPresenterItemParent;
		/// <summary>
		/// Item last reported through PresenterItemContextChanged; set by the selection setter,
		/// RestoreVideoPlayerParentContext and UpdateSectionContext.
		/// </summary>
		private IPresenterItem m_videoPlayerPresenterItemContext;
		private List<IPresenterItem> m_presenterItemList;
		private List<IPresenterItem> m_filteredPresenterItemList;
		/// <summary>
		/// Starts true, so sectors added through AddOrUpdatePresenterItem are expanded and selected
		/// unless a caller turns this off.
		/// </summary>
		private bool m_autoSelectNewSector = true;
		private bool m_autoScrollToNewSector;
		private bool m_showSectorsOnly;
		private bool m_isEditable;
		private bool m_isExpanded;
		private bool m_isBusy;
		private bool m_hasEvents;
		private bool m_hasStillshots;
		private bool m_isVideoPositionLive;
		/// <summary>
		/// Pending selection request: -1 means none. SelectSector and SelectSection store it while
		/// the document is not complete and clear it once they run against a complete document.
		/// Only the last request is kept.
		/// </summary>
		private long m_delayedPISelectionId = -1L;
		private Type m_delayedPISelectionType;
		/// <summary>
		/// Set true around this class's own AddSector, UpdateSector and RemoveSector calls on the
		/// filter stats, so the SectorCount notification they raise does not rebuild the filtered
		/// list halfway through an update.
		/// </summary>
		private bool m_ignoreSectorCountEvent;
		/// <summary>
		/// Index into the document's SectionList, read only by RestoreVideoPlayerParentContext for
		/// multi-section documents; it is set from outside and never range-checked here.
		/// </summary>
		private int m_currentSectionIndex;
		public event SectorDeletedEventHandler SectorDeleted;

		public event SectorAddedEventHandler SectorAdded;

		public event SectorPositionChangedEventHandler SectorPositionChanged;

		public event PresenterItemContextChangedEventHandler PresenterItemContextChanged;

		public event GrowDocumentRequestedHandler GrowDocumentRequested;

		public event DocumentGrownHandler DocumentGrown;

		public event DocumentGrowFailedHandler DocumentGrowFailed;

		public PresenterItemNavigatorViewModel() {
			this.m_presenterItemList = new List<IPresenterItem>();
			this.m_filteredPresenterItemList = new List<IPresenterItem>();
			// One object serves as SearchViewModel, FilterStatsViewModel and
			// FilterStatsAndSearchViewModel; its handler stays hooked until DisposeDerived.
			this.m_filterStatsViewModel = new FilterStatsViewModel(null);
			this.m_filterStatsViewModel.PropertyChanged += new PropertyChangedEventHandler(this.FilterStatsViewModel_PropertyChanged);
		}

		/// <summary>
		/// Releases the filter stats first and nulls both lists, so the final PresenterItemDocument
		/// = null skips RemoveDocument and the list clears. It still unhooks the document and cache
		/// handlers. The selection is cleared while the document is still assigned, so the
		/// document's view model is also deselected.
		/// </summary>
		protected override void DisposeDerived() {
			if(this.m_filterStatsViewModel != null) {
				this.m_filterStatsViewModel.PropertyChanged -= new PropertyChangedEventHandler(this.FilterStatsViewModel_PropertyChanged);
				this.m_filterStatsViewModel.Dispose();
				this.m_filterStatsViewModel = null;
			}
			this.m_presenterItemList = null;
			this.m_filteredPresenterItemList = null;
			this.InternalClearPresenterItemSelection();
			this.PresenterItemDocument = null;
		}

		public bool ShowSectorsOnly {
			get { return this.m_showSectorsOnly; }
			set {
				this.m_showSectorsOnly = value;
				this.RaisePropertyChanged("ShowSectorsOnly");
			}
		}

		public bool IsEditable {
			get { return this.m_isEditable; }
			set {
				this.m_isEditable = value;
				this.RaisePropertyChanged("IsEditable");
			}
		}

		public bool IsExpanded {
			get { return this.m_isExpanded; }
			set {
				this.m_isExpanded = value;
				this.RaisePropertyChanged("IsExpanded");
			}
		}

		public IExpandableSearchViewModel SearchViewModel {
			get { return this.m_filterStatsViewModel; }
		}

		public IFilterStatsViewModel FilterStatsViewModel {
			get { return this.m_filterStatsViewModel; }
		}

		public IFilterStatsAndSearchViewModel FilterStatsAndSearchViewModel {
			get { return this.m_filterStatsViewModel; }
		}

		/// <summary>
		/// Detaches the old document completely (handlers, lists, stats, flags) before attaching
		/// the new one, so assigning the same document again forces a full rebuild. An incomplete
		/// document is only subscribed to; the list is built later by
		/// PresenterItemDocument_PropertyChanged. Null is accepted and leaves both lists empty.
		/// </summary>
		public IPresenterItemDocument PresenterItemDocument {
			get { return this.m_presenterItemDocument; }
			set {
				if(this.m_presenterItemDocument != null) {
					this.UnRegisterDocumentPropertiesChanged();
					this.UnRegisterGlobalCacheChanged();
					if(this.m_presenterItemList != null) {
						this.m_presenterItemList.Clear();
					}
					if(this.m_filteredPresenterItemList != null) {
						this.m_filteredPresenterItemList.Clear();
					}
					if(this.m_filterStatsViewModel != null) {
						this.m_filterStatsViewModel.RemoveDocument(this.m_presenterItemDocument);
					}
					this.m_hasStillshots = false;
					this.m_hasEvents = false;
				}
				this.m_presenterItemDocument = value;
				if(this.m_presenterItemDocument != null) {
					this.RegisterGlobalCacheChanged();
					if(this.IsPresenterItemDocumentComplete) {
						this.BuildPresenterItemList();
					} else {
						this.RegisterDocumentPropertiesChanged();
						if(this.m_presenterItemDocument != null && this.m_presenterItemDocument.PresenterContext != null && this.m_presenterItemDocument.PresenterContext.IsWeb) {
							Renmevik.Library.Base.KeywordList keywordList = this.m_presenterItemDocument.KeywordList;
						}
					}
					if(this.m_filterStatsViewModel != null) {
						this.m_filterStatsViewModel.AddDocument(this.m_presenterItemDocument);
					}
				}
				// Raised even when nothing changed, because the two lists are the same List
				// instances refilled in place and give bindings no change notice of their own.
				this.RaisePropertyChanged("PresenterItemList");
				this.RaisePropertyChanged("FilteredPresenterItemList");
				this.RaisePropertyChanged("HasStillshots");
				this.RaisePropertyChanged("HasEvents");
				// Runs last, so a selection asked for before the document arrived or completed is
				// applied right after the build.
				this.ApplyDelayedSelection();
			}
		}

		/// <summary>
		/// Returns the live list, which is cleared and refilled in place; callers must not keep
		/// their own copy of its indices across updates.
		/// </summary>
		public List<IPresenterItem> PresenterItemList {
			get { return this.m_presenterItemList; }
		}

		public List<IPresenterItem> FilteredPresenterItemList {
			get { return this.m_filteredPresenterItemList; }
		}

		/// <summary>
		/// Marks the new item's view model as selected but never deselects the previous one;
		/// callers call InternalClearPresenterItemSelection first. It also moves the video player
		/// context to the new item and raises PresenterItemContextChanged, with null allowed.
		/// </summary>
		public IPresenterItem SelectedPresenterItem {
			get { return this.m_selectedPresenterItem; }
			private set {
				this.m_selectedPresenterItem = value;
				if(this.m_selectedPresenterItem != null && this.m_selectedPresenterItem.Extension is IPresenterItemViewModel) {
					((IPresenterItemViewModel)this.m_selectedPresenterItem.Extension).IsSelected = true;
				}
				if(this.m_selectedPresenterItem != null && this.m_selectedPresenterItem.Parent != null) {
					this.m_selectedPresenterItemParent = this.m_selectedPresenterItem.Parent;
				} else {
					this.m_selectedPresenterItemParent = null;
				}
				this.m_videoPlayerPresenterItemContext = this.m_selectedPresenterItem;
				if(this.PresenterItemContextChanged != null) {
					this.PresenterItemContextChanged(this, new PresenterItemContextChangedEventArgs(this.m_selectedPresenterItem));
				}
				this.RaisePropertyChanged("SelectedPresenterItem");
			}
		}

		/// <summary>
		/// Position in the filtered list, so it is -1 when nothing is selected and also when the
		/// selected sector is collapsed and therefore hidden.
		/// </summary>
		public int SelectedPresenterItemIndex {
			get {
				if(this.m_filteredPresenterItemList == null || this.m_selectedPresenterItem == null) {
					return -1;
				}
				return this.m_filteredPresenterItemList.IndexOf(this.m_selectedPresenterItem);
			}
		}

		/// <summary>
		/// While the document is missing or incomplete, the request is only stored and replayed by
		/// ApplyDelayedSelection. Otherwise the first sector with a matching Id in the full list is
		/// selected. With no match, the old item stays in SelectedPresenterItem but its view model
		/// is left deselected.
		/// </summary>
		public void SelectSector(long sectorId) {
			if(!this.IsPresenterItemDocumentComplete) {
				this.m_delayedPISelectionId = sectorId;
				this.m_delayedPISelectionType = typeof(IPresenterItemSector);
			} else {
				this.m_delayedPISelectionId = -1L;
				this.m_delayedPISelectionType = null;
				if(this.m_presenterItemList != null) {
					this.InternalClearPresenterItemSelection();
					int index = 0;
					foreach(IPresenterItem item in this.m_presenterItemList) {
						if(item is IPresenterItemSector) {
							IPresenterItemSector sector = item as IPresenterItemSector;
							if(sector.Id == sectorId) {
								this.SelectedPresenterItem = sector;
								break;
							}
						}
						index++;
					}
				}
			}
		}

		public void SelectDocument() {
			if(this.m_presenterItemDocument != null) {
				this.InternalClearPresenterItemSelection();
				this.SelectedPresenterItem = this.m_presenterItemDocument;
			}
		}

		/// <summary>
		/// After a full build the first entry is the document, or a sector in sectors-only mode;
		/// after a front-of-list grow it is the first newly added item.
		/// </summary>
		public void SelectFirstItem() {
			if(this.m_presenterItemList != null && this.m_presenterItemList.Count != 0) {
				this.InternalClearPresenterItemSelection();
				this.SelectedPresenterItem = this.m_presenterItemList[0];
			}
		}

		/// <summary>
		/// Same flow as SelectSector, matching section entries, which exist in the list only for
		/// multi-section documents.
		/// </summary>
		public void SelectSection(long sectionId) {
			if(!this.IsPresenterItemDocumentComplete) {
				this.m_delayedPISelectionId = sectionId;
				this.m_delayedPISelectionType = typeof(IPresenterItemSection);
			} else {
				this.m_delayedPISelectionId = -1L;
				this.m_delayedPISelectionType = null;
				if(this.m_presenterItemList != null) {
					this.InternalClearPresenterItemSelection();
					int index = 0;
					foreach(IPresenterItem item in this.m_presenterItemList) {
						if(item is IPresenterItemSection) {
							IPresenterItemSection section = item as IPresenterItemSection;
							if(section.Id == sectionId) {
								this.SelectedPresenterItem = section;
								break;
							}
						}
						index++;
					}
				}
			}
		}

		/// <summary>
		/// The sectors argument is not read; reassigning the current document clears and rebuilds
		/// both lists and re-registers the document with the filter stats.
		/// </summary>
		public void AddSectors(List<IPresenterItemSector> sectors) {
			this.PresenterItemDocument = this.PresenterItemDocument;
		}

		public void AddSections(List<IPresenterItemSection> newSections, PlaylistGrowPosition growPosition, bool addSectionItems) {
			this.UpdatePresenterItemList(newSections, growPosition, addSectionItems);
		}

		/// <summary>
		/// Lets whoever handled GrowDocumentRequested report that the grow did not happen.
		/// </summary>
		public void NotifyGrowDocumentFailed() {
			if(this.DocumentGrowFailed != null) {
				this.DocumentGrowFailed();
			}
		}

		/// <summary>
		/// Handles only sectors that have a parent section, and throws in sectors-only mode. A
		/// sector already in the full list counts as an update and is taken out of both lists
		/// before being reinserted.
		/// </summary>
		public void AddOrUpdatePresenterItem(IPresenterItem presenterItem, bool isTaggingSessionRemoteEvent) {
			if(this.ShowSectorsOnly) {
				throw new NotImplementedException();
			}
			if(presenterItem is IPresenterItemSector) {
				IPresenterItemSector presenterItemSector = presenterItem as IPresenterItemSector;
				bool isNewSector = true;
				int sourceIndex = this.m_presenterItemList.IndexOf(presenterItem);
				int sourceFilterListIndex = this.m_filteredPresenterItemList.IndexOf(presenterItem);
				if(sourceIndex >= 0) {
					this.m_presenterItemList.Remove(presenterItem);
					isNewSector = false;
				}
				if(sourceFilterListIndex >= 0) {
					this.m_filteredPresenterItemList.Remove(presenterItem);
				}
				IPresenterItemSection parentSection = presenterItemSector.ParentSection;
				if(parentSection != null) {
					// A missing section entry gives 0, the document's slot. The +1 below then
					// lands after it. Example: in [doc, s1, s2], a sector at SectorList index 1
					// goes to 0+1+1 = 2, just after s1. In [doc, secA, s1, secB, s3], index 0 of
					// secB gives 3+0+1 = 4.
					int parentSectionIndex = this.m_presenterItemList.IndexOf(parentSection);
					if(parentSectionIndex == -1) {
						parentSectionIndex = 0;
					}
					int sourceSectorInSectionListIndex = parentSection.SectorList.IndexOf(presenterItemSector);
					if(sourceSectorInSectionListIndex < 0) {
						sourceSectorInSectionListIndex = parentSection.GetSectorInsertionIndexFromPosition(presenterItemSector.CueIn);
					}
					// A negative insertion index leaves the sector out of both lists and raises no
					// event.
					if(sourceSectorInSectionListIndex >= 0) {
						this.m_presenterItemList.Insert(parentSectionIndex + sourceSectorInSectionListIndex + 1, presenterItemSector);
						Renmevik.ViewModel.Tagger.FilterStatsViewModel.GetColorMaskFromColorTagMap(this.m_filterStatsViewModel.FullStats.ColorTagMap);
						// Suppresses the SectorCount-driven rebuild; the filtered list is rebuilt
						// once at the end, after the new sector's expansion is set.
						this.m_ignoreSectorCountEvent = true;
						if(isNewSector) {
							this.m_filterStatsViewModel.AddSector(presenterItemSector);
						} else {
							this.m_filterStatsViewModel.UpdateSector(presenterItemSector);
						}
						this.m_ignoreSectorCountEvent = false;
						IPresenterItemViewModel documentViewModel = this.PresenterItemDocument.Extension as IPresenterItemViewModel;
						if(documentViewModel != null) {
							documentViewModel.IsSelected = documentViewModel.IsSelected;
						}
						Renmevik.ViewModel.Tagger.FilterStatsViewModel.GetColorMaskFromColorTagMap(this.m_filterStatsViewModel.FullStats.ColorTagMap);
						IPresenterItemViewModel presenterItemViewModel = presenterItemSector.Extension as IPresenterItemViewModel;
						// Only a new sector is expanded, and only with AutoSelectNewSector on.
						// Otherwise it is hidden when collapsed, and SectorAdded then reports a
						// filtered index of -1.
						if(presenterItemViewModel != null && isNewSector && this.AutoSelectNewSector) {
							presenterItemViewModel.IsExpanded = true;
						}
						this.UpdateFilteredPresenterItemList();
						if(isNewSector) {
							int targetFilterListIndex = this.m_filteredPresenterItemList.IndexOf(presenterItemSector);
							if(this.SectorAdded != null) {
								this.SectorAdded(this, new SectorAddedEventArgs(parentSectionIndex + sourceSectorInSectionListIndex + 1, targetFilterListIndex, isTaggingSessionRemoteEvent));
							}
							if(this.AutoSelectNewSector) {
								this.SelectSector(presenterItemSector.Id);
							}
						} else {
							int targetIndex = this.m_presenterItemList.IndexOf(presenterItem);
							int targetFilterListIndex = this.m_filteredPresenterItemList.IndexOf(presenterItem);
							// A move is reported only when the sector's filtered index changed;
							// each SectorEventArgs pairs a full-list index with a filtered-list
							// index, old first.
							if(targetFilterListIndex != sourceFilterListIndex && this.SectorPositionChanged != null) {
								this.SectorPositionChanged(this, new SectorEventArgs(sourceIndex, sourceFilterListIndex), new SectorEventArgs(targetIndex, targetFilterListIndex));
							}
						}
						// These flags only ever turn on here: a zero-duration sector counts as a
						// stillshot, any other as an event.
						this.HasEvents = this.HasEvents || presenterItemSector.IsDurationNotZero;
						this.HasStillshots = (this.HasStillshots || !presenterItemSector.IsDurationNotZero);
					}
				}
			}
		}

		/// <summary>
		/// New entries are also gathered for DocumentGrown; the document entry is never added here.
		/// Example for FrontOfList: existing [doc, secB, s3] plus new secA with s1 gives [secA, s1,
		/// doc, secB, s3]. Any other grow position adds nothing but still refreshes and raises
		/// DocumentGrown with an empty list.
		/// </summary>
		private void UpdatePresenterItemList(List<IPresenterItemSection> newSections, PlaylistGrowPosition growPosition, bool addSectionItems) {
			bool hasStillshots = this.HasStillshots;
			bool hasEvents = this.HasEvents;
			List<IPresenterItem> list = new List<IPresenterItem>();
			if(growPosition == PlaylistGrowPosition.EndOfList) {
				this.AddSectionsToPresenterItemList(newSections, this.m_presenterItemList, list, ref hasStillshots, ref hasEvents, false, addSectionItems);
			} else if(growPosition == PlaylistGrowPosition.FrontOfList) {
				List<IPresenterItem> previousItems = new List<IPresenterItem>();
				previousItems.AddRange(this.m_presenterItemList);
				this.m_presenterItemList.Clear();
				this.AddSectionsToPresenterItemList(newSections, this.m_presenterItemList, list, ref hasStillshots, ref hasEvents, false, addSectionItems);
				this.m_presenterItemList.AddRange(previousItems);
			}
			this.UpdateFilteredPresenterItemList();
			this.RaisePropertyChanged("IsMultiSection");
			this.HasStillshots = hasStillshots;
			this.HasEvents = hasEvents;
			if(this.DocumentGrown != null) {
				this.DocumentGrown(list, growPosition);
			}
		}

		private void RegisterPresenterItemViewModels(List<IPresenterItem> presenterItems) {
		}

		private void UnregisterPresenterItemViewModels(List<IPresenterItem> presenterItems) {
		}

		/// <summary>
		/// Looks up the first sector with that Id; its Extension must be an IPresenterItemViewModel
		/// for the direct cast. Returns false when no sector matches.
		/// </summary>
		public bool IsSelectedSector(long sectorId) {
			foreach(IPresenterItem presenterItem in this.m_presenterItemList) {
				if(presenterItem is IPresenterItemSector) {
					IPresenterItemSector presenterItemSector = presenterItem as IPresenterItemSector;
					if(presenterItemSector.Id == sectorId) {
						return ((IPresenterItemViewModel)presenterItemSector.Extension).IsSelected;
					}
				}
			}
			return false;
		}

		public void ClearPresenterItemSelection() {
			this.InternalClearPresenterItemSelection();
		}

		/// <summary>
		/// A sector context falls back to the document; otherwise a multi-section document uses the
		/// section at CurrentSectionIndex, which must be in range, and a single-section one uses
		/// the document. Listeners get PresenterItemContextChanged twice, from the selection setter
		/// and again here.
		/// </summary>
		public void RestoreVideoPlayerParentContext() {
			this.InternalClearPresenterItemSelection();
			IPresenterItem videoPlayerContext;
			if(this.m_videoPlayerPresenterItemContext is IPresenterItemSector) {
				if(this.IsMultiSection) {
					videoPlayerContext = this.m_presenterItemDocument;
				} else {
					videoPlayerContext = this.m_presenterItemDocument;
				}
			} else if(this.IsMultiSection) {
				videoPlayerContext = this.m_presenterItemDocument.SectionList[this.m_currentSectionIndex];
			} else {
				videoPlayerContext = this.m_presenterItemDocument;
			}
			this.m_videoPlayerPresenterItemContext = videoPlayerContext;
			this.SelectedPresenterItem = videoPlayerContext;
			if(this.PresenterItemContextChanged != null) {
				this.PresenterItemContextChanged(this, new PresenterItemContextChangedEventArgs(this.m_videoPlayerPresenterItemContext));
			}
		}

		/// <summary>
		/// Changes only the video player context; SelectedPresenterItem keeps its old item, though
		/// that item's view model is deselected.
		/// </summary>
		public void UpdateSectionContext(IPresenterItemSection section) {
			this.InternalClearPresenterItemSelection();
			this.m_videoPlayerPresenterItemContext = section;
			if(this.PresenterItemContextChanged != null) {
				this.PresenterItemContextChanged(this, new PresenterItemContextChangedEventArgs(this.m_videoPlayerPresenterItemContext));
			}
		}

		public bool HasEvents {
			get { return this.m_hasEvents; }
			set {
				this.m_hasEvents = value;
				this.RaisePropertyChanged("HasEvents");
			}
		}

		public bool HasStillshots {
			get { return this.m_hasStillshots; }
			set {
				this.m_hasStillshots = value;
				this.RaisePropertyChanged("HasStillshots");
			}
		}

		public bool IsVideoPositionLive {
			get { return this.m_isVideoPositionLive; }
			set {
				this.m_isVideoPositionLive = value;
				this.RaisePropertyChanged("IsVideoPositionLive");
			}
		}

		public bool IsBusy {
			get { return this.m_isBusy; }
			set {
				this.m_isBusy = value;
				this.RaisePropertyChanged("IsBusy");
			}
		}

		/// <summary>
		/// Only documents that implement ISmartPlaylist can grow.
		/// </summary>
		public bool CanGrow(PlaylistGrowPosition growPosition) {
			ISmartPlaylist smartPlaylist = this.m_presenterItemDocument as ISmartPlaylist;
			return smartPlaylist != null && smartPlaylist.CanGrow(growPosition);
		}

		public bool AutoSelectNewSector {
			get { return this.m_autoSelectNewSector; }
			set {
				this.m_autoSelectNewSector = value;
				this.RaisePropertyChanged("AutoSelectNewSector");
			}
		}

		public bool AutoScrollToNewSector {
			get { return this.m_autoScrollToNewSector; }
			set {
				this.m_autoScrollToNewSector = value;
				this.RaisePropertyChanged("AutoScrollToNewSector");
			}
		}

		/// <summary>
		/// Computed from the document, so callers that change the sections raise its change notice
		/// by hand; zero or one section gives false.
		/// </summary>
		public bool IsMultiSection {
			get {
				return this.m_presenterItemDocument != null && this.m_presenterItemDocument.SectionList != null && this.m_presenterItemDocument.SectionList.Count > 1;
			}
		}

		public int CurrentSectionIndex {
			get { return this.m_currentSectionIndex; }
			set { this.m_currentSectionIndex = value; }
		}

		/// <summary>
		/// Returns the CueIn of the entry just before this one in the full list. Example: in [doc,
		/// s1 at 500, s2], s2 gives 500 and s1 gives 0, since the document entry has no CueIn here.
		/// An item at the start or not in the list also gives 0.
		/// </summary>
		public long GetPreviousItemCueInInList(IPresenterItem presenterItem) {
			int index = this.m_presenterItemList.IndexOf(presenterItem);
			if(index > 0) {
				IPresenterItem previousItem = this.m_presenterItemList[index - 1];
				if(previousItem != null) {
					if(previousItem is IPresenterItemSection) {
						return ((IPresenterItemSection)previousItem).CueIn;
					}
					if(previousItem is IPresenterItemSector) {
						return ((IPresenterItemSector)previousItem).CueIn;
					}
					return 0L;
				}
			}
			return 0L;
		}

		/// <summary>
		/// True only when the request was passed to a subscriber; the grow itself happens elsewhere
		/// and is not awaited here.
		/// </summary>
		public bool TryGrowDocument(PlaylistGrowPosition growPosition) {
			ISmartPlaylist smartPlaylist = this.PresenterItemDocument as ISmartPlaylist;
			if(smartPlaylist != null && smartPlaylist.CanGrow(growPosition) && this.GrowDocumentRequested != null) {
				this.GrowDocumentRequested(growPosition);
				return true;
			}
			return false;
		}

		private void RegisterGlobalCacheChanged() {
			if(this.m_presenterItemDocument != null && this.m_presenterItemDocument.PresenterContext != null) {
				this.m_presenterItemDocument.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemRemoved += new PresenterItemRemovedHandler(this.PresenterDataGlobalCache_PresenterItemRemoved);
			}
		}

		/// <summary>
		/// Must run while the old document is still assigned, which is why the document setter
		/// calls it before replacing the field.
		/// </summary>
		private void UnRegisterGlobalCacheChanged() {
			if(this.m_presenterItemDocument != null && this.m_presenterItemDocument.PresenterContext != null) {
				this.m_presenterItemDocument.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemRemoved -= new PresenterItemRemovedHandler(this.PresenterDataGlobalCache_PresenterItemRemoved);
			}
		}

		/// <summary>
		/// Subscribed only while the document is incomplete; the handler unsubscribes as soon as it
		/// sees completion.
		/// </summary>
		private void RegisterDocumentPropertiesChanged() {
			if(this.m_presenterItemDocument != null) {
				this.m_presenterItemDocument.PropertyChanged += new PropertyChangedEventHandler(this.PresenterItemDocument_PropertyChanged);
			}
		}

		private void UnRegisterDocumentPropertiesChanged() {
			if(this.m_presenterItemDocument != null) {
				this.m_presenterItemDocument.PropertyChanged -= new PropertyChangedEventHandler(this.PresenterItemDocument_PropertyChanged);
			}
		}

		/// <summary>
		/// Clears the view model highlight of the current selection and of the document but leaves
		/// m_selectedPresenterItem unchanged. Both Extensions must be IPresenterItemViewModel for
		/// the direct casts.
		/// </summary>
		private void InternalClearPresenterItemSelection() {
			IPresenterItem selectedPresenterItem = this.SelectedPresenterItem;
			if(selectedPresenterItem != null) {
				((IPresenterItemViewModel)selectedPresenterItem.Extension).IsSelected = false;
			}
			if(this.m_presenterItemDocument != null) {
				((IPresenterItemViewModel)this.m_presenterItemDocument.Extension).IsSelected = false;
			}
		}

		/// <summary>
		/// A null document counts as incomplete, so stored selections wait and list builds are
		/// skipped.
		/// </summary>
		private bool IsPresenterItemDocumentComplete {
			get {
				return this.m_presenterItemDocument != null && this.m_presenterItemDocument.State == PresenterItemStateEnum.Complete;
			}
		}

		/// <summary>
		/// Matches by the MatchId of the two content references; a sector without a content
		/// reference never matches.
		/// </summary>
		private bool IsSectorPartOfCurrentDocument(IPresenterItemSector presenterItemSector) {
			return presenterItemSector != null && presenterItemSector.ContentReference != null && this.m_presenterItemDocument != null && this.m_presenterItemDocument.ContentReference.MatchId == presenterItemSector.ContentReference.MatchId;
		}

		/// <summary>
		/// Unsubscribes before building, so later property changes on the document cannot trigger a
		/// second build.
		/// </summary>
		private void PresenterItemDocument_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			if(BindableObject.IsProperty(sender, e, "State") && this.IsPresenterItemDocumentComplete) {
				this.UnRegisterDocumentPropertiesChanged();
				this.BuildPresenterItemList();
				this.RaisePropertyChanged("PresenterItemList");
				this.RaisePropertyChanged("FilteredPresenterItemList");
				this.RaisePropertyChanged("HasStillshots");
				this.RaisePropertyChanged("HasEvents");
				this.ApplyDelayedSelection();
			}
		}

		private void FilterStatsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			// Reacts only to SectorCount changes that this class did not cause itself, and only
			// when the count is non-negative.
			if(BindableObject.IsProperty(sender, e, "SectorCount") && !this.m_ignoreSectorCountEvent && this.m_filterStatsViewModel.SectorCount >= 0) {
				this.UpdateFilteredPresenterItemList();
				this.RaisePropertyChanged("FilteredPresenterItemList");
			}
		}

		/// <summary>
		/// Keeps order. Non-sector entries always pass; sectors pass only with an expanded view
		/// model. Example: [doc, s1 expanded, s2 collapsed] becomes [doc, s1].
		/// </summary>
		private void UpdateFilteredPresenterItemList() {
			this.m_filteredPresenterItemList.Clear();
			for(int i = 0; i < this.m_presenterItemList.Count; i++) {
				IPresenterItem presenterItem = this.m_presenterItemList[i];
				bool isShown = false;
				if(presenterItem is IPresenterItemSector) {
					IPresenterItemViewModel presenterItemViewModel = presenterItem.Extension as IPresenterItemViewModel;
					if(presenterItemViewModel != null && presenterItemViewModel.IsExpanded) {
						isShown = true;
					}
				} else {
					isShown = true;
				}
				if(isShown) {
					this.m_filteredPresenterItemList.Add(presenterItem);
				}
			}
		}

		private void PresenterDataGlobalCache_PresenterItemRemoved(IPresenterItem presenterItem, int index) {
			IPresenterItemSector presenterItemSector = presenterItem as IPresenterItemSector;
			// Ignores non-sectors, sectors from another match, and removals arriving before the
			// document is complete.
			if(presenterItemSector != null && this.IsSectorPartOfCurrentDocument(presenterItemSector) && this.IsPresenterItemDocumentComplete) {
				this.RemovePresenterItem(presenterItem);
			}
		}

		private void RemovePresenterItem(IPresenterItem presenterItem) {
			IPresenterItemSector presenterItemSector = presenterItem as IPresenterItemSector;
			if(presenterItemSector != null) {
				// The context is moved off the sector before removal, whether or not it was the
				// selected one.
				this.RestoreVideoPlayerParentContext();
				List<IPresenterItem> list = new List<IPresenterItem>();
				list.Add(presenterItem);
				this.UnregisterPresenterItemViewModels(list);
				int sourceIndex = this.m_presenterItemList.IndexOf(presenterItem);
				this.m_presenterItemList.Remove(presenterItem);
				this.m_ignoreSectorCountEvent = true;
				this.m_filterStatsViewModel.RemoveSector(presenterItemSector);
				this.m_ignoreSectorCountEvent = false;
				IPresenterItemViewModel documentViewModel = this.PresenterItemDocument.Extension as IPresenterItemViewModel;
				if(documentViewModel != null) {
					documentViewModel.IsSelected = documentViewModel.IsSelected;
				}
				// SectorDeleted fires only when the sector was visible in the filtered list;
				// removing a collapsed sector raises no event.
				int sourceFilterListIndex = this.m_filteredPresenterItemList.IndexOf(presenterItem);
				if(sourceFilterListIndex >= 0) {
					this.m_filteredPresenterItemList.RemoveAt(sourceFilterListIndex);
					if(this.SectorDeleted != null) {
						this.SectorDeleted(this, new SectorEventArgs(sourceIndex, sourceFilterListIndex));
					}
				}
			}
		}

		private void BuildPresenterItemList() {
			this.UnregisterPresenterItemViewModels(this.m_presenterItemList);
			this.m_presenterItemList.Clear();
			bool hasEvents = false;
			bool hasStillshots = false;
			List<IPresenterItemSection> list = new List<IPresenterItemSection>();
			list.AddRange(this.m_presenterItemDocument.SectionList);
			// Same rule as IsMultiSection: section entries appear only when there are at least two
			// sections.
			bool addSectionItems = (list.Count > 1);
			this.AddSectionsToPresenterItemList(list, this.m_presenterItemList, null, ref hasStillshots, ref hasEvents, true, addSectionItems);
			this.RaisePropertyChanged("IsMultiSection");
			this.HasStillshots = hasStillshots;
			this.HasEvents = hasEvents;
			this.UpdateFilteredPresenterItemList();
			if(this.DocumentGrown != null) {
				// A null item list with Invalid tells listeners this was a full rebuild, not a
				// grow.
				this.DocumentGrown(null, PlaylistGrowPosition.Invalid);
			}
		}

		/// <summary>
		/// Adds to targetList, and to newItemList when given, in order: the document if asked, then
		/// each section if asked, followed by its sectors. Document and section entries are left
		/// out in sectors-only mode. Nothing is added until the document is complete. Every added
		/// item is expanded so the filter shows it.
		/// </summary>
		private void AddSectionsToPresenterItemList(List<IPresenterItemSection> newSections, List<IPresenterItem> targetList, List<IPresenterItem> newItemList, ref bool hasStillshots, ref bool hasEvents, bool addDocumentItem, bool addSectionItems) {
			if(this.IsPresenterItemDocumentComplete) {
				if(this.m_presenterItemDocument.SectionList != null) {
					// Holds only the items added in this call, so the expansion pass below leaves
					// earlier entries untouched.
					List<IPresenterItem> list = new List<IPresenterItem>();
					if(addDocumentItem && !this.ShowSectorsOnly) {
						targetList.Add(this.m_presenterItemDocument);
						list.Add(this.m_presenterItemDocument);
						if(newItemList != null) {
							newItemList.Add(this.m_presenterItemDocument);
						}
					}
					foreach(IPresenterItemSection presenterItemSection in newSections) {
						if(addSectionItems && !this.ShowSectorsOnly) {
							targetList.Add(presenterItemSection);
							list.Add(presenterItemSection);
							if(newItemList != null) {
								newItemList.Add(presenterItemSection);
							}
						}
						foreach(IPresenterItemSector presenterItemSector in presenterItemSection.SectorList) {
							targetList.Add(presenterItemSector);
							list.Add(presenterItemSector);
							if(newItemList != null) {
								newItemList.Add(presenterItemSector);
							}
							// The flags come in by ref and are only ever turned on, so a grow
							// keeps what earlier sectors set.
							hasEvents = (hasEvents || presenterItemSector.IsDurationNotZero);
							hasStillshots = (hasStillshots || !presenterItemSector.IsDurationNotZero);
						}
					}
					for(int i = 0; i < list.Count; i++) {
						IPresenterItemViewModel presenterItemViewModel = list[i].Extension as IPresenterItemViewModel;
						if(presenterItemViewModel != null && !presenterItemViewModel.IsExpanded) {
							presenterItemViewModel.IsExpanded = true;
						}
					}
					this.RegisterPresenterItemViewModels(list);
				}
			}
		}

		/// <summary>
		/// Replays the stored request only once the document is complete; the Select call then
		/// clears it. A request is not cleared when the document changes, so it is replayed on the
		/// next completed document.
		/// </summary>
		private void ApplyDelayedSelection() {
			if(this.IsPresenterItemDocumentComplete) {
				if(this.m_delayedPISelectionId != -1L && !(this.m_delayedPISelectionType == null)) {
					if(this.m_delayedPISelectionType == typeof(IPresenterItemSector)) {
						this.SelectSector(this.m_delayedPISelectionId);
					} else if(this.m_delayedPISelectionType == typeof(IPresenterItemSection)) {
						this.SelectSection(this.m_delayedPISelectionId);
					}
				}
			}
		}
	}
}
