/*
 * Code-behind for a XAML control built on DFUserControl; the constructor loads its markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Renmevik.Control.Player
{
    public partial class TestEnvControl : Renmevik.Control.Common.DFUserControl
    {
        public TestEnvControl()
        {
            InitializeComponent();
        }
    }
}
