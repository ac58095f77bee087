using System.Windows.Controls;
using Renmevik.ViewModel.Organizer;
using Renmevik.Control.Common;
using System.Windows.Input;
using Renmevik.Common;

namespace Renmevik.Control.Organizer
{
    public partial class CollectionContextControl:DFUserControl
    {
        public CollectionContextControl()
        {
            InitializeComponent();
        }

 
        #region Public methods

        /// <summary>
        /// Init the control before the first time the data context is set
        /// </summary>
        /// <param name="organizerViewModel"></param>
        public void Init(IRemoteOrganizerViewModel organizerViewModel, CommandBindingCollection commandBindings)
        {
            // The view model and command bindings go to the base Init before the data context is
            // set, and that order is kept here.
            base.Init(organizerViewModel, commandBindings); 
            base.SetDataContext();
        }

        #endregion
    }
}
