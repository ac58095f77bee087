namespace Renmevik.ViewModel.Session
{
    /// <summary>
    /// Define a generic interface for view model that can Refresh its content.
    /// </summary>
	public interface IRefreshableViewModel : IServiceViewModel
	{
        /// <summary>
        /// Gets a value indicating whether the view model can refresh its content.
        /// </summary>
        bool CanRefresh { get; }

        /// <summary>
        /// Performs the refresh of the view model content.
        /// </summary>
        void Refresh();
    }
}
