namespace Renmevik.Control.Organizer {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using Renmevik.Windows.Controls;
    using Model.Presenter;
    using ViewModel.Presenter;
    using Renmevik.ViewModel;
    using SessionModel = Model.Session;
    using SessionViewModel = ViewModel.Session;
    using Common;

    /// <summary>
    /// Popup content listing the collections of a match
    /// </summary>
    public partial class PopupCollectionListControl : DFUserControl {
        #region Constructors

        /// <summary>
        /// PopupCollectionListControl constructor
        /// </summary>
        public PopupCollectionListControl() {
            this.InitializeComponent();
            // Rewired on every layout pass so wheel scrolling follows the ScrollViewer the
            // template creates.
            this.LayoutUpdated += this.PopupCollectionListControl_LayoutUpdated;
        }
        #endregion // Constructors

        #region Scrolling

        /// <summary>
        /// Update Scrolling Mechanism
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">EventArgs</param>
        private void PopupCollectionListControl_LayoutUpdated(object sender, EventArgs e) {
            // Force an update to the scrolling behavior of this control
            new MouseWheelController(this.FindChild<ScrollViewer>());
        }

        #endregion // Scrolling

        /// <summary>
        /// SetDataContext runs after base.Init, which gives it the match to bind to.
        /// </summary>
        public void Init(IPresenterItemMatch presenterItemMatch, CommandBindingCollection commandBindings) {
            base.Init(presenterItemMatch, commandBindings);
            this.SetDataContext();
        }

        private void DFHyperlinkButton_Click(object sender, RoutedEventArgs e) {
            // Any collection link closes the popup that contains this control. Closing is
            // deferred so the link's command, raised after Click, still routes up from the popup.
            Dispatcher.BeginInvoke((Action)delegate {
                PopupDialog.CloseContainerPopup(this);
            });
        }
    }

}
