namespace Renmevik.ViewModel.Publisher
{
	/// <summary>
	/// An upload channel that hands out the manager of its status and rights.
	/// </summary>
	public interface IChannelManagerViewModelProvider
	{
		IChannelManagerViewModel ChannelManagerViewModel { get; }
	}
}
