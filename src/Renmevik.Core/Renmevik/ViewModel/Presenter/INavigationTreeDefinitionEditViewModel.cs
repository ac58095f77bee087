/*
 * Contract for editing one navigation tree definition as an ordered list of level view models with
 * a selected level. The selected level can be removed or moved up or down, and each action has a
 * command, a Can flag and a method. IsDirty can be set from outside, and the view refreshes
 * through IRefreshableViewModel.
 */
using Renmevik.Library.Base;
using Renmevik.ViewModel.Session;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Renmevik.ViewModel.Presenter
{
	public interface INavigationTreeDefinitionEditViewModel : IRefreshableViewModel
	{
		ICommand RemoveNavigationTreeLevelCommand { get; }
		ICommand MoveUpNavigationTreeLevelCommand { get; }
		ICommand MoveDownNavigationTreeLevelCommand { get; }

		NavigationTreeDefinition NavigationTreeDefinition { get; set; }
		int NavigationTreeDefinitionIndex { get; }
		ObservableCollection<INavigationTreeLevelViewModel> NavigationTreeLevelList { get; }
		INavigationTreeLevelViewModel SelectedNavigationTreeLevel { get; set; }
		bool ShowNavigationTreeLevelList { get; }
		bool IsDirty { get; set; }

		bool CanRemoveNavigationTreeLevel { get; }
		bool CanMoveUpNavigationTreeLevel { get; }
		bool CanMoveDownNavigationTreeLevel { get; }

		void Init();

		void RemoveNavigationTreeLevel();
		void MoveUpNavigationTreeLevel();
		void MoveDownNavigationTreeLevel();

		void ResetSelectedNavigationTreeLevel();
	}
}
