using System.Windows.Controls;

namespace Renmevik.Control.Organizer
{
    public partial class PresenterItemTiledImageControl : UserControl
    {
        /// <summary>
        /// The item's thumbnail in a tiled card; added by the card in its second rendering step.
        /// </summary>
        public PresenterItemTiledImageControl()
        {
            InitializeComponent();
        }
    }
}
