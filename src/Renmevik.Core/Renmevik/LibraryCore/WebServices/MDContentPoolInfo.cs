using Renmevik.Library.Base;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Dynamic;
using System.Runtime.Serialization;


namespace Renmevik.LibraryCore.WebServices
{
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "MDContentPoolInfo")]
    public class MDContentPoolInfo
    {
        /// <summary>
        /// Id of the pool on the server
        /// </summary>
        [DataMember(Name = "Id")]
        public long Id
        {
            // Wire names are given explicitly and match the property names.
            get;
            set;
        }

        /// <summary>
        /// Name of the pool
        /// </summary>
        [DataMember(Name = "Name")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Url containing the logo (image) to be displayed in the pool name
        /// </summary>
        [DataMember(Name = "LogoUrl")]
        public string LogoUrl
        {
            // Stored as a plain string. Nothing here checks that it is a well-formed URL.
            get;
            set;
        }
    }
}
