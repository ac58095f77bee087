/*
 * Sets up the paged list of navigation groups and initializes each NavigationGroupControl as it
 * loads, handing it its DataContext as the group model along with the command bindings saved by
 * Init.
 */
using System.Windows;
using System.Windows.Controls;
using Renmevik.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Session;

namespace Renmevik.Control.Organizer
{
    public partial class NavigationGroupListerControl : DFUserControl
    {
        public NavigationGroupListerControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Saved by Init for the Loaded handler; it stays null if a group control loads before Init
        /// runs.
        /// </summary>
        System.Windows.Input.CommandBindingCollection m_commandBindings;

        public void Init(INavigationGroupListerViewModel navigationGroupListerViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
        {
            base.Init(navigationGroupListerViewModel, commandBindings);
            m_commandBindings = commandBindings;

            // The lister model must not be null here, because its PagingViewModel is read
            // directly.
            m_pagingControl.Init(navigationGroupListerViewModel.PagingViewModel, commandBindings);
            SetDataContext();
        }

        private void NavigationGroupControl_Loaded(object sender, RoutedEventArgs e)
        {
            var navigationGroupControl = sender as NavigationGroupControl;
            if (navigationGroupControl != null)
            {
                navigationGroupControl.InitFromDerivedLoaded(
                    navigationGroupControl.DataContext as INavigationGroupViewModel,
                    m_commandBindings);
            }
        }
    }
}
