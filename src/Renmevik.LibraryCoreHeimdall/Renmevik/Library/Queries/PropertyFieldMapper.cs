/*
 * Decides which database column a name, description, keyword or date filter, and an ordering
 * request, should use, depending on whether the query targets documents, segments or tagging
 * templates. Create must run first: it stores the target and fills every column field, and before
 * it all columns are null. The accessors, GenerateSQLOrderClause and the
 * Get...FieldNameForStringQuery methods only read that state. A filter's source picks between the
 * target's own columns and the Document- or Segment-prefixed ones, so one query can filter both
 * tables. Ordering uses a separate table per target that either returns ORDER BY text or throws
 * for orders the target cannot sort by.
 */
namespace Renmevik.Library.Queries
{
    using System;

    using Renmevik.LibraryCore.WebServices.Queries;
    using Renmevik.Library.Data;
    using Renmevik.Library.Base;


    // This class allows mapping a named property to the corresponding columns in the database. This is required when searching
    // both matches and document because there are both #Document.xxx and #Match.xxx fields
    class PropertyFieldMapper
    {
        #region Database fields

        /// <summary>
        /// The first four fields are the columns used when a filter addresses the query's main
        /// source. The rest are the Document- and Segment-specific columns that a StringQuery or
        /// KeywordQueryFilter can select explicitly. All of them stay null until Create runs.
        /// </summary>
        string m_name;
        string m_description;
        string m_keyword;
        string m_date;
        /// <summary>
        /// For a tagging-template target the document columns equal the main template columns, and
        /// the three segment columns are null.
        /// </summary>
        string m_documentKeyword;
        string m_segmentKeyword;
        string m_documentDescription;
        string m_documentName;
        string m_segmentDescription;
        string m_segmentName;

        /// <summary>
        /// Set by Create and read by GenerateSQLOrderClause, so the ordering table always matches
        /// the chosen columns.
        /// </summary>
        SQLQueryCreatorTargetEnum m_target;

        public SQLQueryCreatorTargetEnum Target { get { return m_target; } }

        #endregion

        #region Accessors
        /// <summary>
        /// Columns for the query's main source. SQLQueryBuilder uses them when a filter's source is
        /// MainQuerySource or an unlisted value.
        /// </summary>
        public string NameColumn { get { return m_name; } }
        public string DescriptionColumn { get { return m_description; } }
        public string KeywordColumn { get { return m_keyword; } }

        // those are used when searching for both match and document props, leading to
        // URL like ...?domatchprops=1&keyword=foo&keyword2=foo2...&keyword3=foo3 where keyword= refers
        // to document props and keyword2= refers to segment props (since DocPropWindow uses the segment props field
        // to display the full list...)
        public string DocumentKeywordColumn { get { return m_documentKeyword; } }
        /// <summary>
        /// The three Segment accessors return null for a tagging-template target, because Create
        /// sets no segment columns there.
        /// </summary>
        public string SegmentKeywordColumn { get { return m_segmentKeyword; } }
        public string DocumentNameColumn { get { return m_documentName; } }
        public string SegmentNameColumn { get { return m_segmentName; } }
        public string DocumentDescriptionColumn { get { return m_documentDescription; } }
        public string SegmentDescriptionColumn { get { return m_segmentDescription; } }

        /// <summary>
        /// Document targets filter dates on Document.Date; segment and tagging-template targets
        /// filter on ModifiedDate. GenerateDatePredicate in SQLQueryBuilder uses whichever column
        /// Create chose.
        /// </summary>
        public string DateColumn { get { return m_date; } }
        #endregion

