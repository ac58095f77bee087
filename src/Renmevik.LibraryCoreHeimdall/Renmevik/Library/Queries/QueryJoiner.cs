/*
 * Writes a filter group as SQL. Its children's fragments are written in order between StartNot and
 * EndNot and joined by the group's boolean operator, and each child must itself implement
 * ISQLQueryCreator.
 */
using Renmevik.LibraryCore.WebServices.Queries;
using Renmevik.Library.Data;
using Renmevik.Library.Base;

namespace Renmevik.Library.Queries
{
    public class QueryJoiner : QueryFilterJoiner, ISQLQueryCreator
    {
        public QueryJoiner() : base(LocalFactory.Instance)
        {

        }

        void ISQLQueryCreator.GenerateSQLCode(SQLQueryBuilder builder)
        {
            // An empty group writes nothing, not even parentheses.
            if (Count == 0)
                return;

            builder.StartNot(NotOp);

            int count = 0;
            foreach (QueryFilterBase child in this)
            {
                ISQLQueryCreator creator = (ISQLQueryCreator)child;
                creator.GenerateSQLCode(builder);
                // No operator is written after the last child.
                if (count < Count - 1)
                    builder.AppendBooleanOp(BooleanOperation);
                count++;
            }

            builder.EndNot(NotOp);
        }
    }
}
