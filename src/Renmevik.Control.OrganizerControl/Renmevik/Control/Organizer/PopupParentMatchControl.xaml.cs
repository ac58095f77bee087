/*
 * Popup content that shows the parent match of a segment, refreshes its hyperlink command once
 * loaded and closes its popup when that link is clicked.
 */
namespace Renmevik.Control.Organizer {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Renmevik.Windows.Controls;
    using Model.Presenter;
    using ViewModel.Presenter;
    using Renmevik.ViewModel;
    using SessionModel = Model.Session;
    using SessionViewModel = ViewModel.Session;
    using Common;
    using Renmevik.Windows.Input;

    /// <summary>
    /// Popup content showing the parent match of a segment
    /// </summary>
    public partial class PopupParentMatchControl : DFUserControl {
        #region Constructors

        /// <summary>
        /// PopupParentMatchControl constructor
        /// </summary>
        public PopupParentMatchControl() {
            this.InitializeComponent();
            // Loaded runs once the control is in the visual tree; the segment button control calls
            // Init before showing the popup, so the data context is already set by then.
            this.Loaded += this.PopupParentMatchControl_Loaded;
        }
        #endregion // Constructors


        #region private methods

        /// <summary>
        /// Initialize command states
        /// </summary>
        private void PopupParentMatchControl_Loaded(object sender, RoutedEventArgs e) {
            // Refresh the hyperlink button command state
            var redoButton = (m_hyperlinkButton.Command as IRaiseCanExecuteChanged);
            // Commands that do not implement IRaiseCanExecuteChanged are left as they are.
            if (redoButton != null) {
                redoButton.RaiseCanExecuteChanged();
            }
        }

        #endregion // private methods

        public void Init(IPresenterItemMatch presenterItemMatch, CommandBindingCollection commandBindings) {
            base.Init(presenterItemMatch, commandBindings);
            this.SetDataContext();
        }

        private void DFHyperlinkButton_Click(object sender, RoutedEventArgs e) {
            // BeginInvoke moves the close past the current Click handling, so the popup is still
            // open while the click is processed.
            Dispatcher.BeginInvoke((System.Action)delegate {
                PopupDialog.CloseContainerPopup(this);
            });
        }
    }
}
