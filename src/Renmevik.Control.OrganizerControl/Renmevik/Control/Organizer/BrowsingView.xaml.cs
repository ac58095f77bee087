/*
 * Wires the browsing pane's child controls to the parts of one browsing view model and keeps the
 * item lister in step with it. Init hands the header, the item lister, the normal filter set, the
 * navigation tree definition editor and the edit filter set their view models. It then stores the
 * model and subscribes to its change notifications. When the model later announces a new
 * PresenterItemListerViewModel, the handler re-initializes the lister with it, using
 * GlobalCommandBindings rather than the bindings Init was given.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Renmevik.Windows.Input;
using Renmevik.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Organizer;
using Renmevik.Control.Presenter;

namespace Renmevik.Control.Organizer
{
    public partial class BrowsingView : DFUserControl
    {
        public BrowsingView()
        {
            InitializeComponent();
        }

        IBrowsingViewModel m_browsingViewModel;

        public void Init(IBrowsingViewModel browsingViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
        {
            base.Init(browsingViewModel, commandBindings);
            // The header is initialized even when the model is null, while the sub-controls below
            // are initialized only for a non-null model.
            m_browsingHeader.Init(browsingViewModel, commandBindings);
            if (browsingViewModel != null)
            {
                InitPresenterItemListerControl(browsingViewModel.PresenterItemListerViewModel, commandBindings);

                m_filterNormalSetControl.Init(browsingViewModel.FilterNormalSetViewModel, commandBindings);
                m_navigationTreeDefinitionListEditControl.Init(browsingViewModel.NavigationTreeDefinitionListEditViewModel, commandBindings);
                m_filterEditSetControl.Init(browsingViewModel.FilterEditSetViewModel, commandBindings);
            }
            
            // The field is set before subscribing because the registration reads it. With a null
            // model no handler is attached, so the handler can read the field without a null
            // check.
            m_browsingViewModel = browsingViewModel;
            RegisterBrowsingViewModelPropertyChange();
            SetDataContext();
        }

        private void InitPresenterItemListerControl(IPresenterItemListerViewModel presenterItemListerViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
        {
            m_presenterItemListerControl.Init(presenterItemListerViewModel, commandBindings);
        }

        #region Register for model changes

        private void RegisterBrowsingViewModelPropertyChange()
        {
            if (m_browsingViewModel != null)
            {
                ((INotifyPropertyChanged)m_browsingViewModel).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(BrowsingViewModel_PropertyChanged);
            }
        }

        private void BrowsingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty(sender, e, "PresenterItemListerViewModel"))
            {
                InitPresenterItemListerControl(m_browsingViewModel.PresenterItemListerViewModel, GlobalCommandBindings);
            }
        }

        #endregion


        private void CollectionWarningFreezer_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //ugly workaround to make sure the collection warning can never be dragged

            e.Handled = true;
        }
    }
}
