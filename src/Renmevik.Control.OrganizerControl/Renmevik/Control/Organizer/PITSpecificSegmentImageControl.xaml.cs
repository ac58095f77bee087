/*
 * WPF user control code-behind whose constructor only calls InitializeComponent to build its
 * markup-defined content.
 */
using System.Windows.Controls;
using System.Windows;

namespace Renmevik.Control.Organizer
{
    public partial class PITSpecificSegmentImageControl : UserControl
    {
        public PITSpecificSegmentImageControl()
        {
            InitializeComponent();
        }
    }
}
