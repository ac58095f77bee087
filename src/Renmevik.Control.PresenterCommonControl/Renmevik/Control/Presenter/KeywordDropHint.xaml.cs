using System;
using System.Windows;
using System.Windows.Controls;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Interaction logic for KeywordDropHint.xaml
    /// </summary>
    public partial class KeywordDropHint : UserControl
    {
        /// <summary>
        /// Instanciate a new DropHint
        /// </summary>
        /// <param name="hint">Type of Hint (Add or Move)</param>
        public KeywordDropHint(DropHintEnum hint)
        {
            this.InitializeComponent();

            // Only one of the two icons is made visible; this assumes both start hidden in the
            // XAML.
            switch (hint)
            {
                case DropHintEnum.Add:
                    AddPicto.Visibility = Visibility.Visible;
                    break;
                case DropHintEnum.Move:
                    MovePicto.Visibility = Visibility.Visible;
                    break;
                default:
                    // Any other value shows the Add icon.
                    AddPicto.Visibility = Visibility.Visible;
                    break;
            }
        }
    }
}
