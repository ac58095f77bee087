using System;
using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
	/// <summary>
	/// ProductUpdateResult of the update service
	/// </summary>
	[DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "ProductUpdateResult")]
	public class ProductUpdateResult
	{
		/// <summary>
		/// The operation status (as a Int)
		/// </summary>
		[DataMember(Name = "os", IsRequired = true, Order = 1)] 
		public Int32 OperationStatusAsInt { get; set; }

		/// <summary>
		/// The product id
		/// </summary>
		[DataMember(Name = "pi", IsRequired = true, Order = 1)] 
		public Guid ProductId { get; set; }

		/// <summary>
		/// The version
		/// </summary>
		[DataMember(Name = "ve", IsRequired = true, Order = 1)] 
		public string Version { get; set; }

		/// <summary>
		/// The release date
		/// </summary>
		[DataMember(Name = "rd", IsRequired = true, Order = 1)] 
		public DateTime ReleaseDate { get; set; }

		/// <summary>
		/// The size in bytes
		/// </summary>
		[DataMember(Name = "sib", IsRequired = true, Order = 1)] 
		public Int64 SizeInBytes { get; set; }

		/// <summary>
		/// The url to install the latest product version.
		/// </summary>
		[DataMember(Name = "iu", IsRequired = true, Order = 1)] 
		public string InstallerUrl { get; set; }

		/// <summary>
		/// The url to release notes document.
		/// </summary>
		[DataMember(Name = "rnu", IsRequired = true, Order = 1)] 
		public string ReleaseNotesUrl { get; set; }

		/// <summary>
		/// The last known product version @MDS (customer version as well)
		/// </summary>
		[DataMember(Name = "lv", IsRequired = true, Order = 1)] 
		public string LatestVersion { get; set; }

		/// <summary>
		/// The operation status (OperationStatusEnum value).
		/// </summary>
		public ProductUpdateOperationStatusEnum OperationStatus
		{
			// An unknown status number maps to NotOk, so a new server status reads as a failure
			// until it is added here.
			get 
			{
				// Enum.GetValues boxes each member as the enum type; the int loop variable unboxes
				// it, which works because the underlying type is int.
				foreach (int value in Enum.GetValues(typeof(ProductUpdateOperationStatusEnum))) 
				{
					if (value.Equals(OperationStatusAsInt)) 
					{
						return (ProductUpdateOperationStatusEnum)value;
					}
				}
				// NoProductUpdate is only returned when the server sends 1; any value not listed
				// here becomes NotOk.
				return ProductUpdateOperationStatusEnum.NotOk;
			}
		}

		/// <summary>
		/// Gets string name from enum value
		/// </summary>
		/// <param name="status">operation status</param>
		/// <returns>string name</returns>
		public static string GetStringFromEnum(ProductUpdateOperationStatusEnum status)
		{
			// Returns null for a value that has no named member, such as a cast from an unknown
			// integer.
			return Enum.GetName(typeof (ProductUpdateOperationStatusEnum), status);
		}
	}
}
