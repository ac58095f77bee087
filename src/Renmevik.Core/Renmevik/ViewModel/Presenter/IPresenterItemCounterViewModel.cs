/*
 * Tracks two item counts, one for a navigation path and one for that path with a filter context,
 * each with its own show flag, plus flags for showing both or either. Store, Load and Has take the
 * same navigation path and document-target flag, so a caller can cache a path's count, check for
 * it and load it back. ClearCounter resets the counts.
 */
using Renmevik.Library.Base;
using System.ComponentModel;

namespace Renmevik.ViewModel.Presenter
{
	public interface IPresenterItemCounterViewModel : INotifyPropertyChanged
	{
		long NavigationPathPresenterItemCount { get; }
		bool ShowNavigationPathPresenterItemCount { get; }

		long FilterContextPresenterItemCount { get; }
		bool ShowFilterContextPresenterItemCount { get; }

		bool ShowNavigationPathAndFilterContextPresenterItemCount { get; }
		bool ShowNavigationPathOrFilterContextPresenterItemCount { get; }

		void UpdateFilterContextPresenterItemCount(NavigationPath navigationPath, FilterContext filterContext, long presenterItemCount, bool documentIsTarget);
		void UpdateNavigationPathPresenterItemCount(NavigationPath navigationPath, long presenterItemCount, bool documentIsTarget);

		void StoreNavigationPathPresenterItemCount(NavigationPath navigationPath, long presenterItemCount, bool documentIsTarget);
		void LoadNavigationPathPresenterItemCount(NavigationPath navigationPath, bool documentIsTarget);

		bool HasNavigationPathPresenterItemCount(NavigationPath navigationPath, bool documentIsTarget);

		void ClearCounter();
		void HideNavigationPathPresenterItemCountIfDoesNotMatch(NavigationPath navigationPath, bool documentIsTarget);
	}
}
