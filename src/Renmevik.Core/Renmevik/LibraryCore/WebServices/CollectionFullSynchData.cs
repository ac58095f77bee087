using System;
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
	/// <summary>
	/// Full collection data from the remote side; member names are short aliases fixed by the
	/// contract.
	/// </summary>
	[DataContract(Namespace="http://schema.renmevik.com/2007/10/DCPSpecific", Name="CollectionFullSynchData")]
	public class CollectionFullSynchData
	{
		#region Public Properties

		[DataMember(Name="id")]     // alias Remote ID
		public long Id { get; set; }

		[DataMember(Name="na")]     // alias Remote Name
		public string Name { get; set; }

		[DataMember(Name="de")]     // alias Remote Description
		public string Description { get; set; }

		[DataMember(Name="ld")]     // alias Remote Long Description
		public string LongDescription { get; set; }

		[DataMember(Name="md")]     // alias Remote Modified Date
		public DateTime ModifiedDate { get; set; }

		[DataMember(Name="lu")]     // alias Remote Logo Url
		public string LogoUrl { get; set; }

		/// <summary>
		/// Keywords stay in the raw database format and are not parsed here.
		/// </summary>
		[DataMember(Name="rk")]     // alias Remote Keywords
		public string DBRawKeywords { get; set; }    // keywords information in persist-to-DB format

        #endregion
	}
}
