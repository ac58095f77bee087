/*
 * Builds the text of a SQL WHERE clause in a StringBuilder as filter objects call into it, and
 * supplies ORDER BY text through its PropertyFieldMapper. Joiners call StartNot, then each child's
 * predicate with AppendBooleanOp between them, then EndNot. String, keyword and date predicates
 * each append their own fragment, using columns the mapper chose for the builder's target. User
 * text is escaped by doubling single quotes and, inside LIKE patterns, by bracket-escaping
 * wildcard characters under escape '['. SQLWhereQuery returns the finished text, or "1=1" when
 * nothing was appended.
 */
using System;
using System.Text;
using System.Collections.Generic;

using Renmevik.LibraryCore.WebServices.Queries;
using Renmevik.Library.Data;
using Renmevik.Library.Base;

namespace Renmevik.Library.Queries
{
    class SQLQueryBuilder
    {
        /// <summary>
        /// Starting capacity, and the hard maximum when the capacity is limited. Appending past
        /// 3000 characters then makes StringBuilder throw ArgumentOutOfRangeException.
        /// </summary>
        const int MIN_BUFFER_SIZE = 1000;
        const int MAX_BUFFER_SIZE = 1000 * 3;
        /// <summary>
        /// Search text for LIKE is cut to this many characters after diacritics are removed, so
        /// longer values match on their first 150 characters only.
        /// </summary>
        const int MAX_LIKE_SEARCH_LENGTH = 150;

        StringBuilder m_builder;
        PropertyFieldMapper m_fieldMapper; // maps "named" fields of Document.cs and Segment.cs
                                           // to the right database columns in the query like
                                           // select * from Document where Document.RefNum contains "soccer"

        #region Constructor
        /// <param name="target">Whether the filter will target a Match or a Document (QueryTypeEnum.Match or QueryTypeEnum.Document)</param>
        public SQLQueryBuilder(SQLQueryCreatorTargetEnum target)
        {
            // This constructor always caps the buffer, as the other one does when limitCapacity is
            // true.
            m_builder = new StringBuilder(MIN_BUFFER_SIZE, MAX_BUFFER_SIZE);

            m_fieldMapper = new PropertyFieldMapper();
            m_fieldMapper.Create(target);
        }

        /// <param name="target">Whether the filter will target a Match or a Document (QueryTypeEnum.Match or QueryTypeEnum.Document)</param>
        /// <param name="limitCapacity">Whether the buffer has a max capacity. set to true to use the buffer for all queries.
        /// Set to false for optimal results on "real" SQL (it expands the buffer as needed).</param>
        public SQLQueryBuilder(SQLQueryCreatorTargetEnum target, bool limitCapacity)
        {
            if (limitCapacity)
                m_builder = new StringBuilder(MIN_BUFFER_SIZE, MAX_BUFFER_SIZE);
            else
                m_builder = new StringBuilder(MIN_BUFFER_SIZE);

            m_fieldMapper = new PropertyFieldMapper();
            m_fieldMapper.Create(target);
        }

        #endregion

        #region Boolean grouping operations
        /// <summary>
        /// Behavior note: Will append the expression that should follow the keyword 'NOT' and handles the 'NOT' flag
        /// </summary>
        public void StartNot(bool withNot)
        {
            // Each StartNot must be paired with an EndNot given the same flag, or the parentheses
            // will not balance: true opens two, false opens one.
            if (withNot)
                m_builder.Append("(NOT(");
            else
                m_builder.Append("(");
        }

        /// <summary>
        /// Behavior note: closes the expression that might follow the keyword 'NOT'
        /// </summary>
        public void EndNot(bool withNot)
        {
            if (withNot)
                m_builder.Append("))");
            else
                m_builder.Append(")");
        }

