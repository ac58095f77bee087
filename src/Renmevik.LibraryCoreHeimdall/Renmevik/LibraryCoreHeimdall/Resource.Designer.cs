#pragma warning disable 1591

namespace Renmevik.LibraryCoreHeimdall {
	/// <summary>
	///  This file was automatically generated and should not be edited.
	/// </summary>
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource
	{
	}
}
#pragma warning restore 1591
