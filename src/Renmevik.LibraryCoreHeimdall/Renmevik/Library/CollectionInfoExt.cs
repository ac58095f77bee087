/*
 * Each public method opens its own connection from the LocalDatabaseManagement, runs the grouped
 * query built by CreateGetCollectionsCmd, and closes the connection in a finally block even if the
 * read throws. GetAllCollection maps every row through CreateFromDBReader. GetCollection adds an
 * id filter and maps only the first row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace Renmevik.Library
{
	/// <summary>
	/// Reads collections of one account together with their document counts.
	/// </summary>
	internal static class CollectionInfoExt
	{
		internal static List<CollectionInfo> GetAllCollection(LocalDatabaseManagement dbManagement, int accountId)
		{
			var dbConnection = dbManagement.CreateDBConnection();
			try
			{
				dbConnection.OpenConnection();

				using (var cmd = CreateGetCollectionsCmd(dbConnection.Connection, accountId, null))
				{
					// The return value is computed inside the using and try blocks, so the command
					// is disposed and the connection is closed only after the rows are read.
					return SQLQueryHelpers.ExecuteReader(cmd, CreateFromDBReader);
				}
			}
			finally
			{
				dbConnection?.CloseConnection();
			}
		}

		internal static CollectionInfo GetCollection(LocalDatabaseManagement dbManagement, int accountId, int collectionId)
		{
			var dbConnection = dbManagement.CreateDBConnection();
			try
			{
				dbConnection.OpenConnection();

				using (var cmd = CreateGetCollectionsCmd(dbConnection.Connection, accountId, collectionId))
				{
					using (IDataReader rdr = cmd.ExecuteReader(CommandBehavior.SingleRow))
					{
						if (rdr.Read())
						{
							return CreateFromDBReader(rdr);
						}
					}
				}
				// This is reached when the id does not exist or belongs to another account,
				// because both filters are in the where clause.
				return null;
			}
			finally
			{
				dbConnection?.CloseConnection();
			}
		}

		static CollectionInfo CreateFromDBReader(IDataReader rdr)
		{
			// per col DB: Id, Name, DocumentCount, CbsId
			CollectionInfo info = new CollectionInfo();
			info.Id = rdr.GetInt32(0);
			info.Name = rdr.GetString(1);
			info.DocumentCount = rdr.GetInt32(2);
			// A collection never synced to the cloud has a null CBSId and reports 0.
			info.RemoteDbId = rdr.IsDBNull(3) ? 0L : rdr.GetInt64(3);
			return info;
		}

		private static IDbCommand CreateGetCollectionsCmd(IDbConnection connection, int accountId, int? collectionId)
		{
			var command = connection.CreateCommand();
			// The left outer join keeps collections that have no documents. The sum counts only
			// joined rows that have a document, so an empty collection yields 0 rather than the 1
			// that count(*) would give.
			command.CommandText = string.Format(
@"
select c.Id, c.Name, sum(case when CollDoc.Document is not null then 1 else 0 end) as DocCount, c.CBSId
from Collection as c left outer join
     CollDoc on CollDoc.Collection = c.id
where c.CBSAccountId = @AccountId{0}
group by c.id, c.Name, c.CBSId
",
				collectionId == null ? "" : " and c.Id = @ColldId");

			SQLQueryHelpers.AddValueParam(command, "@AccountId", accountId);
			// The parameter is added only when the filter fragment was inserted into the text, so
			// its name must match the @ColldId written there.
			if (collectionId != null)
			{
				SQLQueryHelpers.AddValueParam(command, "@ColldId", collectionId.Value);
			}
			return command;
		}
	}
}
