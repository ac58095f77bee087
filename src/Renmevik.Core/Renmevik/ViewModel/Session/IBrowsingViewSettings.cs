/*
 * Read-only paging settings for item browsing: page sizes and page-index counts per layout, plus
 * the list of selectable page sizes.
 */
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Session
{
	public interface IBrowsingViewSettings : ISettings
	{
		bool IsItemViewPaged { get; }

		long ItemPerPage_LargeLayout { get; }
		long ItemPerPage_SmallLayout { get; }
		long[] ItemPerPageList { get; }

		int PageIndexCount_LargeLayout { get; }
		int PageIndexCount_SmallLayout { get; }
	}
}
