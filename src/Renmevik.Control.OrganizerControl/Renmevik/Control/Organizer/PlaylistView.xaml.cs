/*
 * Shows the playlist header and the items of the current match playlist, and follows changes to
 * which playlist is current. Init initializes the header and the lister for a non-null model, then
 * stores the model and subscribes to its change notifications. After that, the handler
 * re-initializes the lister with GlobalCommandBindings whenever CurrentMatchPlaylistViewModel
 * changes to a non-null value.
 */
using System.Windows;
using System.Windows.Controls;
using Renmevik.Windows.Input;
using Renmevik.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Control.Organizer
{
    public partial class PlaylistView : DFUserControl
    {
        public PlaylistView()
        {
            InitializeComponent();
        }

        IPlaylistListViewModel m_playlistListViewModel;

        public void Init(IPlaylistListViewModel playlistListViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
        {
            base.Init(playlistListViewModel, commandBindings);

            if (playlistListViewModel != null)
            {
                m_playlistListHeaderControl.Init(playlistListViewModel, commandBindings);
                // With no current playlist the lister's DataContext is set to null, which also
                // keeps it from inheriting this view's data context.
                if (playlistListViewModel.CurrentMatchPlaylistViewModel != null)
                {
                    m_presenterItemListerControl.Init(playlistListViewModel.CurrentMatchPlaylistViewModel, commandBindings);
                }
                else
                    m_presenterItemListerControl.DataContext = null;
            }

            m_playlistListViewModel = playlistListViewModel;
            RegisterPlaylistListViewModelPropertyChange();
            SetDataContext();
        }

        private void RegisterPlaylistListViewModelPropertyChange()
        {
            if (m_playlistListViewModel != null)
            {
                ((System.ComponentModel.INotifyPropertyChanged)m_playlistListViewModel).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(playlistListViewModel_PropertyChanged);
            }
        }

        private void playlistListViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A change to a null current playlist is ignored, so the lister keeps its previous
            // model; only Init clears it.
            if (IsProperty(sender, e, "CurrentMatchPlaylistViewModel") &&
                m_playlistListViewModel.CurrentMatchPlaylistViewModel != null)
            {
                m_presenterItemListerControl.Init(m_playlistListViewModel.CurrentMatchPlaylistViewModel, GlobalCommandBindings);
            }
        }
    }
}
