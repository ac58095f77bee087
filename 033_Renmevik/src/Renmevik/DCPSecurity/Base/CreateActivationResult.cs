using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    [DataContract(Name = "CreateActivationResult", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
    public class CreateActivationResult
    {
        [DataMember(Name = "os", Order = 1, IsRequired = true)]
        public CreateActivationOperationStatusEnum OperationStatus { get; set; }

        /// <summary>
        /// The signed activation the client stores and verifies later.
        /// </summary>
        [DataMember(Name = "ac", Order = 2)]
        public string ActivationCode { get; set; }

        [DataMember(Name = "osai", Order = 3)]
        public int OperationStatusAsInt { get; set; }

        /// <summary>
        /// The status as its number says, CreateActivationNotOk for a number the enum lacks.
        /// </summary>
        public CreateActivationOperationStatusEnum OperationStatusFromInt
        {
            get
            {
                return System.Enum.IsDefined(typeof(CreateActivationOperationStatusEnum), OperationStatusAsInt)
                    ? (CreateActivationOperationStatusEnum)OperationStatusAsInt
                    : CreateActivationOperationStatusEnum.CreateActivationNotOk;
            }
        }
    }
}