        /// <summary>
        /// Writes AND or OR with no surrounding spaces, so the operands on both sides need to end
        /// and start with parentheses, as StartNot and EndNot provide. Any other value appends
        /// nothing.
        /// </summary>
        public void AppendBooleanOp(QueryFilterJoiner.BooleanOpEnum boolOp)
        {
            if (boolOp == QueryFilterJoiner.BooleanOpEnum.And)
                m_builder.Append("AND");
            else
            {
                if (boolOp == QueryFilterJoiner.BooleanOpEnum.Or)
                    m_builder.Append("OR");
            }
        }

        #endregion


        #region Predicate operations

        /// <summary>
        /// Writes one comparison for each flag set in SearchedProperties, in the order name,
        /// description, keyword, joined by " OR " but not parenthesised here. Example: flags Name
        /// and Keyword, Contains "cup", MainQuerySource, Document target give Document.Name_NA LIKE
        /// '%cup%' escape '[' OR Document.Keywords_NA LIKE '%cup%' escape '['. With no flag set,
        /// nothing is appended.
        /// </summary>
        public void GenerateStringPredicate(StringQuery query)
        {
            bool hasPredicate = false;

            if ((query.SearchedProperties & StringQueryFilter.PropertyFlags.Name) != 0)
            {
                hasPredicate = true;
                GenerateStringPredicate(m_fieldMapper.GetNameFieldNameForStringQuery(query), query.Predicate, query.Value);
            }

            if ((query.SearchedProperties & StringQueryFilter.PropertyFlags.Description) != 0)
            {
                if (hasPredicate)
                    m_builder.Append(" OR ");
                hasPredicate = true;
                GenerateStringPredicate(m_fieldMapper.GetDescriptionFieldNameForStringQuery(query), query.Predicate, query.Value);
            }

            if ((query.SearchedProperties & StringQueryFilter.PropertyFlags.Keyword) != 0)
            {
                if (hasPredicate)
                    m_builder.Append(" OR ");
                hasPredicate = true;
                GenerateStringPredicate(m_fieldMapper.GetKeywordFieldNameForStringQuery(query), query.Predicate, query.Value);
            }
        }

        /// <summary>
        /// Writes a parenthesised keyword test on the column chosen from the filter's source. It
        /// applies the filter's NOT itself instead of relying on the caller.
        /// </summary>
        public void GenerateKeywordPredicate(KeywordQueryFilter query)
        {
            bool notOp = query.NotOp;

            // HasNone checks for NULL only; a keyword field holding an empty string does not count
            // as empty here. NOT turns the test into IS NOT NULL.
            if (query.Predicate == KeywordQueryFilter.PredicateEnum.HasNone)
            {
                m_builder.Append("(");
                m_builder.Append(MapKeywordQuerySourceToField(query.Source));
                if (notOp)
                    m_builder.Append(" IS NOT NULL)");
                else
                    m_builder.Append(" IS NULL)");
                return;
            }

            // Only the first keyword is checked. An empty list, or a null or empty first entry,
            // matches every row through 1=1, or no row under NOT.
            IEnumerator<string> keywords = query.KeywordList.GetEnumerator();
            if (!keywords.MoveNext() || string.IsNullOrEmpty(keywords.Current))
            {
                StartNot(notOp);
                m_builder.Append("1=1");
                EndNot(notOp);
                return;
            }

            // Only position 0 is supported. Any other position throws before anything is appended,
            // so no partial predicate is left in the buffer.
            if (query.Position != 0)
                throw new LibraryCoreException(Data.LibraryServerError.ErrorCodes.ERR_UNSUPPORTED_POS_IN_SEARCH, "");

            string field = MapKeywordQuerySourceToField(query.Source);
            m_builder.Append("(");
            // Under NOT, rows whose keyword column is NULL are included explicitly, because NOT
            // LIKE on NULL selects no row.
            if (notOp)
            {
                m_builder.Append(field);
                m_builder.Append(" IS NULL OR ");
                m_builder.Append(field);
                m_builder.Append(" NOT LIKE '%\\\\");
            }
            else
            {
                m_builder.Append(field);
                m_builder.Append(" LIKE '%\\\\");
            }

            // All keywords become one pattern with the database separator between them, so they
            // must appear next to each other, in the given order, in the stored keyword text.
            m_builder.Append(MergeAndQuoteKeywordListForLikeSearch(query.KeywordList));

            // IsExactly also requires the separator after the last keyword, so the match must end
            // on a whole keyword; otherwise the trailing "\%" allows any text to follow.
            if (query.Predicate == KeywordQueryFilter.PredicateEnum.IsExactly)
                m_builder.Append("\\\\%' escape '['");
            else
                m_builder.Append("\\%' escape '['");

            m_builder.Append(")");
        }

