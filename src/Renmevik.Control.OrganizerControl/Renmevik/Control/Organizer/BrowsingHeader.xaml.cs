/*
 * Builds the browsing header by handing the browsing view model to its child controls. The filter
 * context gets the whole model, the count control gets the counter sub-model, and the lister tools
 * and video management controls get the lister sub-model. The header keeps the model and listens
 * for property changes. When the lister sub-model is replaced, only the video management control
 * is re-initialised and its visibility updated.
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
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.ViewModel.Player;

namespace Renmevik.Control.Organizer
{
    public partial class BrowsingHeader : DFUserControl
    {
       /// <summary>
       /// Holds the model passed to Init so the change handler can read the current lister
       /// sub-model; it stays null when Init got null, and then no handler is registered.
       /// </summary>
       private IBrowsingViewModel m_browsingViewModel;

        public BrowsingHeader()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Init the control before the first time the data context is set
        /// </summary>
        /// <param name="browsingViewModel"></param>
       public void Init(IBrowsingViewModel browsingViewModel, CommandBindingCollection commandBindings)
        {
            base.Init(browsingViewModel, commandBindings);
            // With a null model the child controls are skipped, but the base Init and
            // SetDataContext still run.
            if (browsingViewModel != null)
            {
                m_filterContextControl.Init(browsingViewModel, commandBindings);
                m_videoCountControl.Init(browsingViewModel.PresenterItemCounterViewModel, commandBindings);
                m_presenterItemListerToolsControl.Init(browsingViewModel.PresenterItemListerViewModel, commandBindings);
                InitVideoManagementControl(browsingViewModel.PresenterItemListerViewModel, commandBindings);
            }
            // This is assigned before registration because RegisterBrowsingViewModelPropertyChange
            // reads the field, not the parameter; swapping the two lines would skip the
            // subscription.
            m_browsingViewModel = browsingViewModel;
            RegisterBrowsingViewModelPropertyChange();
            base.SetDataContext();
        }

        private void InitVideoManagementControl(IPresenterItemListerViewModel presenterItemListerViewModel, CommandBindingCollection commandBindings)
        {
            // The 'as' cast yields null for any lister that is not a match lister. For example, a
            // plain lister gives Init(null) and Collapsed, while a match lister gives Init(lister)
            // and Visible.
            m_videoManagementControl.Init(presenterItemListerViewModel as IPresenterItemMatchListerViewModel, commandBindings);
            m_videoManagementControl.Visibility = presenterItemListerViewModel is IPresenterItemMatchListerViewModel ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Register the browsing view model property changed to update the UI
        /// </summary>
        private void RegisterBrowsingViewModelPropertyChange()
        {
            // The explicit cast throws InvalidCastException if the view model does not implement
            // INotifyPropertyChanged.
            if (m_browsingViewModel != null)
            {
                ((INotifyPropertyChanged)m_browsingViewModel).PropertyChanged += new PropertyChangedEventHandler(BrowsingViewModel_PropertyChanged);
            }
        }

        private void BrowsingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a swap of the lister sub-model is handled; the count, tools and filter controls
            // keep the models they got in Init.
            if (IsProperty(sender, e, "PresenterItemListerViewModel"))
            {
                // The handler has no access to Init's bindings, so it passes
                // base.GlobalCommandBindings instead.
                InitVideoManagementControl(m_browsingViewModel.PresenterItemListerViewModel, base.GlobalCommandBindings);
            }
        }
    }
}
