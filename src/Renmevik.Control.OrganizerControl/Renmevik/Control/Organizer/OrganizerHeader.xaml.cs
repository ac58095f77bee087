/*
 * Sets up the organizer header by passing the organizer view model and command bindings to the
 * base control. The same model goes to the embedded navigation context control, and then the
 * header sets its own data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Renmevik.Control.Organizer;
using Renmevik.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Presenter;
using Renmevik.Common;

namespace Renmevik.Control.Organizer
{
    public partial class OrganizerHeader : DFUserControl
    {
         public OrganizerHeader()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Init the control before the first time the data context is set
        /// </summary>
        /// <param name="organizerViewModel"></param>
        public void Init(IRemoteOrganizerViewModel organizerViewModel, CommandBindingCollection commandBindings)
        {
            base.Init(organizerViewModel, commandBindings);
            // NavigationContextControl.Init passes its argument to Guard.ArgumentNull, so the call
            // is made only with a non-null model.
            if (organizerViewModel != null)
            {
                m_navigationContextControl.Init(organizerViewModel, commandBindings);
            }
            // This runs after the child is initialised, the same order BrowsingHeader.Init
            // follows.
            base.SetDataContext();

        }
    }
}
