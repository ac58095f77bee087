using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// The export wrote its file into newMatch, which is now in the global cache.
	/// </summary>
	public delegate void ExportFinishedHandler(IPresenterItemMatch newMatch);
	public delegate void ExportCancelledHandler();
	/// <summary>
	/// LastError of the export view model tells why.
	/// </summary>
	public delegate void ExportFailedHandler();
}
