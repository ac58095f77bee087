/*
 * Carries a security token result whose status travels twice: as the enum member "os" and as the
 * integer "osai". OperationStatus is computed from OperationStatusAsInt, and its setter discards
 * incoming values, so the integer is the only stored status. OperationStatusFromInt is a stricter
 * mapping of the same integer. The class converts to and from Base64-encoded data-contract XML
 * like the other request and result types.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "CreateSecurityTokenResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class CreateSecurityTokenResult
    {
        [DataMember(Name = "st", IsRequired = true, Order = 1)]
        public Guid SecurityToken { get; set; }

        [Obsolete("Use OperationStatusAsInt or helper OperationStatusFromInt")]
        [DataMember(Name = "os", IsRequired = true, Order = 1)]
        public CreateSecurityTokenOperationStatusEnum OperationStatus
        {
            get
            {
                // Integers of 6 or less are cast directly. 7 becomes
                // ExternalLoginEmailIncorrectSyntax, and 8 or more become TokenInvalid. For
                // example, 9 reads as TokenInvalid.
                if (OperationStatusAsInt > 6)
                {
                    if (OperationStatusAsInt == 7)
                    {
                        return CreateSecurityTokenOperationStatusEnum.ExternalLoginEmailIncorrectSyntax;
                    }
                    else
                    {
                        return CreateSecurityTokenOperationStatusEnum.TokenInvalid;
                    }
                }
                else
                {
                    return (CreateSecurityTokenOperationStatusEnum)OperationStatusAsInt;
                }
            }
            // The empty private setter lets DataContractSerializer read "os" without error but
            // drops the value. On writing, "os" is emitted from the computed getter.
            private set { }
        }

        [DataMember(Name = "pd", IsRequired = false, Order = 2)]
        public bool IsPasswordDefined { get; set; }

        [DataMember(Name = "un", IsRequired = false, Order = 2)]
        public string UserName { get; set; }

        [DataMember(Name = "al", IsRequired = false, Order = 2)]
        public string AutomaticLoginId { get; set; }
        /// <summary>
        /// Order 3 and optional. If "osai" is absent it stays 0, so both status properties map from
        /// 0.
        /// </summary>
        [DataMember(Name = "osai", IsRequired = false, Order = 3)]
        public int OperationStatusAsInt { get; set; }

        public CreateSecurityTokenOperationStatusEnum OperationStatusFromInt
        {
            get
            {
                // Checks the integer against every defined enum value, so only defined values are
                // returned. Iterating as int relies on the enum's values unboxing to int.
                foreach (int val in Enum.GetValues(typeof(CreateSecurityTokenOperationStatusEnum)))
                {
                    if (val.Equals(OperationStatusAsInt))
                    {
                        return (CreateSecurityTokenOperationStatusEnum)val;
                    }
                }
                // Any integer with no matching member, say 42, gives TokenInvalid.
                return CreateSecurityTokenOperationStatusEnum.TokenInvalid;
            }
        }

        public static CreateSecurityTokenResult CreateFromSerializedString(string data)
        {
            using (MemoryStream stringStream = new System.IO.MemoryStream(Convert.FromBase64String(data)))
            {
                var WireSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(CreateSecurityTokenResult));
                // Returning inside the using block still disposes the stream after ReadObject
                // finishes.
                return (CreateSecurityTokenResult)WireSerializer.ReadObject(stringStream);
            }
        }

        public string WriteToSerializedString()
        {
            using (MemoryStream stringStream = new MemoryStream())
            {
                new System.Runtime.Serialization.DataContractSerializer(typeof(CreateSecurityTokenResult)).WriteObject(stringStream, this);
                return Convert.ToBase64String(stringStream.ToArray());
            }
        }
    }

}
