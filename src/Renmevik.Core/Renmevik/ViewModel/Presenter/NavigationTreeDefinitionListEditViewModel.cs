/*
 * Keeps an editable working list of up to ten navigation tree definitions. The list is loaded as
 * deep copies from the navigation settings, and the selected item's definition is mirrored into a
 * shared edit view model. Add, remove, reorder and rename change only these copies; child view
 * models report dirtiness up into IsDirty, which enables Save and Cancel. Save sends every
 * definition that has at least one level back to the settings and stays frozen until the settings
 * raise their updated or error event. Cancel and Refresh reload from the settings. Init supplies
 * the presenter context that saving, reloading and IsUpdatingData use, so it must run before them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;

using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Presenter.Resources;


namespace Renmevik.ViewModel.Presenter
{
	public class NavigationTreeDefinitionListEditViewModel : ViewModelBase, INavigationTreeDefinitionListEditViewModel, IRefreshableViewModel, IServiceViewModel, IActivatableViewModel
	{
		#region -- Constructors -------------------------------------------------------------

		/// <summary>
		/// Only builds the empty lists, the edit view model and the command bindings; the presenter
		/// context stays null until Init.
		/// </summary>
		public NavigationTreeDefinitionListEditViewModel ()
		{
			m_presenterContext = null;
			m_userChannelRights = null;

			m_isUpdatingData = false;
			m_isActivated = false;
			m_isDirty = false;

			m_navigationTreeDefinitionVMList = new ObservableCollection<INavigationTreeDefinitionViewModel>();
			// Records every item this view model has subscribed to, because a Reset from Clear
			// carries no OldItems from which to unsubscribe.
			m_addedNavigationTreeDefinitionVMList = new ObservableCollection<INavigationTreeDefinitionViewModel>();
			m_selectedNavigationTreeDefinitionVM = null;
			m_navigationTreeDefinitionEditVM = new NavigationTreeDefinitionEditViewModel();

			InitCommandBindings();
		}

		#endregion


		#region -- Command "AddNavigationTreeDefinition" ------------------------------------

		/// <summary>
		/// The command objects are shared ones from PresenterCommands; InitCommandBindings attaches
		/// this instance's Execute and CanExecute handlers to them.
		/// </summary>
		public ICommand AddNavigationTreeDefinitionCommand
		{
			get
			{
				return PresenterCommands.AddNavigationTreeDefinitionCommand;
			}
		}


		private void AddNavigationTreeDefinition_Execute (object sender, ExecutedRoutedEventArgs e)
		{
			AddNavigationTreeDefinition();
		}


		private void AddNavigationTreeDefinition_CanExecute (object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanAddNavigationTreeDefinition;
		}

		#endregion


		#region -- Command "EditNavigationTreeDefinition" -----------------------------------

		public ICommand EditNavigationTreeDefinitionCommand
		{
			get
			{
				return PresenterCommands.EditNavigationTreeDefinitionCommand;
			}
		}


		private void EditNavigationTreeDefinition_Execute (object sender, ExecutedRoutedEventArgs e)
		{
			EditNavigationTreeDefinition();
		}


		private void EditNavigationTreeDefinition_CanExecute (object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanEditNavigationTreeDefinition;
		}

		#endregion


		#region -- Command "RemoveNavigationTreeDefinition" ---------------------------------

		public ICommand RemoveNavigationTreeDefinitionCommand
		{
			get
			{
				return PresenterCommands.RemoveNavigationTreeDefinitionCommand;
			}
		}


		private void RemoveNavigationTreeDefinition_Execute (object sender, ExecutedRoutedEventArgs e)
		{
			RemoveNavigationTreeDefinition();
		}


		private void RemoveNavigationTreeDefinition_CanExecute (object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanRemoveNavigationTreeDefinition;
		}

		#endregion


		#region -- Command "MoveUpNavigationTreeDefinition" ---------------------------------

		public ICommand MoveUpNavigationTreeDefinitionCommand
		{
			get
			{
				return PresenterCommands.MoveUpNavigationTreeDefinitionCommand;
			}
		}


		private void MoveUpNavigationTreeDefinition_Execute (object sender, ExecutedRoutedEventArgs e)
		{
			MoveUpNavigationTreeDefinition();
		}


		private void MoveUpNavigationTreeDefinition_CanExecute (object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanMoveUpNavigationTreeDefinition;
		}

		#endregion


		#region -- Command "MoveDownNavigationTreeDefinition" -------------------------------

		public ICommand MoveDownNavigationTreeDefinitionCommand
		{
			get
			{
				return PresenterCommands.MoveDownNavigationTreeDefinitionCommand;
			}
		}


		private void MoveDownNavigationTreeDefinition_Execute (object sender, ExecutedRoutedEventArgs e)
		{
			MoveDownNavigationTreeDefinition();
		}


		private void MoveDownNavigationTreeDefinition_CanExecute (object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanMoveDownNavigationTreeDefinition;
		}

		#endregion


		#region -- Command "SaveNavigationTreeDefinitionList" -------------------------------

		public ICommand SaveNavigationTreeDefinitionListCommand
		{
			get
			{
				return PresenterCommands.SaveNavigationTreeDefinitionListCommand;
			}
		}


		private void SaveNavigationTreeDefinitionList_Execute (object sender, ExecutedRoutedEventArgs e)
		{
			SaveNavigationTreeDefinitionList();
		}


		private void SaveNavigationTreeDefinitionList_CanExecute (object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanSaveNavigationTreeDefinitionList;
		}

		#endregion


		#region -- Command "CancelNavigationTreeDefinitionList" -----------------------------

		public ICommand CancelNavigationTreeDefinitionListCommand
		{
			get
			{
				return PresenterCommands.CancelNavigationTreeDefinitionListCommand;
			}
		}


		private void CancelNavigationTreeDefinitionList_Execute (object sender, ExecutedRoutedEventArgs e)
		{
			CancelNavigationTreeDefinitionList();
		}


		private void CancelNavigationTreeDefinitionList_CanExecute (object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanCancelNavigationTreeDefinitionList;
		}

		#endregion


		#region -- Property "NavigationTreeDefinitionVMList" --------------------------------

		public ObservableCollection<INavigationTreeDefinitionViewModel> NavigationTreeDefinitionVMList
		{
			get
			{
				return m_navigationTreeDefinitionVMList;
			}
		}


		/// <summary>
		/// Computed on each read, so callers that change the list raise its change notification by
		/// hand.
		/// </summary>
		public bool HasNavigationTreeDefinition
		{
			get
			{
				return m_navigationTreeDefinitionVMList.Count > 0;
			}
		}

		#endregion


		#region -- Property "SelectedNavigationTreeDefinitionVM" ----------------------------

		public INavigationTreeDefinitionViewModel SelectedNavigationTreeDefinitionVM
		{
			get
			{
				return m_selectedNavigationTreeDefinitionVM;
			}
			set
			{
				m_selectedNavigationTreeDefinitionVM = value;
				// Every item leaves inline rename mode whenever the selection is set, even to the
				// same item.
				ResetNavigationTreeDefinitionVMListEditing();
				// The edit view model works on the very definition object the item holds, so level
				// edits made there change the item's working copy directly. With no selection it
				// gets null and index 0.
				m_navigationTreeDefinitionEditVM.NavigationTreeDefinition = (value == null) ? null : value.NavigationTreeDefinition;
				m_navigationTreeDefinitionEditVM.NavigationTreeDefinitionIndex = (value == null) ? 0 : value.Index;
				m_navigationTreeDefinitionEditVM.ResetSelectedNavigationTreeLevel();

				RaisePropertyChanged("SelectedNavigationTreeDefinitionVM");
				RaiseCanExecuteChanged(RemoveNavigationTreeDefinitionCommand);
				RaiseCanExecuteChanged(EditNavigationTreeDefinitionCommand);
				RaiseCanExecuteChanged(MoveUpNavigationTreeDefinitionCommand);
				RaiseCanExecuteChanged(MoveDownNavigationTreeDefinitionCommand);
			}
		}

		#endregion


		#region -- Property "NavigationTreeDefinitionEditVM" --------------------------------

		public INavigationTreeDefinitionEditViewModel NavigationTreeDefinitionEditVM
		{
			get
			{
				return m_navigationTreeDefinitionEditVM;
			}
		}

		#endregion


		#region -- Property "IsEnabled" -----------------------------------------------------

		public bool IsEnabled
		{
			get
			{
				// Rights are loaded only by Activate while a current channel exists, so the list
				// stays disabled until then.
				if (m_userChannelRights == null)
				{
					return false;
				}

				return m_userChannelRights.CanDefineNavigationTree;
			}
		}

		#endregion


		#region -- Property "IsUpdatingData" ------------------------------------------------

		public bool IsUpdatingData
		{
			get
			{
				return m_isUpdatingData;
			}
			set
			{
				m_isUpdatingData = value;

				// Freezing raises FreezeContextChanged, and OnFreezeContextChanged turns the
				// combined freeze flags into IsFrozen.
				if (value)
				{
					m_presenterContext.FreezeManager.Freeze(FreezeContext.NavigationTreeDefinitionEditFrozen);
				}
				else
				{
					m_presenterContext.FreezeManager.Unfreeze(FreezeContext.NavigationTreeDefinitionEditFrozen);
				}

				RaisePropertyChanged("IsUpdatingData");
				// CanRefresh reads IsUpdatingData, so it has to be notified as well.
				RaisePropertyChanged("CanRefresh");
			}
		}

		#endregion


		#region -- Property "IsDirty" -------------------------------------------------------

		public bool IsDirty
		{
			get
			{
				return m_isDirty;
			}
			set
			{
				m_isDirty = value;

				// Clearing the list flag also clears the flags of the edit view model and of each
				// item, so all of them start clean together; setting true leaves the children as
				// they are.
				if (! m_isDirty)
				{
					m_navigationTreeDefinitionEditVM.IsDirty = false;

					foreach (INavigationTreeDefinitionViewModel navigationTreeDefinitionVM in m_navigationTreeDefinitionVMList)
					{
						navigationTreeDefinitionVM.IsDirty = false;
					}
				}

				RaisePropertyChanged("IsDirty");
				RaiseCanExecuteChanged(SaveNavigationTreeDefinitionListCommand);
				RaiseCanExecuteChanged(CancelNavigationTreeDefinitionListCommand);
			}
		}

		#endregion


		#region -- Property "CanAddNavigationTreeDefinition" --------------------------------

		public bool CanAddNavigationTreeDefinition
		{
			get
			{
				// With the limit of 10, a list of 9 can still grow and a list of 10 cannot.
				return (m_navigationTreeDefinitionVMList.Count < NAVIGATION_TREE_DEFINITION_LIST_MAX_COUNT);
			}
		}

		#endregion


		#region -- Property "CanEditNavigationTreeDefinition" -------------------------------

		public bool CanEditNavigationTreeDefinition
		{
			get
			{
				if (m_selectedNavigationTreeDefinitionVM == null)
				{
					return false;
				}

				// IndexOf gives -1 when the selected item is no longer in the list, which the
				// range check rejects.
				int index = m_navigationTreeDefinitionVMList.IndexOf(m_selectedNavigationTreeDefinitionVM);
				
				return ((index >= 0) && (index < m_navigationTreeDefinitionVMList.Count));
			}
		}

		#endregion


		#region -- Property "CanRemoveNavigationTreeDefinition" -----------------------------

		public bool CanRemoveNavigationTreeDefinition
		{
			get
			{
				if (m_selectedNavigationTreeDefinitionVM == null)
				{
					return false;
				}

				int index = m_navigationTreeDefinitionVMList.IndexOf(m_selectedNavigationTreeDefinitionVM);

				return ((index >= 0) && (index < m_navigationTreeDefinitionVMList.Count));
			}
		}

		#endregion


		#region -- Property "CanMoveUpNavigationTreeDefinition" -----------------------------

		public bool CanMoveUpNavigationTreeDefinition
		{
			get
			{
				if (m_selectedNavigationTreeDefinitionVM == null)
				{
					return false;
				}

				int index = m_navigationTreeDefinitionVMList.IndexOf(m_selectedNavigationTreeDefinitionVM);

				// Index 0 is excluded because the first item has nothing above it.
				return ((index > 0) && (index < m_navigationTreeDefinitionVMList.Count));
			}
		}

		#endregion


		#region -- Property "CanMoveDownNavigationTreeDefinition" ---------------------------

		public bool CanMoveDownNavigationTreeDefinition
		{
			get
			{
				if (m_selectedNavigationTreeDefinitionVM == null)
				{
					return false;
				}

				int index = m_navigationTreeDefinitionVMList.IndexOf(m_selectedNavigationTreeDefinitionVM);

				// Count - 1 excludes the last item; with 3 items, index 2 gives 2 < 2, which is
				// false.
				return ((index >= 0) && (index < m_navigationTreeDefinitionVMList.Count - 1));
			}
		}

		#endregion


		#region -- Property "CanSaveNavigationTreeDefinitionList" ---------------------------

		public bool CanSaveNavigationTreeDefinitionList
		{
			get
			{
				// Save and Cancel are both enabled only while there are unsaved changes.
				return IsDirty;
			}
		}

		#endregion


		#region -- Property "CanCancelNavigationTreeDefinitionList" -------------------------

		public bool CanCancelNavigationTreeDefinitionList
		{
			get
			{
				return IsDirty;
			}
		}

		#endregion


		#region -- Private Methods ----------------------------------------------------------

		/// <summary>
		/// Order matters: the context must be set before anything that freezes or reads settings.
		/// The list is still empty here, so selecting index 0 clears the selection. Loading the
		/// stored list happens later through Refresh or Cancel.
		/// </summary>
		public void Init (IPresenterContext presenterContext)
		{
			InitPresenterContext(presenterContext);

			m_navigationTreeDefinitionEditVM.Init();

			SetSelectedNavigationTreeDefinition(0);

			// These subscriptions are made after the initial selection, so that step raises no
			// dirty or name handling.
			m_navigationTreeDefinitionEditVM.PropertyChanged +=
				new PropertyChangedEventHandler(OnNavigationTreeDefinitionEditVMPropertyChanged);
			m_navigationTreeDefinitionVMList.CollectionChanged +=
				new NotifyCollectionChangedEventHandler(OnNavigationTreeDefinitionCollectionChanged);

		}


		/// <summary>
		/// Adding alone does not set IsDirty; the list becomes dirty once the edit view model or
		/// the new item reports itself dirty.
		/// </summary>
		public void AddNavigationTreeDefinition()
		{
			if (CanAddNavigationTreeDefinition)
			{		
				INavigationTreeDefinitionViewModel navigationTreeDefinitionVM = new NavigationTreeDefinitionViewModel();
				// Indexes are 1-based, so with 3 items the new one gets Index 4 while sitting at
				// position 3.
				navigationTreeDefinitionVM.Init(m_navigationTreeDefinitionVMList.Count + 1, new NavigationTreeDefinition());

				m_navigationTreeDefinitionVMList.Add(navigationTreeDefinitionVM);

				// Select the item just added
				SetSelectedNavigationTreeDefinition(m_navigationTreeDefinitionVMList.Count - 1);

				m_navigationTreeDefinitionEditVM.ResetSelectedNavigationTreeLevel();

				RaisePropertyChanged("NavigationTreeDefinitionVMList");
				RaisePropertyChanged("HasNavigationTreeDefinition");
				// The count may now have reached the limit of 10.
				RaiseCanExecuteChanged(AddNavigationTreeDefinitionCommand);
			}
		}


		public void EditNavigationTreeDefinition()
		{
			if (CanEditNavigationTreeDefinition)
			{
				m_selectedNavigationTreeDefinitionVM.IsEditing = true;
			}
		}


		public void RemoveNavigationTreeDefinition()
		{
			if (CanRemoveNavigationTreeDefinition)
			{
				// The position is taken before removal so it can pick the replacement selection
				// afterwards.
				int index = m_navigationTreeDefinitionVMList.IndexOf(m_selectedNavigationTreeDefinitionVM);
				
				m_navigationTreeDefinitionVMList.RemoveAt(index);
				// Renumbers the remaining items 1..n so the indexes have no gap.
				RefreshNavigationTreeDefinitionVMListIndexes();

				// Select the item that took the place of the deleted one (or the last one)
				SetSelectedNavigationTreeDefinition(index);

				m_navigationTreeDefinitionEditVM.ResetSelectedNavigationTreeLevel();

				RaisePropertyChanged("NavigationTreeDefinitionVMList");
				RaisePropertyChanged("HasNavigationTreeDefinition");
				RaiseCanExecuteChanged(AddNavigationTreeDefinitionCommand);

				// Set last, once the list, indexes and selection are all consistent.
				IsDirty = true;
			}
		}


		/// <summary>
		/// Swaps the definitions between neighbouring view models instead of moving the view
		/// models, so each slot keeps its Index and its event subscription. Example: at index 2,
		/// the definitions in slots 2 and 1 are exchanged and selection moves to slot 1; the
		/// selection setter then pushes the moved definition into the edit view model.
		/// </summary>
		public void MoveUpNavigationTreeDefinition()
		{
			if (CanMoveUpNavigationTreeDefinition)
			{
				int index = m_navigationTreeDefinitionVMList.IndexOf(m_selectedNavigationTreeDefinitionVM);

				// inversion between current item and the upper one
				NavigationTreeDefinition navigationTreeDefinition = m_selectedNavigationTreeDefinitionVM.NavigationTreeDefinition;
				m_navigationTreeDefinitionVMList[index].NavigationTreeDefinition = m_navigationTreeDefinitionVMList[index - 1].NavigationTreeDefinition;
				m_navigationTreeDefinitionVMList[index - 1].NavigationTreeDefinition = navigationTreeDefinition;

				SetSelectedNavigationTreeDefinition(index - 1);

				IsDirty = true;
			}
		}


		/// <summary>
		/// Mirror of MoveUp. Example: at index 0, slots 0 and 1 exchange definitions and slot 1
		/// becomes selected.
		/// </summary>
		public void MoveDownNavigationTreeDefinition()
		{
			if (CanMoveDownNavigationTreeDefinition)
			{
				int index = m_navigationTreeDefinitionVMList.IndexOf(m_selectedNavigationTreeDefinitionVM);

				// inversion between current item and the next one
				NavigationTreeDefinition navigationTreeDefinition = m_selectedNavigationTreeDefinitionVM.NavigationTreeDefinition;
				m_navigationTreeDefinitionVMList[index].NavigationTreeDefinition = m_navigationTreeDefinitionVMList[index + 1].NavigationTreeDefinition;
				m_navigationTreeDefinitionVMList[index + 1].NavigationTreeDefinition = navigationTreeDefinition;

				SetSelectedNavigationTreeDefinition(index + 1);

				IsDirty = true;
			}
		}


		public void SaveNavigationTreeDefinitionList()
		{
			// Freezes editing until the settings raise NavigationTreeDefinitionListUpdated or
			// NavigationTreeDefinitionListUpdateError, whose handlers clear it again.
			IsUpdatingData = true;

			NavigationTreeDefinitionList navigationTreeDefinitionList = new NavigationTreeDefinitionList();

			foreach (INavigationTreeDefinitionViewModel navigationTreeDefinitionVM in m_navigationTreeDefinitionVMList)
			{
				// Definitions with no levels, such as a freshly added one that was never edited,
				// are left out of the saved list.
				if (navigationTreeDefinitionVM.NavigationTreeDefinition.Levels.Count > 0)
				{
					// Stores the name as displayed, so a definition that was never renamed is
					// saved under its first level's text.
					navigationTreeDefinitionVM.NavigationTreeDefinition.Name = navigationTreeDefinitionVM.DisplayedName;
					navigationTreeDefinitionList.Add(navigationTreeDefinitionVM.NavigationTreeDefinition);
				}
			}

			m_presenterContext.NavigationManager.NavigationSettings.UpdateNavigationTreeDefinitionList(navigationTreeDefinitionList);

			m_navigationTreeDefinitionEditVM.ResetSelectedNavigationTreeLevel();
			// Cleared as soon as the request is sent; on success the update handler then reloads
			// the list from the settings.
			IsDirty = false;
		}


		public void CancelNavigationTreeDefinitionList()
		{
			// Throws away the working copies by rebuilding the list from the stored settings.
			GetNavigationTreeDefinitionList();

			m_navigationTreeDefinitionEditVM.ResetSelectedNavigationTreeLevel();
			IsDirty = false;
		}


		// IRefreshableViewModel interface implementation
		public bool CanRefresh
		{
			get
			{
				// A refresh is offered only while the tab is active and no save is pending.
				return (IsActivated && ! IsUpdatingData);
			}
		}


		public void Refresh()
		{
			// Refreshes the edit view model first; the reload then resets the selection and the
			// edit view model's definition.
			m_navigationTreeDefinitionEditVM.Refresh();
			CancelNavigationTreeDefinitionList();
		}
		// End of IRefreshableViewModel interface implementation


		// IActivatableViewModel interface implementation
		public bool IsActivated
		{
			get
			{
				return m_isActivated;
			}
		}


		public void Activate (bool isActive)
		{
			// Acts only on a real change of state.
			if (m_isActivated != isActive)
			{
				// The flag is set before the unsaved-changes check, so the check sees the tab as
				// inactive when deactivating and does nothing when activating.
				m_isActivated = isActive;
				m_navigationTreeDefinitionEditVM.Activate(isActive);

				CheckForUnsavedNavigationTreeDefinitionList();

				// Loaded after activation because InitUserChannelRights only does anything while
				// activated.
				InitUserChannelRights();

				RaisePropertyChanged("IsEnabled");
			}
		}
		// End of IActivatableViewModel interface implementation


		private void InitCommandBindings()
		{
			AddLocalCommandBinding(PresenterCommands.AddNavigationTreeDefinitionCommand, AddNavigationTreeDefinition_Execute, AddNavigationTreeDefinition_CanExecute);
			AddLocalCommandBinding(PresenterCommands.RemoveNavigationTreeDefinitionCommand, RemoveNavigationTreeDefinition_Execute, RemoveNavigationTreeDefinition_CanExecute);
			AddLocalCommandBinding(PresenterCommands.EditNavigationTreeDefinitionCommand, EditNavigationTreeDefinition_Execute, EditNavigationTreeDefinition_CanExecute);
			AddLocalCommandBinding(PresenterCommands.MoveUpNavigationTreeDefinitionCommand, MoveUpNavigationTreeDefinition_Execute, MoveUpNavigationTreeDefinition_CanExecute);
			AddLocalCommandBinding(PresenterCommands.MoveDownNavigationTreeDefinitionCommand, MoveDownNavigationTreeDefinition_Execute, MoveDownNavigationTreeDefinition_CanExecute);
			AddLocalCommandBinding(PresenterCommands.SaveNavigationTreeDefinitionListCommand, SaveNavigationTreeDefinitionList_Execute, SaveNavigationTreeDefinitionList_CanExecute);
			AddLocalCommandBinding(PresenterCommands.CancelNavigationTreeDefinitionListCommand, CancelNavigationTreeDefinitionList_Execute, CancelNavigationTreeDefinitionList_CanExecute);
		}


		private void InitPresenterContext (IPresenterContext presenterContext)
		{
			// The context is stored and three subscriptions are made: freeze changes, successful
			// list updates and update errors.
			Guard.ArgumentNull<IPresenterContext>("presenterContext", presenterContext);

			m_presenterContext = presenterContext;
			m_presenterContext.FreezeManager.FreezeContextChanged +=
				new FreezeContextChangedHandler(OnFreezeContextChanged);
			m_presenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListUpdated +=
				new NavigationTreeDefinitionListUpdatedHandler(OnNavigationTreeDefinitionListUpdated);
			m_presenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionListUpdateError +=
				new DataAccessorErrorHandler(OnNavigationTreeDefinitionListUpdateError);
		}


		private void GetNavigationTreeDefinitionList()
		{
			// Clear raises a Reset, and the collection handler then unsubscribes from every
			// earlier item.
			m_navigationTreeDefinitionVMList.Clear();

			if (m_presenterContext.NavigationManager.NavigationSettings.HasNavigationTreeDefinitionList)
			{
				foreach (NavigationTreeDefinition navigationTreeDefinition in m_presenterContext.NavigationManager.NavigationSettings.NavigationTreeDefinitionList)
				{
					NavigationTreeDefinition navigationTreeDefinitionCopy = new NavigationTreeDefinition();
					// The deep copy keeps edits on this screen out of the stored settings until
					// Save sends them.
					navigationTreeDefinition.DeepCopyTo(navigationTreeDefinitionCopy);

					INavigationTreeDefinitionViewModel navigationTreeDefinitionVM = new NavigationTreeDefinitionViewModel();
					// Count + 1 gives 1-based indexes: the first definition gets 1, the second 2,
					// and so on.
					navigationTreeDefinitionVM.Init(
						m_navigationTreeDefinitionVMList.Count + 1,
						navigationTreeDefinitionCopy);

					m_navigationTreeDefinitionVMList.Add(navigationTreeDefinitionVM);
				}
			}

			// With no stored list, this clears the selection and the edit view model's definition.
			SetSelectedNavigationTreeDefinition(0);

			RaisePropertyChanged("NavigationTreeDefinitionVMList");
			RaisePropertyChanged("HasNavigationTreeDefinition");
			RaiseCanExecuteChanged(AddNavigationTreeDefinitionCommand);
			RaiseCanExecuteChanged(SaveNavigationTreeDefinitionListCommand);
			RaiseCanExecuteChanged(CancelNavigationTreeDefinitionListCommand);
		}


		/// <summary>
		/// Example: removing the second of three items leaves indexes 1 and 3, which this turns
		/// into 1 and 2.
		/// </summary>
		private void RefreshNavigationTreeDefinitionVMListIndexes()
		{
			int index = 1;
			foreach (INavigationTreeDefinitionViewModel navigationTreeDefinitionVM in m_navigationTreeDefinitionVMList)
			{
				navigationTreeDefinitionVM.Index = index++;
			}
		}


		private void ResetNavigationTreeDefinitionVMListEditing()
		{
			foreach (INavigationTreeDefinitionViewModel navigationTreeDefinitionVM in m_navigationTreeDefinitionVMList)
			{
				navigationTreeDefinitionVM.IsEditing = false;
			}
		}


		/// <summary>
		/// Clamps the index to the last item and falls back to no selection. Example: index 5 with
		/// 3 items selects index 2; any index with an empty list, or a negative index, gives null.
		/// </summary>
		private void SetSelectedNavigationTreeDefinition (int index)
		{
			if ((index >= 0) && (m_navigationTreeDefinitionVMList.Count > 0))
			{
				index = System.Math.Min(index, m_navigationTreeDefinitionVMList.Count - 1);
				SelectedNavigationTreeDefinitionVM = m_navigationTreeDefinitionVMList[index];
			}
			else
			{
				SelectedNavigationTreeDefinitionVM = null;
			}
		}


		private void CheckForUnsavedNavigationTreeDefinitionList()
		{
			// Only when the tab is set to inactive:
			if (! IsActivated && IsDirty)
			{
				// Confirming saves the changes; declining reloads the stored list, which discards
				// them.
				if (SystemUIHandler.LocalShellHandler.Confirm(PresenterCommonViewModelStrings.IDS_ConfirmSaveNavigationTreeDefinitionList))
				{
					SaveNavigationTreeDefinitionList();
				}
				else
				{
					CancelNavigationTreeDefinitionList();
				}
			}
		}


		private void InitUserChannelRights()
		{
			// Rights are only ever replaced, never cleared, so an activation with no current
			// channel keeps the rights loaded earlier.
			if (IsActivated && m_presenterContext != null)
			{
				IPresenterItemChannel channel = m_presenterContext.LocationManager.GetCurrentChannel();

				if (channel != null)
				{
					m_userChannelRights = channel.UserChannelBond;
				}
			}
		}


		/// <summary>
		/// Keeps m_addedNavigationTreeDefinitionVMList in step with the item subscriptions. This
		/// class changes the list only through Add, RemoveAt and Clear, so Replace and Move have no
		/// case here.
		/// </summary>
		private void OnNavigationTreeDefinitionCollectionChanged (object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					if ((e.NewItems != null) && (e.NewItems.Count > 0))
					{
						foreach (NavigationTreeDefinitionViewModel navigationTreeDefinitionVM in e.NewItems)
						{
							navigationTreeDefinitionVM.PropertyChanged += new PropertyChangedEventHandler(OnNavigationTreeDefinitionPropertyChanged);

							m_addedNavigationTreeDefinitionVMList.Add(navigationTreeDefinitionVM);
						}
					}
					break;

				case NotifyCollectionChangedAction.Remove:
					if ((e.OldItems != null) && (e.OldItems.Count > 0))
					{
						foreach (NavigationTreeDefinitionViewModel navigationTreeDefinitionVM in e.OldItems)
						{
							navigationTreeDefinitionVM.PropertyChanged -= new PropertyChangedEventHandler(OnNavigationTreeDefinitionPropertyChanged);

							m_addedNavigationTreeDefinitionVMList.Remove(navigationTreeDefinitionVM);
						}
					}
					break;

				case NotifyCollectionChangedAction.Reset:
					// A Reset carries no OldItems, so the tracked list is what says which items to
					// unsubscribe.
					foreach (NavigationTreeDefinitionViewModel navigationTreeDefinitionVM in m_addedNavigationTreeDefinitionVMList)
					{
						navigationTreeDefinitionVM.PropertyChanged -= new PropertyChangedEventHandler(OnNavigationTreeDefinitionPropertyChanged);
					}

					m_addedNavigationTreeDefinitionVMList.Clear();
					break;

			}
		}


		private void OnNavigationTreeDefinitionListUpdated()
		{
			// Unfreezes, then reloads so the screen shows the list as saved, with definitions that
			// had no levels gone.
			IsUpdatingData = false;
			GetNavigationTreeDefinitionList();
		}


		private void OnNavigationTreeDefinitionListUpdateError (Exception e)
		{
			if (e != null)
			{
				SystemUIHandler.ReportException(e);
			}

			// Unfreezes after the error is shown; the working list is left as it is.
			IsUpdatingData = false;
		}


		private void OnNavigationTreeDefinitionEditVMPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			// When the selected definition's levels change, its displayed name may change too,
			// because an unrenamed definition is named after its first level.
			if (BindableObject.IsProperty(sender, e, "NavigationTreeLevelList"))
			{
				if (sender is NavigationTreeDefinitionEditViewModel)
				{
					m_selectedNavigationTreeDefinitionVM.RefreshDisplayedName();
					RaisePropertyChanged("NavigationTreeDefinitionVMList");
				}
			}
			else if (BindableObject.IsProperty(sender, e, "IsDirty"))
			{
				// Only a transition to dirty is passed up; the edit view model becoming clean does
				// not clear the list's flag.
				if (sender is NavigationTreeDefinitionEditViewModel && NavigationTreeDefinitionEditVM.IsDirty)
				{
					IsDirty = true;
				}
			}
		}


		private void OnNavigationTreeDefinitionPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			// Items become dirty through a rename in EditedName, which makes the whole list dirty.
			if (BindableObject.IsProperty(sender, e, "IsDirty"))
			{
				NavigationTreeDefinitionViewModel navigationTreeDefinitionVM = sender as NavigationTreeDefinitionViewModel;

				if (navigationTreeDefinitionVM != null && navigationTreeDefinitionVM.IsDirty)
				{
					IsDirty = true;
				}
			}
		}


		private void OnFreezeContextChanged (object sender, FreezeContextChangedArgs e)
		{
			// CombinedFreezeContext is a bit mask, and either a pending list operation or an
			// in-progress save is enough to freeze this view.
			int freezeContext = m_presenterContext.FreezeManager.CombinedFreezeContext;

			this.IsFrozen = ((((freezeContext & (int)FreezeContext.NavigationTreeDefinitionListOperationPending) != 0)) ||
							(((freezeContext & (int)FreezeContext.NavigationTreeDefinitionEditFrozen) != 0)));
		}


		#endregion


		#region -- Private Members ----------------------------------------------------------

		/// <summary>
		/// Upper bound on the number of definitions, checked by CanAddNavigationTreeDefinition.
		/// </summary>
		private const int NAVIGATION_TREE_DEFINITION_LIST_MAX_COUNT = 10;

		private IPresenterContext m_presenterContext;
		/// <summary>
		/// Stays null until an activation finds a current channel, which keeps IsEnabled false.
		/// </summary>
		private UserChannelRights m_userChannelRights;

		private bool m_isUpdatingData;
		private bool m_isActivated;
		private bool m_isDirty;

		private ObservableCollection<INavigationTreeDefinitionViewModel> m_navigationTreeDefinitionVMList;
		private ObservableCollection<INavigationTreeDefinitionViewModel> m_addedNavigationTreeDefinitionVMList;
		private INavigationTreeDefinitionViewModel m_selectedNavigationTreeDefinitionVM;
		/// <summary>
		/// Held as the concrete type because Init, Activate, Refresh and the sender checks in the
		/// property handler use it directly.
		/// </summary>
		private NavigationTreeDefinitionEditViewModel m_navigationTreeDefinitionEditVM;

		#endregion
	}
}
