using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Renmevik.LibraryCore.WebServices;

namespace Renmevik.Library
{
	internal static class CollDocLinkSynchInfoExt
	{
		private const string SynchLogTSFormat = "yyyy-MM-ddTHH:mm:ss.fff";

		/// <summary>
		/// Compares document-to-collection links between the local database and a document
		/// snapshot, collecting links to create or delete on each side.
		/// </summary>
		public static CollDocLinkSynchInfoSet EvalLocalCollDocLinksSynchStatus(IDbConnection connection, int accountId, SynchSnapshot snapshot,int timeMsecJitter)
		{
			if (snapshot.Kind != SynchSnapshot.KindEnum.Document)
			{
				throw new InvalidOperationException("snapshot is not a document one");
			}

			// GET TS in DB (do it before TS modif later)
			var lastSynchTSRemote = ItemLocalSynchInfoExt.ReadLastSynchTSRemoteFromDB(connection, accountId, snapshot.Kind);

			// GET Local snapshot : for all accountId documents : with their doc CSBID and their doc.Coll
			var localDocAndCollInfo = GetLocalLinkSnapshot(connection, accountId);

			// prepare output
			var output = new CollDocLinkSynchInfoSet(snapshot.SynchUTCTSRemote);
			// With no synced local links nothing is reported, not even remote links that could be
			// new.
			if (localDocAndCollInfo == null || localDocAndCollInfo.Count == 0)
			{
				// no local link so get out of here : return empty sets - note that don't care about TS
				return output;
			}


			// for each remote item, check state
			if (snapshot.SynchInfoList != null && snapshot.SynchInfoList.Length != 0)
			{
				foreach (var remoteCollDocInfo in snapshot.SynchInfoList)
				{
					// find local doc info (if local doc is present) to compare doc+coll links
					if (localDocAndCollInfo.ContainsKey(remoteCollDocInfo.RemoteDBId))
					{
						var localCollInfo = localDocAndCollInfo[remoteCollDocInfo.RemoteDBId];
						// comparison of collection links
						if (remoteCollDocInfo.CollectionLinks != null)
						{
							foreach (var remoteCollInfo in remoteCollDocInfo.CollectionLinks)
							{
								// localCollInfo is keyed by collection CBSId, so this compares
								// remote ids on both sides.
								if (!localCollInfo.ContainsKey(remoteCollInfo.CollectionId))
								{
									// collections are not linked on both sides -> check creation date
									var remCollCreationDateUTCAsLocalUTC = DateTime.SpecifyKind(remoteCollInfo.CreationDateUTC, DateTimeKind.Utc);
									var lastSynchTSRemoteUtc = lastSynchTSRemote.UtcDateTime;
									// Unlike the item comparison, this margin uses the caller's
									// timeMsecJitter. A link created after the last sync is new
									// and added locally; an older one missing locally was removed
									// here and is deleted remotely.
									var remoteItemModified = DateTime.SpecifyKind(remoteCollInfo.CreationDateUTC, DateTimeKind.Utc) > lastSynchTSRemote.UtcDateTime.AddMilliseconds(timeMsecJitter); // allow some ms of difference -> rounded SQL sQLite TS)													
									DocumentFactory.Instance.Logger.LogInfo("CollDocLinkSynchInfoExt.EvalLocalCollDocLinksSynchStatus, remote link not found: docId = {0}, collId = {1}, remote TS = {2}, lastSynchTS = {3}, remoteIsNewer = {4}, jitter in msec = {5}", 
										remoteCollDocInfo.RemoteDBId, remoteCollInfo.CollectionId, remCollCreationDateUTCAsLocalUTC.ToString(SynchLogTSFormat), lastSynchTSRemoteUtc.ToString(SynchLogTSFormat), remoteItemModified, timeMsecJitter);

									
									if (remoteItemModified)
									{
										// Any entry of the document's dictionary gives the local
										// document id, since all entries share it.
										output.AddLocalToCreate(localCollInfo.First().Value.DocId, remoteCollInfo.CollectionId);
									}
									else
									{
										output.AddRemoteToDelete(remoteCollDocInfo.RemoteDBId, remoteCollInfo.CollectionId);
									}
								}
							}
						}
										
						// loop for false positive ?
						foreach (var localCollInfo_ in localCollInfo)
						{
							// A remote document with no links means every already synchronized local link of it is
							// deleted locally; never synchronized ones are created remotely.
							if (remoteCollDocInfo.CollectionLinks == null || remoteCollDocInfo.CollectionLinks.Count == 0)
							{
								if (!localCollInfo_.Value.HasModifiedDateRemote)
								{
									output.AddRemoteToCreate(localCollInfo_.Value.DocCBSId, localCollInfo_.Value.CollCBSId);
								}
								else
								{
									output.AddLocalToDelete(localCollInfo_.Value.DocId, localCollInfo_.Value.CollId);
								}
							}
							else
							{
								bool found = false;
								foreach (var remoteCollInfo in remoteCollDocInfo.CollectionLinks)
								{
									if (remoteCollInfo.CollectionId == localCollInfo_.Value.CollCBSId)
									{
										found = true;
									}
								}

								if (!found)
								{
									// local STILL joined to a remote collection that does not exist in the list anymore. Normal ?
									if (!localCollInfo_.Value.HasModifiedDateRemote)
									{
										// local items not synchronized yet (expected) -> create link remotely
										output.AddRemoteToCreate(localCollInfo_.Value.DocCBSId, localCollInfo_.Value.CollCBSId);

									}
									else
									{
										// local items is at least synchronized once -> links has been removed -> propagate change
										output.AddLocalToDelete(localCollInfo_.Value.DocId, localCollInfo_.Value.CollId);
									}
								}
							}
						}
					}
				}
			}

			// Check for items in remote list : locals not synchronized (newly added)
			var remoteDocWithLinkDocIds = new HashSet<long>();
			if (snapshot.SynchInfoList != null && snapshot.SynchInfoList.Length != 0)
			{
				// check if remote item has local items associated (already sync)
				foreach (var remoteCollDocInfo in snapshot.SynchInfoList)
				{
					remoteDocWithLinkDocIds.Add(remoteCollDocInfo.RemoteDBId);
				}
			}

			// look into local info that are not in remote list
			if (localDocAndCollInfo != null && localDocAndCollInfo.Count != 0)
			{
				foreach (var localDocAndItsCollInfoKVP in localDocAndCollInfo)
				{
					// Local documents absent from the snapshot have all their links queued for
					// remote creation.
					if (!remoteDocWithLinkDocIds.Contains(localDocAndItsCollInfoKVP.Key))
					{
						// local docs that are NOT YET synched cloud side (should be the newly added ones) (here the localDocSnapshot is not complete since we have not synched locally yet)
						foreach (var localItemLink in localDocAndItsCollInfoKVP.Value)
						{
							output.AddRemoteToCreate(localItemLink.Value.DocCBSId, localItemLink.Value.CollCBSId);
						}
					}
				}
			}
			return output;
		}

