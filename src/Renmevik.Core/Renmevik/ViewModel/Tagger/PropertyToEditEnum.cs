/*
 * Selects which item text property an update targets: Name or Description.
 */
namespace Renmevik.ViewModel.Tagger
{
	public enum PropertyToEditEnum
	{
		Name,
		Description
	}
}
