using System;
using System.Collections.Generic;

namespace Renmevik.Library
{
    /// <summary>
    /// This class stores the set of operations needed to perform a full synchronization
    /// between a local collection instance and a remote collection.
    /// </summary>
    public class CollDocLinkSynchInfoSet
    {
        /// <summary>
        /// Standard ctor.
        /// </summary>
        public CollDocLinkSynchInfoSet(DateTimeOffset synchUTCTSRemote)
        {
            // All four maps exist from construction on and are never null. Keys are document ids;
            // values are collection ids.
            RemoteToCreate = new Dictionary<long, HashSet<long>>();
            RemoteToDelete = new Dictionary<long, HashSet<long>>();
            LocalToCreate = new Dictionary<int, HashSet<long>>();
            LocalToDelete = new Dictionary<int, HashSet<int>>();
            // The timestamp is stored exactly as passed, with no conversion to UTC.
            SynchUTCTSRemote = synchUTCTSRemote;
        }


        /// <summary>
        /// Adds a remote doc/collection pair to the set of pairs to be deleted.
        /// </summary>
        /// <param name="docId">Remote DB id of document.</param>
        /// <param name="collId">Remote DB id of collection.</param>
        public void AddRemoteToDelete(long docId, long collId)
        {
            // The set is created just before its first Add. Through these methods every key
            // therefore has a non-empty set. Repeating a pair leaves a single entry, since HashSet
            // ignores duplicates.
            if (!RemoteToDelete.ContainsKey(docId))
            {
                RemoteToDelete.Add(docId, new HashSet<long>());
            }
            RemoteToDelete[docId].Add(collId);
        }

        /// <summary>
        /// Adds a remote doc/collection pair to the set of pairs to be created.
        /// </summary>
        /// <param name="docId">Remote DB id of document to be linked.</param>
        /// <param name="collId">Remote DB id of collection to be linked.</param>
        public void AddRemoteToCreate(long docId, long collId)
        {
            if (!RemoteToCreate.ContainsKey(docId))
            {
                RemoteToCreate.Add(docId, new HashSet<long>());
            }
            RemoteToCreate[docId].Add(collId);
        }

        /// <summary>
        /// Adds a local doc/collection pair to the set of pairs to be deleted.
        /// </summary>
        /// <param name="docId">Local DB id of document.</param>
        /// <param name="collId">Local DB id of collection.</param>
        public void AddLocalToDelete(int docId, int collId)
        {
            if (!LocalToDelete.ContainsKey(docId))
            {
                LocalToDelete.Add(docId, new HashSet<int>());
            }
            LocalToDelete[docId].Add(collId);
        }

        /// <summary>
        /// Adds a local doc/collection pair to the set of pairs to be created.
        /// </summary>
        /// <param name="docId">Local DB id of document to be linked.</param>
        /// <param name="collId">Local DB id of collection to be linked.</param>
        public void AddLocalToCreate(int docId, long collId)
        {
            // Here the document id is an int but the collection id is a long, unlike
            // AddLocalToDelete where both are int. Keep the parameter types aligned with
            // LocalToCreate.
            if (!LocalToCreate.ContainsKey(docId))
            {
                LocalToCreate.Add(docId, new HashSet<long>());
            }
            LocalToCreate[docId].Add(collId);
        }

        // PROPERTIES

        /// <summary>
        /// Gets a dictionary of document ids pointing to a set of collections
        /// to which this document is to be linked on the remote side.
        /// </summary>
        public Dictionary<long, HashSet<long> > RemoteToCreate { get; private set; }

        /// <summary>
        /// Gets a dictionary of document ids pointing to a set of collections
        /// to which this document is to be unlinked on the remote side.
        /// </summary>
        public Dictionary<long, HashSet<long> > RemoteToDelete { get; private set; }

        /// <summary>
        /// Gets a dictionary of document ids pointing to a set of collections
        /// to which this document is to be linked on the local side.
        /// </summary>
        public Dictionary<int, HashSet<long> > LocalToCreate { get; private set; }

        /// <summary>
        /// Gets a dictionary of document ids pointing to a set of collections
        /// to which this document is to be unlinked on the local side.
        /// </summary>
        public Dictionary<int, HashSet<int>> LocalToDelete { get; private set; }

        /// <summary>
        /// Gets the UTC timestamp the server reported to the client BEFORE the (dict) collection change list was computed
        /// </summary>
        public DateTimeOffset SynchUTCTSRemote { get; private set; } 
    }
}
