/*
 * Answers navigation questions for one NavigationContext: it builds default contexts from the
 * navigation settings, tracks the current navigation tree, and maps the context's navigation level
 * to the search result type of the matching tree level. The context and settings are fixed at
 * construction, while CurrentNavigationTree can be replaced at any time and raises
 * PropertyChanged.
 */
using System;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.SessionCommon
{
	public class NavigationManager : BindableObject, INavigationManager
	{
		protected NavigationTreeDefinition m_currentNavigationTree;

		protected NavigationContext m_navigationContext;

		protected INavigationSettings m_navigationSettings;

		public NavigationManager(NavigationContext navigationContext, INavigationSettings navigationSettings)
		{
			this.m_navigationContext = navigationContext;
			this.m_navigationSettings = navigationSettings;
		}

		#region INavigationManager Members

		public INavigationSettings NavigationSettings
		{
			get
			{
				return this.m_navigationSettings;
			}
		}

		public bool MustBeInitWithNavigationByDefault
		{
			get
			{
				return false;
			}
		}

		public NavigationContext CreateDefaultNavigationContext()
		{
			NavigationContext navigationContext = new NavigationContext();

			NavigationHeader navigationHeader = m_navigationSettings.DefaultNavigationHeader;
			if (navigationHeader != null)
			{
				// With no default header in the settings, the new context keeps the header its
				// constructor created.
				navigationHeader.DeepCopyTo(navigationContext.NavigationHeader);
			}

			return navigationContext;
		}

		public NavigationTreeDefinition CurrentNavigationTree
		{
			get
			{
				return m_currentNavigationTree;
			}
			set
			{
				m_currentNavigationTree = value;

				RaisePropertyChanged("CurrentNavigationTree");
			}
		}

		public NavigationTreeDefinitionItem.SearchResultTypeEnum GetCurrentNavigationSearchResultType()
		{
			if (this.CurrentNavigationTree != null)
			{
				// With an empty keyword header the level is shifted down by one before the lookup,
				// e.g. level 2 reads tree level 1, while a non-empty header reads tree level 2.
				int navigationPathLongNavigationLevel = m_navigationContext.NavigationPath.NavigationLevel;
				// Tree definition should handle keywords.
				if (m_navigationContext.NavigationHeader.KeywordHeader.IsEmpty)
				{
					--navigationPathLongNavigationLevel;
				}

				return GetNavigationSearchResultType(navigationPathLongNavigationLevel);
			}
			return DEFAULT_SEARCHRESULT_TYPE;
		}

		public NavigationTreeDefinitionItem.SearchResultTypeEnum GetParentNavigationSearchResultType()
		{
			// No tree check here; GetNavigationSearchResultType handles a missing tree, and level
			// 0 gives index -1, which yields the default.
			return GetNavigationSearchResultType(m_navigationContext.NavigationPath.NavigationLevel - 1);
		}

		/// <summary>
		/// Returned whenever no tree level applies; it keeps the enum's default value.
		/// </summary>
		NavigationTreeDefinitionItem.SearchResultTypeEnum DEFAULT_SEARCHRESULT_TYPE;

		private NavigationTreeDefinitionItem.SearchResultTypeEnum GetNavigationSearchResultType(
			int navigationTreeDefinitionItemIndex)
		{
			if (this.CurrentNavigationTree != null
				&& this.CurrentNavigationTree.Levels != null
				&& navigationTreeDefinitionItemIndex >= 0
				&& navigationTreeDefinitionItemIndex < this.CurrentNavigationTree.Levels.Count)
			{
				return this.CurrentNavigationTree.Levels[navigationTreeDefinitionItemIndex].SearchResultType;
			}
			return DEFAULT_SEARCHRESULT_TYPE;
		}

		#endregion
	}
}