        /// <summary>Set up all fields to target either a Match/Video property (target == QueryTypeEnum.Match) or 
        /// a Document (target = QueryTypeEnum.Document) or a Tagging Template (target = QueryTypeEnum.TaggingTemplate)</summary>
        public void Create(SQLQueryCreatorTargetEnum target)
        {
            // The target is stored before the switch, so even an unlisted value is remembered. The
            // columns then keep their earlier values, or null on a fresh mapper, and
            // GenerateSQLOrderClause throws its internal error for that target.
            m_target = target;

            switch (target)
            {
                case SQLQueryCreatorTargetEnum.Document:
                    // Both the general and the Document-prefixed columns point at the same
                    // Document columns, so a Document or a MainQuerySource source gives the same SQL
                    // here.
                    m_name = "Document.Name_NA";
                    m_description = "Document.Description";
                    m_keyword = "Document.Keywords_NA";
                    m_date = "Document.Date";

                    m_documentKeyword = "Document.Keywords_NA";
                    m_documentDescription = "Document.Description";
                    m_documentName = "Document.Name_NA";

                    // when querying docs and matches at the same time, the Keyword/keyword predicate applies
                    // to NAMED doc props and NAMED match props. Keyword/keyword refers to doc props field (this is for
                    // backward comp. with the DocPropWindow...), and keyword2/2 refers to match props
                    m_segmentKeyword = "Segment.Keywords_NA";
                    m_segmentDescription = "Segment.Description";
                    m_segmentName = "Segment.Name_NA";

                    break;

                // The main columns point at Segment, but the prefixed columns are identical to the
                // Document case. A filter with source Document or Segment therefore resolves to
                // the same column for either of these two targets.
                case SQLQueryCreatorTargetEnum.Segment:
                    m_name = "Segment.Name_NA";
                    m_description = "Segment.Description";
                    m_keyword = "Segment.Keywords_NA";
                    m_date = "Segment.ModifiedDate";

                    m_documentKeyword = "Document.Keywords_NA";
                    m_segmentKeyword = "Segment.Keywords_NA";
                    m_documentDescription = "Document.Description";
                    m_documentName = "Document.Name_NA";
                    m_segmentDescription = "Segment.Description";
                    m_segmentName = "Segment.Name_NA";

                    break;

                // Both the main and the document columns resolve to TagTemplate columns, so source
                // Document behaves like MainQuerySource here.
                case SQLQueryCreatorTargetEnum.TaggingTemplate:
                    m_name = "TagTemplate.Name_NA";
                    m_description = "TagTemplate.Description";
                    m_keyword = "TagTemplate.Keywords_NA";
                    m_date = "TagTemplate.ModifiedDate";

                    m_documentKeyword = m_keyword;
                    m_documentDescription = m_description;
                    m_documentName = m_name;

                    // A Segment-sourced string or keyword filter therefore receives null as its
                    // column name from this mapper.
                    m_segmentKeyword = null; // no match-like fields for tagging template queries
                    m_segmentDescription = null; // no match-like fields for tagging template queries
                    m_segmentName = null; // no match-like fields for tagging template queries
                    break;
            }
        }

