/*
 * Keeps a bindable list of navigation tree view models in step with an INavigationManager. Init
 * moves the event subscriptions from the old manager to the new one and rebuilds the list. After
 * that, a change to the settings' NavigationTreeDefinitionList rebuilds the list, a change to
 * CurrentNavigationTree only re-marks the current item, and retrieve errors go to SystemUIHandler.
 * A built list starts with a root "all videos" item, and every item gets the same root navigation
 * command.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Renmevik.Model.Session;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.ViewModel.Organizer.Resources;

namespace Renmevik.ViewModel.Organizer
{
	// ReSharper disable InconsistentNaming
	internal class NavigationTreeDefinitionListViewModel : ViewModelBase, INavigationTreeDefinitionListViewModel
	{
        #region Constructors
        /// <summary>
        /// Until Init runs, every field is null, so NavigationTreeDefinitionList returns null.
        /// </summary>
        public NavigationTreeDefinitionListViewModel()
        {
            m_navigationManager = null;
            m_navigateRootCommand = null;

            m_navigationTreeDefinitionViewModelList = null;
        }
        #endregion Constructors

        #region Public properties

        public ReadOnlyObservableCollection<INavigationTreeDefinitionViewModel> NavigationTreeDefinitionList
        {
            get
            {
                // Null means there is no list: either Init has not run, or the settings report no
                // navigation tree definition list.
                if (m_navigationTreeDefinitionViewModelList == null)
                    return null;

                // Each read wraps the current collection in a new read-only view. A rebuild
                // replaces the collection instead of editing it, and bindings pick up the new one
                // through the PropertyChanged raised for this property.
                return new ReadOnlyObservableCollection<INavigationTreeDefinitionViewModel>(
                    m_navigationTreeDefinitionViewModelList
                    );
            }
        }
        #endregion Public properties

        #region Public methods

        public void Init(INavigationManager navigationManager, ICommand navigateRootCommand)
        {
            // Detach from the previous manager first. Otherwise it would go on calling these
            // handlers, and calling Init again with the same manager would subscribe twice.
            if (m_navigationManager != null)
            {
                m_navigationManager.PropertyChanged -= OnNavigationManagerPropertyChanged;
                m_navigationManager.NavigationSettings.PropertyChanged -= OnNavigationSettingsPropertyChanged;
                m_navigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieveError -=
                    OnNavigationSettingsNavigationTreeDefinitionListRetrieveError;
            }

            m_navigationManager = navigationManager;

            // If the new manager is null, everything stays detached and the list is kept as it
            // was, because the rebuild below does nothing without a manager.
            if (m_navigationManager != null)
            {
                m_navigationManager.PropertyChanged += OnNavigationManagerPropertyChanged;
                m_navigationManager.NavigationSettings.PropertyChanged += OnNavigationSettingsPropertyChanged;
                m_navigationManager.NavigationSettings.NavigationTreeDefinitionListRetrieveError +=
                    OnNavigationSettingsNavigationTreeDefinitionListRetrieveError;
            }

            m_navigateRootCommand = navigateRootCommand;

            UpdateNavigationTreeDefinitionList();
        }
        #endregion Public methods

        #region Private methods

        private void UpdateNavigationTreeDefinitionList()
        {
            // A fresh collection is built and swapped in whole. For example, three definitions in
            // the settings give four items: the root item at index 0, then the definitions in
            // enumeration order.
            var navigationTreeDefinitionViewModelList = new ObservableCollection<INavigationTreeDefinitionViewModel>();

            // If there is no manager or no settings, the current list is kept and no change is
            // raised.
            if (m_navigationManager != null && m_navigationManager.NavigationSettings != null)
            {
                if (m_navigationManager.NavigationSettings.HasNavigationTreeDefinitionList)
                {
                    // Add root item in case it is not present in navigation tree list
                    navigationTreeDefinitionViewModelList.Add(
                        new NavigationTreeDefinitionRootViewModel(
                            OrganizerViewModelStrings.IDS_NAVIGATION_ALL_VIDEOS,
                            m_navigateRootCommand
                            )
                        );

                    // Add navigation tree list
                    foreach (NavigationTreeDefinition navigationTreeDefinition in
                        m_navigationManager.NavigationSettings.NavigationTreeDefinitionList
                        )
                    {
                        navigationTreeDefinitionViewModelList.Add(
                            new NavigationTreeDefinitionViewModel(
                                navigationTreeDefinition,
                                m_navigateRootCommand
                                )
                            );
                    }

                    m_navigationTreeDefinitionViewModelList = navigationTreeDefinitionViewModelList;

                    // The current-tree marks must be set again because every item in the new list
                    // is newly created.
                    UpdateNavigationTreeIndexListCurrentNavigationTree();
                }
                else
                {
                    m_navigationTreeDefinitionViewModelList = null;
                }

                // This is raised in both branches, so bindings re-read the property even when it
                // becomes null.
                RaisePropertyChanged("NavigationTreeDefinitionList");
            }
        }

        private void UpdateNavigationTreeIndexListCurrentNavigationTree()
        {
            if (m_navigationTreeDefinitionViewModelList != null && m_navigationManager != null)
            {
                foreach (NavigationTreeDefinitionViewModel navigationTreeDefinitionViewModel in
                    m_navigationTreeDefinitionViewModelList
                    )
                {
                    // An item is marked true when its definition is == to the manager's current
                    // tree, and false otherwise.
                    navigationTreeDefinitionViewModel.IsCurrentNavigationTree =
                        m_navigationManager.CurrentNavigationTree == navigationTreeDefinitionViewModel.NavigationTreeDefinition;
                }
            }
        }
        #endregion Private methods

        #region Events handling

        private void OnNavigationSettingsNavigationTreeDefinitionListRetrieveError(Exception exception)
        {
            // A null exception is ignored.
            if (exception != null)
                SystemUIHandler.ReportException(exception);
        }

        private void OnNavigationSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "NavigationTreeDefinitionList"))
            {
                UpdateNavigationTreeDefinitionList();
            }
        }

        private void OnNavigationManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change of current tree only updates the marks on the existing items and does not
            // rebuild the list.
            if (BindableObject.IsProperty(sender, e, "CurrentNavigationTree"))
            {
                UpdateNavigationTreeIndexListCurrentNavigationTree();
            }
        }
        #endregion Events handling

        #region Private members

        private ObservableCollection<INavigationTreeDefinitionViewModel> m_navigationTreeDefinitionViewModelList;
        private INavigationManager m_navigationManager;
        private ICommand m_navigateRootCommand;
		#endregion Private members
	}
	// ReSharper restore InconsistentNaming
}
