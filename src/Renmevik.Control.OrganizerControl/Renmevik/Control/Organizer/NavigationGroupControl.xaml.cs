/*
 * Displays one navigation group, choosing between a stacked and a tiled data template from the
 * view model's ShowNameRightThumbnail flag. InitFromDerivedLoaded stores the model and passes it
 * to InitFromCommandBinding, cast to ICommandBinding (null if it does not implement it). It then
 * subscribes to the model's changes and applies the template once, and afterwards the handler
 * reapplies it whenever that flag changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Windows.Input;
using Renmevik.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Control.Organizer
{
    public partial class NavigationGroupControl : DFUserControl
    {
        public NavigationGroupControl()
        {
            InitializeComponent();
        }

        INavigationGroupViewModel m_navigationGroupViewModel;

        public void InitFromDerivedLoaded(INavigationGroupViewModel navigationGroupViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
        {
            m_navigationGroupViewModel = navigationGroupViewModel;
            if (m_navigationGroupViewModel != null)
            {
                InitFromCommandBinding(m_navigationGroupViewModel as ICommandBinding, commandBindings);

                m_navigationGroupViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(NavigationGroupViewModel_PropertyChanged);
                UpdateContentTemplate();
            }
        }

        private void NavigationGroupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "ShowNameRightThumbnail"))
            {
                UpdateContentTemplate();
            }
        }

        /// <summary>
        /// Needs a non-null model, which both callers ensure: it runs only after the null check and
        /// from a handler attached only to a non-null model. True selects the stacked template and
        /// false the tiled one.
        /// </summary>
        private void UpdateContentTemplate()
        {
            if (m_navigationGroupViewModel.ShowNameRightThumbnail)
            {
                m_contentControl.ContentTemplate = (DataTemplate)Resources["m_navigationGroupStacked_DataTemplate"];
            }
            else
            {
                m_contentControl.ContentTemplate = (DataTemplate)Resources["m_navigationGroupTiled_DataTemplate"];
            }
        }
    }
}
