/*
 * A data contract with no members, serialized as an empty element.
 */
using System.Runtime.Serialization;

namespace Renmevik.Library.Base
{
    [DataContract(Name = "KeywordWrapper", Namespace = "http://schemas.datacontract.org/2004/07/Renmevik.Library.Base")]
    public class KeywordWrapper
    {

    }
}
