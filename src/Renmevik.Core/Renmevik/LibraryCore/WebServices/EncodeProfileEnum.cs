/*
 * Defines the encode profiles as short-backed values 0 to 2, serialized by data contract under the
 * names Download, StreamingPreview and ProgressivePreview.
 */
using System;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
    [Serializable]
    [DataContract(Namespace = "http://schema.renmevik.com/2007/10/DCPSpecific")]
    public enum EncodeProfileEnum : short
    {
        [EnumMember(Value = "Download")] Download = 0,
        [EnumMember(Value = "StreamingPreview")] StreamingPreview = 1,
        [EnumMember(Value = "ProgressivePreview")] ProgressivePreview = 2
    }
}
