/*
 * Marker for one presenter sector that mirrors its view model's highlight and expand flags as a
 * visual state, opacity and z-order. Init stores the sector as DataContext and listens to the
 * extension view model, and Destroy detaches that listener. Highlight calls and property
 * notifications all route through UpdateVisibility. A visual-state change that fails is retried
 * once on the dispatcher, and MarkerHighlightStateChanged is raised only after a change succeeds.
 * A guard flag keeps the control's own write to IsHighlighted from coming back as an external
 * change.
 */
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using System.Windows;
using System.Windows.Controls;
using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.Windows;

namespace Renmevik.Control.Presenter
{
    public class MarkerControl : ItemsControl
    {
        /// <summary>
        /// Raised with the requested highlight flag only when GoToState succeeds, so a failed first
        /// attempt reports nothing until the retry works.
        /// </summary>
        public event MarkerHighlightStateChangedHandler MarkerHighlightStateChanged;

        internal void Init(IPresenterItemSector sector)
        {
            DataContext = sector;

            IPresenterItemSectorViewModel presenterItemSectorViewModel = sector.Extension as IPresenterItemSectorViewModel;

            if (presenterItemSectorViewModel != null)
            {
                presenterItemSectorViewModel.PropertyChanged += new PropertyChangedEventHandler(extension_PropertyChanged);
            }

            this.UpdateVisibility(true);
        }

        internal void Destroy()
        {
            // Assumes Init has run, since the DataContext is treated as an IPresenterItemSector,
            // and removes the subscription made there.
            IPresenterItemSectorViewModel presenterItemSectorViewModel = (this.DataContext as IPresenterItemSector).Extension as IPresenterItemSectorViewModel;

            if (presenterItemSectorViewModel != null)
            {
                presenterItemSectorViewModel.PropertyChanged -= new PropertyChangedEventHandler(extension_PropertyChanged);
            }
        }

        internal void Highlight(bool bHighlight,
                                bool bUseTransitions)
        {
            Highlight2(bHighlight, bUseTransitions, true);
        }

        private void Highlight2(bool bHighlight,
                                bool bUseTransitions,
                                bool bSetExtension)
        {
            IPresenterItemSectorViewModel presenterItemSectorViewModel = (this.DataContext as IPresenterItemSector).Extension as IPresenterItemSectorViewModel;

            this.UpdateVisibility(bHighlight,
                                  presenterItemSectorViewModel != null ? presenterItemSectorViewModel.IsExpanded : false,
                                  bUseTransitions,
                                  true);

            // The flag is raised around the write so the resulting IsHighlighted notification is
            // not handled as an external change.
            if (bSetExtension && presenterItemSectorViewModel != null)
            {
                m_ignoreNotification = true;

                presenterItemSectorViewModel.IsHighlighted = bHighlight;

                m_ignoreNotification = false;
            }
        }

        private void UpdateVisibility(bool bHighlight,
                                      bool bExpand,
                                      bool bUseTransitions,
                                      bool bCanRetry)
        {
            bool bNotifyHighlightStateChanged = false;

            // Highlight takes precedence over expand. A highlighted marker shows MouseOver on top
            // at z-index 1, an expanded one that is not highlighted shows Normal, and a marker
            // that is neither shows Disabled.
            if (bHighlight)
            {
                bNotifyHighlightStateChanged = VisualStateManager.GoToState(this, "MouseOver", bUseTransitions);

                Opacity = 1;

                UIHelper.SetZIndex(this, 1);
            }
            else if (bExpand)
            {
                bNotifyHighlightStateChanged = VisualStateManager.GoToState(this, "Normal", bUseTransitions);

                Opacity = 1;

                UIHelper.SetZIndex(this, 0);
            }
            else
            {
                bNotifyHighlightStateChanged = VisualStateManager.GoToState(this, "Disabled", bUseTransitions);

                // In the Disabled case the marker stays visible only if the state switch worked,
                // and it is hidden if GoToState returns false, for example before the template is
                // applied.
                Opacity = bNotifyHighlightStateChanged ? 1 : 0;

                UIHelper.SetZIndex(this, 0);
            }

            // A failed switch with bCanRetry true queues UpdateVisibility2, which reapplies the
            // view model's state with bCanRetry false, so each attempt gets at most one deferred
            // retry.
            if (!bNotifyHighlightStateChanged &&
               bCanRetry)
            {
                ExtendedDispatcher.Dispatcher.BeginInvoke((Action)(UpdateVisibility2));
            }
            else if (bNotifyHighlightStateChanged &&
                     MarkerHighlightStateChanged != null)
            {
                MarkerHighlightStateChanged(this, bHighlight);
            }
        }

        private void UpdateVisibility2()
        {
            // Reads the state from the view model when the dispatcher runs it, so a value written
            // in the meantime, for example by Highlight2, is the one applied.
            this.UpdateVisibility(false);
        }

        private void UpdateVisibility(bool bCanRetry)
        {
            IPresenterItemSectorViewModel presenterItemSectorViewModel = (this.DataContext as IPresenterItemSector).Extension as IPresenterItemSectorViewModel;

            if (presenterItemSectorViewModel != null)
            {
                UpdateVisibility(presenterItemSectorViewModel.IsHighlighted,
                                 presenterItemSectorViewModel.IsExpanded,
                                 true,
                                 bCanRetry);
            }
        }

        internal bool IsVisibleEx
        {
            get
            {
                IPresenterItemSectorViewModel presenterItemSectorViewModel = (this.DataContext as IPresenterItemSector).Extension as IPresenterItemSectorViewModel;

                // A highlighted but collapsed marker counts as not visible here, and a sector
                // without this extension always counts as not visible.
                return presenterItemSectorViewModel != null && presenterItemSectorViewModel.IsExpanded;
            }
        }

        private void extension_PropertyChanged(object sender,
                                               PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "IsHighlighted"))
            {
                if (!m_ignoreNotification)
                {
                    IPresenterItemSectorViewModel presenterItemSectorViewModel = sender as IPresenterItemSectorViewModel;

                    if (presenterItemSectorViewModel != null)
                    {
                        // bSetExtension is false because the value already came from the view
                        // model and does not need writing back.
                        Highlight2(presenterItemSectorViewModel.IsHighlighted,
                                   true,
                                   false);
                    }
                }
            }
            else if (BindableObject.IsProperty(sender, e, "IsExpanded"))
            {
                UpdateVisibility(true);
            }
        }

        private bool m_ignoreNotification;
    }
}
