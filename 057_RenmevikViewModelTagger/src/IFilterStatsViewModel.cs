using System.ComponentModel;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Keyword and colour statistics of the sectors of a document.
	/// </summary>
	public interface IFilterStatsViewModel : INotifyPropertyChanged
	{
		KeywordStats FullStats { get; }
		int SectorCount { get; }
	}

	/// <summary>
	/// A search box that can be expanded and collapsed.
	/// </summary>
	public interface IExpandableSearchViewModel : INotifyPropertyChanged
	{
		bool IsSearchExpanded { get; set; }
	}

	public interface IFilterStatsAndSearchViewModel : IFilterStatsViewModel, IExpandableSearchViewModel
	{
	}
}
