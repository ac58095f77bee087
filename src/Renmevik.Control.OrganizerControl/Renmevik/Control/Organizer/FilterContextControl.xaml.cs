/*
 * Shows the filter context, bound directly to the browsing view model that BrowsingHeader passes
 * in.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Renmevik.ViewModel.Organizer;
using Renmevik.Control.Common;

namespace Renmevik.Control.Organizer
{
    public partial class FilterContextControl : DFUserControl
    {
        public FilterContextControl()
        {
            InitializeComponent();
        }
          /// <summary>
          /// Unlike most sibling controls, this skips the base Init and SetDataContext;
          /// commandBindings goes unused, and a null model leaves DataContext null.
          /// </summary>
          public void Init(IBrowsingViewModel browsingViewModel, CommandBindingCollection commandBindings)
        {
            //HERE WE BIND THE VIEWMODEL
            this.DataContext = browsingViewModel;
        }
    }
}
