/*
 * Implements the element factory for local search, so that code building a query through the
 * interface gets local filter objects without naming them. String, date, keyword, joiner and
 * full-parameter requests return local types behind the declared base types. Template requests
 * return the declared types themselves. Every call returns a new object.
 */
using Renmevik.LibraryCore.WebServices.Queries;
using Renmevik.LibraryCore.WebServices.MiscInfo;

namespace Renmevik.Library.Queries
{
    /// <summary>
    /// Creates query elements for local search; filter types are the local subclasses that can
    /// write SQL, the rest are plain types.
    /// </summary>
    public class LocalFactory : IElementFactory
    {
        /// <summary>
        /// The factory has no fields to share, so this single instance can be reused by all
        /// callers.
        /// </summary>
        public static readonly LocalFactory Instance = new LocalFactory();

        public StringQueryFilter CreateStringQueryFilter()
        {
            return new StringQuery();
        }

        public DateQueryFilter CreateDateQueryFilter()
        {
            return new DateQuery();
        }

        public QueryFilterJoiner CreateQueryFilterJoiner()
        {
            return new QueryJoiner();
        }

        /// <summary>
        /// The return type is fully qualified because, inside this namespace, the bare name
        /// FullQueryParams binds to the local type constructed below.
        /// </summary>
        public Renmevik.LibraryCore.WebServices.Queries.FullQueryParams CreateFullQueryParams()
        {
            return new FullQueryParams();
        }

        public KeywordQueryFilter CreateKeywordQueryFilter()
        {
            return new KeywordQuery();
        }

        /// <summary>
        /// The template types have no local counterpart here, so the declared types are created
        /// directly.
        /// </summary>
        public DFPKeywordTemplateItem CreateDFPKeywordTemplateItem()
        {
            return new DFPKeywordTemplateItem();
        }

        public DFPKeywordTemplates CreateDFPKeywordTemplates()
        {
            return new DFPKeywordTemplates();
        }
        public DFPContentPoolKeywordTemplates CreateDFPContentPoolKeywordTemplates()
        {
            return new DFPContentPoolKeywordTemplates();
        }
    }
}
