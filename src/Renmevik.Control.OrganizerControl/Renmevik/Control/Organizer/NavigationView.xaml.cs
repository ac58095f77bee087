/*
 * Passes a navigation view model to the base initialization and to its group lister, then sets the
 * data context.
 */
using Renmevik.Windows.Controls;
using Renmevik.Windows.Input;
using System.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Control.Organizer
{
    public partial class NavigationView : DFUserControl
    {
        public NavigationView()
        {
            InitializeComponent();
        }

        public void Init(INavigationViewModel navigationViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
        {
            base.Init(navigationViewModel, commandBindings);
            // The lister reads its model's paging model directly, so it is initialized only when a
            // navigation model exists.
            if (navigationViewModel != null)
            {
                m_navigationGroupListerControl.Init(navigationViewModel.NavigationGroupListerViewModel, commandBindings);
            }
            SetDataContext();
        }
    }
}
