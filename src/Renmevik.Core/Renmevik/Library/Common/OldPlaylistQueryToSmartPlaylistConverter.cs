/*
 * Reads an XML document of playlist queries and turns it into a PlaylistList of SmartPlayList
 * objects. CreatePlaylistList walks the outer list element and passes each playlist element to
 * CreateSmartPlayList, which reads the playlist's name, item limit and embedded query. The query
 * markup is re-read through a separate XmlReader by CreateSearchContext, which turns the keyword
 * filter tree into a single KeywordFilter and the sorting text into a SortingContext; both are
 * then deep-copied onto the playlist. Each reader method expects the shared XmlReader to be on its
 * element's start tag and leaves it just past the matching end tag, so the calls must follow
 * document order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Renmevik.Library.Base;
using System.IO;


namespace Renmevik.Library.Common
{
    /// <summary>
    /// Holds no state that changes after construction, so one instance can convert any number of
    /// documents.
    /// </summary>
    internal class OldPlaylistQueryToSmartPlaylistConverter
    {
        #region old serialization node names

        /// <summary>
        /// Element names are matched exactly and case-sensitively by IsStartElement and
        /// ReadStartElement, so changing one stops existing documents from being read.
        /// </summary>
        public const string PlaylistQueryList_TOP_ELEMENT_NAME = "PlQList";
        public const string PlaylistQuery_TOP_ELEMENT_NAME = "PlQ";
        const string PlaylistQuery_NAME_ELEM_NAME = "Name";
        const string PlaylistQuery_QUERY_ELEM_NAME = "Query";
        const string PlaylistQuery_ITEM_NUMBER_ELEM_NAME = "Nbr";

        /// <summary>
        /// These tokens are searched for inside the sorting text with ordinal, case-sensitive
        /// Contains, so a token also matches when other characters surround it.
        /// </summary>
        static string QuerySorting_MATCHCOUNT_ORDER = "MatchCount";
        static string QuerySorting_CREATED_DATE_ORDER = "CreatedDate";
        static string QuerySorting_NAME_ORDER = "Name";
        static string QuerySorting_VIEW_COUNT_ORDER = "ViewCount";
        static string QuerySorting_CUSTOM_ORDER = "CustomSort";
        static string QuerySorting_MODIFIED_DATE_ORDER = "ModifDate";
        static string QuerySorting_COMMENT_COUNT_ORDER = "CommentCount";

        public const string SearchQueryWithSorting_TOP_ELEMENT_NAME = "SQS";
        const string SearchQueryWithSorting_SORTING_ELEMENT_NAME = "Sorting";

        public const string KeywordQuery_TOP_ELEMENT_NAME = "KwSQ";
        const string KeywordQuery_VALUE_ELEM_NAME = "Value";

        const string QueryJoiner_QUERY_JOINER_TOP_ELEMENT_NAME = "QJoin";
        const string QueryJoiner_QUERY_JOINER_OPERATOR_ELEM_NAME = "Op";
        enum JoinerOperator { JOINER_AND=1, JOINER_OR=2 }

        /// <summary>
        /// Asc is tested before Desc; in ordinal comparison Desc does not contain Asc, so the two
        /// tokens never collide.
        /// </summary>
        string QuerySorting_ASC_DESCRIPTOR = "Asc";
        string QuerySorting_DESC_DESCRIPTOR = "Desc";

        #endregion old serialization node names

        #region SmartPlaylist ocnstruction to build a SmartPlaylist from older versions


        /// <summary>
        /// When the reader is not on a PlQList start tag, this returns an empty list. In that case
        /// it consumes only leading whitespace, comments or processing instructions, which
        /// IsStartElement skips.
        /// </summary>
        public PlaylistList CreatePlaylistList(XmlReader xmlReader)
        {
            PlaylistList playlistList = new PlaylistList();
            try
            {
                if (xmlReader.IsStartElement(PlaylistQueryList_TOP_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement(PlaylistQueryList_TOP_ELEMENT_NAME);

                    // The loop stops at the first child that is not a PlQ element. Any other
                    // element there makes the following ReadEndElement throw, because that call
                    // requires an end tag.
                    while (xmlReader.IsStartElement(PlaylistQuery_TOP_ELEMENT_NAME))
                    {
                        SmartPlayList smartPlayList = CreateSmartPlayList(xmlReader);
                        playlistList.Add(smartPlayList);
                    }

                    // Consumes the PlQList end tag so the caller's reader ends up after the whole
                    // list.
                    xmlReader.ReadEndElement();
                }

            }
            catch (Exception e)
            {
                throw e;
            }

            return playlistList;
        }

        /// <summary>
        /// The children are read in the fixed order Name, Query, Nbr, and each one is optional. A
        /// child out of that order is not matched, and the closing ReadEndElement then throws
        /// XmlException; a missing child leaves the new playlist's default in place.
        /// </summary>
        private SmartPlayList CreateSmartPlayList(XmlReader xmlReader)
        {
            SmartPlayList smartPlayList = new SmartPlayList();
            try
            {
                if (xmlReader.IsStartElement(PlaylistQuery_TOP_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement(PlaylistQuery_TOP_ELEMENT_NAME);
                    if (xmlReader.IsStartElement(PlaylistQuery_NAME_ELEM_NAME))
                    {
                        xmlReader.ReadStartElement(PlaylistQuery_NAME_ELEM_NAME);
                        smartPlayList.Name = xmlReader.ReadContentAsString();
                        xmlReader.ReadEndElement();
                    }
                    if (xmlReader.IsStartElement(PlaylistQuery_QUERY_ELEM_NAME))
                    {
                        xmlReader.ReadStartElement(PlaylistQuery_QUERY_ELEM_NAME);

                        // MoveToContent skips whitespace so that ReadOuterXml captures the full
                        // markup of the single child inside Query. It also leaves the main reader
                        // just past that child, ready for the Query end tag.
                        xmlReader.MoveToContent();
                        string serializedSearchContext = xmlReader.ReadOuterXml();
                        StringReader stringReader = new StringReader(serializedSearchContext);
                        // The captured markup gets its own reader so that CreateSearchContext
                        // starts on that child's start tag. Both readers are closed once the
                        // context is built.
                        XmlReader queryXmlReader = XmlReader.Create(stringReader);
                        SearchContext searchContext = CreateSearchContext(queryXmlReader);
                        queryXmlReader.Close();
                        stringReader.Close();

                        // copy search sort order and Filter to the SmartPlaylist
                        searchContext.SortingContext.DeepCopyTo(smartPlayList.SortOrder);

                        // copy search filter
                        searchContext.FilterContext.DeepCopyTo(smartPlayList.FilterContext);

                        xmlReader.ReadEndElement();
                    }
                    if (xmlReader.IsStartElement(PlaylistQuery_ITEM_NUMBER_ELEM_NAME))
                    {
                        xmlReader.ReadStartElement(PlaylistQuery_ITEM_NUMBER_ELEM_NAME);
                        // ReadContentAsInt throws if the text is not an integer, and that aborts
                        // the whole list.
                        smartPlayList.MaxResultItemCount = xmlReader.ReadContentAsInt();
                        xmlReader.ReadEndElement();
                    }
                    // Closes PlQ so the next IsStartElement in CreatePlaylistList sees the
                    // following playlist.
                    xmlReader.ReadEndElement();
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return smartPlayList;
        }

        /// <summary>
        /// Expects an SQS element that holds an optional keyword filter followed by an optional
        /// Sorting element. For any other element it returns a fresh SearchContext untouched.
        /// </summary>
        private SearchContext CreateSearchContext(XmlReader xmlReader)
        {
            SearchContext searchContext = new SearchContext();
            try
            {
                if (xmlReader.IsStartElement(SearchQueryWithSorting_TOP_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement(SearchQueryWithSorting_TOP_ELEMENT_NAME);

                    // A null result means no KwSQ or QJoin element is present, and then no filter
                    // is installed. An empty but non-null list still installs a KeywordFilter with
                    // no keywords.
                    KeywordList keywords = GetKeywordListFromFilter(xmlReader);
                    if (keywords != null)
                    {
                        FilterContext filterContext = new FilterContext();
                        // All the keywords become one KeywordFilter that replaces any filters the
                        // temporary context held. The result is then deep-copied into the search
                        // context.
                        filterContext.ReplaceAllFilter(new KeywordFilter(keywords, IFilter.FilterSourceFlags.SameAsTarget));
                        filterContext.DeepCopyTo(searchContext.FilterContext);
                    }

                    
                    if (xmlReader.IsStartElement(SearchQueryWithSorting_SORTING_ELEMENT_NAME))
                    {
                        xmlReader.ReadStartElement(SearchQueryWithSorting_SORTING_ELEMENT_NAME);

                        // The sorting is stored as plain text and decoded by substring matching,
                        // not as nested XML.
                        string serializedQuerySorting = xmlReader.ReadContentAsString();
                        SortingContext sortingContext = CreateSortingContext(serializedQuerySorting);
                        sortingContext.DeepCopyTo(searchContext.SortingContext);

                        // Closes Sorting; ReadContentAsString above stopped at its end tag.
                        xmlReader.ReadEndElement();
                    }

                    // The keyword filter must come before Sorting. A filter placed after Sorting
                    // is still pending here, and this ReadEndElement throws.
                    xmlReader.ReadEndElement();
                }


            }
            catch (Exception e)
            {
                throw e;
            }
            return searchContext;

        }

        private SortingContext CreateSortingContext(string serializedQuerySorting)
        {
            // Starts from OrderByDate, which is also the result when no token matches. The tokens
            // are tested from Name down to CommentCount, and the first match wins. For example,
            // "ViewCount Asc" misses Name and CreatedDate, hits ViewCount, and gives
            // OrderByViewCount with ascending true.
            SortingContext.SortOrderEnum sortOrder = SortingContext.SortOrderEnum.OrderByDate;

            // Find out which sorting order it is 

            if (serializedQuerySorting.Contains(QuerySorting_NAME_ORDER))
            {
                sortOrder = SortingContext.SortOrderEnum.OrderByName;
            }
            else if (serializedQuerySorting.Contains(QuerySorting_CREATED_DATE_ORDER))
            {
                sortOrder = SortingContext.SortOrderEnum.OrderByDate;
            }
            else if (serializedQuerySorting.Contains(QuerySorting_VIEW_COUNT_ORDER))
            {
                sortOrder = SortingContext.SortOrderEnum.OrderByViewCount;
            }
            else if (serializedQuerySorting.Contains(QuerySorting_MATCHCOUNT_ORDER))
            {
                sortOrder = SortingContext.SortOrderEnum.OrderByDocCount;
            }
            else if (serializedQuerySorting.Contains(QuerySorting_CUSTOM_ORDER))
            {
                sortOrder = SortingContext.SortOrderEnum.OrderByCustomOrder;
            }
            else if (serializedQuerySorting.Contains(QuerySorting_MODIFIED_DATE_ORDER))
            {
                sortOrder = SortingContext.SortOrderEnum.OrderByModifiedDate;
            }
            else if (serializedQuerySorting.Contains(QuerySorting_COMMENT_COUNT_ORDER))
            {
                sortOrder = SortingContext.SortOrderEnum.OrderByMostDiscussed;
            }

            // Direction defaults to descending, so text with neither Asc nor Desc sorts
            // descending.
            bool ascendingSort = false;
            // Find out which sorting direction it is 

            if (serializedQuerySorting.Contains(QuerySorting_ASC_DESCRIPTOR))
            {
                ascendingSort = true;
            }
            else if (serializedQuerySorting.Contains(QuerySorting_DESC_DESCRIPTOR))
            {
                ascendingSort = false;
            }

            return new SortingContext(sortOrder, ascendingSort);

        }


        /// <summary>
        /// Collects the non-empty text of each Value element in one KwSQ element and returns it as
        /// a one-entry KeywordList. With no usable values the list is empty but not null.
        /// </summary>
        private KeywordList GetKeywordListFromKeywordFilter(XmlReader xmlReader)
        {
            KeywordList keywords = new KeywordList();
            try
            { 
                if (xmlReader.IsStartElement(KeywordQuery_TOP_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement(KeywordQuery_TOP_ELEMENT_NAME);

                    // A single Keyword is shared by the whole loop, so the values a, b and c end
                    // up as one Keyword with three entries rather than three Keywords.
                    Keyword keyword = new Keyword();
                    while (xmlReader.IsStartElement(KeywordQuery_VALUE_ELEM_NAME))
                    {
                        xmlReader.ReadStartElement(KeywordQuery_VALUE_ELEM_NAME);
                        string str = xmlReader.ReadContentAsString();
                        if (!string.IsNullOrEmpty(str))
                        {
                            keyword.Add(str);
                        }
                        xmlReader.ReadEndElement();
                    }
                    xmlReader.ReadEndElement();
                    if (!keyword.IsEmpty)
                    {
                        keywords.Add(keyword);
                    }
                    
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            return keywords;
        }

        /// <summary>
        /// Recursively reads the filter list element 
        /// Note that we only return one KeywordList containing all the keywords only,
        /// OR operators are dropped as we do not have the equivalent SearchContext filters
        /// </summary>
        /// <param name="xmlReader"></param>
        /// <returns></returns>
        private KeywordList GetKeywordListFromFilterList(XmlReader xmlReader)
        {
            KeywordList keywords = new KeywordList();
            try
            {
                if (xmlReader.IsStartElement(QueryJoiner_QUERY_JOINER_TOP_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement(QueryJoiner_QUERY_JOINER_TOP_ELEMENT_NAME);

                    // The Op element is consumed only to move the reader past it. Its text must
                    // still parse as an integer, or ReadContentAsInt throws.
                    if (xmlReader.IsStartElement(QueryJoiner_QUERY_JOINER_OPERATOR_ELEM_NAME))
                    {
                        xmlReader.ReadStartElement(QueryJoiner_QUERY_JOINER_OPERATOR_ELEM_NAME);
                        // ignore the joiner as we do not have an equivalent
                        xmlReader.ReadContentAsInt();
                        xmlReader.ReadEndElement();
                    }

                    // Reads sibling filters until GetKeywordListFromFilter returns null, which
                    // happens at the QJoin end tag or at any element that is neither KwSQ nor
                    // QJoin. Nested joiners recurse and are flattened, so a QJoin holding KwSQ(a,
                    // b) and KwSQ(c) yields two Keywords, {a, b} and {c}.
                    while (true)
                    {
                        KeywordList loopKeywords = GetKeywordListFromFilter(xmlReader);
                        if (loopKeywords == null)
                        {
                            break;
                        }
                        keywords.AddRange(loopKeywords);
                    }

                    // This call requires the QJoin end tag. If an unrecognised child element
                    // stopped the loop above, this call throws.
                    xmlReader.ReadEndElement();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return keywords;


        }
        /// <summary>
        /// Chooses a reader by the current element name. Returning null signals that nothing was
        /// read, which lets callers tell an absent filter apart from an empty KeywordList.
        /// </summary>
        private KeywordList GetKeywordListFromFilter(XmlReader xmlReader)
        {
            if (xmlReader.IsStartElement(KeywordQuery_TOP_ELEMENT_NAME))
            {
                return GetKeywordListFromKeywordFilter(xmlReader);
            }
            else if (xmlReader.IsStartElement(QueryJoiner_QUERY_JOINER_TOP_ELEMENT_NAME))
            {
                return GetKeywordListFromFilterList(xmlReader);
            }
            return null;
        }


        #endregion setters
    }
}
