/*
 * Works out, for one account and one snapshot kind (documents or collections), how each local item
 * relates to the remote snapshot, and stores the snapshot's timestamp afterwards.
 * EvalLocalFullSynchStatus first calls ReadSynchTSAndSynchInfoFromDBAndUpdateLocalSynchInfo. That
 * call reads the account's last remote sync timestamp and splits local rows into items with no
 * remote id, reported LocalIsNew at once, and items that have one. Each remote entry is then
 * matched by remote id against those items and classified by comparing timestamps, and local items
 * left unmatched are reported LocalMustBeDeleted. SaveSynchTimestampFromSnapshot writes the
 * timestamp in the round-trip format that ReadLastSynchTSRemoteFromDB parses back, so the next
 * evaluation compares against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Library
{
	internal class ItemLocalSynchInfoExt
	{
		/// <summary>
		/// Millisecond precision in the logs makes the 10 ms tolerance used in the comparisons
		/// visible.
		/// </summary>
		private const string SynchLogTSFormat = "yyyy-MM-ddTHH:mm:ss.fff";

		/// <summary>
		/// evaluate the synch status snapshot for document items: see how local items differ from remote ones
		/// </summary>
		/// <param name="snapshot">Snapshot response from cloud platform for document sync like:
		///<![CDATA[
		/// <SynchInfoList>
		///	 <ns:SynchInfo>
		///		<ns:LastModifiedDateRemoteUTC>2016-05-11T08:34:47.750Z</ns:LastModifiedDateRemoteUTC>
		///		<ns:RemoteDBId>1</ns:RemoteDBId>
		///	 </ns:SynchInfo>
		///	 <ns:SynchInfo>
		///		<ns:LastModifiedDateRemoteUTC>2016-05-12T14:29:59.720Z</ns:LastModifiedDateRemoteUTC>
		///		<ns:RemoteDBId>2</ns:RemoteDBId>
		///	 </ns:SynchInfo>
		///	 <ns:SynchInfo>
		///		<ns:LastModifiedDateRemoteUTC>2016-05-13T12:33:19.030Z</ns:LastModifiedDateRemoteUTC>
		///		<ns:RemoteDBId>3</ns:RemoteDBId>
		///	 </ns:SynchInfo>
		///</SynchInfoList>
		/// ]]>
		/// </param>
		public static List<ItemLocalSynchInfo> EvalLocalFullSynchStatus(LocalDatabaseManagement dbMngnt, int accountId, SynchSnapshot snapshot, int timeMsecJitter)
		{
			// MinValue is only a start value: the helper below always assigns it, and it stays
			// MinValue only when the account has no stored timestamp.
			DateTimeOffset lastSynchTSRemote = DateTimeOffset.MinValue;
			List<ItemLocalSynchInfo> output = new List<ItemLocalSynchInfo>();
			List<LocalItemInfo> localDocInfoList = null;

			// Adds the LocalIsNew entries before any remote entry, so they come first in the
			// returned list; localDocInfoList stays null when no local row has a remote id.
			ReadSynchTSAndSynchInfoFromDBAndUpdateLocalSynchInfo(dbMngnt, output, ref lastSynchTSRemote, ref localDocInfoList, accountId, snapshot.Kind);
			DocumentFactory.Instance.Logger.LogInfo("Repository.EvalLocalFullSynchStatus ({0}), retrieved lastSynchTSRemote = {1}", snapshot.Kind.ToString(), lastSynchTSRemote.ToString(SynchLogTSFormat));
            // now for each remote item, get type of snapshot request
            if (snapshot.SynchInfoList != null)
            {
				foreach (var item in snapshot.SynchInfoList)
				{
					LocalItemInfo synchedLocalItem = null;

					// first find in local list and mark found if any
					if (localDocInfoList != null)
					{
						// Linear search by remote id that stops at the first hit, so a second
						// local row with the same CBSId is never matched and ends up
						// LocalMustBeDeleted.
						foreach (var itemInfo in localDocInfoList)
						{
							if (item.RemoteDBId == itemInfo.CBSId)
							{
								synchedLocalItem = itemInfo;
								break;
							}
						}
					}

					// if not found locally, create remote item
					if (synchedLocalItem == null)
					{
						// The remote time is forced to UTC kind so the wrapped offset is zero, not
						// the machine's offset. Example: last sync 08:00:00.000, remote
						// 08:00:00.008 is not above 08:00:00.010 and gives RemoteMustBeDeleted,
						// while remote 08:00:00.050 gives RemoteIsNew. With no stored timestamp
						// (MinValue) almost every unmatched remote item is RemoteIsNew.
						if(new DateTimeOffset(DateTime.SpecifyKind(item.LastModifiedDateRemoteUTC, DateTimeKind.Utc)) > lastSynchTSRemote.AddMilliseconds(10)) // allow 10 ms of difference -> rounded SQL sQLite TS)
						{
							DocumentFactory.Instance.Logger.LogInfo("Repository.EvalLocalFullSynchStatus, CBSId = {0}, item.LastModifiedDateRemoteUTC = {1} > lastSynchTSRemote = {2} -> 'RemoteIsNew'", item.RemoteDBId, item.LastModifiedDateRemoteUTC.ToString(SynchLogTSFormat), lastSynchTSRemote.ToString(SynchLogTSFormat));
							var info = new ItemLocalSynchInfo
							{
								RemoteDBId = item.RemoteDBId,
								SynchStatus = ItemLocalSynchInfo.SynchStatusEnum.RemoteIsNew
							};
							// Only the RemoteIsNew branch carries the remote collection links; the
							// RemoteMustBeDeleted entry below gets none.
							CopyCollectionLinks(item.CollectionLinks, info.CollectionLinks);
							output.Add(info);
						}
						else
						{
							DocumentFactory.Instance.Logger.LogInfo("Repository.EvalLocalFullSynchStatus, CBSId = {0}, item.LastModifiedDateRemoteUTC = {1} <= lastSynchTSRemote = {2} -> 'RemoteMustBeDeleted'", item.RemoteDBId, item.LastModifiedDateRemoteUTC.ToString(SynchLogTSFormat), lastSynchTSRemote.ToString(SynchLogTSFormat));
							var info = new ItemLocalSynchInfo
							{
								RemoteDBId = item.RemoteDBId,
								SynchStatus = ItemLocalSynchInfo.SynchStatusEnum.RemoteMustBeDeleted
							};
							output.Add(info);
						}
					}
					else
					{
						// Marks the local item as matched, so the final pass does not report it as
						// LocalMustBeDeleted.
						synchedLocalItem.Processed = true;

						// ------  mark as done so that remaining local items can be detected afterwards
						var info = new ItemLocalSynchInfo()
						{
							RemoteDBId = item.RemoteDBId,
							LocalDBId = synchedLocalItem.Id
						};
						CopyCollectionLinks(item.CollectionLinks, info.CollectionLinks);

						// -----  compare modified dates of remote and local doc items to see who has been edited/modified
						var localItemModified = synchedLocalItem.ModifiedDateLocal != synchedLocalItem.ModifiedDateRemote;
						// A local change is any difference between the local modified date and the
						// remote date stored at the last sync, while a remote change needs the
						// remote date to exceed that stored date by more than 10 ms. Example:
						// stored 10:00:00.000, local 10:05:00.000 and remote 10:00:00.004 give a
						// local change only, so RemoteMustBeUpdated.
						var remoteItemModified = new DateTimeOffset(DateTime.SpecifyKind(item.LastModifiedDateRemoteUTC, DateTimeKind.Utc)) > synchedLocalItem.ModifiedDateRemote.AddMilliseconds(10); // allow 10 ms of difference -> rounded SQL sQLite TS)

						// Items in sync leave the loop through continue before output.Add, so the
						// caller gets no entry for them.
						if (!localItemModified && !remoteItemModified)
						{
							DocumentFactory.Instance.Logger.LogInfo("Repository.EvalLocalFullSynchStatus, CBSId = {0}, found.ModifiedDateLocal = {1}, found.ModifiedDateRemote = {2}, localItemModified = {3}, item.LastModifiedDateRemoteUTC = {4}, remoteItemModified = {5} -> 'Synchronized'", item.RemoteDBId, synchedLocalItem.ModifiedDateLocal.ToString(SynchLogTSFormat), synchedLocalItem.ModifiedDateRemote.ToString(SynchLogTSFormat), localItemModified, item.LastModifiedDateRemoteUTC.ToString(SynchLogTSFormat), remoteItemModified);
							// synchronized : do nothing
							continue;
						}
						else if (localItemModified && !remoteItemModified)
						{
							DocumentFactory.Instance.Logger.LogInfo("Repository.EvalLocalFullSynchStatus, CBSId = {0}, found.ModifiedDateLocal = {1}, found.ModifiedDateRemote = {2}, localItemModified = {3}, item.LastModifiedDateRemoteUTC = {4}, remoteItemModified = {5} -> 'RemoteMustBeUpdated'", item.RemoteDBId, synchedLocalItem.ModifiedDateLocal.ToString(SynchLogTSFormat), synchedLocalItem.ModifiedDateRemote.ToString(SynchLogTSFormat), localItemModified, item.LastModifiedDateRemoteUTC.ToString(SynchLogTSFormat), remoteItemModified);

							info.SynchStatus = ItemLocalSynchInfo.SynchStatusEnum.RemoteMustBeUpdated;
							// local edited only : remote lastModif unchanged)
						}
						else if (localItemModified & remoteItemModified)
						{
							DocumentFactory.Instance.Logger.LogInfo("Repository.EvalLocalFullSynchStatus, CBSId = {0}, found.ModifiedDateLocal = {1}, found.ModifiedDateRemote = {2}, localItemModified = {3}, item.LastModifiedDateRemoteUTC = {4}, remoteItemModified = {5} -> 'LocalAndRemoteBothEdited'", item.RemoteDBId, synchedLocalItem.ModifiedDateLocal.ToString(SynchLogTSFormat), synchedLocalItem.ModifiedDateRemote.ToString(SynchLogTSFormat), localItemModified, item.LastModifiedDateRemoteUTC.ToString(SynchLogTSFormat), remoteItemModified);
							// Both sides changed, so the entry is reported as a conflict and no
							// side is chosen here.
							info.SynchStatus = ItemLocalSynchInfo.SynchStatusEnum.LocalAndRemoteBothEdited;
							// synchro conflict remote and local = both edited : local modifDate <> local modifDateServer && modifiedDateInBaseRemote <> item.LastModifiedDateRemoteUTC
						}
						else // remote edited onLY
						{
							DocumentFactory.Instance.Logger.LogInfo("Repository.EvalLocalFullSynchStatus, CBSId = {0}, found.ModifiedDateLocal = {1}, found.ModifiedDateRemote = {2}, localItemModified = {3}, item.LastModifiedDateRemoteUTC = {4}, remoteItemModified = {5} -> 'LocalMustBeUpdated'", item.RemoteDBId, synchedLocalItem.ModifiedDateLocal.ToString(SynchLogTSFormat), synchedLocalItem.ModifiedDateRemote.ToString(SynchLogTSFormat), localItemModified, item.LastModifiedDateRemoteUTC.ToString(SynchLogTSFormat), remoteItemModified);
							// Reached only when the remote date moved past the tolerance and the
							// local date still equals the stored remote date.
							info.SynchStatus = ItemLocalSynchInfo.SynchStatusEnum.LocalMustBeUpdated;
						}

						// Entries for matched items carry both the local and remote ids plus the
						// copied collection links.
						output.Add(info);
					}
				}
			}

			// local items that have a remote id but were not found in the remote list anymore must be deleted locally
			if (localDocInfoList != null)
			{
				// Any local item with a remote id that no remote entry matched ends up here,
				// including every one of them when the snapshot list is null.
				foreach (var itemInfo in localDocInfoList)
				{
					if (!itemInfo.Processed)
					{
						DocumentFactory.Instance.Logger.LogInfo("Repository.EvalLocalFullSynchStatus, LocalDBId = {0} -> 'LocalMustBeDeleted'", itemInfo.Id);
						var info = new ItemLocalSynchInfo
						{
							LocalDBId = itemInfo.Id,
							SynchStatus = ItemLocalSynchInfo.SynchStatusEnum.LocalMustBeDeleted,
						};
						output.Add(info);
					}
				}
			}
			return output;
		}

		// TEST function
		// read ModifiedDate from database
		public static DateTimeOffset TestReadDate(LocalDatabaseManagement dbMngnt, int docId)
		{
			// Opens its own connection and closes it in finally, whether a value is returned or an
			// exception escapes.
			var dbConnection = dbMngnt.CreateDBConnection();
			try
			{
				dbConnection.OpenConnection();

				using (IDbCommand cmd = dbConnection.Connection.CreateCommand())
				{
					cmd.CommandText =
@"
select doc.id, doc.ModifiedDateRemote, doc.LastSynchTSRemote, doc.ModifiedDate, doc.CBSId
from Document as doc
where doc.id = @docId
";
					SQLQueryHelpers.AddValueParam(cmd, "@docId", docId);

					using (var rdr = cmd.ExecuteReader(CommandBehavior.SingleRow))
					{
						if (rdr.Read())
						{
							// Column 3 is ModifiedDate; a NULL there and a missing row both give
							// MinValue.
							if (rdr.IsDBNull(3))
							{
								return DateTimeOffset.MinValue;
							}
							else
							{
								return SQLQueryHelpers.ReadDateTimeOffsetFromReader(rdr, 3);
							}
						}
					}
				}
				return DateTimeOffset.MinValue;
			}
			finally
			{
				dbConnection.CloseConnection();
			}
		}

		private static void ReadSynchTSAndSynchInfoFromDBAndUpdateLocalSynchInfo(LocalDatabaseManagement dbMngnt, List<ItemLocalSynchInfo> output, ref DateTimeOffset lastSynchTSRemote, ref List<LocalItemInfo> localDocInfoList, int accountId, SynchSnapshot.KindEnum snapshotKind)
		{
			// The timestamp read and the item query share one connection, which is closed in
			// finally even if either throws.
			var dbConnection = dbMngnt.CreateDBConnection();
			try
			{
				dbConnection.OpenConnection();

				// get TS (last Synch TS Remote value should always exist => set in accuotn registration
				lastSynchTSRemote = ReadLastSynchTSRemoteFromDB(dbConnection.Connection, accountId, snapshotKind);

				// The columns match LocalItemInfo.CreateFromDBReader: 0 local id, 1
				// ModifiedDateRemote, 2 LastSynchTSRemote, 3 ModifiedDate, 4 CBSId.
				using (IDbCommand cmd = CreateGetSyncLocalDocOrCollSnapshotCmd(dbConnection.Connection, accountId, snapshotKind))
				{
					using (var rdr = cmd.ExecuteReader())
					{
						while (rdr.Read())
						{
							// if server ID is not set, item does not exist in server -> new local item
							if (rdr.IsDBNull(4))
							{
								// These entries go straight to output and never into
								// localDocInfoList, so the remote matching loop cannot pair them.
								var info = new ItemLocalSynchInfo()
									{
										LocalDBId = rdr.GetInt32(0),
										SynchStatus = ItemLocalSynchInfo.SynchStatusEnum.LocalIsNew
									};
								output.Add(info);
								DocumentFactory.Instance.Logger.LogInfo("Repository.ReadSynchTSAndSynchInfoFromDBAndUpdateLocalSynchInfo, LocalDBId = {0}, ModifiedDate (local) = {1} -> 'LocalIsNew'", info.LocalDBId, SQLQueryHelpers.ReadDateTimeOffsetFromReader(rdr, 3).ToString(SynchLogTSFormat));
							}
							else
							{
								// list of local documents to be used to check state of locals synchronized with remote (i.e. with cbsid)
								if (localDocInfoList == null)
								{
									// The list is created on first use, so it stays null rather
									// than empty when every row lacks a remote id.
									localDocInfoList = new List<LocalItemInfo>();
								}
								localDocInfoList.Add(LocalItemInfo.CreateFromDBReader(rdr));
							}
						}
					}
				}
			}
			finally
			{
				dbConnection.CloseConnection();
			}
		}

		// called after a successful snapshot that represents the latest snapshot. Write TS to database
		public static void SaveSynchTimestampFromSnapshot(LocalDatabaseManagement dbMngnt, int accountId, SynchSnapshot snapshot)
		{
			var dbConnection = dbMngnt.CreateDBConnection();
			try
			{
				dbConnection.OpenConnection();

				bool rowUpdated = false;

				// Tries to update the existing account row first; the changed-row count from
				// ExecuteNonQuery tells whether the row existed.
				using (IDbCommand cmd = dbConnection.Connection.CreateCommand())
				{
					cmd.CommandText = SetTSColumnFromSnapshotKind("update Account set {0} = @Value where CBSId = @AccountId", snapshot.Kind);
					SQLQueryHelpers.AddValueParam(cmd, "@AccountId", accountId);
					// Stored as an ISO 8601 round-trip string ("o"), the exact format
					// ReadLastSynchTSRemoteFromDB parses.
					SQLQueryHelpers.AddValueParam(cmd, "@Value", snapshot.SynchUTCTSRemote.ToString("o"));
					rowUpdated = cmd.ExecuteNonQuery() != 0;
				}

				if (!rowUpdated)
				{
					// some generic (set of) row(s) were not there -> try to insert
					using (IDbCommand cmd = dbConnection.Connection.CreateCommand())
					{
						// SQLite's insert or ignore skips the insert instead of raising an error
						// when the row conflicts with a constraint.
						cmd.CommandText = SetTSColumnFromSnapshotKind("insert or ignore into Account (CBSId, {0}) VALUES (@AccountId, @Value);", snapshot.Kind);
						SQLQueryHelpers.AddValueParam(cmd, "@AccountId", accountId);
						SQLQueryHelpers.AddValueParam(cmd, "@Value", snapshot.SynchUTCTSRemote.ToString("o"));
						cmd.ExecuteNonQuery();
					}
				}
			}
			finally
			{
				if (dbConnection != null) // should always be OK
				{
					dbConnection.CloseConnection();
				}
			}
		}

		// create standard command to retrieve local doc snapshot
		public static IDbCommand CreateGetSyncLocalDocOrCollSnapshotCmd(IDbConnection connection, int accountId, SynchSnapshot.KindEnum snapshotKind)
		{
			var command = connection.CreateCommand();
			// Both queries return the same five-column layout, so one reader method can parse
			// either.
			if (snapshotKind == SynchSnapshot.KindEnum.Document)
			{
				// The joins keep only documents linked to a collection of this account; group by
				// folds a document linked to several of them into one row.
				command.CommandText =
@"
select doc.id, doc.ModifiedDateRemote, doc.LastSynchTSRemote, doc.ModifiedDate, doc.CBSId
from Document as doc inner join
     CollDoc on CollDoc.Document = doc.id inner join
     Collection on Collection.id = CollDoc.collection
where Collection.CBSAccountId = @AccountId
group by doc.id, doc.ModifiedDateRemote, doc.LastSynchTSRemote, doc.ModifiedDate
";
			}
			else if (snapshotKind == SynchSnapshot.KindEnum.Collection)
			{
				// Column 2 is selected as NULL to keep the five-column layout of the document
				// query.
				command.CommandText =
@"
select id, ModifiedDateRemote, NULL, ModifiedDate, CBSId
from Collection
where Collection.CBSAccountId = @AccountId
";
			}
			SQLQueryHelpers.AddValueParam(command, "@AccountId", accountId);
			return command;
		}

		internal static DateTimeOffset ReadLastSynchTSRemoteFromDB(IDbConnection connection, int accountId,	SynchSnapshot.KindEnum snapshotKind)
		{
			string tsretrieved = null;
			using (IDbCommand cmd = connection.CreateCommand())
			{
				// The column name is formatted into the text because a parameter can only carry a
				// value; it comes from SetTSColumnFromSnapshotKind's two fixed names.
				cmd.CommandText = SetTSColumnFromSnapshotKind("select {0} from Account where CBSId = @AccountId;", snapshotKind);

				SQLQueryHelpers.AddValueParam(cmd, "@AccountId", accountId);
				object result = cmd.ExecuteScalar();
				// ExecuteScalar gives null when no account row matches and DBNull when the column
				// is empty; both return MinValue.
				if (result == null || DBNull.Value.Equals(result))
				{
					return DateTimeOffset.MinValue;
				}
				// The cast needs the column to hold text, and ParseExact with "o" throws
				// FormatException on any other layout.
				tsretrieved = (string)result;
			}
			return DateTimeOffset.ParseExact(tsretrieved, "o", null); // "o" :PatternRoundtripDateTimeUniversal : yyyy-MM-ddTHH:mm:ss.fffffffK
		}

		private static string SetTSColumnFromSnapshotKind(string genericQuery, SynchSnapshot.KindEnum kind)
		{
			// Maps the snapshot kind to the Account column that holds its timestamp; any other
			// kind throws LibraryCoreException.
			switch (kind)
			{
				case SynchSnapshot.KindEnum.Document:
					return string.Format(genericQuery, "DocLastSynchTSRemote");
				case SynchSnapshot.KindEnum.Collection:
					return string.Format(genericQuery, "CollDocLastSynchTSRemote");
				default:
					throw new LibraryCoreException(LibraryCoreException.ErrorCodes.ERR_UNKNOWN_SNAPSHOPKIND, kind.ToString());
			}
		}

		private static void CopyCollectionLinks(IEnumerable<RemoteSynchInfo.CollDocSynchInfo> input, List<ItemLocalSynchInfo.CollDocSynchInfo> target)
		{
			// Clearing first makes the copy replace rather than append, and a null input leaves
			// the target empty.
			target.Clear(); // there should be none here
			if (input != null)
			{
				foreach (var item in input)
				{
					target.Add(new ItemLocalSynchInfo.CollDocSynchInfo(item.CollectionId, item.CreationDateUTC));
				}
			}
		}

		/// <summary>
		/// Data struct for local items that are read from DB and converted to keep CBSId (document or collection only)
		/// </summary>
		private class LocalItemInfo
		{
			public int Id;
			public DateTimeOffset ModifiedDateLocal;
			public DateTimeOffset ModifiedDateRemote;
			public DateTimeOffset LastSynchTSRemote;
			/// <summary>
			/// Set by EvalLocalFullSynchStatus when a remote entry matches this item.
			/// </summary>
			public bool Processed = false;

			/// <summary>
			/// 0 when the column is NULL.
			/// </summary>
			public int CBSId;

			public static LocalItemInfo CreateFromDBReader(IDataReader rdr)
			{
				// Column indices follow the select order of
				// CreateGetSyncLocalDocOrCollSnapshotCmd.
				var output = new LocalItemInfo
				{
					Id = rdr.GetInt32(0),
					ModifiedDateLocal = SQLQueryHelpers.ReadDateTimeOffsetFromReader(rdr, 3),
					ModifiedDateRemote = SQLQueryHelpers.ReadDateTimeOffsetFromReader(rdr, 1), 
					LastSynchTSRemote = SQLQueryHelpers.ReadDateTimeOffsetFromReader(rdr, 2),
					CBSId = rdr.IsDBNull(4) ? 0 : rdr.GetInt32(4),
				};
				return output;
			}
		}
	}
}
