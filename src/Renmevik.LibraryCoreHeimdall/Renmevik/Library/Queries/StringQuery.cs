/*
 * Turns a string filter into SQL by wrapping the builder's name, description and keyword
 * comparisons in parentheses, prefixed with NOT when the filter's NotOp is set.
 */
using Renmevik.LibraryCore.WebServices.Queries;
using Renmevik.Library.Data;
using Renmevik.Library.Base;


namespace Renmevik.Library.Queries
{
    public class StringQuery : StringQueryFilter, ISQLQueryCreator
    {
        public StringQuery() : base(LocalFactory.Instance)
        {
        }

        void ISQLQueryCreator.GenerateSQLCode(SQLQueryBuilder builder)
        {
            builder.StartNot(base.NotOp);
            builder.GenerateStringPredicate(this);
            builder.EndNot(base.NotOp);
        }
    }
}
