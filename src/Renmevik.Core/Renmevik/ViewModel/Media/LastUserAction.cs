namespace Renmevik.ViewModel.Media
{
	/// <summary>
	/// This enumeration is used to generate the last user action
	/// In order to be able to generate the right state
	/// </summary>
	public enum LastUserAction
	{
		/// <summary>
		/// Enumeration representing nothing
		/// </summary>
		Nothing,
		/// <summary>
		/// recording is stopped without any other operation
		/// </summary>
		StopRecord,
		/// <summary>
		/// delete action
		/// </summary>
		Deleted,
	}
}
