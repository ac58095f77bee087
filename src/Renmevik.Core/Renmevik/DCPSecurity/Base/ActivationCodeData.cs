using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// The signed part of an activation code: how often the device must ask again, until when it may
	/// work offline, and the features activated for it.
	/// </summary>
	[DataContract(Name = "ActivationCodeData", Namespace = "http://www.renmevik.com/2013/PlatformServices2013")]
	public class ActivationCodeData
	{
		[DataMember(Name = "rp", IsRequired = true, Order = 1)]
		public TimeSpan RefreshPeriod { get; set; }

		[DataMember(Name = "oe", IsRequired = true, Order = 1)]
		public DateTime OfflineUsageEndTime { get; set; }

		[DataMember(Name = "f", IsRequired = false, Order = 1)]
		public List<ActivationFeature> Features { get; set; }
	}
}
