using Renmevik.LibraryCore.WebServices.MiscInfo;

namespace Renmevik.LibraryCore.WebServices.Queries
{
    /// <summary>
    /// The default factory creates the corresponding classes...
    /// </summary>
    public class DefaultFactory : IElementFactory
    {
        /// <summary>
        /// A public singleton
        /// </summary>
        public static readonly DefaultFactory Instance = new DefaultFactory();

        /// <summary>
        /// Method to create a string query filter ...
        /// </summary>
        /// <returns></returns>
        public StringQueryFilter CreateStringQueryFilter()
        {
            // Each call returns a new instance; nothing is cached or shared.
            return new StringQueryFilter();
        }

        /// <summary>
        /// Method to create a date query filter ...
        /// </summary>
        /// <returns></returns>
        public DateQueryFilter CreateDateQueryFilter()
        {
            return new DateQueryFilter();
        }

        /// <summary>
        /// Method to create a query filter joiner ...
        /// </summary>
        /// <returns></returns>
        public QueryFilterJoiner CreateQueryFilterJoiner()
        {
            return new QueryFilterJoiner();
        }

        /// <summary>
        /// Method to create a query params ...
        /// </summary>
        /// <returns></returns>
        public FullQueryParams CreateFullQueryParams()
        {
            return new FullQueryParams();
        }

        /// <summary>
        /// Method to create a keyword query filter ...
        /// </summary>
        /// <returns></returns>
        public KeywordQueryFilter CreateKeywordQueryFilter()
        {
            return new KeywordQueryFilter();
        }

        /// <summary>
        /// Method to create a DFPKeywordTemplateItem query filter ...
        /// </summary>
        /// <returns></returns>
        public Renmevik.LibraryCore.WebServices.MiscInfo.DFPKeywordTemplateItem CreateDFPKeywordTemplateItem()
        {
            return new Renmevik.LibraryCore.WebServices.MiscInfo.DFPKeywordTemplateItem();
        }

        /// <summary>
        /// Method to create a DFPKeywordTemplates query filter ...
        /// </summary>
        /// <returns></returns>
        public Renmevik.LibraryCore.WebServices.MiscInfo.DFPKeywordTemplates CreateDFPKeywordTemplates()
        {
            return new Renmevik.LibraryCore.WebServices.MiscInfo.DFPKeywordTemplates();
        }

        /// <summary>
        /// Method to create a DFPContentPoolKeywordTemplates query filter ...
        /// </summary>
        /// <returns></returns>
        public Renmevik.LibraryCore.WebServices.MiscInfo.DFPContentPoolKeywordTemplates CreateDFPContentPoolKeywordTemplates()
        {
            return new Renmevik.LibraryCore.WebServices.MiscInfo.DFPContentPoolKeywordTemplates();
        }
    }
}
