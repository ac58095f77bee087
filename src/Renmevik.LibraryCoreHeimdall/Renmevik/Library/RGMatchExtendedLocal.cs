/*
 * Reads documents from a local SQL database and turns each row into an RGMatchExtended. There are
 * three entry points: a filtered, paged search, a fetch of every document and a fetch by document
 * id. Each builds a command that selects the same thirteen columns, then passes every row through
 * GenerateMatchExtendedFromDataReader, which reads those columns by position. Scene and segment
 * counts come from nested grouping over left joins, and a document's collection is the smallest
 * linked collection id. For the search, the caller's query params supply the WHERE and ORDER BY
 * text through SQLQueryBuilder, and the account, collection and local arguments choose which scope
 * filter is put in front of it.
 */
using Renmevik.Library.Base;
using Renmevik.Library.Queries;
using System;
using System.Collections.Generic;
using System.Data;

namespace Renmevik.Library
{
    internal static class RGMatchExtendedLocal
    {
        private const int MAX_END_INDEX = 1000000000;

        /// <summary>
        /// Returns an empty array when nothing matches, and also when accountId and collId are both
        /// null and includeLocal is false, since no search applies then.
        /// </summary>
        public static RGMatchExtended[] SearchMatch(IDatabaseConnection connection, FullQueryParams queryParams, bool includeLocal, int? accountId, int? collId)
        {
            // Returning here also keeps CreateSearchCommand from building a command whose text is
            // never set, because none of its branches covers this combination.
            if (accountId == null && collId == null && !includeLocal)
                return new RGMatchExtended[0];
            // The command and the reader are disposed whether the loop finishes or throws. Rows
            // come back in the ORDER BY and row window the command was built with.
            using (var cmd = CreateSearchCommand(connection.Connection, queryParams, includeLocal, accountId, collId))
            {
                List<RGMatchExtended> output = new List<RGMatchExtended>();

                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        output.Add(GenerateMatchExtendedFromDataReader(rdr));
                    }
                    return output.ToArray ();
                }
            }
        }

        /// <summary>
        /// Returns every document with no filter and no paging. Each row is mapped through
        /// GenerateMatchExtendedFromDataReader by the generic ExecuteReader overload, which returns
        /// the list directly.
        /// </summary>
        internal static List<RGMatchExtended> GetAllDocumentsForAllAccounts(IDatabaseConnection connection)
        {
            using (var cmd = CreateGetAllForAllAccountCmd(connection.Connection))
            {
                return cmd.ExecuteReader<RGMatchExtended>(GenerateMatchExtendedFromDataReader);
            }

        }

        /// <summary>
        /// Returns null when no document has that id. SingleRow lets the provider stop after the
        /// first row, and the query groups by the one filtered document id, so at most one row is
        /// expected.
        /// </summary>
        public static RGMatchExtended GetFromDocId(IDatabaseConnection connection, int docId)
        {
            using (var cmd = CreateGetFromDocIdCmd(connection.Connection, docId))
            using (var rdr = cmd.ExecuteReader(CommandBehavior.SingleRow))
            {
                if (rdr.Read())
                {
                    return GenerateMatchExtendedFromDataReader(rdr);
                }
                return null;
            }
        }

        private static IDbCommand CreateGetFromDocIdCmd(IDbConnection connection, int docId)
        {
            IDbCommand myDbCommand = connection.CreateCommand();

            // The innermost select counts segments per scene. The left joins keep a document with
            // no scenes or segments, and the CASE counts only non-null ids, so such a document
            // gets zero counts rather than one. Example: two scenes holding 3 and 0 segments give
            // SegPerSceneCount values 3 and 0, then SegmentCount 3 and SceneCount 2. The middle
            // level takes MIN(CollDoc.Collection), so a document in collections 5 and 9 reports 5,
            // and a document in no collection reports NULL.
            myDbCommand.CommandText =
@"SELECT DocScene.DocId as id,
  Document.Name, Document.Date, Document.Thumbnail,
  Document.Description, Document.CachedOverallVideoDuration, Document.ModifiedDate,
  DocScene.SceneCount, DocScene.SegmentCount, Document.Keywords,
  Document.OverallMediaSizeInBytes, Document.ThumbnailRemote, DocScene.CollectionId
FROM
(
  SELECT DocSceneSeg.DocId, DocSceneSeg.SegmentCount, DocSceneSeg.SceneCount, MIN(CollDoc.Collection) As CollectionId
  FROM
  (
    SELECT DocSceneSeg.DocId, SUM(DocSceneSeg.SegPerSceneCount) as SegmentCount,
       SUM(CASE WHEN DocSceneSeg.SceneId IS NULL THEN 0 ELSE 1 END) AS SceneCount 
    FROM
    (
      SELECT Document.id as DocId, Scene.id as SceneId,
             SUM(CASE WHEN Segment.id IS NULL THEN 0 ELSE 1 END) AS SegPerSceneCount
      FROM Document left outer join
           Scene on Scene.DocumentId = Document.id left outer join
           Segment on Segment.SceneId = Scene.id
      WHERE Document.id = @DocId
      GROUP BY Document.id, Scene.id
     ) AS DocSceneSeg
     GROUP BY DocSceneSeg.DocId
  ) as DocSceneSeg left outer join
  CollDoc on CollDoc.Document = DocSceneSeg.DocId
  GROUP BY DocSceneSeg.DocId, DocSceneSeg.SegmentCount, DocSceneSeg.SceneCount
) AS DocScene INNER JOIN
Document on Document.id = DocScene.DocId;
";
            // The id is bound as a parameter rather than formatted into the command text.
            SQLQueryHelpers.AddValueParam(myDbCommand, "@DocId", docId);

            return myDbCommand;

        }

        /// <summary>
        /// Builds the same query as CreateGetFromDocIdCmd without the document id filter. Every
        /// document appears once, including documents that are in no collection.
        /// </summary>
        private static IDbCommand CreateGetAllForAllAccountCmd(IDbConnection connection)
        {
            IDbCommand myDbCommand = connection.CreateCommand();

            myDbCommand.CommandText =
@"SELECT DocScene.DocId as id,
  Document.Name, Document.Date, Document.Thumbnail,
  Document.Description, Document.CachedOverallVideoDuration, Document.ModifiedDate,
  DocScene.SceneCount, DocScene.SegmentCount, Document.Keywords,
  Document.OverallMediaSizeInBytes, Document.ThumbnailRemote, DocScene.CollectionId
FROM
(
  SELECT DocSceneSeg.DocId, DocSceneSeg.SegmentCount, DocSceneSeg.SceneCount, MIN(CollDoc.Collection) As CollectionId
  FROM
  (
    SELECT DocSceneSeg.DocId, SUM(DocSceneSeg.SegPerSceneCount) as SegmentCount,
       SUM(CASE WHEN DocSceneSeg.SceneId IS NULL THEN 0 ELSE 1 END) AS SceneCount 
    FROM
    (
      SELECT Document.id as DocId, Scene.id as SceneId,
             SUM(CASE WHEN Segment.id IS NULL THEN 0 ELSE 1 END) AS SegPerSceneCount
      FROM Document left outer join
           Scene on Scene.DocumentId = Document.id left outer join
           Segment on Segment.SceneId = Scene.id
      GROUP BY Document.id, Scene.id
     ) AS DocSceneSeg
     GROUP BY DocSceneSeg.DocId
  ) as DocSceneSeg left outer join
  CollDoc on CollDoc.Document = DocSceneSeg.DocId
  GROUP BY DocSceneSeg.DocId, DocSceneSeg.SegmentCount, DocSceneSeg.SceneCount
) AS DocScene INNER JOIN
Document on Document.id = DocScene.DocId;
";

            return myDbCommand;
        }

        private static IDbCommand CreateSearchCommand(IDbConnection connection, FullQueryParams queryParams, bool includeLocal, int? accountId, int? collId)
        {
            SQLQueryBuilder queryBuilder = new SQLQueryBuilder(SQLQueryCreatorTargetEnum.Document);
            ((ISQLQueryCreator)queryParams).GenerateSQLCode(queryBuilder);

            String templateCommand = null;

            IDbCommand myDbCommand = connection.CreateCommand();

            // Local-only scope: this branch matches only documents that have no CollDoc link.
            if (accountId == null && collId == null && includeLocal)
            {
                // The IN subquery picks the matching document ids. It joins collections, scenes
                // and segments so the filter text can refer to any of them, and its GROUP BY
                // removes the duplicate ids those joins produce. The outer levels then recount
                // scenes and segments over all of each document's rows, so the counts do not
                // depend on which scenes or segments matched the filter.
                templateCommand =
String.Format (
@"SELECT DocScene.DocId as id,
  Document.Name, Document.Date, Document.Thumbnail,
  Document.Description, Document.CachedOverallVideoDuration, Document.ModifiedDate,
  DocScene.SceneCount, DocScene.SegmentCount, Document.Keywords,
  Document.OverallMediaSizeInBytes, Document.ThumbnailRemote, DocScene.CollectionId
FROM
(
  SELECT DocSceneSeg.DocId, DocSceneSeg.SegmentCount, DocSceneSeg.SceneCount, MIN(CollDoc.Collection) As CollectionId
  FROM
  (
    SELECT DocSceneSeg.DocId, SUM(DocSceneSeg.SegPerSceneCount) as SegmentCount,
       SUM(CASE WHEN DocSceneSeg.SceneId IS NULL THEN 0 ELSE 1 END) AS SceneCount 
    FROM
    (
      SELECT Document.id as DocId, Scene.id as SceneId,
             SUM(CASE WHEN Segment.id IS NULL THEN 0 ELSE 1 END) AS SegPerSceneCount
      FROM Document left outer join
           Scene on Scene.DocumentId = Document.id left outer join
           Segment on Segment.SceneId = Scene.id
      WHERE Document.id in
      (
        SELECT Document.id as DocId
        FROM Document left outer join
             CollDoc on CollDoc.Document = Document.Id left outer join
             Collection on Collection.id = CollDoc.Collection left outer join
             Scene on Scene.DocumentId = Document.id left outer join
             Segment on Segment.SceneId = Scene.id
        WHERE {2}{0}
        GROUP BY Document.id
      )
      GROUP BY Document.id, Scene.id
     ) AS DocSceneSeg
     GROUP BY DocSceneSeg.DocId
  ) as DocSceneSeg left outer join
  CollDoc on CollDoc.Document = DocSceneSeg.DocId
  GROUP BY DocSceneSeg.DocId, DocSceneSeg.SegmentCount, DocSceneSeg.SceneCount
) AS DocScene INNER JOIN
Document on Document.id = DocScene.DocId
ORDER BY {1}
LIMIT @Limit OFFSET @Offset;",
queryBuilder.SQLWhereQuery,
queryBuilder.GenerateSQLOrderClause(queryParams.ResultOrderField, queryParams.ResultOrderAscending),
"(CollDoc.Collection IS NULL) AND ");

                myDbCommand.CommandText = templateCommand;
            }
            else if (accountId != null && collId == null)
            {
                // Account scope matches documents in a collection whose CBSAccountId equals the
                // account. With includeLocal, documents with no CollDoc link are added. For those
                // documents the left joins leave the Collection columns NULL, so the local test is
                // made on CollDoc.Collection.
                templateCommand =
String.Format(
@"SELECT DocScene.DocId as id,
  Document.Name, Document.Date, Document.Thumbnail,
  Document.Description, Document.CachedOverallVideoDuration, Document.ModifiedDate,
  DocScene.SceneCount, DocScene.SegmentCount, Document.Keywords,
  Document.OverallMediaSizeInBytes, Document.ThumbnailRemote, DocScene.CollectionId
FROM
(
  SELECT DocSceneSeg.DocId, DocSceneSeg.SegmentCount, DocSceneSeg.SceneCount, MIN(CollDoc.Collection) As CollectionId
  FROM
  (
    SELECT DocSceneSeg.DocId, SUM(DocSceneSeg.SegPerSceneCount) as SegmentCount,
       SUM(CASE WHEN DocSceneSeg.SceneId IS NULL THEN 0 ELSE 1 END) AS SceneCount 
    FROM
    (
      SELECT Document.id as DocId, Scene.id as SceneId,
             SUM(CASE WHEN Segment.id IS NULL THEN 0 ELSE 1 END) AS SegPerSceneCount
      FROM Document left outer join
           Scene on Scene.DocumentId = Document.id left outer join
           Segment on Segment.SceneId = Scene.id
      WHERE Document.id in
      (
        SELECT Document.id as DocId
        FROM Document left outer join
             CollDoc on CollDoc.Document = Document.Id left outer join
             Collection on Collection.id = CollDoc.Collection left outer join
             Scene on Scene.DocumentId = Document.id left outer join
             Segment on Segment.SceneId = Scene.id
        WHERE {2}{0}
        GROUP BY Document.id
      )
      GROUP BY Document.id, Scene.id
     ) AS DocSceneSeg
     GROUP BY DocSceneSeg.DocId
  ) as DocSceneSeg left outer join
  CollDoc on CollDoc.Document = DocSceneSeg.DocId
  GROUP BY DocSceneSeg.DocId, DocSceneSeg.SegmentCount, DocSceneSeg.SceneCount
) AS DocScene INNER JOIN
Document on Document.id = DocScene.DocId
ORDER BY {1}
LIMIT @Limit OFFSET @Offset;",
queryBuilder.SQLWhereQuery,
queryBuilder.GenerateSQLOrderClause(queryParams.ResultOrderField, queryParams.ResultOrderAscending),
includeLocal ? "((CollDoc.Collection IS NULL) OR (Collection.CBSAccountId = @CBSAccount)) AND " : "(Collection.CBSAccountId = @CBSAccount) AND ");

                myDbCommand.CommandText = templateCommand;
                // @CBSAccount is bound only in this branch, because only this command text names
                // it.
                SQLQueryHelpers.AddValueParam(myDbCommand, "@CBSAccount", accountId.Value);

            }
            else if (collId != null)
            {
                // Collection scope matches documents linked to the given collection and, with
                // includeLocal, documents with no CollDoc link. A document in several collections
                // matches if any one of its links is the given collection.
                templateCommand =
String.Format(
@"SELECT DocScene.DocId as id,
  Document.Name, Document.Date, Document.Thumbnail,
  Document.Description, Document.CachedOverallVideoDuration, Document.ModifiedDate,
  DocScene.SceneCount, DocScene.SegmentCount, Document.Keywords,
  Document.OverallMediaSizeInBytes, Document.ThumbnailRemote, DocScene.CollectionId
FROM
(
  SELECT DocSceneSeg.DocId, DocSceneSeg.SegmentCount, DocSceneSeg.SceneCount, MIN(CollDoc.Collection) As CollectionId
  FROM
  (
    SELECT DocSceneSeg.DocId, SUM(DocSceneSeg.SegPerSceneCount) as SegmentCount,
       SUM(CASE WHEN DocSceneSeg.SceneId IS NULL THEN 0 ELSE 1 END) AS SceneCount 
    FROM
    (
      SELECT Document.id as DocId, Scene.id as SceneId,
             SUM(CASE WHEN Segment.id IS NULL THEN 0 ELSE 1 END) AS SegPerSceneCount
      FROM Document left outer join
           Scene on Scene.DocumentId = Document.id left outer join
           Segment on Segment.SceneId = Scene.id
      WHERE Document.id in
      (
        SELECT Document.id as DocId
        FROM Document left outer join
             CollDoc on CollDoc.Document = Document.Id left outer join
             Collection on Collection.id = CollDoc.Collection left outer join
             Scene on Scene.DocumentId = Document.id left outer join
             Segment on Segment.SceneId = Scene.id
        WHERE {2}{0}
        GROUP BY Document.id
      )
      GROUP BY Document.id, Scene.id
     ) AS DocSceneSeg
     GROUP BY DocSceneSeg.DocId
  ) as DocSceneSeg left outer join
  CollDoc on CollDoc.Document = DocSceneSeg.DocId
  GROUP BY DocSceneSeg.DocId, DocSceneSeg.SegmentCount, DocSceneSeg.SceneCount
) AS DocScene INNER JOIN
Document on Document.id = DocScene.DocId
ORDER BY {1}
LIMIT @Limit OFFSET @Offset;",
queryBuilder.SQLWhereQuery,
queryBuilder.GenerateSQLOrderClause(queryParams.ResultOrderField, queryParams.ResultOrderAscending),
includeLocal ? "((CollDoc.Collection IS NULL) OR (CollDoc.Collection = @Collection)) AND " : "(CollDoc.Collection = @Collection) AND ");

                myDbCommand.CommandText = templateCommand;
                SQLQueryHelpers.AddValueParam(myDbCommand, "@Collection", collId.Value);
            }

            // The window bounds are inclusive indexes. Example: a low of 20 and a high of 39 gives
            // OFFSET 20 and LIMIT 20. An inverted window is clamped to LIMIT 0, which returns no
            // rows. A high of -1 means no upper limit: the limit becomes MAX_END_INDEX, because
            // SQLite needs a LIMIT value whenever OFFSET is used.
            int count = queryParams.WindowsHighLimit == -1 ? MAX_END_INDEX : queryParams.WindowsHighLimit - queryParams.WindowsLowLimit + 1;
            if (count < 0) count = 0;
            // These two parameters are bound after every branch, because all three command texts
            // end in LIMIT @Limit OFFSET @Offset.
            SQLQueryHelpers.AddValueParam(myDbCommand, "@Offset", queryParams.WindowsLowLimit);
            SQLQueryHelpers.AddValueParam(myDbCommand, "@Limit", count);

            return myDbCommand;
        }

        /// <summary>
        /// Reads the columns by position, so the order must match the SELECT lists above. Date is
        /// tagged as UTC without converting its value. Thumbnail and ThumbnailRemote become null
        /// when NULL, while Name, Description, the duration and the size are read without a null
        /// check.
        /// </summary>
        private static RGMatchExtended GenerateMatchExtendedFromDataReader(IDataReader rdr)
        {
            RGMatchExtended resultFromReader = new RGMatchExtended();
            resultFromReader.Id = rdr.GetInt32(0);
            resultFromReader.Name = rdr.GetString(1);
            resultFromReader.Date = DateTime.SpecifyKind(rdr.GetDateTime(2), DateTimeKind.Utc);
            resultFromReader.Thumbnail = rdr.IsDBNull(3) ? null : rdr.GetString(3);
            resultFromReader.Description = rdr.GetString(4);
            resultFromReader.OverallVideoDuration = rdr.GetInt64(5);
            // The shared helper reads a DateTimeOffset, and only its DateTime part is kept. That
            // part holds the clock time with an unspecified kind and drops the offset.
            resultFromReader.ModifiedDate = SQLQueryHelpers.ReadDateTimeOffsetFromReader(rdr, 6).DateTime;
            resultFromReader.SceneCount = rdr.GetInt32(7);
            resultFromReader.SegmentCount = rdr.GetInt32(8);
            // Keywords are parsed into the list the new object already holds, and only when the
            // column is not NULL. Otherwise the list is left untouched.
            if (!rdr.IsDBNull(9))
                KeywordList.CreateBaseFromDBColumn(resultFromReader.Keywords, rdr.GetString(9));
            resultFromReader.OverallMediaSizeInBytes = rdr.GetInt64(10);
            resultFromReader.ThumbnailRemote = rdr.IsDBNull(11) ? null : rdr.GetString(11);
            // The collection id is the MIN over the document's CollDoc links. It is NULL for a
            // document in no collection, and that maps to 0 here.
            resultFromReader.CollectionId = rdr.IsDBNull(12) ? 0 : rdr.GetInt64(12);
            return resultFromReader;
        }
    }
}
