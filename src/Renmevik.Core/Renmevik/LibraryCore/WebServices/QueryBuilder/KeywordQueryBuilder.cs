/*
 * Turns a KeywordFilter or a navigation path into a tree of web-service query filters built
 * through the injected IElementFactory. For a filter, the source flags pick one or more sources.
 * For each source, the items are grouped by head subkeyword and each group becomes a chain of
 * KeywordQueryFilter leaves. The groups, plus an optional HasNone leaf, are And-joined through the
 * shared QueryJoiner. For a navigation path, each path item becomes a StartsWith leaf on its full
 * keyword, also And-joined. A null filter, or a null or level-zero path, yields null.
 */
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
		/// <summary>
		/// Makes every node this builder creates. The joiner below is built on the same instance,
		/// so leaves and joiners come from one factory.
		/// </summary>
		private readonly IElementFactory m_factory;
		private readonly QueryJoiner m_joiner;

		internal KeywordQueryBuilder(IElementFactory factory)
		{
			m_factory = factory;
			m_joiner = new QueryJoiner(m_factory);
		}

		/// <summary>
		/// Returns null for a null filter. With no source flag set, the query targets
		/// MainQuerySource. With one flag, it targets that source. With both flags, one subquery is
		/// built per source and wrapped in a single joiner using the filter-level operator:
		/// Segment|Document gives Joiner(And, segmentQuery, documentQuery).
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

		/// <summary>
		/// navigationContext must not be null, because it is dereferenced to read NavigationPath. A
		/// null path inside it yields null.
		/// </summary>
		internal QueryFilterBase CreateNavigationContextQueryFilter(NavigationContext navigationContext)
		{
			return this.CreateNavigationPathQueryFilter(navigationContext.NavigationPath);
		}

		/// <summary>
		/// Returns null unless the item list is non-empty. If any item has the HasNone predicate, a
		/// HasNone leaf for the source starts the chain, then each head subkeyword's subquery is
		/// appended with And. Nesting goes to the left, so a leaf h and heads giving g1, g2 yield
		/// Joiner(And, Joiner(And, h, g1), g2).
		/// </summary>
		private QueryFilterBase CreateQueryFilter(KeywordFilter keywordFilter, KeywordQueryFilter.SourceEnum source)
		{
			if (keywordFilter != null && keywordFilter.KeywordFilterItemList != null && keywordFilter.KeywordFilterItemList.Count > 0)
			{
				QueryFilterBase queryFilterBase = null;
				if (keywordFilter.HasAtLeastOneKeywordFilterItemWithPredicate(KeywordFilterItem.PredicateEnum.HasNone))
					queryFilterBase = this.CreateNoKeywordQueryFilter(source);

				QueryFilterJoiner.BooleanOpEnum queryOperator = GetQueryOperator(keywordFilter);

				// A head whose subquery comes back null is skipped by AppendQueryFilter, leaving
				// the chain unchanged.
				foreach (var headSubKeyword in keywordFilter.GetHeadSubKeywordList(QUERY_ROOT_KEYWORD_LEVEL))
					queryFilterBase = m_joiner.AppendQueryFilter(queryFilterBase, this.CreateQueryFilterForHeadSubKeyword(keywordFilter, headSubKeyword, source), queryOperator);

				return queryFilterBase;
			}

			return null;
		}

		/// <summary>
		/// Each path item becomes a StartsWith leaf with NotOp false in the item's mapped source.
		/// The leaves are And-joined and nested to the left in enumeration order.
		/// </summary>
		private QueryFilterBase CreateNavigationPathQueryFilter(NavigationPath navigationPath)
		{
			QueryFilterBase queryFilterBase = null;
			if (navigationPath != null)
			{
				if (navigationPath.NavigationLevel > 0)
				{
					foreach (NavigationPathItem navItem in navigationPath)
					{
						queryFilterBase = m_joiner.AppendQueryFilter(queryFilterBase, CreateKeywordQueryFilter(navItem.GetFullKeyword(), KeywordQueryFilter.PredicateEnum.StartsWith, GetQueryFilterSourceEnum(navItem.NavigationHeader.NavigationSource), false), QueryFilterJoiner.BooleanOpEnum.And);
					}
				}
			}

			return queryFilterBase;
		}

		/// <summary>
		/// Only the document and segment navigation sources have their own query source. Any other
		/// value falls back to MainQuerySource.
		/// </summary>
		private KeywordQueryFilter.SourceEnum GetQueryFilterSourceEnum(NavigationHeader.NavigationSourceEnum navigationHeaderSource)
		{
			if (navigationHeaderSource == NavigationHeader.NavigationSourceEnum.DocumentNavigationSource)
				return KeywordQueryFilter.SourceEnum.Document;
			else if (navigationHeaderSource == NavigationHeader.NavigationSourceEnum.SegmentNavigationSource)
				return KeywordQueryFilter.SourceEnum.Segment;
			else
				return KeywordQueryFilter.SourceEnum.MainQuerySource;
		}

		/// <summary>
		/// Sources are added in the order Segment, Document, which fixes the order of the
		/// subqueries built from them.
		/// </summary>
		private static List<KeywordQueryFilter.SourceEnum> GetKeywordQueryFilterSourceList(IFilter.FilterSourceFlags filterSourceFlags)
		{
			List<KeywordQueryFilter.SourceEnum> queryFilterSourceList = new List<KeywordQueryFilter.SourceEnum>();

			if (filterSourceFlags.HasFlag(IFilter.FilterSourceFlags.Segment))
				queryFilterSourceList.Add(KeywordQueryFilter.SourceEnum.Segment);
			if (filterSourceFlags.HasFlag(IFilter.FilterSourceFlags.Document))
				queryFilterSourceList.Add(KeywordQueryFilter.SourceEnum.Document);

			return queryFilterSourceList;
		}

		/// <summary>
		/// Throws ArgumentNullException for a null keyword. Copies the keyword's levels in order,
		/// index 0 to Count - 1, so a three-level keyword gives a three-entry KeywordList. Position
		/// is set to 0 every time.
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

		/// <summary>
		/// Builds a leaf with no keywords that carries only the HasNone predicate and the source.
		/// NotOp and Position keep whatever the factory sets.
		/// </summary>
		private QueryFilterBase CreateNoKeywordQueryFilter(KeywordQueryFilter.SourceEnum source)
		{
			KeywordQueryFilter webServiceKeywordQuery = m_factory.CreateKeywordQueryFilter();

			webServiceKeywordQuery.Predicate = KeywordQueryFilter.PredicateEnum.HasNone;
			webServiceKeywordQuery.Source = source;
			return webServiceKeywordQuery;
		}

		/// <summary>
		/// Returns null when the filter has no items or none fall under this head. Otherwise each
		/// matching item becomes one leaf, nested to the left with the head's operator.
		/// </summary>
		private QueryFilterBase CreateQueryFilterForHeadSubKeyword(KeywordFilter keywordFilter, Keyword headSubKeyword, KeywordQueryFilter.SourceEnum source)
		{
			QueryFilterBase queryFilterBase = null;
			if (keywordFilter.KeywordFilterItemList != null && keywordFilter.KeywordFilterItemList.Count > 0)
			{
				QueryFilterJoiner.BooleanOpEnum booleanOperator = GetQueryOperatorForHeadSubKeyword(keywordFilter, headSubKeyword);
				foreach (KeywordFilterItem keywordFilterItem in keywordFilter.GetKeywordFilterItemListWithHeadSubKeyword(headSubKeyword))
				{
					// Only IsExactly maps to an exact match. Every other predicate, DoesNotStartsWith
					// included, becomes StartsWith, and DoesNotStartsWith also sets the not flag.
					KeywordQueryFilter.PredicateEnum predicate = keywordFilterItem.Predicate == KeywordFilterItem.PredicateEnum.IsExactly ? KeywordQueryFilter.PredicateEnum.IsExactly : KeywordQueryFilter.PredicateEnum.StartsWith;
					bool notOperator = keywordFilterItem.Predicate == KeywordFilterItem.PredicateEnum.DoesNotStartsWith;
					queryFilterBase = m_joiner.AppendQueryFilter(queryFilterBase, CreateKeywordQueryFilter(keywordFilterItem.Keyword, predicate, source, notOperator), booleanOperator);
				}
			}

			return queryFilterBase;
		}

		/// <summary>
		/// A KeywordFilter has no logic setting of its own: its items join with And.
		/// </summary>
		private QueryFilterJoiner.BooleanOpEnum GetQueryOperator(KeywordFilter keywordFilter)
		{
			return QueryFilterJoiner.BooleanOpEnum.And;
		}

		/// <summary>
		/// Items under the same non-empty head subkeyword are joined with And. A null or empty head
		/// falls back to the filter-level operator.
		/// </summary>
		private QueryFilterJoiner.BooleanOpEnum GetQueryOperatorForHeadSubKeyword(KeywordFilter keywordFilter, Keyword headSubKeyword)
		{
			if (headSubKeyword == null || headSubKeyword.IsEmpty)
				return this.GetQueryOperator(keywordFilter);

			return QueryFilterJoiner.BooleanOpEnum.And;
		}

		/// <summary>
		/// Level passed to GetHeadSubKeywordList when grouping items by head subkeyword.
		/// </summary>
		private const int QUERY_ROOT_KEYWORD_LEVEL = 1;
	}
}