		// returns :  information on all local link between document (with remote index) with their collection also with their remote index
		private static IDbCommand CreateGetAllLinkInfoForAccountIdCmd(IDbConnection connection, int accountId)
		{
			var command = connection.CreateCommand();
			command.CommandText =
@"
select do.id, do.CBSId, co.id, co.CBSId, cd.ModifiedDateRemote, cd.CreationDate
from Collection as co inner join
     CollDoc as cd on cd.Collection = co.id inner join
     Document as do on do.id = cd.Document
where co.CBSAccountId = @AccountId
order by do.id
";
			SQLQueryHelpers.AddValueParam(command, "@AccountId", accountId);
			return command;
		}

		// returns dictionary on Doc remote id => list of coll synch info
		private static Dictionary<long, Dictionary<long, LocalItemInfo>> GetLocalLinkSnapshot(IDbConnection connection, int accountId)
		{
			Dictionary<long, Dictionary<long, LocalItemInfo>> output = null;
			using (IDbCommand cmd = CreateGetAllLinkInfoForAccountIdCmd(connection, accountId))
			{
				using (var rdr = cmd.ExecuteReader())
				{
					while (rdr.Read())
					{
						// read data : docID,  docCBSID,  collId, collCBSID
						var readInfo = LocalItemInfo.CreateFromDBReader(rdr);
						// links whose document or collection is not synched on cloud yet are skipped
						if (readInfo.DocCBSId != 0 && readInfo.CollCBSId != 0)
						{
							if (output == null)
							{
								output = new Dictionary<long, Dictionary<long, LocalItemInfo>>();
							}
							Dictionary<long, LocalItemInfo> colllist = null;
							if (!output.TryGetValue(readInfo.DocCBSId, out colllist))
							{
								colllist = new Dictionary<long, LocalItemInfo>();
								output.Add(readInfo.DocCBSId, colllist);
							}

							// Dictionary.Add throws if the same document and collection pair
							// occurs twice in CollDoc.
							colllist.Add(readInfo.CollCBSId, readInfo);
						}
					}
				}
			}
			return output;
		}

		// temp struct that holds data needed for local coll link synch data
		private class LocalItemInfo
		{
			public int DocId;
			public long DocCBSId;
			public int CollId;
			public long CollCBSId;
			public DateTimeOffset ModifiedDateLocal;
			/// <summary>
			/// Holds the reader helper's value when the column is null; HasModifiedDateRemote tells
			/// the cases apart.
			/// </summary>
			public DateTimeOffset ModifiedDateRemote; // can be null
			public bool HasModifiedDateRemote;
			public bool Processed = false;

			public static LocalItemInfo CreateFromDBReader(IDataReader rdr)
			{
				var output = new LocalItemInfo()
				{
					DocId = rdr.GetInt32(0),
					DocCBSId = rdr.IsDBNull(1) ? 0 : rdr.GetInt32(1),
					CollId = rdr.GetInt32(2),
					CollCBSId = rdr.IsDBNull(3) ? 0 : rdr.GetInt32(3),
					ModifiedDateRemote = SQLQueryHelpers.ReadDateTimeOffsetFromReader(rdr, 4),
					HasModifiedDateRemote = !rdr.IsDBNull(4),
					ModifiedDateLocal = SQLQueryHelpers.ReadDateTimeOffsetFromReader(rdr, 5),
				};

				return output;
			}
		}
	}
}
