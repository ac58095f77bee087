/*
 * Connects a header control to a presenter view model. Init gives the view model and command
 * bindings to the base control. It then passes the organizer's sub-view-models to the collection
 * context, search and navigation child controls, and finishes with SetDataContext.
 */
using System.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.Control.Organizer;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Control.Presenter
{
    public partial class PresenterHeader : DFUserControl
    {
        public PresenterHeader()
        {
            InitializeComponent();
        }

        public void Init(IPresenterViewModel presenterViewModel, CommandBindingCollection commandBindings)
        {
            base.Init(presenterViewModel, commandBindings);

            // Initialize the controls.
            if (presenterViewModel != null && presenterViewModel.OrganizerViewModel != null)
            {
                this.m_collectionContextControl.Init(presenterViewModel.OrganizerViewModel, commandBindings);
                this.m_searchControl.Init(presenterViewModel.OrganizerViewModel.SearchViewModel, commandBindings);
                // The search view model is passed on without a null check, but the navigation view
                // model gets its own check.
                if (presenterViewModel.OrganizerViewModel.NavigationViewModel != null)
                {
                    this.m_navigationTreeListBarControl.Init(presenterViewModel.OrganizerViewModel.NavigationViewModel, commandBindings);
                }
                else
                {
                    // Setting a local null DataContext stops the navigation bar from inheriting
                    // the header's data context when there is no navigation view model.
                    this.m_navigationTreeListBarControl.DataContext = null;
                }
            }

            // This runs even when the presenter or organizer view model is null, and then the
            // child controls are left untouched.
            base.SetDataContext();
        }
    }
}