        /// <summary>
        /// Only the calendar date of each DateTime is written, as yyyy-MM-dd. dateHigh is used only
        /// by IsBetweenInclusive, and any other predicate appends nothing.
        /// </summary>
        public void GenerateDatePredicate(DateQueryFilter.PredicateEnum predicate, DateTime dateLow, DateTime dateHigh)
        {
            switch (predicate)
            {
                case DateQueryFilter.PredicateEnum.IsBeforeOr:
                    m_builder.Append(m_fieldMapper.DateColumn);
                    m_builder.Append(" <= '");
                    m_builder.Append(dateLow.ToString("yyyy-MM-dd"));
                    m_builder.Append("'");
                    break;

                case DateQueryFilter.PredicateEnum.IsAfterOr:
                    m_builder.Append(m_fieldMapper.DateColumn);
                    m_builder.Append(" >= '");
                    m_builder.Append(dateLow.ToString("yyyy-MM-dd"));
                    m_builder.Append("'");
                    break;

                case DateQueryFilter.PredicateEnum.IsExactly:
                    m_builder.Append(m_fieldMapper.DateColumn);
                    m_builder.Append(" = '");
                    m_builder.Append(dateLow.ToString("yyyy-MM-dd"));
                    m_builder.Append("'");
                    break;

                // Both bounds are inclusive. The two comparisons are joined by AND without
                // parentheses of their own.
                case DateQueryFilter.PredicateEnum.IsBetweenInclusive:
                    m_builder.Append(m_fieldMapper.DateColumn);
                    m_builder.Append(" >= '");
                    m_builder.Append(dateLow.ToString("yyyy-MM-dd"));
                    m_builder.Append("' AND ");
                    m_builder.Append(m_fieldMapper.DateColumn);
                    m_builder.Append(" <= '");
                    m_builder.Append(dateHigh.ToString("yyyy-MM-dd"));
                    m_builder.Append("'");
                    break;
            }
        }
        #endregion


        #region Properties

        /// <summary>
        /// An empty buffer yields "1=1", so the result can always follow WHERE.
        /// </summary>
        public string SQLWhereQuery
        {
            get
            {
                if (m_builder.Length == 0)
                    return "1=1";
                else
                    return m_builder.ToString();
            }
        }
        #endregion

        /// <summary>
        /// The result depends only on the target given to the constructor, not on anything appended
        /// so far.
        /// </summary>
        public string GenerateSQLOrderClause(FullQueryParams.QueryResultOrderEnum order, bool ascending)
        {
            return m_fieldMapper.GenerateSQLOrderClause(order, ascending);
        }

        #region Helpers

        /// <summary>
        /// Contains, StartsWith and EndsWith use LIKE with bracket escaping and the 150-character
        /// limit. IsExactly uses = with only quote doubling, so it compares the full value with its
        /// diacritics.
        /// </summary>
        void GenerateStringPredicate(string field, StringQueryFilter.PredicateEnum predicate, string value)
        {
            m_builder.Append(field);

            switch (predicate)
            {
                case StringQueryFilter.PredicateEnum.Contains:
                    m_builder.Append(" LIKE '%");
                    m_builder.Append(FullQuoteStringForLikeSearch(value));
                    m_builder.Append("%' escape '['");
                    break;

                case StringQueryFilter.PredicateEnum.IsExactly:
                    m_builder.Append(" = '");
                    m_builder.Append(SimpleQuoteString(value));
                    m_builder.Append("'");
                    break;

                case StringQueryFilter.PredicateEnum.StartsWith:
                    m_builder.Append(" LIKE '");
                    m_builder.Append(FullQuoteStringForLikeSearch(value));
                    m_builder.Append("%' escape '['");
                    break;

                case StringQueryFilter.PredicateEnum.EndsWith:
                    m_builder.Append(" LIKE '%");
                    m_builder.Append(FullQuoteStringForLikeSearch(value));
                    m_builder.Append("' escape '['");
                    break;
            }
        }