        /// <summary>
        /// Picks the ORDER BY text from the stored target and the requested order; ascending only
        /// chooses the direction. Example: target Document, OrderByModifiedDate, ascending false
        /// gives "Document.ModifiedDate DESC". An order the target cannot sort by throws
        /// InvalidOperationException instead of falling back to another order.
        /// </summary>
        public string GenerateSQLOrderClause(FullQueryParams.QueryResultOrderEnum order, bool ascending)
        {
            switch (m_target)
            {
                // Every branch of the Document table returns or throws, so control never leaves
                // this case.
                case SQLQueryCreatorTargetEnum.Document:
                    switch (order)
                    {
                        // For documents, None and OrderByDocName sort the same way as OrderByName.
                        // They sort on Document.Name, not on the Name_NA column that name filters
                        // use.
                        case FullQueryParams.QueryResultOrderEnum.OrderByName:
                        case FullQueryParams.QueryResultOrderEnum.None:
                        case FullQueryParams.QueryResultOrderEnum.OrderByDocName: // do not mind that stuff...
                            if (ascending)
                            {
                                return "Document.Name ASC";
                            }
                            else
                            {
                                return "Document.Name DESC";
                            }

                        case FullQueryParams.QueryResultOrderEnum.OrderByDate:
                            if (ascending)
                            {
                                return "Document.Date ASC";
                            }
                            else
                            {
                                return "Document.Date DESC";
                            }

                        // Each throwing case below names an order that has no document column, and
                        // its exception message names that order.
                        case FullQueryParams.QueryResultOrderEnum.OrderByRating:
                            throw new InvalidOperationException("OrderByRating is not valid for match/document search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByDocCount:
                            throw new InvalidOperationException("OrderByDocCount is not valid for document search");


                        case FullQueryParams.QueryResultOrderEnum.OrderByCollectionCount:
                            throw new InvalidOperationException("OrderByCollectionCount is not valid for document search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByCustomOrder:
                            throw new InvalidOperationException("OrderByCustomOrder is not valid for document search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByViewCount:
                            throw new InvalidOperationException("OrderByViewCount is not valid for document search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByModifiedDate:
                            if (ascending)
                            {
                                return "Document.ModifiedDate ASC";
                            }
                            else
                            {
                                return "Document.ModifiedDate DESC";
                            }

                        // Only the Document table sorts by video duration and media size; the
                        // segment and tagging-template tables throw for both.
                        case FullQueryParams.QueryResultOrderEnum.OrderByOverallVideoDuration:
                            if (ascending)
                            {
                                return "Document.CachedOverallVideoDuration ASC";
                            }
                            else
                            {
                                return "Document.CachedOverallVideoDuration DESC";
                            }

                        case FullQueryParams.QueryResultOrderEnum.OrderByOverallMediaSizeInBytes:
                            if (ascending)
                            {
                                return "Document.OverallMediaSizeInBytes ASC";
                            }
                            else
                            {
                                return "Document.OverallMediaSizeInBytes DESC";
                            }


                        case FullQueryParams.QueryResultOrderEnum.OrderByMostDiscussed:
                            throw new InvalidOperationException("OrderByMostDiscussed is not valid for document search");

                        // Any value outside the listed members sorts by name ascending, whatever
                        // the ascending flag says.
                        default:
                            return "Document.Name ASC";
                    }

                // Segment orders are returned as keys such as "NameAsc" or "ViewCountDesc", not as
                // column-and-direction text like the other two targets. A value outside the listed
                // members breaks out to the internal-error throw at the end.
                case SQLQueryCreatorTargetEnum.Segment:
                    switch (order)
                    {
                        case FullQueryParams.QueryResultOrderEnum.OrderByName:
                        case FullQueryParams.QueryResultOrderEnum.None:
                            if (ascending)
                            {
                                return "NameAsc";
                            }
                            else
                            {
                                return "NameDesc";
                            }

                        case FullQueryParams.QueryResultOrderEnum.OrderByDate:
                            if (ascending)
                            {
                                return "DateAsc";
                            }
                            else
                            {
                                return "DateDesc";
                            }

                        case FullQueryParams.QueryResultOrderEnum.OrderByRating:
                            throw new InvalidOperationException("OrderByRating is not valid for segment search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByDocCount:
                            throw new InvalidOperationException("OrderByDocCount is not valid for segment search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByCollectionCount:
                            throw new InvalidOperationException("OrderByCollectionCount is not valid for segment search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByCustomOrder:
                            throw new InvalidOperationException("OrderByCustomOrder is not valid for segment search");

                        // View count and most-discussed ordering exist only for segments; the
                        // document and tagging-template tables throw for both.
                        case FullQueryParams.QueryResultOrderEnum.OrderByViewCount:
                            if (ascending)
                            {
                                return "ViewCountAsc";
                            }
                            else
                            {
                                return "ViewCountDesc";
                            }

                        case FullQueryParams.QueryResultOrderEnum.OrderByModifiedDate:
                            if (ascending)
                            {
                                return "ModifiedDateAsc";
                            }
                            else
                            {
                                return "ModifiedDateDesc";
                            }

                        case FullQueryParams.QueryResultOrderEnum.OrderByOverallVideoDuration:
                            throw new InvalidOperationException("OrderByOverallVideoDuration is not valid for segment search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByOverallMediaSizeInBytes:
                            throw new InvalidOperationException("OrderByOverallMediaSizeInBytes is not valid for segment search");


                        case FullQueryParams.QueryResultOrderEnum.OrderByMostDiscussed:
                            if (ascending)
                            {
                                return "MostDiscussedAsc";
                            }
                            else
                            {
                                return "MostDiscussedDesc";
                            }

                        // Unlike the other targets, OrderByDocName for segments has its own key
                        // instead of reusing the name sort.
                        case FullQueryParams.QueryResultOrderEnum.OrderByDocName:
                            if (ascending)
                            {
                                return "DocNameAsc";
                            }
                            else
                            {
                                return "DocNameDesc";
                            }

                    }
                    break;

                // Name and date use lowercase asc/desc while ModifiedDate uses uppercase; SQL
                // keywords are case-insensitive, so both behave the same.
                case SQLQueryCreatorTargetEnum.TaggingTemplate:
                    switch (order)
                    {
                        case FullQueryParams.QueryResultOrderEnum.OrderByName:
                        case FullQueryParams.QueryResultOrderEnum.None:
                        case FullQueryParams.QueryResultOrderEnum.OrderByDocName:
                            if (ascending)
                            {
                                return "TagTemplate.Name asc";
                            }
                            else
                            {
                                return "TagTemplate.Name desc";
                            }

                        case FullQueryParams.QueryResultOrderEnum.OrderByDate:
                            if (ascending)
                            {
                                return "TagTemplate.Date asc";
                            }
                            else
                            {
                                return "TagTemplate.Date desc";
                            }

                        case FullQueryParams.QueryResultOrderEnum.OrderByModifiedDate:
                            if (ascending)
                            {
                                return "TagTemplate.ModifiedDate ASC";
                            }
                            else
                            {
                                return "TagTemplate.ModifiedDate DESC";
                            }

                        case FullQueryParams.QueryResultOrderEnum.OrderByRating:
                            throw new InvalidOperationException("OrderByRating is not valid for tagging template search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByDocCount:
                            throw new InvalidOperationException("OrderByDocCount is not valid for tagging template search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByCollectionCount:
                            throw new InvalidOperationException("OrderByCollectionCount is not valid for tagging template search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByCustomOrder:
                            throw new InvalidOperationException("OrderByCustomOrder is not valid for tagging template search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByViewCount:
                            throw new InvalidOperationException("OrderByViewCount is not valid for tagging template search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByOverallVideoDuration:
                            throw new InvalidOperationException("OrderByOverallVideoDuration is not valid for template search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByOverallMediaSizeInBytes:
                            throw new InvalidOperationException("OrderByOverallMediaSizeInBytes is not valid for template search");

                        case FullQueryParams.QueryResultOrderEnum.OrderByMostDiscussed:
                            throw new InvalidOperationException("OrderByMostDiscussed is not valid for tagging template search");

                        // Unlisted values fall back to name ascending regardless of the flag, as
                        // in the Document table.
                        default:
                            return "TagTemplate.Name asc";
                    }
            }

            // Reached only for a Segment order outside its listed members, or for a target outside
            // the three cases; every other path returns or throws above.
            throw new InvalidOperationException("internal error");
        }

        /// <summary>
        /// MainQuerySource and any unknown source use the target's own column; Document and Segment
        /// pick the prefixed column and may return null for tagging templates.
        /// </summary>
        public string GetDescriptionFieldNameForStringQuery(StringQuery query)
        {
            switch (query.Source)
            {
                case StringQueryFilter.SourceEnum.MainQuerySource:
                    return DescriptionColumn;

                case StringQueryFilter.SourceEnum.Document:
                    return DocumentDescriptionColumn;

                case StringQueryFilter.SourceEnum.Segment:
                    return SegmentDescriptionColumn;

                default:
                    return DescriptionColumn;
            }
        }

        /// <summary>
        /// Follows the same source rules as the description lookup. Example: with a Segment target,
        /// source Document gives "Document.Name_NA" and MainQuerySource gives "Segment.Name_NA".
        /// </summary>
        public string GetNameFieldNameForStringQuery(StringQuery query)
        {
            switch (query.Source)
            {
                case StringQueryFilter.SourceEnum.MainQuerySource:
                    return NameColumn;

                case StringQueryFilter.SourceEnum.Document:
                    return DocumentNameColumn;

                case StringQueryFilter.SourceEnum.Segment:
                    return SegmentNameColumn;

                default:
                    return NameColumn;
            }
        }

        /// <summary>
        /// Follows the same source rules for keyword columns. For a tagging-template target, source
        /// Segment returns null because Create sets no segment keyword column.
        /// </summary>
        public string GetKeywordFieldNameForStringQuery(StringQuery query)
        {
            switch (query.Source)
            {
                case StringQueryFilter.SourceEnum.MainQuerySource:
                    return KeywordColumn;

                case StringQueryFilter.SourceEnum.Document:
                    return DocumentKeywordColumn;

                case StringQueryFilter.SourceEnum.Segment:
                    return SegmentKeywordColumn;

                default:
                    return KeywordColumn;
            }
        }
    }
}
