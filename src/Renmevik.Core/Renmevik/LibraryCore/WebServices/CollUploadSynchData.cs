using System;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
	/// <summary>
	/// Local collection data sent on upload; the contract name and aliases must match the receiving
	/// service.
	/// </summary>
	[DataContract(Namespace="http://schema.renmevik.com/2007/10/DCPSpecific", Name="cusd")]
	public class CollUploadSynchData
	{
		#region Public Properties

		[DataMember(Name="na")]     // alias Name
		public string Name { get; set; }

		[DataMember(Name="cd")]     // alias Creation Date
		public DateTime CreationDate { get; set; }

		[DataMember(Name="cm")]     // alias Content Modif. Date
		public DateTime ModifiedDate { get; set; }

		[DataMember(Name="de")]     // alias Description
		public string Description { get; set; }

		[DataMember(Name="ld")]     // alias Long Description
		public string LongDescription { get; set; }

		/// <summary>
		/// Same "rk" alias as in CollectionFullSynchData but holding the upload format, not the
		/// database format.
		/// </summary>
		[DataMember(Name="rk")]     // alias Local Keywords
		public string DBRawKeywords { get; set; }    // keywords information in files-to-upload format

        #endregion
	}
}
