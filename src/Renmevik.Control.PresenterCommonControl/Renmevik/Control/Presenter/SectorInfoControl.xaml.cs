/*
 * Code-behind for a user control that only loads its XAML-defined content in the constructor.
 */
using System.Windows.Controls;

using Renmevik.Common;
using Renmevik.Windows;

using Renmevik.ViewModel.Media;

namespace Renmevik.Control.Presenter
{
    public partial class SectorInfoControl : UserControl
    {
        public SectorInfoControl()
        {
            InitializeComponent();
        }
    }
}
