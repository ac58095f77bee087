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
        
	}
}
