using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// One feature of an activation code: its value for this device and account, signed with the
	/// feature's private RSA key (PKCS #1, SHA-256) over "featureId|deviceId|accountId|value".
	/// </summary>
	[DataContract(Name = "ActivationFeature", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
	public class ActivationFeature
	{
		[DataMember(Name = "fi", IsRequired = true, Order = 1)]
		public Guid FeatureId { get; set; }

		[DataMember(Name = "v", IsRequired = true, Order = 1)]
		public Guid Value { get; set; }

		[DataMember(Name = "s", IsRequired = true, Order = 1)]
		public byte[] Signature { get; set; }
	}
}
