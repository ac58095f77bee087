
namespace Renmevik.ViewModel.Media
{

	#region ILivePlayerViewModel

	/// <summary>
	/// Interface of the LivePlayerViewModel Class
	/// </summary>
	public interface ILivePlayerViewModel
	{

		#region Public Methods
		/// <summary>
		/// Enable the live mode: the user will be able to start and stop recording
		/// </summary>
		/// <param name="enable">is the live enabled or not</param>
		void EnableLiveMode(bool enable);

		/// <summary>
		/// Enable delayed live mode: Set the delay for delayed transmission 
		/// </summary>
		/// <param name="liveDelay">the delay in milliseconds</param>
		void SetLiveDelay(long liveDelay);
		#endregion Public Methods
	}
	#endregion //ILivePlayerViewModel

}
