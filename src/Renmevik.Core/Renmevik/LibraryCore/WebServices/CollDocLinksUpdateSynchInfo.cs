/*
 * Data-contract payload for syncing collection–document links: a remote sync timestamp plus two
 * link sets that SetLinks fills together and IsEmpty checks together.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific", Name = "cdlusi")]
    public class CollDocLinksUpdateSynchInfo
    {
        public CollDocLinksUpdateSynchInfo()
        {
            LinksToCreate = new CollDocLinksSet();
            LinksToDelete = new CollDocLinksSet();
        }

        #region Public Properties

        [DataMember(Name = "sts")]
        public DateTime LastSynchTSRemoteUtc { get; set; }

        [DataMember(Name = "ltd")]
        public CollDocLinksSet LinksToCreate { get; set; }

        [DataMember(Name = "ltc")]    
        public CollDocLinksSet LinksToDelete { get; set; }

        #endregion

        /// <summary>
        /// Takes the removal map first and the addition map second, opposite to the property order,
        /// so argument order matters at call sites.
        /// </summary>
        public void SetLinks(Dictionary<long, HashSet<long>> linksToRem, Dictionary<long, HashSet<long>> linksToAdd)
        {
            LinksToCreate.SetLinks(linksToAdd);
            LinksToDelete.SetLinks(linksToRem);
        }

        public bool IsEmpty()
        {
            // True only when neither set holds any document entry.
            return (LinksToCreate.LinksByDoc.Count == 0) && (LinksToDelete.LinksByDoc.Count == 0);
        }
    }
}
