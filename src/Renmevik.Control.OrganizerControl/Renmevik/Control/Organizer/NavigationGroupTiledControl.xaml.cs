/*
 * Code-behind for the tiled navigation group layout, loading only its markup.
 */
using System.Windows.Controls;

namespace Renmevik.Control.Organizer
{
    public partial class NavigationGroupTiledControl : UserControl
    {
        public NavigationGroupTiledControl()
        {
            InitializeComponent();
        }
    }
}
