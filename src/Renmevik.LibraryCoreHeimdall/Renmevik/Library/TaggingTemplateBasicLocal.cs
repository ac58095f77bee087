/*
 * Runs a filtered, paged search over the TagTemplate table for one template kind and returns the
 * rows as TaggingTemplateBasic objects. CreateSearchCommand gets the WHERE and ORDER BY text from
 * the caller's query params through SQLQueryBuilder, writes the kind into the text as an integer,
 * and binds the row window as @Offset and @Limit. SearchTaggingTemplate runs that command and maps
 * each row through GenerateTaggingTemplateBasicFromSearchReader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Renmevik.Library.Base;
using Renmevik.Library.Queries;

namespace Renmevik.Library
{
    internal static class TaggingTemplateBasicLocal
    {
        private const int MAX_END_INDEX = 1000000000;

        public static TaggingTemplateBasic[] SearchTaggingTemplate(IDatabaseConnection connection, FullQueryParams queryParams, TaggingTemplateKindEnum templateKind)
        {
            List<TaggingTemplateBasic> results = new List<TaggingTemplateBasic>();
            using (IDbCommand cmd = CreateSearchCommand(connection.Connection, queryParams, templateKind))
            {
                int currentCount = 0;
                IDataReader rdr = cmd.ExecuteReader();

                while (rdr.Read())
                {
                    results.Add(GenerateTaggingTemplateBasicFromSearchReader(rdr));
                    currentCount++;
                }
                rdr.Close();
            }

            return results.ToArray();
        }


        private static IDbCommand CreateSearchCommand(IDbConnection connection, FullQueryParams queryParams, TaggingTemplateKindEnum templateKind)
        {
            SQLQueryBuilder queryBuilder = new SQLQueryBuilder(SQLQueryCreatorTargetEnum.TaggingTemplate);
            ((ISQLQueryCreator)queryParams).GenerateSQLCode(queryBuilder); 


            // The kind is written as the enum's numeric value. The WHERE fragment is wrapped in
            // parentheses so that an OR inside it stays under the kind test instead of widening
            // the match to other kinds.
            String templateCommand = String.Format (@"select id, Name, Description, ModifiedDate, Thumbnail, Date, Kind
from TagTemplate
WHERE Kind = {2} AND ({0})
ORDER BY {1}
LIMIT @Limit OFFSET @Offset;", 
queryBuilder.SQLWhereQuery,
queryBuilder.GenerateSQLOrderClause (queryParams.ResultOrderField, queryParams.ResultOrderAscending),
((Int32)templateKind).ToString());

            IDbCommand myDbCommand = connection.CreateCommand();
            myDbCommand.CommandText = templateCommand;

            SQLQueryHelpers.AddValueParam(myDbCommand, "@Offset", queryParams.WindowsLowLimit);
            // Uses the same window rule as the document search: the low and high bounds are
            // inclusive indexes, and a high of -1 means no upper bound. Example: low 0 and high 9
            // give LIMIT 10 OFFSET 0. Low 10 and high 5 give a count of -4, which is clamped to 0,
            // so no rows are returned.
            if (queryParams.WindowsHighLimit == -1)
                SQLQueryHelpers.AddValueParam(myDbCommand, "@Limit", MAX_END_INDEX);
            else
            {
                int count = queryParams.WindowsHighLimit - queryParams.WindowsLowLimit + 1;
                if (count < 0) count = 0;
                SQLQueryHelpers.AddValueParam(myDbCommand, "@Limit", count);
            }

            return myDbCommand;
        }


        /// <summary>
        /// Columns are read by their position in the SELECT list, with Thumbnail at 4 and Date at
        /// 5. Both stored dates are tagged as UTC before they are wrapped in DateTimeOffset, so
        /// their offset is zero. A NULL Description or Thumbnail becomes null.
        /// </summary>
        private static TaggingTemplateBasic GenerateTaggingTemplateBasicFromSearchReader(IDataReader rdr)
        {
            TaggingTemplateBasic resultFromReader = new TaggingTemplateBasic();
            resultFromReader.Id = rdr.GetInt16(0);
            resultFromReader.Name = rdr.GetString(1);
            resultFromReader.Description = rdr.IsDBNull(2) ? null : rdr.GetString(2);
            resultFromReader.ModifiedDate = new DateTimeOffset(DateTime.SpecifyKind(rdr.GetDateTime(3), DateTimeKind.Utc));
            resultFromReader.CreationDate = new DateTimeOffset(DateTime.SpecifyKind(rdr.GetDateTime(5), DateTimeKind.Utc));
            resultFromReader.Thumbnail = rdr.IsDBNull(4) ? null : rdr.GetString(4);
            resultFromReader.Kind = (TaggingTemplateKindEnum)rdr.GetInt32(6);

            return resultFromReader;
        }
    }
}
