using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// The activation code the platform returns (CreateActivationResult.ActivationCode) and the device
	/// keeps (IActivationSettings.SerializedActivationCode), as Base64 of this contract: the
	/// DataContract form of an ActivationCodeData and its signature with the product's private RSA
	/// key (PKCS #1, SHA-256).
	/// </summary>
	[DataContract(Name = "ActivationCode", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
	public class ActivationCode
	{
		[DataMember(Name = "d", IsRequired = true, Order = 1)]
		public byte[] Data { get; set; }

		[DataMember(Name = "s", IsRequired = true, Order = 1)]
		public byte[] Signature { get; set; }
	}
}
