using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// DFSWProductInfo (for request from DFSWPlayer only)
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "DFSWProductInfo")]
	public class DFSWProductInfo
	{
		// Example of OperatingSystem value: Microsoft Windows 6.1.7601 Service Pack 1 (build 7601), 64-bit Renmevik Edition
		private const string START_BUILD = "(build ";
		/// <summary>
		/// Searching for the trailing text rather than just the closing parenthesis stops at the
		/// end of the build number. "(build 7601), 64-bit" yields "7601".
		/// </summary>
		private const string END_BUILD = "), ";

	    /// <summary>
		/// The device id
		/// </summary>
		[DataMember(Name = "di", IsRequired = true, Order = 1)] 
		public string DeviceId { get; set; }

	    /// <summary>
		/// The product id
		/// </summary>
		[DataMember(Name = "pi", IsRequired = true, Order = 1)] 
		public Guid ProductId { get; set; }

	    /// <summary>
		/// The version
		/// </summary>
		[DataMember(Name = "ve", IsRequired = true, Order = 1)] 
		public String Version { get; set; }

	    /// <summary>
		/// The language
		/// </summary>
		[DataMember(Name = "la", IsRequired = true, Order = 1)] 
		public string Language { get; set; }

	    /// <summary>
		/// The operating system
		/// </summary>
		[DataMember(Name = "os", IsRequired = true, Order = 1)] 
		public string OperatingSystem { get; set; }

	    /// <summary>
		/// Gets the windows build number (7601 in the example above).
		/// </summary>
		public int WindowsBuild
		{
			get
			{
				try
				{
					// LastIndexOf returns -1 when the marker is missing, which makes the start
					// index 6 and gives a wrong substring; the parse and the catch below turn that
					// into -1.
					int startBuildNumber = OperatingSystem.LastIndexOf(START_BUILD) + START_BUILD.Length;
					int buildLength = OperatingSystem.LastIndexOf(END_BUILD) - startBuildNumber;
					int buidl;
					// A null OperatingSystem, a negative length or a non-numeric build all end in
					// -1 rather than an exception.
					if (Int32.TryParse(OperatingSystem.Substring(startBuildNumber, buildLength), out buidl))
					{
						return buidl;
					}
				}
				catch (Exception)
				{
				}

				return -1;
			}
		}
	}
}
