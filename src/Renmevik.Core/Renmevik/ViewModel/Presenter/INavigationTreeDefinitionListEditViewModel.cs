/*
 * Contract for editing the whole list of navigation tree definitions. Definitions can be added,
 * edited, removed and reordered, and the list is then saved or cancelled as a whole. Each action
 * pairs a command, a Can flag and a method. Init takes the presenter context, and IsUpdatingData,
 * IsEnabled and IsDirty describe the editor's state.
 */
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Renmevik.ViewModel.Presenter
{
	public interface INavigationTreeDefinitionListEditViewModel : IRefreshableViewModel
	{
		ICommand AddNavigationTreeDefinitionCommand { get; }
		ICommand EditNavigationTreeDefinitionCommand { get; }
		ICommand RemoveNavigationTreeDefinitionCommand { get; }
		ICommand MoveUpNavigationTreeDefinitionCommand { get; }
		ICommand MoveDownNavigationTreeDefinitionCommand { get; }
		ICommand SaveNavigationTreeDefinitionListCommand { get; }
		ICommand CancelNavigationTreeDefinitionListCommand { get; }

		ObservableCollection<INavigationTreeDefinitionViewModel> NavigationTreeDefinitionVMList { get; }
		/// <summary>
		/// Lets a view tell an empty list apart without counting NavigationTreeDefinitionVMList.
		/// </summary>
		bool HasNavigationTreeDefinition { get; }

		INavigationTreeDefinitionViewModel SelectedNavigationTreeDefinitionVM { get; set; }
		/// <summary>
		/// Get-only: callers read this single edit view model but cannot replace it, unlike the
		/// selected definition, which is settable.
		/// </summary>
		INavigationTreeDefinitionEditViewModel NavigationTreeDefinitionEditVM { get; }

		bool IsEnabled { get; }
		bool IsUpdatingData { get; set; }
		bool IsDirty { get; set; }

		bool CanAddNavigationTreeDefinition { get; }
		bool CanEditNavigationTreeDefinition { get; }
		bool CanRemoveNavigationTreeDefinition { get; }
		bool CanMoveUpNavigationTreeDefinition { get; }
		bool CanMoveDownNavigationTreeDefinition { get; }
		bool CanSaveNavigationTreeDefinitionList { get; }
		bool CanCancelNavigationTreeDefinitionList { get; }

		void Init(IPresenterContext presenterContext);

		void AddNavigationTreeDefinition();
		void EditNavigationTreeDefinition();
		void RemoveNavigationTreeDefinition();
		void MoveUpNavigationTreeDefinition();
		void MoveDownNavigationTreeDefinition();
		void SaveNavigationTreeDefinitionList();
		void CancelNavigationTreeDefinitionList();
	}
}
