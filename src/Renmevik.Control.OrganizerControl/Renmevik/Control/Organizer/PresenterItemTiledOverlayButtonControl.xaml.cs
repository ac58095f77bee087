using System.Windows.Controls;

namespace Renmevik.Control.Organizer
{
    public partial class PresenterItemTiledOverlayButtonControl : UserControl
    {
        /// <summary>
        /// Transparent button over the image of a tiled card that presents the item; the card forwards its presses to the list.
        /// </summary>
        public PresenterItemTiledOverlayButtonControl()
        {
            InitializeComponent();
        }
    }
}
