/*
 * Turns a date filter into SQL: the predicate covers DateLow to DateLow plus TimeRange, and
 * StartNot and EndNot bracket it so that NotOp can negate it.
 */
using System;
using Renmevik.LibraryCore.WebServices.Queries;

namespace Renmevik.Library.Queries
{
    public class DateQuery : DateQueryFilter, ISQLQueryCreator
    {
        public DateQuery():base(LocalFactory.Instance)
        {

        }

        void ISQLQueryCreator.GenerateSQLCode(SQLQueryBuilder builder)
        {
            builder.StartNot(NotOp);
            builder.GenerateDatePredicate(Predicate, DateLow, DateLow+TimeRange);
            builder.EndNot(NotOp);
        }
    }
}
