using System;
using System.Dynamic;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
    /// <summary>
    /// Kind travels only as the int "k". A document has the value 0 and a collection has the value
    /// 1.
    /// </summary>
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific", Name = "ss")]
    public class SynchSnapshot
    {
        // Single synch info.
        [DataMember(Name = "ko")]
        public RemoteSynchInfo Nothing
        {
            get;
            set;
        }

        // Synch info. for a collection
        [DataMember(Name = "si")]
        public RemoteSynchInfo[] SynchInfoList
        {
            get;
            set;
        }

        [DataMember(Name = "k")]
        public int KindForMarshall
        {
            get
            {
                // Enum order defines the wire value: Document is 0 and Collection is 1. Reordering
                // the members changes the meaning of existing data.
                return (int)Kind;
            }
            set
            {
                // Unchecked cast, so integers other than 0 and 1 are stored as undefined kinds.
                Kind = (KindEnum)value;
            }
        }


        // Document or collection to synch
        public KindEnum Kind
        {
            get;
            set;
        }

        // UTC time on server when the synch info. reference was taken
        [DataMember(Name = "t")]
        public DateTimeOffset SynchUTCTSRemote
        {
            // DateTimeOffset keeps the offset on the wire, unlike the UTC strings used by
            // RemoteSynchInfo.
            get;
            set;
        }

        // Document or collection
        public enum KindEnum
        {
            Document,
            Collection
        }
    }
}
