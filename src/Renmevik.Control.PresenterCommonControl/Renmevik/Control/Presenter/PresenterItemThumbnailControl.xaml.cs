using System.Windows.Controls;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// The thumbnail of the presenter item of the DataContext; added by the item's specific
    /// control once it is shown.
    /// </summary>
    public partial class PresenterItemThumbnailControl : UserControl
    {
        public PresenterItemThumbnailControl()
        {
            InitializeComponent();
        }
    }
}
