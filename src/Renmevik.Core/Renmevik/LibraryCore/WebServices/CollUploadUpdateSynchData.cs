/*
 * Data-contract payload carrying a single long identifier, serialized under the short member name
 * "id".
 */
using System.Runtime.Serialization;

namespace Renmevik.LibraryCore.WebServices
{
	[DataContract(Namespace="http://schema.renmevik.com/2007/10/DCPSpecific", Name="cuusd")]
	public class CollUploadUpdateSynchData
	{
		#region Public Properties

		[DataMember(Name="id")]     // alias Remote Artistics ID
		public long CBSId { get; set; }

        #endregion
	}
		
}
