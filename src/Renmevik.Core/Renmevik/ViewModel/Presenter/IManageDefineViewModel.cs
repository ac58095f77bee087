/*
 * Switches a view model between managing and defining modes; each mode has a state flag and an
 * entry method.
 */
namespace Renmevik.ViewModel.Presenter
{
	public interface IManageDefineViewModel
	{
		bool IsInManagingMode { get; }
		bool IsInDefiningMode { get; }

		void EnterManagingMode();
		void EnterDefiningMode();
	}
}
