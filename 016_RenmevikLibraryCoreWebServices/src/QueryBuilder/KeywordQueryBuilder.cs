#region Using directives

using System.Collections.Generic;

using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices.Queries;
using IElementFactory = Renmevik.LibraryCore.WebServices.Queries.IElementFactory;

#endregion using


namespace Renmevik.LibraryCore.WebServices.QueryBuilder
{
	/// <summary>
	/// Create to APICall
	/// </summary>
	internal class KeywordQueryBuilder
	{
		private readonly IElementFactory m_factory;
		private readonly QueryJoiner m_joiner;

		internal KeywordQueryBuilder(IElementFactory factory)
		{
			m_factory = factory;
			m_joiner = new QueryJoiner(m_factory);
		}

		/// <summary>
		/// Returns null for a null filter. With no source flags set it queries the main source;
		/// with several it builds one subquery per source and joins them with the filter's And or
		/// Or logic.
		/// </summary>
		internal QueryFilterBase CreateQueryFilter(KeywordFilter keywordFilter)
		{
			if (keywordFilter != null)
			{
				var queryFilterSourceList = GetKeywordQueryFilterSourceList(keywordFilter.FilterSource);

				if (queryFilterSourceList.Count == 0)
					return this.CreateQueryFilter(keywordFilter, KeywordQueryFilter.SourceEnum.MainQuerySource);
				else if (queryFilterSourceList.Count == 1)
					return this.CreateQueryFilter(keywordFilter, queryFilterSourceList[0]);
				else
				{
					QueryFilterJoiner queryFilterJoiner = m_factory.CreateQueryFilterJoiner();
					queryFilterJoiner.BooleanOperation = GetQueryOperator(keywordFilter);

					foreach(var source in queryFilterSourceList)
						queryFilterJoiner.Add(this.CreateQueryFilter(keywordFilter, source));

					return queryFilterJoiner;
				}
			}

			return null;
		}

		internal QueryFilterBase CreateNavigationContextQueryFilter(NavigationContext navigationContext)
		{
			return this.CreateNavigationPathQueryFilter(navigationContext.NavigationPath);
		}

		/// <summary>
		/// Returns null when the filter has no items. A HasNone item seeds the result with a "has
		/// no keyword" filter, and each head subkeyword group is then appended with the
		/// filter-level operator.
		/// </summary>
		private QueryFilterBase CreateQueryFilter(KeywordFilter keywordFilter, KeywordQueryFilter.SourceEnum source)
		{
			if (keywordFilter != null && keywordFilter.KeywordFilterItemList != null && keywordFilter.KeywordFilterItemList.Count > 0)
			{
				QueryFilterBase queryFilterBase = null;
				if (keywordFilter.KeywordFilterItemList.HasAtLeastOneKeywordFilterItemWithPredicate(KeywordFilterItem.PredicateEnum.HasNone))
					queryFilterBase = this.CreateNoKeywordQueryFilter(source);

				QueryFilterJoiner.BooleanOpEnum queryOperator = GetQueryOperator(keywordFilter);

				foreach (var headSubKeyword in keywordFilter.KeywordFilterItemList.GetHeadSubKeywordList(QUERY_ROOT_KEYWORD_LEVEL))
					queryFilterBase = m_joiner.AppendQueryFilter(queryFilterBase, this.CreateQueryFilterForHeadSubKeyword(keywordFilter, headSubKeyword, source), queryOperator);

				return queryFilterBase;
			}

			return null;
		}

		/// <summary>
		/// Every navigation level becomes a StartsWith match on its full keyword, and all levels
		/// are joined with And, so results must sit under the whole path. A level of 0 or a null
		/// path yields null.
		/// </summary>
		private QueryFilterBase CreateNavigationPathQueryFilter(NavigationPath navigationPath)
		{
			QueryFilterBase queryFilterBase = null;
			if (navigationPath != null)
			{
				if (navigationPath.NavigationLevel > 0)
				{
					foreach (var navItem in navigationPath)
					{
						queryFilterBase = m_joiner.AppendQueryFilter(queryFilterBase, CreateKeywordQueryFilter(navItem.GetFullKeyword(), KeywordQueryFilter.PredicateEnum.StartsWith, GetQueryFilterSourceEnum(navItem.NavigationHeader.NavigationSource), false), QueryFilterJoiner.BooleanOpEnum.And);
					}
				}
			}

			return queryFilterBase;
		}

		/// <summary>
		/// Any source other than Document or Segment falls back to the main query source.
		/// </summary>
		private KeywordQueryFilter.SourceEnum GetQueryFilterSourceEnum(NavigationHeader.NavigationSourceEnum navigationHeaderSource)
		{
			if (navigationHeaderSource == NavigationHeader.NavigationSourceEnum.Document)
				return KeywordQueryFilter.SourceEnum.Document;
			else if (navigationHeaderSource == NavigationHeader.NavigationSourceEnum.Segment)
				return KeywordQueryFilter.SourceEnum.Segment;
			else
				return KeywordQueryFilter.SourceEnum.MainQuerySource;
		}

