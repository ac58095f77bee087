namespace Renmevik.Component.Media
{
	/// <summary>
	/// Configuration of the data source device selected by a data source device proxy.
	/// </summary>
	public interface IDataSourceDeviceConfiguration
	{
	}
}
