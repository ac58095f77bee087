/*
 * Sorting view whose XAML layout loads on construction; Init then passes a sorting view model and
 * command bindings to the base control.
 */
using Renmevik.Control.Common;
using System.Windows.Input;
using Renmevik.ViewModel.Session;

namespace Renmevik.Control.Organizer
{
    public partial class SortingControl : DFUserControl
    {
        public SortingControl()
        {
            this.InitializeComponent();
        }

        public void Init(ISortingViewModel sortingViewModel, CommandBindingCollection commandBindings)
        {
            base.Init(sortingViewModel, commandBindings);
            // Runs after base.Init, so the data context is set only once the view model has been
            // handed over.
            SetDataContext();
        }
    }
}
