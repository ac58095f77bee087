/*
 * Edits the ordered levels of a navigation tree definition through a fixed list of level slot view
 * models, one per possible level position. Init fills the slot list, and assigning the definition,
 * Activate, Refresh and each edit push the whole definition into every slot through
 * UpdateNavigationTreeLevels. Remove, move up and move down work on the definition's Levels at the
 * selected slot's position, then reselect, refresh the slots and set IsDirty. Changes to the slot
 * list subscribe or unsubscribe each slot's PropertyChanged, so a slot that reports HasBeenUpdated
 * becomes selected and marks the definition dirty.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

using Renmevik;

using Renmevik.Common;

using Renmevik.Library.Base;

using System.Collections.ObjectModel;


namespace Renmevik.ViewModel.Presenter
{
	/// <summary>
	/// The Definition of the TreeView for the Navigation
	/// </summary>
	public class NavigationTreeDefinitionEditViewModel : ViewModelBase, INavigationTreeDefinitionEditViewModel
	{
        /// <summary>
        /// Number of level slots Init creates; slot position i stands for Levels[i] of the
        /// definition.
        /// </summary>
        public const int NAVIGATION_TREE_LEVEL_MAX_COUNT = 5;

		/// <summary>
		/// The slot list starts empty and stays so until Init runs; the CollectionChanged handler
		/// is attached here so that slots added later by Init get subscribed.
		/// </summary>
		public NavigationTreeDefinitionEditViewModel() : base()
		{
			m_isActivated = false;
			m_isDirty = false;

			m_navigationTreeDefinition = null;
			m_navigationTreeDefinitionIndex = 0;

			m_navigationTreeLevelList = new ObservableCollection<INavigationTreeLevelViewModel>();
			m_addedNavigationTreeLevelList = new ObservableCollection<INavigationTreeLevelViewModel>();

			m_selectedNavigationTreeLevel = null;

			RegisterNavigationTreeLevelListEvents();

			InitCommandBindings();
		}

		/// <summary>
		/// The commands come from shared PresenterCommands; InitCommandBindings binds them locally,
		/// and their CanExecute handlers defer to the Can* properties below.
		/// </summary>
		public ICommand RemoveNavigationTreeLevelCommand
		{
			get
			{
				return PresenterCommands.RemoveNavigationTreeLevelCommand;
			}
		}

		private void RemoveNavigationTreeLevel_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			RemoveNavigationTreeLevel();
		}

		private void RemoveNavigationTreeLevel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.CanRemoveNavigationTreeLevel;
		}

		public ICommand MoveUpNavigationTreeLevelCommand
		{
			get
			{
				return PresenterCommands.MoveUpNavigationTreeLevelCommand;
			}
		}

		private void MoveUpNavigationTreeLevel_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			MoveUpNavigationTreeLevel();
		}

		private void MoveUpNavigationTreeLevel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.CanMoveUpNavigationTreeLevel;
		}

		public ICommand MoveDownNavigationTreeLevelCommand
		{
			get
			{
				return PresenterCommands.MoveDownNavigationTreeLevelCommand;
			}
		}

		private void MoveDownNavigationTreeLevel_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			MoveDownNavigationTreeLevel();
		}

		private void MoveDownNavigationTreeLevel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = this.CanMoveDownNavigationTreeLevel;
		}

		/// <summary>
		/// Replacing the definition refreshes every slot at once; a null value resets all slots
		/// instead of updating them.
		/// </summary>
		public NavigationTreeDefinition NavigationTreeDefinition
		{
			get
			{
				return m_navigationTreeDefinition;
			}

			set
			{
				m_navigationTreeDefinition = value;

				UpdateNavigationTreeLevels();

				RaisePropertyChanged("NavigationTreeDefinition");
			}
		}

		/// <summary>
		/// Only stored and announced; nothing else in this class reads it.
		/// </summary>
		public Int32 NavigationTreeDefinitionIndex
		{
			get
			{
				return m_navigationTreeDefinitionIndex;
			}

			set
			{
				m_navigationTreeDefinitionIndex = value;

				RaisePropertyChanged("NavigationTreeDefinitionIndex");
			}
		}

		public ObservableCollection<INavigationTreeLevelViewModel> NavigationTreeLevelList
		{
			get
			{
				return m_navigationTreeLevelList;
			}
		}

		/// <summary>
		/// Command availability depends on the selected slot's index, so every selection change
		/// re-queries all three commands.
		/// </summary>
		public INavigationTreeLevelViewModel SelectedNavigationTreeLevel
		{
			get
			{
				return m_selectedNavigationTreeLevel;
			}

			set
			{
				m_selectedNavigationTreeLevel = value;

				RaisePropertyChanged("SelectedNavigationTreeLevel");

				RaiseCanExecuteChanged(RemoveNavigationTreeLevelCommand);
				RaiseCanExecuteChanged(MoveUpNavigationTreeLevelCommand);
				RaiseCanExecuteChanged(MoveDownNavigationTreeLevelCommand);
			}
		}

		public bool ShowNavigationTreeLevelList
		{
			get
			{
				if (m_navigationTreeLevelList == null || m_navigationTreeLevelList.Count <= 0)
				{
					return false;
				}

				if (m_navigationTreeDefinition == null)
				{
					return false;
				}

				return true;
			}
		}

		public bool IsDirty
		{
			get
			{
				return m_isDirty;
			}

			set
			{
				m_isDirty = value;

				RaisePropertyChanged("IsDirty");
			}
		}

		/// <summary>
		/// The selected slot's position must map to an existing level; with 5 slots and 3 levels,
		/// selecting the fourth slot (index 3) gives false.
		/// </summary>
		public bool CanRemoveNavigationTreeLevel
		{
			get
			{
				if (!CheckNavigationTreeDefinitionEditor())
				{
					return false;
				}

				Int32 index = m_navigationTreeLevelList.IndexOf(m_selectedNavigationTreeLevel);

				return index >= 0 && index < m_navigationTreeDefinition.Levels.Count;
			}
		}

		/// <summary>
		/// A level may only swap with its predecessor when both have the same SearchSource; index 0
		/// never qualifies. With index 2 and Levels[1] of another source, the result is false.
		/// </summary>
		public bool CanMoveUpNavigationTreeLevel
		{
			get
			{
				if (!CheckNavigationTreeDefinitionEditor())
				{
					return false;
				}

				Int32 index = m_navigationTreeLevelList.IndexOf(m_selectedNavigationTreeLevel);

				if (index > 0 && index < m_navigationTreeDefinition.Levels.Count)
				{
					NavigationTreeDefinitionItem.SearchSourceEnum sourceI = m_navigationTreeDefinition.Levels[index].SearchSource;
					NavigationTreeDefinitionItem.SearchSourceEnum sourceIMinus1 = m_navigationTreeDefinition.Levels[index-1].SearchSource;

					if (sourceI.Equals(sourceIMinus1))
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// The last level (index Count - 1) has no successor, so it is excluded; the same
		/// SearchSource rule as moving up applies.
		/// </summary>
		public bool CanMoveDownNavigationTreeLevel
		{
			get
			{
				if (!CheckNavigationTreeDefinitionEditor())
				{
					return false;
				}

				Int32 index = m_navigationTreeLevelList.IndexOf(m_selectedNavigationTreeLevel);

				if (index >= 0 && index < m_navigationTreeDefinition.Levels.Count - 1)
				{
					NavigationTreeDefinitionItem.SearchSourceEnum sourceI = m_navigationTreeDefinition.Levels[index].SearchSource;
					NavigationTreeDefinitionItem.SearchSourceEnum sourceIPlus1 = m_navigationTreeDefinition.Levels[index + 1].SearchSource;

					if (sourceI.Equals(sourceIPlus1))
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Appends slots numbered 1 to NAVIGATION_TREE_LEVEL_MAX_COUNT without clearing, so a
		/// second call would double the list; Refresh clears first.
		/// </summary>
		public void Init()
		{
			for ( int i = 0; i < NAVIGATION_TREE_LEVEL_MAX_COUNT; i++)
			{
				INavigationTreeLevelViewModel viewModel = new NavigationTreeLevelViewModel();
				
                viewModel.Init(i+1);

				m_navigationTreeLevelList.Add(viewModel);
			}
		}

		/// <summary>
		/// After removal the same index is reselected, and SetSelectedNavigationTreeLevel clamps it
		/// to the last remaining level; removing index 2 of 3 levels selects index 1.
		/// </summary>
		public void RemoveNavigationTreeLevel()
		{
			if (CanRemoveNavigationTreeLevel)
			{
				Int32 index = m_navigationTreeLevelList.IndexOf(m_selectedNavigationTreeLevel);

				m_navigationTreeDefinition.Levels.RemoveAt(index);

				SetSelectedNavigationTreeLevel(index);

				UpdateNavigationTreeLevels();

				IsDirty = true;
			}
		}

		public void MoveUpNavigationTreeLevel()
		{
			if (CanMoveUpNavigationTreeLevel)
			{
				Int32 index = m_navigationTreeLevelList.IndexOf(m_selectedNavigationTreeLevel);

				// The level is deep-copied, removed and the copy inserted one place earlier, so
				// the moved level is a new object. For index 2 the copy lands at 1 and the former
				// Levels[1] shifts to 2.
				NavigationTreeDefinitionItem newItem = new Renmevik.Library.Base.NavigationTreeDefinitionItem();

				m_navigationTreeDefinition.Levels[index].DeepCopyTo(newItem);

				m_navigationTreeDefinition.Levels.RemoveAt(index);

				m_navigationTreeDefinition.Levels.Insert(index - 1, newItem);

				SetSelectedNavigationTreeLevel(index - 1);

				UpdateNavigationTreeLevels();

				IsDirty = true;
			}
		}

		public void MoveDownNavigationTreeLevel()
		{
			if (CanMoveDownNavigationTreeLevel)
			{
				Int32 index = m_navigationTreeLevelList.IndexOf(m_selectedNavigationTreeLevel);

				// Mirror of moving up: the copy is inserted at index + 1, pushing the former
				// successor down to index.
				NavigationTreeDefinitionItem newItem = new NavigationTreeDefinitionItem() ;
				
                m_navigationTreeDefinition.Levels[index].DeepCopyTo(newItem);

				m_navigationTreeDefinition.Levels.RemoveAt(index);

				m_navigationTreeDefinition.Levels.Insert(index + 1, newItem);

				SetSelectedNavigationTreeLevel(index + 1);

				UpdateNavigationTreeLevels();

				IsDirty = true;
			}
		}

		/// <summary>
		/// Selects the first slot; if the slot list is empty the selection becomes null.
		/// </summary>
		public void ResetSelectedNavigationTreeLevel()
		{
			SetSelectedNavigationTreeLevel(0);
		}

#region IRefreshableViewModel

		/// <summary>
		/// Refreshing is allowed only while activated.
		/// </summary>
		public bool CanRefresh
		{
			get
			{
				return IsActivated;
			}
		}

		public void Refresh()
		{
			// Refresh replaces the existing slots with a fresh set from Init.
			m_navigationTreeLevelList.Clear();
			Init();
			// Clear raises a Reset that unsubscribes the old slots; the slots added by Init are
			// subscribed through the Add events before being filled from the definition here.
			UpdateNavigationTreeLevels();
		}

#endregion

#region IActivatableViewModel
		
		public bool IsActivated
		{
			get
			{
				return m_isActivated;
			}
		}

		/// <summary>
		/// Re-pushes the current definition into the slots on every activation change, whether
		/// turning on or off.
		/// </summary>
		public void Activate(bool isActive)
		{
			m_isActivated = isActive;

			UpdateNavigationTreeLevels();
		}

#endregion

#region private

		private void InitCommandBindings()
		{
			AddLocalCommandBinding(PresenterCommands.RemoveNavigationTreeLevelCommand, RemoveNavigationTreeLevel_Execute, RemoveNavigationTreeLevel_CanExecute);
			AddLocalCommandBinding(PresenterCommands.MoveUpNavigationTreeLevelCommand, MoveUpNavigationTreeLevel_Execute, MoveUpNavigationTreeLevel_CanExecute);
			AddLocalCommandBinding(PresenterCommands.MoveDownNavigationTreeLevelCommand, MoveDownNavigationTreeLevel_Execute, MoveDownNavigationTreeLevel_CanExecute);
		}

		private void RegisterNavigationTreeLevelListEvents()
		{
			m_navigationTreeLevelList.CollectionChanged += OnNavigationTreeLevelListCollectionChanged;
		}

		/// <summary>
		/// Each slot receives the whole definition and picks its own level; with no definition the
		/// slots are reset and the command states are not re-queried, while
		/// ShowNavigationTreeLevelList is announced in both cases.
		/// </summary>
		private void UpdateNavigationTreeLevels()
		{
			if (m_navigationTreeLevelList == null)
			{
				throw new MemberNullException("m_navigationTreeLevelList");
			}

			if (m_navigationTreeDefinition != null)
			{
				for ( Int32 i = 0; i < m_navigationTreeLevelList.Count; i++)
				{
					m_navigationTreeLevelList[i].Update(m_navigationTreeDefinition);
				}

				RaisePropertyChanged("NavigationTreeLevelList");

				RaiseCanExecuteChanged(RemoveNavigationTreeLevelCommand);
				RaiseCanExecuteChanged(MoveUpNavigationTreeLevelCommand);
				RaiseCanExecuteChanged(MoveDownNavigationTreeLevelCommand);
			}
			else
			{
				for (Int32 i = 0; i < m_navigationTreeLevelList.Count; i++)
				{
					m_navigationTreeLevelList[i].Reset();
				}
			}

			RaisePropertyChanged("ShowNavigationTreeLevelList");
		}

        /// <summary>
        /// An index outside the slot list clears the selection; otherwise it is clamped to the last
        /// existing level, or to 0 without a definition. For index 4 with 2 levels, Min(4, Max(0,
        /// 1)) selects slot 1; with 0 levels slot 0 is chosen.
        /// </summary>
        private void SetSelectedNavigationTreeLevel(Int32 index) 
        {
			if (index >= 0 && index < m_navigationTreeLevelList.Count)
			{
				if (m_navigationTreeDefinition != null)
				{
					index = System.Math.Min(index, System.Math.Max(0, m_navigationTreeDefinition.Levels.Count - 1));
				}
				else
				{
					index = 0;
				}

				SelectedNavigationTreeLevel = m_navigationTreeLevelList[index];
			}
			else
			{
				SelectedNavigationTreeLevel = null;
			}
		}

		/// <summary>
		/// Shared precondition for the three commands: slots exist, one is selected and a
		/// definition is loaded.
		/// </summary>
		private bool CheckNavigationTreeDefinitionEditor()
		{
			if (m_navigationTreeLevelList == null || m_navigationTreeLevelList.Count <= 0)
			{
				return false;
			}

			if (m_selectedNavigationTreeLevel == null)
			{
				return false;
			}

			if (m_navigationTreeDefinition == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Add and Remove carry the affected slots, but Reset carries none, so
		/// m_addedNavigationTreeLevelList keeps the subscribed slots for unsubscribing them on
		/// Clear; other actions change no subscriptions.
		/// </summary>
		private void OnNavigationTreeLevelListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action.Equals(NotifyCollectionChangedAction.Add))
			{
				if (e.NewItems != null && e.NewItems.Count > 0)
				{
					foreach (NavigationTreeLevelViewModel viewModel in e.NewItems)
					{
						viewModel.PropertyChanged += OnNavigationTreeLevelPropertyChanged;

						m_addedNavigationTreeLevelList.Add(viewModel);
					}
				}
			}
			else if (e.Action.Equals(NotifyCollectionChangedAction.Remove))
			{
				if (e.OldItems != null && e.OldItems.Count > 0)
				{
					foreach (NavigationTreeLevelViewModel viewModel in e.OldItems)
					{
						viewModel.PropertyChanged -= OnNavigationTreeLevelPropertyChanged;

						m_addedNavigationTreeLevelList.Remove(viewModel);
					}
				}
			}
			else if (e.Action.Equals(NotifyCollectionChangedAction.Reset))
			{
				foreach (NavigationTreeLevelViewModel viewModel in m_addedNavigationTreeLevelList)
				{
					viewModel.PropertyChanged -= OnNavigationTreeLevelPropertyChanged;
				}

				m_addedNavigationTreeLevelList.Clear();
			}
		}

		/// <summary>
		/// Reacts only while HasBeenUpdated is true and then clears it, so the slot can flag a
		/// later edit and a notification of the cleared flag does nothing here.
		/// </summary>
		private void OnNavigationTreeLevelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "HasBeenUpdated"))
			{
				NavigationTreeLevelViewModel viewModel = sender as NavigationTreeLevelViewModel;

				if (viewModel != null && viewModel.HasBeenUpdated)
				{
					this.SelectedNavigationTreeLevel = viewModel;
					this.RaisePropertyChanged("NavigationTreeLevelList");

					viewModel.HasBeenUpdated = false;

					IsDirty = true;
				}
			}
		}

#endregion

#region private attributes

		private Boolean m_isActivated;

		private Boolean m_isDirty;

		/// <summary>
		/// Edited in place by the commands; null means nothing is loaded and all commands are
		/// disabled.
		/// </summary>
		private NavigationTreeDefinition m_navigationTreeDefinition;

		private Int32 m_navigationTreeDefinitionIndex;

		private ObservableCollection<INavigationTreeLevelViewModel> m_navigationTreeLevelList;

		/// <summary>
		/// Mirror of the slots whose PropertyChanged is currently subscribed.
		/// </summary>
		private ObservableCollection<INavigationTreeLevelViewModel> m_addedNavigationTreeLevelList;

		private INavigationTreeLevelViewModel m_selectedNavigationTreeLevel;

#endregion
	}
}
