/*
 * The public mode has two values; the internal one has three.
 */
namespace Renmevik.ViewModel.Presenter
{
	public enum MatchNavigatorAndFilterModeEnum
	{
		Select,
		Assign,
	}

	public enum InternalMatchNavigatorAndFilterModeEnum
	{
		MatchNavigator,
		FilterManage,
		FilterDefine,
	}
}
