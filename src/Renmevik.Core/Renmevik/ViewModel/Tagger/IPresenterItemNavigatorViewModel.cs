/*
 * Declares the contract for a view model that shows a presenter item document as a full list and a
 * filtered list, keeps a selection in it, and lets callers add sections, sectors and items.
 * Callers choose the selection by sector id, by section id or by the document itself. They read
 * the result through SelectedPresenterItem and SelectedPresenterItemIndex, which have no setters.
 * Growing the document has three parts: CanGrow checks a position, TryGrowDocument makes the
 * attempt, and three events report the request, the success and the failure.
 * NotifyGrowDocumentFailed lets outside code report a failure.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface IPresenterItemNavigatorViewModel : IViewModelBase, System.IDisposable, System.ComponentModel.INotifyPropertyChanged
	{
		event SectorDeletedEventHandler SectorDeleted;
		event SectorAddedEventHandler SectorAdded;
		event SectorPositionChangedEventHandler SectorPositionChanged;
		event PresenterItemContextChangedEventHandler PresenterItemContextChanged;
		/// <summary>
		/// GrowDocumentRequested, DocumentGrown and DocumentGrowFailed report the steps of growing
		/// the document at a PlaylistGrowPosition.
		/// </summary>
		event GrowDocumentRequestedHandler GrowDocumentRequested;
		event DocumentGrownHandler DocumentGrown;
		event DocumentGrowFailedHandler DocumentGrowFailed;
		IExpandableSearchViewModel SearchViewModel
		{
			get;
		}
		IFilterStatsViewModel FilterStatsViewModel
		{
			get;
		}
		IFilterStatsAndSearchViewModel FilterStatsAndSearchViewModel
		{
			get;
		}
		Renmevik.Model.Presenter.IPresenterItemDocument PresenterItemDocument
		{
			get;
			set;
		}
		System.Collections.Generic.List<Renmevik.Model.Presenter.IPresenterItem> PresenterItemList
		{
			get;
		}
		System.Collections.Generic.List<Renmevik.Model.Presenter.IPresenterItem> FilteredPresenterItemList
		{
			get;
		}
		bool ShowSectorsOnly
		{
			get;
			set;
		}
		bool IsEditable
		{
			get;
			set;
		}
		bool IsExpanded
		{
			get;
			set;
		}
		/// <summary>
		/// The selection is read-only here. Change it through SelectSector, SelectSection,
		/// SelectDocument, SelectFirstItem or ClearPresenterItemSelection.
		/// </summary>
		Renmevik.Model.Presenter.IPresenterItem SelectedPresenterItem
		{
			get;
		}
		int SelectedPresenterItemIndex
		{
			get;
		}
		int CurrentSectionIndex
		{
			get;
			set;
		}
		bool AutoSelectNewSector
		{
			get;
			set;
		}
		bool AutoScrollToNewSector
		{
			get;
			set;
		}
		bool IsMultiSection
		{
			get;
		}
		bool HasEvents
		{
			get;
		}
		bool HasStillshots
		{
			get;
		}
		bool IsVideoPositionLive
		{
			get;
			set;
		}
		bool IsBusy
		{
			get;
			set;
		}

		void SelectSector(long sectorId);
		void SelectSection(long sectionId);
		void SelectDocument();
		void SelectFirstItem();
		bool IsSelectedSector(long sectorId);
		void ClearPresenterItemSelection();
		void RestoreVideoPlayerParentContext();
		void UpdateSectionContext(Renmevik.Model.Presenter.IPresenterItemSection section);
		/// <summary>
		/// The flag tells the implementation whether the item comes from a remote tagging session
		/// event.
		/// </summary>
		void AddOrUpdatePresenterItem(Renmevik.Model.Presenter.IPresenterItem presenterItem, bool isTaggingSessionRemoteEvent);
		void AddSections(System.Collections.Generic.List<Renmevik.Model.Presenter.IPresenterItemSection> newSections, Renmevik.Model.Presenter.PlaylistGrowPosition growPosition, bool addSectionItems);
		void AddSectors(System.Collections.Generic.List<Renmevik.Model.Presenter.IPresenterItemSector> sectors);
		long GetPreviousItemCueInInList(Renmevik.Model.Presenter.IPresenterItem presenterItem);
		/// <summary>
		/// Call CanGrow first to check a grow position. TryGrowDocument then returns a bool for the
		/// attempt at that same position.
		/// </summary>
		bool CanGrow(Renmevik.Model.Presenter.PlaylistGrowPosition growPosition);
		bool TryGrowDocument(Renmevik.Model.Presenter.PlaylistGrowPosition growPosition);
		void NotifyGrowDocumentFailed();
	}
}
