/*
 * Builds the organizer screen from a remote organizer view model. The header always gets the
 * model, and for a non-null model the browsing, navigation and playlist sections each get their
 * sub-model, or a null DataContext when it is missing. The search model's global commands are then
 * added to the same command binding collection. Left button presses and releases on the dock panel
 * are passed to DFItemsControl with this control as the container.
 */
using System.Windows;
using System.Windows.Controls;
using Renmevik.Windows.Input;
using Renmevik.Windows.Controls;
using Renmevik.ViewModel.Organizer;
using Renmevik.Control.Common;

namespace Renmevik.Control.Organizer
{
    public partial class OrganizerControl : DFUserControl
    {
        public OrganizerControl()
        {
            InitializeComponent();
        }

        public void Init(IRemoteOrganizerViewModel organizerViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
        {
            base.Init(organizerViewModel, commandBindings);
            m_organizerHeader.Init(organizerViewModel, commandBindings);
            if (organizerViewModel != null)
            {
                //Browsing section
                var browsingViewModel = organizerViewModel.BrowsingViewModel as IBrowsingViewModel;
                // Because of the as cast, a browsing model that does not implement
                // IBrowsingViewModel is treated as missing. A locally set null DataContext also
                // stops the section from inheriting this control's data context.
                if (browsingViewModel != null)
                    m_browsingView.Init(browsingViewModel, commandBindings);
                else
                    m_browsingView.DataContext = null;

                //Navigation section
                if (organizerViewModel.NavigationViewModel != null)
                    m_navigationView.Init(organizerViewModel.NavigationViewModel, commandBindings);
                else
                    m_navigationView.DataContext = null;

                //Playlist section
                if (organizerViewModel.PlaylistListViewModel != null)
                    m_playlistView.Init(organizerViewModel.PlaylistListViewModel, commandBindings);
                else
                    m_playlistView.DataContext = null;

                //Search
                ICommandBinding searchCommandBinding = organizerViewModel.SearchViewModel as ICommandBinding;
                if (searchCommandBinding != null)
                    searchCommandBinding.AddGlobalCommandsTo(commandBindings);
            }
            SetDataContext();
        }

        private void DockPanel_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DFItemsControl.MouseLeftButtonDownFromContainer(this, e);
        }

        private void DockPanel_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DFItemsControl.MouseLeftButtonUpFromContainer(this, e);
        }
    }
}
