/*
 * WPF user control code-behind whose constructor only loads the control's markup-defined layout.
 */
using System.Windows.Controls;
using System.Windows;

namespace Renmevik.Control.Organizer
{
    public partial class PITSpecificMatchImageControl : UserControl
    {
        public PITSpecificMatchImageControl()
        {
            InitializeComponent();
        }
    }
}