		/// <summary>
		/// Sources are added in the order Segment, Scene, Document, which fixes the order of the
		/// subqueries built from them.
		/// </summary>
		private static List<KeywordQueryFilter.SourceEnum> GetKeywordQueryFilterSourceList(IFilter.FilterSourceFlags filterSourceFlags)
		{
			List<KeywordQueryFilter.SourceEnum> queryFilterSourceList = new List<KeywordQueryFilter.SourceEnum>();

			if (IFilter.FilterSourceHasAllSourcesFrom(filterSourceFlags, IFilter.FilterSourceFlags.FILTER_SOURCE_INSTANCE))
				queryFilterSourceList.Add(KeywordQueryFilter.SourceEnum.Segment);
			if (IFilter.FilterSourceHasAllSourcesFrom(filterSourceFlags, IFilter.FilterSourceFlags.FILTER_SOURCE_SCENE))
				queryFilterSourceList.Add(KeywordQueryFilter.SourceEnum.Scene);
			if (IFilter.FilterSourceHasAllSourcesFrom(filterSourceFlags, IFilter.FilterSourceFlags.FILTER_SOURCE_DOCUMENT))
				queryFilterSourceList.Add(KeywordQueryFilter.SourceEnum.Document);

			return queryFilterSourceList;
		}

		/// <summary>
		/// Copies every keyword level into the query. Position is always reset to 0.
		/// </summary>
		private KeywordQueryFilter CreateKeywordQueryFilter(Keyword keyword, KeywordQueryFilter.PredicateEnum libraryWebServicePredicate, KeywordQueryFilter.SourceEnum source, bool notOperator)
		{
			if (keyword == null)
				throw new System.ArgumentNullException();

			KeywordQueryFilter webServiceKeywordQuery = m_factory.CreateKeywordQueryFilter();

			webServiceKeywordQuery.Predicate = libraryWebServicePredicate;

			for (int levelIndex = 0; levelIndex < keyword.Count; levelIndex++)
				webServiceKeywordQuery.KeywordList.Add(keyword[levelIndex]);

			webServiceKeywordQuery.Position = 0;
			webServiceKeywordQuery.NotOp = notOperator;
			webServiceKeywordQuery.Source = source;
			return webServiceKeywordQuery;
		}

		private QueryFilterBase CreateNoKeywordQueryFilter(KeywordQueryFilter.SourceEnum source)
		{
			KeywordQueryFilter webServiceKeywordQuery = m_factory.CreateKeywordQueryFilter();

			webServiceKeywordQuery.Predicate = KeywordQueryFilter.PredicateEnum.HasNone;
			webServiceKeywordQuery.Source = source;
			return webServiceKeywordQuery;
		}

		private QueryFilterBase CreateQueryFilterForHeadSubKeyword(KeywordFilter keywordFilter, Keyword headSubKeyword, KeywordQueryFilter.SourceEnum source)
		{
			QueryFilterBase queryFilterBase = null;
			if (keywordFilter.KeywordFilterItemList != null && keywordFilter.KeywordFilterItemList.Count > 0)
			{
				// The operator inside a group can differ from the one between groups; see
				// GetQueryOperatorForHeadSubKeyword.
				QueryFilterJoiner.BooleanOpEnum booleanOperator = GetQueryOperatorForHeadSubKeyword(keywordFilter, headSubKeyword);
				foreach (KeywordFilterItem keywordFilterItem in keywordFilter.GetKeywordFilterItemListWithHeadSubKeyword(headSubKeyword))
				{
					// Only Is maps to an exact match. Every other predicate, DoesNotHave included,
					// becomes StartsWith, and DoesNotHave also sets the not flag.
					KeywordQueryFilter.PredicateEnum predicate = keywordFilterItem.Predicate == KeywordFilterItem.PredicateEnum.Is ? KeywordQueryFilter.PredicateEnum.IsExactly : KeywordQueryFilter.PredicateEnum.StartsWith;
					bool notOperator = keywordFilterItem.Predicate == KeywordFilterItem.PredicateEnum.DoesNotHave;
					queryFilterBase = m_joiner.AppendQueryFilter(queryFilterBase, CreateKeywordQueryFilter(keywordFilterItem.Keyword, predicate, source, notOperator), booleanOperator);
				}
			}

			return queryFilterBase;
		}

		/// <summary>
		/// Any logic other than OR, ONLY included, joins with And.
		/// </summary>
		private QueryFilterJoiner.BooleanOpEnum GetQueryOperator(KeywordFilter keywordFilter)
		{
			if (keywordFilter.Logic != KeywordFilter.LogicEnum.FILTER_LOGIC_OR)
				return QueryFilterJoiner.BooleanOpEnum.And;

			return QueryFilterJoiner.BooleanOpEnum.Or;
		}

		/// <summary>
		/// Items under the same non-empty head subkeyword are joined with Or under both OR and ONLY
		/// logic. A null or empty head falls back to the filter-level operator.
		/// </summary>
		private QueryFilterJoiner.BooleanOpEnum GetQueryOperatorForHeadSubKeyword(KeywordFilter keywordFilter, Keyword headSubKeyword)
		{
			if (headSubKeyword == null || headSubKeyword.IsEmpty)
				return this.GetQueryOperator(keywordFilter);

			if (keywordFilter.Logic == KeywordFilter.LogicEnum.FILTER_LOGIC_OR || keywordFilter.Logic == KeywordFilter.LogicEnum.FILTER_LOGIC_ONLY)
				return QueryFilterJoiner.BooleanOpEnum.Or;

			return QueryFilterJoiner.BooleanOpEnum.And;
		}

		private const int QUERY_ROOT_KEYWORD_LEVEL = 1;
	}
}
