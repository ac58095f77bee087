using System.ComponentModel;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Keyword and colour statistics of the sectors of a document, of all of them (FullStats) and
	/// of those that pass the filters (FilteredStats); IsReady once the document's stats are built.
	/// </summary>
	public interface IFilterStatsViewModel : INotifyPropertyChanged
	{
		KeywordStats FullStats { get; }
		KeywordStats FilteredStats { get; }
		int SectorCount { get; }
		bool IsReady { get; }

		/// <summary>
		/// Shows only the sectors that carry every keyword of the list; null or empty clears the
		/// keyword filters.
		/// </summary>
		void SetFilters(KeywordList keywordList);
	}

	/// <summary>
	/// A search box that can be expanded and collapsed.
	/// </summary>
	public interface IExpandableSearchViewModel : ISearchViewModel
	{
		bool IsSearchExpanded { get; set; }
	}

	public interface IFilterStatsAndSearchViewModel : IFilterStatsViewModel, IExpandableSearchViewModel, ISearchFilterMaskViewModel
	{
	}
}
