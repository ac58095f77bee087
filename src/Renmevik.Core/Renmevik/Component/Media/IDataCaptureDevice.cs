namespace Renmevik.Component.Media
{
	/// <summary>
	/// A capture device that records data streams (a data source device proxy).
	/// </summary>
	public interface IDataCaptureDevice : ICaptureDevice
	{
	}
}
