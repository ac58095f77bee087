using System.Collections.Generic;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Keeps the keyword and colour statistics of the sectors the navigator lists and filters them
	/// by colour mask, keywords and search string. A sector's view model is expanded when the
	/// sector passes the filters, which is what the navigator's list and the timeline show;
	/// SectorCount (the count of passing sectors) is raised whenever a sector is counted or
	/// uncounted, or the filters change.
	/// </summary>
	public class FilterStatsViewModel : DisposableViewModelBase, IFilterStatsAndSearchViewModel
	{
		/// <summary>
		/// The colours of the colour filter, in button order, and the mask flag of each (same index).
		/// </summary>
		public static readonly ColorTag[] g_colorTags =
		{
			ColorTag.Color1, ColorTag.Color2, ColorTag.Color3, ColorTag.Color4,
			ColorTag.Color5, ColorTag.Color6, ColorTag.Color7, ColorTag.Color8, ColorTag.ColorUndefined
		};
		public static readonly FilterMask[] g_colorFlags =
		{
			FilterMask.FilterByColor1, FilterMask.FilterByColor2, FilterMask.FilterByColor3, FilterMask.FilterByColor4,
			FilterMask.FilterByColor5, FilterMask.FilterByColor6, FilterMask.FilterByColor7, FilterMask.FilterByColor8, FilterMask.FilterByColorUndefined
		};

		private KeywordStats m_fullStats;
		private KeywordStats m_filteredStats = new KeywordStats();
		private IPresenterItemDocument m_document;
		private bool m_isReady;
		private bool m_isSearchExpanded;
		private FilterMask m_filterMask = FilterMask.NoFilter;
		private string m_stringToSearch = string.Empty;
		private KeywordList m_keywordFilters;
		private bool m_keepColorFilterMaskWhenSearchingString;
		private bool m_keepSearchStringWhenColorFiltering;
		private bool m_keepKeywordFiltersWhenSearchingString;
		private bool m_keepKeywordFiltersWhenColorFiltering;
		private bool m_useUndefinedColorForFiltering;

		/// <summary>
		/// With no stats given, the view model starts with empty ones of its own.
		/// </summary>
		public FilterStatsViewModel(KeywordStats fullStats)
		{
			m_fullStats = fullStats ?? new KeywordStats();

			AddLocalCommandBinding(SearchCommand, (s, e) => { Search(e.Parameter as string); e.Handled = true; }, (s, e) => { e.CanExecute = CanSearch(e.Parameter as string); });
			AddLocalCommandBinding(SearchInSegmentCommand, (s, e) => { SearchInSegment(e.Parameter as string); e.Handled = true; }, (s, e) => { e.CanExecute = CanSearchInSegment(e.Parameter as string); });
			AddLocalCommandBinding(ClearAllFilterCommand, (s, e) => { ClearAllFilter(); e.Handled = true; }, (s, e) => { e.CanExecute = CanClearAllFilter; });
			AddLocalCommandBinding(ClearSearchCommand, (s, e) => { ClearSearch(); e.Handled = true; }, (s, e) => { e.CanExecute = CanClearSearch; });
		}

		protected override void DisposeDerived()
		{
			if (m_document != null)
				m_document.PropertyChanged -= Document_PropertyChanged;
			m_document = null;
		}

		public KeywordStats FullStats
		{
			get { return m_fullStats; }
		}

		public KeywordStats FilteredStats
		{
			get { return m_filteredStats; }
		}

		public int SectorCount
		{
			get { return m_filteredStats.SectorCount; }
		}

		public bool IsReady
		{
			get { return m_isReady; }
			private set
			{
				m_isReady = value;
				RaisePropertyChanged("IsReady");
			}
		}

		public bool IsSearchExpanded
		{
			get { return m_isSearchExpanded; }
			set
			{
				m_isSearchExpanded = value;
				RaisePropertyChanged("IsSearchExpanded");
			}
		}

		/// <summary>
		/// The stats are built once the document is complete; until then the document is watched.
		/// </summary>
		public void AddDocument(IPresenterItemDocument document)
		{
			m_document = document;
			if (document.State == PresenterItemStateEnum.Complete)
				BuildDocumentStats();
			else
				document.PropertyChanged += Document_PropertyChanged;
		}

		public void RemoveDocument(IPresenterItemDocument document)
		{
			document.PropertyChanged -= Document_PropertyChanged;
			m_document = null;
			for (int i = 0; i < document.GetChildCount(); i++)
			{
				IPresenterItemSection section = document.GetChild(i) as IPresenterItemSection;
				if (section == null)
					continue;
				for (int j = 0; j < section.GetChildCount(); j++)
				{
					IPresenterItemSector sector = section.GetChild(j) as IPresenterItemSector;
					if (sector != null)
						m_fullStats.RemoveSector(sector);
				}
			}
			m_isReady = false;
			ApplyFilters();
			RaisePropertyChanged("IsReady");
		}

		public void AddSector(IPresenterItemSector sector)
		{
			m_fullStats.AddSector(sector);
			ApplyFilters();
		}

		public void UpdateSector(IPresenterItemSector sector)
		{
			m_fullStats.UpdateSector(sector);
			ApplyFilters();
		}

		public void RemoveSector(IPresenterItemSector sector)
		{
			m_fullStats.RemoveSector(sector);
			ApplyFilters();
		}

		/// <summary>
		/// The colour filter flags of the colours that occur in the map.
		/// </summary>
		public static FilterMask GetColorMaskFromColorTagMap(Dictionary<ColorTag, int> colorTagMap)
		{
			FilterMask mask = FilterMask.Zero;
			foreach (ColorTag colorTag in colorTagMap.Keys)
				mask |= GetColorFlag(colorTag);
			return mask;
		}

		private static FilterMask GetColorFlag(ColorTag colorTag)
		{
			if (colorTag == ColorTag.ColorUndefined)
				return FilterMask.FilterByColorUndefined;
			return (FilterMask)((int)FilterMask.FilterByColor1 << (int)colorTag);
		}

		#region ISearchFilterMaskViewModel

		public bool HasColorFiltering
		{
			get { return true; }
		}

		public FilterMask FilterMask
		{
			get { return m_filterMask; }
		}

		public bool KeepColorFilterMaskWhenSearchingString
		{
			get { return m_keepColorFilterMaskWhenSearchingString; }
			set { m_keepColorFilterMaskWhenSearchingString = value; }
		}

		public bool KeepSearchStringWhenColorFiltering
		{
			get { return m_keepSearchStringWhenColorFiltering; }
			set { m_keepSearchStringWhenColorFiltering = value; }
		}

		public bool KeepKeywordFiltersWhenSearchingString
		{
			get { return m_keepKeywordFiltersWhenSearchingString; }
			set { m_keepKeywordFiltersWhenSearchingString = value; }
		}

		public bool KeepKeywordFiltersWhenColorFiltering
		{
			get { return m_keepKeywordFiltersWhenColorFiltering; }
			set { m_keepKeywordFiltersWhenColorFiltering = value; }
		}

		/// <summary>
		/// Whether the colour filter offers the undefined colour as one of its colours.
		/// </summary>
		public bool UseUndefinedColorForFiltering
		{
			get { return m_useUndefinedColorForFiltering; }
			set
			{
				m_useUndefinedColorForFiltering = value;
				RaisePropertyChanged("UseUndefinedColorForFiltering");
			}
		}

		/// <summary>
		/// A colour filter clears the search string and the keyword filters unless the Keep flags
		/// say otherwise.
		/// </summary>
		public void SetFilterMask(FilterMask filterMask)
		{
			ChangeFilters(KeepSearchStringWhenColorFiltering ? m_stringToSearch : string.Empty, filterMask, KeepKeywordFiltersWhenColorFiltering);
		}

		/// <summary>
		/// A search and a colour filter at once, with one pass of the filters: the keyword filters
		/// stay only when both keep them.
		/// </summary>
		public void SetSearchStringAndFilterMask(string stringToSearch, FilterMask filterMask)
		{
			ChangeFilters(stringToSearch, filterMask, KeepKeywordFiltersWhenSearchingString && KeepKeywordFiltersWhenColorFiltering);
		}

		#endregion

		#region ISearchViewModel

		public System.Windows.Input.ICommand SearchCommand { get { return PresenterCommands.SearchCommand; } }
		public System.Windows.Input.ICommand SearchInSegmentCommand { get { return PresenterCommands.SearchInSegmentCommand; } }
		public System.Windows.Input.ICommand ClearAllFilterCommand { get { return PresenterCommands.ClearAllFilterCommand; } }
		public System.Windows.Input.ICommand ClearSearchCommand { get { return PresenterCommands.ClearSearchCommand; } }

		public string StringToSearch
		{
			get { return m_stringToSearch; }
		}

		public bool CanClearAllFilter
		{
			get { return CanClearSearch || m_keywordFilters != null || (m_filterMask & FilterMask.ColorMask) != FilterMask.ColorMask; }
		}

		public bool CanClearSearch
		{
			get { return !string.IsNullOrEmpty(m_stringToSearch); }
		}

		/// <summary>
		/// A search can be set at any time; before the stats are built it applies once they are.
		/// </summary>
		public bool CanSearch(string stringToSearch)
		{
			return true;
		}

		/// <summary>
		/// A search keeps the colour mask and the keyword filters only as the Keep flags say.
		/// </summary>
		public void Search(string stringToSearch)
		{
			ChangeFilters(stringToSearch, KeepColorFilterMaskWhenSearchingString ? m_filterMask : m_filterMask | FilterMask.ColorMask, KeepKeywordFiltersWhenSearchingString);
		}

		/// <summary>
		/// The navigator lists sectors only, so searching in segments is the same search.
		/// </summary>
		public void SearchInSegment(string stringToSearch)
		{
			Search(stringToSearch);
		}

		public bool CanSearchInSegment(string stringToSearch)
		{
			return CanSearch(stringToSearch);
		}

		public void ClearAllFilter()
		{
			ChangeFilters(string.Empty, m_filterMask | FilterMask.ColorMask, false);
		}

		/// <summary>
		/// Clearing the search is searching the empty string.
		/// </summary>
		public void ClearSearch()
		{
			Search(string.Empty);
		}

		#endregion

		public void SetFilters(KeywordList keywordList)
		{
			m_keywordFilters = (keywordList != null && keywordList.Count > 0) ? keywordList : null;
			RaiseFiltersChanged();
		}

		private void ChangeFilters(string stringToSearch, FilterMask filterMask, bool keepKeywordFilters)
		{
			if (!keepKeywordFilters)
				m_keywordFilters = null;
			m_filterMask = filterMask;
			m_stringToSearch = stringToSearch ?? string.Empty;
			RaiseFiltersChanged();
		}

		private void BuildDocumentStats()
		{
			m_fullStats.AddDocument(m_document);
			m_isReady = true;
			ApplyFilters();
			RaisePropertyChanged("IsReady");
		}

		private void Document_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "State") && m_document != null && m_document.State == PresenterItemStateEnum.Complete)
			{
				m_document.PropertyChanged -= Document_PropertyChanged;
				BuildDocumentStats();
			}
		}

		private void RaiseFiltersChanged()
		{
			ApplyFilters();
			RaisePropertyChanged("FilterMask");
			RaisePropertyChanged("StringToSearch");
			RaisePropertyChanged("CanClearSearch");
			RaisePropertyChanged("CanClearAllFilter");
		}

		/// <summary>
		/// Rebuilds FilteredStats from the sectors that pass the keyword filters (every keyword,
		/// through the keyword stats), the colour mask and the search string, and expands the view
		/// model of each sector that passes and collapses the others.
		/// </summary>
		private void ApplyFilters()
		{
			KeywordStats keywordStats = null;
			if (m_keywordFilters != null)
			{
				foreach (Keyword keyword in m_keywordFilters)
				{
					string valueId, categoryId, categoryName, value;
					KeywordStats.GetKeywordComponents(keyword, out valueId, out categoryId, out categoryName, out value);
					KeywordStats stats = m_fullStats.CreateKeywordStats(valueId);
					keywordStats = (keywordStats == null) ? stats : KeywordStats.CreateCommonSectorsKeywordStats(keywordStats, stats);
				}
			}

			string lowerSearchText = m_stringToSearch.ToLower();
			m_filteredStats = new KeywordStats();
			foreach (IPresenterItemSector sector in m_fullStats.FlatSectorMap.Keys)
			{
				bool isShown = (keywordStats == null || keywordStats.ContainsSector(sector))
					&& (m_filterMask & GetColorFlag(sector)) != 0
					&& IsFound(sector, lowerSearchText);
				if (isShown)
					m_filteredStats.AddSector(sector);
				IPresenterItemViewModel sectorViewModel = sector.Extension as IPresenterItemViewModel;
				if (sectorViewModel != null && sectorViewModel.IsExpanded != isShown)
					sectorViewModel.IsExpanded = isShown;
			}

			RaisePropertyChanged("FullStats");
			RaisePropertyChanged("FilteredStats");
			RaisePropertyChanged("SectorCount");
		}

		/// <summary>
		/// A sector with no colour of its own counts as the undefined colour.
		/// </summary>
		private static FilterMask GetColorFlag(IPresenterItemSector sector)
		{
			IPresenterItemSegment segment = sector as IPresenterItemSegment;
			return GetColorFlag((segment != null) ? segment.Color : ColorTag.ColorUndefined);
		}

		/// <summary>
		/// Found when the lower-case text is in the sector's name, its comment or one of its
		/// keywords (as the keyword filter tree searches names); the empty text finds every sector.
		/// </summary>
		private static bool IsFound(IPresenterItemSector sector, string lowerSearchText)
		{
			if (lowerSearchText.Length == 0 || Contains(sector.Name, lowerSearchText) || Contains(sector.Description, lowerSearchText))
				return true;
			if (!sector.IsKeywordListNull)
			{
				foreach (Keyword keyword in sector.KeywordList)
				{
					foreach (string part in keyword)
					{
						if (Contains(part, lowerSearchText))
							return true;
					}
				}
			}
			return false;
		}

		private static bool Contains(string text, string lowerSearchText)
		{
			return text != null && text.ToLower().Contains(lowerSearchText);
		}
	}
}
