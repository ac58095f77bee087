using System.Windows;
using System.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Control.Organizer
{
	public partial class PlaylistListHeaderControl : DFUserControl
	{
		public PlaylistListHeaderControl()
		{
            InitializeComponent();
		}

		/// <summary>
		/// Only binds the header to the playlist list model; no extra wiring.
		/// </summary>
		public void Init(IPlaylistListViewModel playlistListViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
        {
			base.Init(playlistListViewModel, commandBindings);
            
			SetDataContext();
		}

		/// <summary>
		/// The playlist chosen in the list is shown; the selection that follows the current
		/// playlist, or the cleared one while unloaded, is left alone.
		/// </summary>
		private void PlaylistComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			IPlaylistListViewModel playlistListViewModel = DataContext as IPlaylistListViewModel;
			IMatchPlaylistViewModel matchPlaylistViewModel = ((ComboBox)sender).SelectedItem as IMatchPlaylistViewModel;
			if (playlistListViewModel != null && matchPlaylistViewModel != null && !playlistListViewModel.IsCurrentMatchPlaylistViewModel(matchPlaylistViewModel))
				playlistListViewModel.ShowPlaylist(matchPlaylistViewModel);
		}
	}
}
