using System.Collections.Generic;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Keeps the keyword and colour statistics of the sectors the navigator lists; SectorCount is
	/// raised whenever a sector is counted or uncounted.
	/// </summary>
	public class FilterStatsViewModel : DisposableViewModelBase, IFilterStatsAndSearchViewModel
	{
		private KeywordStats m_fullStats;
		private bool m_isSearchExpanded;

		/// <summary>
		/// With no stats given, the view model starts with empty ones of its own.
		/// </summary>
		public FilterStatsViewModel(KeywordStats fullStats)
		{
			m_fullStats = fullStats ?? new KeywordStats();
		}

		public KeywordStats FullStats
		{
			get { return m_fullStats; }
		}

		public int SectorCount
		{
			get { return m_fullStats.SectorCount; }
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

		public void AddDocument(IPresenterItemDocument document)
		{
			m_fullStats.AddDocument(document);
			RaiseStatsChanged();
		}

		public void RemoveDocument(IPresenterItemDocument document)
		{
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
			RaiseStatsChanged();
		}

		public void AddSector(IPresenterItemSector sector)
		{
			m_fullStats.AddSector(sector);
			RaiseStatsChanged();
		}

		public void UpdateSector(IPresenterItemSector sector)
		{
			m_fullStats.UpdateSector(sector);
			RaiseStatsChanged();
		}

		public void RemoveSector(IPresenterItemSector sector)
		{
			m_fullStats.RemoveSector(sector);
			RaiseStatsChanged();
		}

		/// <summary>
		/// The colour filter flags of the colours that occur in the map.
		/// </summary>
		public static FilterMask GetColorMaskFromColorTagMap(Dictionary<ColorTag, int> colorTagMap)
		{
			FilterMask mask = FilterMask.Zero;
			foreach (ColorTag colorTag in colorTagMap.Keys)
			{
				if (colorTag == ColorTag.ColorUndefined)
					mask |= FilterMask.FilterByColorUndefined;
				else
					mask |= (FilterMask)((int)FilterMask.FilterByColor1 << (int)colorTag);
			}
			return mask;
		}

		private void RaiseStatsChanged()
		{
			RaisePropertyChanged("FullStats");
			RaisePropertyChanged("SectorCount");
		}
	}
}
