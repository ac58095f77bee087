/*
 * Lists the kinds of item a query can target, and the contract for writing SQL into a builder.
 */
namespace Renmevik.Library.Queries
{
	internal enum SQLQueryCreatorTargetEnum
	{
		Document,
		Segment,
		TaggingTemplate
	}

	internal interface ISQLQueryCreator
	{
		void GenerateSQLCode(
			SQLQueryBuilder builder);
	}
}
