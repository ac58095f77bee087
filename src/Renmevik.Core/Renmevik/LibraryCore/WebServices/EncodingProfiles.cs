/*
 * Maps each EncodeProfileEnum value to a byte array, and can be serialized either as a data
 * contract collection or through ISerializable.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Dynamic;
using System.Runtime.Serialization;


namespace Renmevik.LibraryCore.WebServices
{
    /// <summary>
    /// ecoding profiles depending on the type
    /// </summary>
    [Serializable()]
    [CollectionDataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific",
        Name = "EncodingProfiles")]
    public class EncodingProfiles : Dictionary<EncodeProfileEnum, byte[]>, System.Runtime.Serialization.ISerializable
    {
        public EncodingProfiles() { }
        /// <summary>
        /// Deserialization constructor required by ISerializable; the base Dictionary rebuilds its
        /// entries from info, so this signature must stay.
        /// </summary>
        protected EncodingProfiles(System.Runtime.Serialization.SerializationInfo info,
                            System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand,
            SerializationFormatter = true)]

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only the dictionary's own entries are written here, so any field added to this class
            // would also have to be stored in info.
            base.GetObjectData(info, context);
        }

    }

}
