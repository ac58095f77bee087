namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// A video trimmer whose result is imported as a new match.
	/// </summary>
	public interface IVideoImporterViewModel : IVideoTrimmerViewModel
	{
	}
}
