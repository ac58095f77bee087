/*
 * Returns a receipt validation outcome as a status integer and an app store validation status.
 * OperationStatus maps the integer to ValidateReceiptOperationStatusEnum and falls back to
 * ValidateReceiptNotOk. The static helpers translate that enum to and from member names, using the
 * same fallback for failed parses.
 */
using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "ValidateReceiptResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class ValidateReceiptResult
    {
        [DataMember(Name = "os", IsRequired = true, Order = 1)]
        // see ValidateReceiptOperationStatusEnum
        public int OperationStatusAsInt { get; set; }
        /// <summary>
        /// Passed through as an integer, with no mapping in this class.
        /// </summary>
        [DataMember(Name = "vs", IsRequired = true, Order = 1)]
        public int AppStoreValidationStatus { get; set; }

        public ValidateReceiptOperationStatusEnum OperationStatus
        {
            get
            {
                // Scans the defined member values. Only an exact integer match returns that
                // member. For example, an undefined 57 falls through to ValidateReceiptNotOk.
                foreach (int val in Enum.GetValues(typeof(ValidateReceiptOperationStatusEnum)))
                {
                    if (val.Equals(OperationStatusAsInt))
                    {
                        return (ValidateReceiptOperationStatusEnum)val;
                    }
                }
                //If we don't find it return a safe value
                return ValidateReceiptOperationStatusEnum.ValidateReceiptNotOk;
            }
        }

        public static string GetStringFromEnum(ValidateReceiptOperationStatusEnum operationStatus)
        {
            // Returns null for a value with no named member.
            return Enum.GetName(typeof(ValidateReceiptOperationStatusEnum), operationStatus);
        }

        public static ValidateReceiptOperationStatusEnum GetEnumFromString(string operationStatus)
        {
            ValidateReceiptOperationStatusEnum resultEnum;
            // Matching is case-sensitive because ignoreCase is false. A numeric string such as
            // "57" parses even when no member has that value.
            bool ret = Enum.TryParse<ValidateReceiptOperationStatusEnum>(operationStatus, false, out resultEnum);
            if (ret)
            {
                return resultEnum;
            }
            else
            {
                // Null, empty or unrecognised text gives ValidateReceiptNotOk instead of throwing.
                return ValidateReceiptOperationStatusEnum.ValidateReceiptNotOk;
            }
        }
    }
}
