/*
 * Turns a keyword filter into SQL by handing the whole filter object to the builder's keyword
 * predicate generator.
 */
using Renmevik.LibraryCore.WebServices.Queries;

namespace Renmevik.Library.Queries
{
    public class KeywordQuery : KeywordQueryFilter, ISQLQueryCreator
    {
        public KeywordQuery()
            : base(LocalFactory.Instance)
        {
        }

        void ISQLQueryCreator.GenerateSQLCode(SQLQueryBuilder builder)
        {
            builder.GenerateKeywordPredicate(this);
        }
    }
}
