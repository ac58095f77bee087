namespace Renmevik.ViewModel.Presenter
{
	/// <summary>
	/// Values of the filter trees' ExpandCollapseAllFilterState (an int toggled between 0 and 1).
	/// </summary>
	public static class ExpandCollapseFilterState
	{
		public const int Expanded = 1;
	}

	public enum ExpandCollapseAllFilterStateType
	{
		CollapseAll = 0,
		ExpandAll = 1
	}
}
