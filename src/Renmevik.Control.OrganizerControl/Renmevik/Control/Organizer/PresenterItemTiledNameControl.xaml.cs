using System.Windows.Controls;

namespace Renmevik.Control.Organizer
{
    public partial class PresenterItemTiledNameControl : UserControl
    {
        /// <summary>
        /// The item's name under the image of a tiled card; added by the card in its first rendering step.
        /// </summary>
        public PresenterItemTiledNameControl()
        {
            InitializeComponent();
        }
    }
}
