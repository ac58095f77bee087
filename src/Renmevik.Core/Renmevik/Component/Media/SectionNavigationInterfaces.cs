using Renmevik.Model.Presenter;

namespace Renmevik.Component.Media
{
	#region ISectionNavigation

	// This interface provides various methods for advanced section and sector navigation
	// It covers the basic Goto, GotoFirst and GotoNext methods, plus some Sector related methods

	public interface ISectionNavigation
	{
		/// <summary>
		/// Single-section and single-sector modes limit navigation to the current section or
		/// sector.
		/// </summary>
		bool IsSingleSectionMode { get;set; }
		bool IsSingleSectorMode { get;set; }

		// Get sections
		int GetSectionCount();

		/// <summary>
		/// Indexes run from 0 to GetSectionCount minus 1; callers should check them against that
		/// count.
		/// </summary>
		int GetCurrentSectionIndex();
		IPresenterItemSection GetSection(int sectionIndex);
		IPresenterItemSection GetCurrentSection();
		/// <summary>
		/// These may return null when no next or previous section exists; the CanGoto properties
		/// tell in advance.
		/// </summary>
		IPresenterItemSection GetNextSection();
		IPresenterItemSection GetPrevSection();

		// Get sectors
		IPresenterItemSector GetCurrentSector();
		/// <summary>
		/// Clears the current sector; GetAutoCurrentSector gives the one chosen automatically.
		/// </summary>
		void ClearCurrentSector();
		IPresenterItemSector GetAutoCurrentSector();

		/// <summary>
		/// Check these before calling the matching Goto methods.
		/// </summary>
		bool CanGotoFirstSection { get; }
		bool CanGotoNextSection { get; }
		bool CanGotoPrevSection { get; }

		// Goto specified section
		bool GotoSection(IPresenterItemSection section, long videoPosition, bool bPlay, PositioningMode positioningMode);
		/// <summary>
		/// Overload without a position; the position inside the section is left to the
		/// implementation.
		/// </summary>
		bool GotoSection(IPresenterItemSection section, bool bPlay, PositioningMode positioningMode);

		// Goto first section
		void GotoFirstSection(bool bPlay);

		// Goto next section
		void GotoNextSection(bool bPlay);

		// Goto previous section
		void GotoPrevSection(bool bPlay);

		//
		// Sector navigation methods
		//

		// Goto specified sector
		bool GotoSector(IPresenterItemSector sector, bool bPlay, bool bNavigate, bool bSetPosition);

		// First Sector
		// sectorNavigationFilter = predicate to filter-out sectors (eg: by name, by parent section, by time range...) - can be null!
		IPresenterItemSector GetFirstSector(bool bCurrentSectionOnly, ISectorNavigationFilter sectorNavigationFilter);

		// Next Sector
		// sectorNavigationFilter = predicate to filter-out sectors (eg: by name, by parent section, by time range...) - can be null!
		IPresenterItemSector GetNextSector(bool bCurrentSectionOnly, ISectorNavigationFilter sectorNavigationFilter);
		/// <summary>
		/// Starts the search from an explicit section and position instead of the current ones.
		/// </summary>
		IPresenterItemSector GetNextSector(int sectionIndex, long videoPosition, bool bCurrentSectionOnly, ISectorNavigationFilter sectorNavigationFilter);

		// Previous Sector
		// sectorNavigationFilter = predicate to filter-out sectors (eg: by name, by parent section, by time range...) - can be null!
		IPresenterItemSector GetPrevSector(bool bCurrentSectionOnly, ISectorNavigationFilter sectorNavigationFilter);
		/// <summary>
		/// Backward counterpart of the overload above.
		/// </summary>
		IPresenterItemSector GetPrevSector(int sectionIndex, long videoPosition, bool bCurrentSectionOnly, ISectorNavigationFilter sectorNavigationFilter);

		// sectorNavigationFilter = predicate to filter-out sectors (eg: by name, by parent section, by time range...) - can be null!
		IPresenterItemSector GetClosestSectorFromComposerPosition(long composerPosition, long maxDelta, ISectorNavigationFilter sectorNavigationFilter);

		// sectorNavigationFilter = predicate to filter-out sectors (eg: by name, by parent section, by time range...) - can be null!
		IPresenterItemSector GetClosestSectorFromVideoPosition(int sectionIndex, long videoPositionInSection, long maxDelta, ISectorNavigationFilter sectorNavigationFilter);

		// sectorNavigationFilter = predicate to filter-out sectors (eg: by name, by parent section, by time range...) - can be null!
		IPresenterItemSector GetCurrentSector(ISectorNavigationFilter sectorNavigationFilter);


		// Section Start & End
		long GetSectionStart(IPresenterItemSection section);
		/// <summary>
		/// Start and end are composer positions, so they can be compared with ComposerPosition.
		/// </summary>
		long GetSectionEnd(IPresenterItemSection section);

		// Get section index
		int GetSectionIndex(long composerPosition);
		/// <summary>
		/// Two lookups of a section index: one from a composer position and one from a section
		/// object.
		/// </summary>
		int GetSectionIndex(IPresenterItemSection section);
	}

	#endregion

	#region ISectorNavigationFilter

	// sectorNavigationFilter = predicate to filter-out sectors during navigation (eg: by name, by parent section, by time range...) - can be null!
	public interface ISectorNavigationFilter
	{
		/// <summary>
		/// Return true to keep a sector during navigation.
		/// </summary>
		bool AcceptsSector(IPresenterItemSector sector);
	}

	#endregion


	#region ISectionPlayRange

	/// <summary>
	/// Play and stepping ranges per section. The cue values are returned through ref parameters, so
	/// initialise them before the call.
	/// </summary>
	public interface ISectionPlayRange
	{
		void SetPlayRange(IPresenterItemSection section, long cueIn, long cueOut);
		void GetPlayRange(IPresenterItemSection section, ref long cueIn, ref long cueOut);
		bool IsPlayRangeValid(IPresenterItemSection section);
		void ResetPlayRange(IPresenterItemSection section);
		void ResetPlayRangeOnAllSections();

		void SetSteppingRange(IPresenterItemSection section, long cueIn, long cueOut);
		void GetSteppingRange(IPresenterItemSection section, ref long cueIn, ref long cueOut);
		void ResetSteppingRange(IPresenterItemSection section);
		void ResetSteppingRangeOnAllSections();

		/// <summary>
		/// Keeps positions at least this far from the end of the section.
		/// </summary>
		void SetMinOffsetFromSectionEnd(IPresenterItemSection section, long minOffsetFromSectionEnd);
	}

	#endregion
}
