namespace Renmevik.Component.Media
{
	/// <summary>
	/// Encoding profile of a data output node.
	/// </summary>
	public interface IDataEncodingProfile : IEncodingProfile
	{
	}
}