        internal static string SimpleQuoteString(string inputStr)
        {
            // Null and empty are returned unchanged, so a null value gives "= ''" for IsExactly.
            if (string.IsNullOrEmpty(inputStr))
                return inputStr;

            // Doubling each single quote keeps the value inside the SQL literal: O'Neil becomes
            // O''Neil.
            return inputStr.Replace("'", "''");
        }

        /// <summary>
        /// Builds the body of a LIKE pattern for use with escape '['. It removes diacritics, keeps
        /// at most 150 characters, prefixes %, _ and [ with [ so they match literally, and doubles
        /// single quotes. Example: 50%_off becomes 50[%[_off.
        /// </summary>
        internal static string FullQuoteStringForLikeSearch(string inputStr)
        {
            if (string.IsNullOrEmpty(inputStr))
                return inputStr;

            // Diacritics are removed only for LIKE searches, which assumes the searched columns
            // are stored the same way; IsExactly compares the raw value.
            string plain = Base.Keyword.RemoveDiacritics(inputStr);
            // Truncation happens before escaping, so the escaped result can be longer than 150
            // characters.
            int length = System.Math.Min(MAX_LIKE_SEARCH_LENGTH, plain.Length);

            StringBuilder quoted = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                char c = plain[i];
                switch (c)
                {
                    case '%':
                        quoted.Append("[%");
                        break;
                    case '_':
                        quoted.Append("[_");
                        break;
                    case '[':
                        quoted.Append("[[");
                        break;
                    case '\'':
                        quoted.Append("''");
                        break;
                    default:
                        quoted.Append(c);
                        break;
                }
            }
            return quoted.ToString();
        }

        /// <summary>
        /// Joins the keywords with Keyword.AddDBSeparator between neighbours, with none before the
        /// first or after the last. The whole joined text, separators included, is then escaped
        /// under the same 150-character limit.
        /// </summary>
        static string MergeAndQuoteKeywordListForLikeSearch(IEnumerable<string> keywordEnum)
        {
            StringBuilder merged = new StringBuilder();
            bool first = true;
            foreach (string keyword in keywordEnum)
            {
                if (!first)
                    Keyword.AddDBSeparator(merged);
                merged.Append(keyword);
                first = false;
            }
            return FullQuoteStringForLikeSearch(merged.ToString());
        }

        /// <summary>
        /// Doubles single quotes in each of the three keywords in place; null or empty ones are
        /// left as they are.
        /// </summary>
        internal static void QuoteKeywordSearchStrings(ref string keyword1, ref string keyword2, ref string keyword3)
        {
            if (!string.IsNullOrEmpty(keyword1))
                keyword1 = SimpleQuoteString(keyword1);
            if (!string.IsNullOrEmpty(keyword2))
                keyword2 = SimpleQuoteString(keyword2);
            if (!string.IsNullOrEmpty(keyword3))
                keyword3 = SimpleQuoteString(keyword3);
        }

        /// <summary>
        /// The default branch covers MainQuerySource and any other value. The Segment source yields
        /// null for a tagging-template target.
        /// </summary>
        string MapKeywordQuerySourceToField(KeywordQueryFilter.SourceEnum keywordQuerySource)
        {
            switch (keywordQuerySource)
            {
                case KeywordQueryFilter.SourceEnum.Document:
                    return m_fieldMapper.DocumentKeywordColumn;

                case KeywordQueryFilter.SourceEnum.Segment:
                    return m_fieldMapper.SegmentKeywordColumn;

                default:
                    return m_fieldMapper.KeywordColumn;
            }
        }

        #endregion
    }
}
