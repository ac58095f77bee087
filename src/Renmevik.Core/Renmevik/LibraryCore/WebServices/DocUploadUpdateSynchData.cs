using System;
using System.Dynamic;
using System.Runtime.Serialization;
using Renmevik.Library.Base;

namespace Renmevik.LibraryCore.WebServices
{
    /// <summary>
    /// Every member uses a short wire name. The XML carries those names, so property renames are
    /// safe but attribute renames are not.
    /// </summary>
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific", Name = "duusd")]
    public class DocUploadUpdateSynchData
    {
        /// <summary>
        /// URl to access the document for remote uploading (files, filters, checksum, just the
        /// media files of the document ... basically everything not kept on the server)
        /// </summary>
        [DataMember(Name = "au")]
        public DCPReference AccessUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Id of the document on the server
        /// </summary>
        [DataMember(Name = "id")]
        public long CBSId
        {
            // Server-side document id. Zero is the default when the element is absent from the
            // payload.
            get;
            set;
        }

        /// <summary>
        /// Modified date on the server of the document when the record was retrieved
        /// </summary>
        [DataMember(Name = "md")]
        public DateTime ModifiedDateRemote
        {
            // Holds the modification date captured when the record was read. It is compared
            // against later server state, so it must not be refreshed locally.
            get;
            set;
        }

        /// <summary>
        /// String substituted when a new "remote" asset is added
        /// </summary>
        [DataMember(Name = "pr")]
        public string MediaRemappingPrefix
        {
            get;
            set;
        }

        /// <summary>
        /// Where the document media is supposed to be found according to the database
        /// </summary>
        [DataMember(Name = "rd")]
        public string DocMediaRootDir
        {
            get;
            set;
        }
    }
}
