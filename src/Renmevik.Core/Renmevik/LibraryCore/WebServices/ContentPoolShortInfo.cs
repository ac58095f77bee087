/*
 * Data-contract payload pairing a long identifier with a name, each backed by a private field and
 * serialized under one-letter member names.
 */
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{

    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific", Name = "cpsi")]
    public class ContentPoolShortInfo
    {
        private long m_id;
        [DataMember(Name = "n")]
        public long Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        private string m_name;
        [DataMember(Name = "i")]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
    }
}
