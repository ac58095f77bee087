using System.Windows.Controls;
using Renmevik.ViewModel.Organizer;
using System.Windows;
using System.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.Common;

namespace Renmevik.Control.Organizer
{
    public partial class NavigationContextControl : DFUserControl
    {
        public NavigationContextControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Init the control before the first time the data context is set
        /// </summary>
        /// <param name="organizerViewModel"></param>
        public void Init(IRemoteOrganizerViewModel organizerViewModel, CommandBindingCollection commandBindings)
        {
            // Throws on a null view model, unlike the other header controls. The base Init is not
            // called, and the command bindings are not used.
            Guard.ArgumentNull("organizerViewModel", organizerViewModel);
            //HERE WE BIND THE VIEWMODEL
            this.DataContext = organizerViewModel;
            
        }
    }
}
