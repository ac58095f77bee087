/*
 * Turns a SearchContext into query objects built by one element factory: a sort field and
 * direction, a result window, and a filter tree. CreateFullQueryParams fills the sort and window
 * fields, then takes its Request from CreateQueryFilter. CreateQueryFilter combines the navigation
 * filter from the keyword builder with the filter-context filter. The filter-context filter joins
 * one sub-filter per string or keyword filter with And. The factory, joiner and keyword builder
 * are created once in the constructor and reused by every call, while a new StringQueryBuilder is
 * made for each string filter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices.Queries;
using IElementFactory = Renmevik.LibraryCore.WebServices.Queries.IElementFactory;

namespace Renmevik.LibraryCore.WebServices.QueryBuilder
{   
    public class QueryBuilder
    {
        readonly IElementFactory m_factory;
        readonly QueryBuilderSettings m_optionalSettings;
        readonly QueryJoiner m_joiner;
        readonly KeywordQueryBuilder m_keywordQueryBuidler;
        
        #region constructor(s)
        /// <summary>
        /// Falls back to a default-constructed QueryBuilderSettings, so callers without settings
        /// still get a non-null settings object.
        /// </summary>
        public QueryBuilder(IElementFactory factory) : this(factory, new QueryBuilderSettings())
        {
            // Nothing to do
        }

        public QueryBuilder(IElementFactory factory, QueryBuilderSettings optionalSettings) 
        {
            // Only the factory is checked for null; optionalSettings is stored as passed and is
            // used only when building string filters.
            m_factory = factory ?? throw new ArgumentNullException("Cannot create a QueryBuilder with a null factory");
            m_optionalSettings = optionalSettings;
            // The joiner and keyword builder get the same factory, so every filter element in one
            // query comes from a single factory.
            m_joiner = new QueryJoiner(m_factory);
            m_keywordQueryBuidler = new KeywordQueryBuilder(m_factory);
        }
        #endregion

        #region IQueryGeneratorSQL public methods

        /// <summary>
        /// With a null searchContext the factory's params are returned as created, with no sort,
        /// window or request set by this method.
        /// </summary>
        public FullQueryParams CreateFullQueryParams(SearchContext searchContext, long startIndex, long endIndex)
        {
            FullQueryParams fullQueryParam = m_factory.CreateFullQueryParams();

            if (searchContext == null)
            {
                return fullQueryParam;
            }

            // A missing sorting context takes its direction and sort order from a freshly
            // constructed SortingContext, so the result always carries some ordering.
            if (searchContext.SortingContext == null)
            {
                SortingContext defaultContext = new SortingContext();
                fullQueryParam.ResultOrderAscending = defaultContext.IsAscending;
                fullQueryParam.ResultOrderField = CreateQueryResultOrder(defaultContext.SortOrder);
            }
            else
            {
                fullQueryParam.ResultOrderAscending = searchContext.SortingContext.IsAscending;
                fullQueryParam.ResultOrderField = CreateQueryResultOrder(searchContext.SortingContext.SortOrder);
            }

            // The long indices are cast to int without range checks; in an unchecked context a
            // value above int.MaxValue wraps rather than clamps.
            fullQueryParam.WindowsLowLimit = (int)startIndex;
            fullQueryParam.WindowsHighLimit = (int)endIndex;

            // Request can end up null when neither the navigation context nor the filter context
            // yields a filter.
            fullQueryParam.Request = CreateQueryFilter(searchContext);

            return fullQueryParam;
        }

        /// <summary>
        /// Returns null for a null context; otherwise it returns the And of both filters when both
        /// exist, or whichever one exists.
        /// </summary>
        public QueryFilterBase CreateQueryFilter(SearchContext searchContext)
        {
            if (searchContext == null)
            {
                return null;
            }

            QueryFilterBase navigationFilter = m_keywordQueryBuidler.CreateNavigationContextQueryFilter(searchContext.NavigationContext);
            QueryFilterBase filterFilter = CreateFilterContextQueryFilter(searchContext.FilterContext);

            if (navigationFilter != null && filterFilter != null)
            {
                return m_joiner.AppendQueryFilter(navigationFilter, filterFilter, QueryFilterJoiner.BooleanOpEnum.And);
            }

            // If only the navigation filter exists it is returned; if both are null the result is
            // null.
            return filterFilter ?? navigationFilter;
        }
        #endregion

        #region IQueryGeneratorSQL public mapping methods

        /// <summary>
        /// Maps each sort order to the result-order value of the same name, one to one.
        /// </summary>
        public FullQueryParams.QueryResultOrderEnum CreateQueryResultOrder(SortingContext.SortOrderEnum sortOrder)
        {
            switch (sortOrder)
            {
                case SortingContext.SortOrderEnum.OrderByCollectionCount:
                    return FullQueryParams.QueryResultOrderEnum.OrderByCollectionCount;

                case SortingContext.SortOrderEnum.OrderByCustomOrder:
                    return FullQueryParams.QueryResultOrderEnum.OrderByCustomOrder;

                case SortingContext.SortOrderEnum.OrderByDocCount:
                    return FullQueryParams.QueryResultOrderEnum.OrderByDocCount;

                case SortingContext.SortOrderEnum.OrderByDate:
                    return FullQueryParams.QueryResultOrderEnum.OrderByDate;

                case SortingContext.SortOrderEnum.OrderByModifiedDate:
                    return FullQueryParams.QueryResultOrderEnum.OrderByModifiedDate;

                case SortingContext.SortOrderEnum.OrderByMostDiscussed:
                    return FullQueryParams.QueryResultOrderEnum.OrderByMostDiscussed;

                case SortingContext.SortOrderEnum.OrderByName:
                    return FullQueryParams.QueryResultOrderEnum.OrderByName;

                case SortingContext.SortOrderEnum.OrderByRating:
                    return FullQueryParams.QueryResultOrderEnum.OrderByRating;

                case SortingContext.SortOrderEnum.OrderByViewCount:
                    return FullQueryParams.QueryResultOrderEnum.OrderByViewCount;

                case SortingContext.SortOrderEnum.OrderByDocName:
                    return FullQueryParams.QueryResultOrderEnum.OrderByDocName;

                case SortingContext.SortOrderEnum.OrderByDocDate:
                    return FullQueryParams.QueryResultOrderEnum.OrderByDocDate;

                case SortingContext.SortOrderEnum.OrderByOverallMediaSizeInBytes:
                    return FullQueryParams.QueryResultOrderEnum.OrderByOverallMediaSizeInBytes;

                case SortingContext.SortOrderEnum.OrderByOverallVideoDuration:
                    return FullQueryParams.QueryResultOrderEnum.OrderByOverallVideoDuration;

                // An unmapped sort order trips Debug.Fail in debug builds; in other builds it
                // quietly falls back to ordering by date.
                default:
                    Debug.Fail("CreateQueryResultOrder: No mapping for SortOrderEnum: " + sortOrder);
                    return FullQueryParams.QueryResultOrderEnum.OrderByDate;
            }
        }
        #endregion

        #region Private methods
     
        /// <summary>
        /// A null filter context, or one whose HasFilter is false, yields null, which lets
        /// CreateQueryFilter use the navigation filter alone.
        /// </summary>
        private QueryFilterBase CreateFilterContextQueryFilter(FilterContext filterContext)
        {
            if (filterContext == null || !filterContext.HasFilter)
            {
                return null;
            }

            List<QueryFilterBase> queryList = new List<QueryFilterBase>();

            var stringFilterList = filterContext.GetAllStringFilterList();
            foreach (var stringFilter in stringFilterList)
            {
                // Each string filter gets its own builder, created with the shared factory and
                // optional settings.
                queryList.Add(new StringQueryBuilder(m_factory, m_optionalSettings).CreateQueryFilter(stringFilter));
            }

            var keywordFilterList = filterContext.GetAllKeywordFilterList();
            foreach (var keywordFilter in keywordFilterList)
            {
                queryList.Add(m_keywordQueryBuidler.CreateQueryFilter(keywordFilter));
            }

            // The list holds the string filters first and the keyword filters after them, and all
            // of them are combined with And.
            return m_joiner.AppendQueryFilterList(queryList, QueryFilterJoiner.BooleanOpEnum.And);
        }


        #endregion
    }
}
