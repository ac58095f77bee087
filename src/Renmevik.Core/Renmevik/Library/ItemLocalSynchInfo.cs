using System;
using System.Collections.Generic;

namespace Renmevik.Library
{
    /// <summary>
    /// This class stores the local info needed to perform a synchronisation
    /// </summary>
    public class ItemLocalSynchInfo
    {
        /// <summary>
        /// Standard ctor.
        /// </summary>
        public ItemLocalSynchInfo()
        {
            // CollectionLinks is never null after construction. SynchStatus is not set here, so it
            // starts at 0, which is LocalIsNew. RemoteDBId and LocalDBId start at 0.
            CollectionLinks = new List<CollDocSynchInfo>();
        }

        // PROPERTIES

        /// <summary>
        /// Gets or sets the remote db id for the document
        /// </summary>
        public long RemoteDBId { get; set; }

        /// <summary>
        /// Gets or sets the local Id for the document (it's the rowid identifier of the table, so a simple 'int')
        /// </summary>
        public int LocalDBId { get; set; }

        /// <summary>
        /// Synch status of a document
        /// </summary>
        public enum SynchStatusEnum
        {
            /// <summary>
            /// (Status Flag) Signals that the document has been added to local db but is not known to remote.
            /// </summary>
            LocalIsNew = 0,
            
            /// <summary>
            /// (Status Flag) Signals that the document is present on server but not on local system.
            /// </summary>
            RemoteIsNew = 1,
            
            /// <summary>
            /// (Status Flag) Signals that the document has been deleted on local side and must be deleted on server.
            /// </summary>
            LocalMustBeDeleted = 2,

            /// <summary>            
            /// (Status Flag) Signals that the document has been deleted on server side and must be deleted from local db.
            /// </summary>
            RemoteMustBeDeleted = 3,

            /// <summary>
            /// (Status Flag) Signals that the document metadata has been updated on local side and is asymmetric with server.
            /// </summary>
            LocalMustBeUpdated = 4,

            /// <summary>
            /// (Status Flag) Signals that the document metadata has been updated on server side and is asymmetric with local db.
            /// </summary>
            RemoteMustBeUpdated = 5,

            /// <summary>
            /// (Status Flag) Signals that the document metadata both local and remote have been updated and are asymmetric with the 
            /// so-called gold record.
            /// </summary>
            LocalAndRemoteBothEdited = 6,
        }
        
        /// <summary>
        /// Gets or sets the synch info
        /// </summary>
        public SynchStatusEnum SynchStatus { get; set; }

        /// <summary>
        /// Gets a list of ids of collections to which the document has been linked
        /// </summary>
        public List<CollDocSynchInfo> CollectionLinks { get; private set; }

        /// <summary>
        /// This stores information about a collection link, that is:
        /// what was it creation date, and remote id of the collection.
        /// </summary>
        public class CollDocSynchInfo
        {
            /// <summary>
            /// Standard ctor.
            /// </summary>
            public CollDocSynchInfo(long collId, DateTime creationDate)
            {
                // No id check is made, so 0 or a negative collection id is stored as given.
                RemoteCollectionId = collId;
                // The DateTime is stored as given, with Kind unchanged. The UTC in the property
                // name depends on the caller passing a UTC value.
                CreationDateUTC = creationDate;
            }

            /// <summary>
            /// Gets or sets the remote DB id of the collection
            /// </summary>
            public long RemoteCollectionId { get; set; }

            /// <summary>
            /// Gets or sets the local creation date for the collection link as recorded in the local db.
            /// </summary>
            public DateTime CreationDateUTC { get; set; }
        };        
    }
}
