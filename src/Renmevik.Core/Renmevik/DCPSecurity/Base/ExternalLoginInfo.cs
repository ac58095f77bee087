/*
 * Describes an external-provider login: the provider, the user's id and email, optional client app
 * info and an optional string dictionary of extra data. It converts to and from Base64-encoded
 * data-contract XML like the other login types. Two static helpers translate
 * ExternalLoginProviderEnum values to and from their member names.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "ExternalLoginInfo", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class ExternalLoginInfo
    {
        [DataMember(Name = "pn", IsRequired = true, Order = 1)]
        public ExternalLoginProviderEnum ProviderName { get; set; }

        [DataMember(Name = "ui", IsRequired = true, Order = 1)]
        public string UserId { get; set; }

        [DataMember(Name = "ue", IsRequired = true, Order = 1)]
        public string UserEmail { get; set; }
        
        [DataMember(Name = "cai", IsRequired = false, Order = 1)]
        public ClientAppInfo ClientAppInfo { get; set; }
        
        /// <summary>
        /// Order 2 and optional, so XML without "ed" reads back with ExtraData null.
        /// </summary>
        [DataMember(Name = "ed", IsRequired = false, Order = 2)]
        public IDictionary<string, string> ExtraData { get; set; }

        public static ExternalLoginInfo CreateFromSerializedString(string data)
        {
            ExternalLoginInfo result = null;
            // Throws on null or non-Base64 input. ReadObject also throws if "pn", "ui" or "ue" is
            // missing.
            using (System.IO.MemoryStream stringStream = new System.IO.MemoryStream(Convert.FromBase64String(data)))
            {
                var WireSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(ExternalLoginInfo));
                result = (ExternalLoginInfo)WireSerializer.ReadObject(stringStream);
            }
            return result;
        }

        public string WriteToSerializedString()
        {
            string resultDataString = null;
            using (System.IO.MemoryStream stringStream = new System.IO.MemoryStream())
            {
                var WireSerializer = new System.Runtime.Serialization.DataContractSerializer(typeof(ExternalLoginInfo));

                WireSerializer.WriteObject(stringStream, this);
                resultDataString = System.Convert.ToBase64String(stringStream.ToArray());
            }
            return resultDataString;
        }

        public static string GetStringFromEnum(ExternalLoginProviderEnum provider)
        {
            // Enum.GetName returns the member name, or null for a value that has no named member.
            return Enum.GetName(typeof(ExternalLoginProviderEnum), provider);
        }

        public static ExternalLoginProviderEnum? GetEnumFromString(string providerString)
        {
            ExternalLoginProviderEnum resultEnum;
            // ignoreCase is false, so a name differing only in letter case fails and yields null.
            // Enum.TryParse also accepts numeric strings and comma-separated names. Null, empty or
            // unknown text gives null.
            bool ret = Enum.TryParse<ExternalLoginProviderEnum>(providerString, false, out resultEnum);
            if (ret)
            {
                return resultEnum;
            }
            else
            {
                return null;
            }
        }
    }
}
