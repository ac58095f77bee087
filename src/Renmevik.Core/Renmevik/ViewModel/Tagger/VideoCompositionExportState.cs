/*
 * Export states: None is the zero value, followed by running and three end states.
 */
namespace Renmevik.ViewModel.Tagger
{
	public enum VideoCompositionExportState
	{
		None,
		Running,
		Finished,
		Cancelled,
		Failed
	}
}
