/*
 * Contract for the panel that hosts the match navigator and the filter edit set, switching between
 * selecting, managing and defining modes. Each mode has a command, a Can flag, an Is flag and an
 * Enter method. Visibility flags say which child is shown, and only managing and defining have
 * availability flags.
 */
using Renmevik.Model.Presenter;
using System.Windows.Input;

namespace Renmevik.ViewModel.Presenter
{
	public interface IMatchNavigatorAndFilterViewModel : System.ComponentModel.INotifyPropertyChanged, IFreezableViewModel, IEditableViewModel, IActivatableViewModel
	{
		ICommand EnterSelectingModeCommand { get; }
		ICommand EnterManagingModeCommand { get; }
		ICommand EnterDefiningModeCommand { get; }

		IMatchNavigatorViewModel MatchNavigatorViewModel { get; }
		IFilterEditSetViewModel FilterEditSetViewModel { get; }

		IPresenterItemMatch Match { get; set; }
		/// <summary>
		/// Mode uses the two-value public enum, whereas the Is flags describe three states.
		/// </summary>
		MatchNavigatorAndFilterModeEnum Mode { get; set; }

		bool CanEnterSelectingMode { get; }
		bool CanEnterManagingMode { get; }
		bool CanEnterDefiningMode { get; }

		bool IsMatchNavigatorVisible { get; }
		bool IsFilterEditSetVisible { get; }

		bool IsInSelectingMode { get; }
		bool IsInManagingMode { get; }
		bool IsInDefiningMode { get; }

		bool IsManagingModeAvailable { get; }
		bool IsDefiningModeAvailable { get; }

		void Init();
		void SetFilterSource(FilterSourceEnum filterSource);

		void EnterSelectingMode();
		void EnterManagingMode();
		void EnterDefiningMode();
	}
}
