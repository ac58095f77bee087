/*
 * Code-behind for the stacked navigation group layout; the constructor just loads its markup.
 */
using Renmevik.Windows.Controls;
using System.Windows.Controls;

namespace Renmevik.Control.Organizer
{
    public partial class NavigationGroupStackedControl : UserControl
    {
        public NavigationGroupStackedControl()
        {
            InitializeComponent();
        }
    }
}
