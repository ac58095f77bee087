/*
 * Popup content that lists the keywords of a presenter item and closes its popup when a keyword
 * link is clicked. The creating control sets FilterSourceFlags, Init then binds the item, and each
 * KeywordLinePanel receives a copy of the flags as it loads. The mouse wheel controller is rebuilt
 * from the first ScrollViewer found on every layout pass.
 */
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
    using Control.Presenter;
    using Common;
    using Library.Base;

    /// <summary>
    /// Popup content listing the keywords of a presenter item
    /// </summary>
    public partial class PopupKeywordListControl : DFUserControl {
        #region Constructors

        /// <summary>
        /// PopupKeywordListControl constructor
        /// </summary>
        public PopupKeywordListControl() {
            this.InitializeComponent();
            // LayoutUpdated fires after every layout pass, not once, so the wheel controller is
            // recreated each time the list reflows.
            this.LayoutUpdated += this.PopupKeywordListControl_LayoutUpdated;
        }
        #endregion // Constructors

        /// <summary>
        /// Panels get this value only in KeywordLinePanel_Loaded, so it has to be set before they
        /// load, as the button controls do in their object initializers.
        /// </summary>
        public IFilter.FilterSourceFlags FilterSourceFlags {
            get { return (IFilter.FilterSourceFlags)GetValue(FilterSourceFlagsProperty); }
            set { SetValue(FilterSourceFlagsProperty, value); }
        }

        // Using a DependencyProperty as the backing store for FilterSourceFlags.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty FilterSourceFlagsProperty =
            DependencyProperty.Register("FilterSourceFlags", typeof(IFilter.FilterSourceFlags), typeof(PopupKeywordListControl), new PropertyMetadata(FilterSourceFlagsPropertyChanged));

        /// <summary>
        /// WPF calls this on each change of the property, and it passes the new value on to
        /// FilterSourceFlags_private.
        /// </summary>
        public static void FilterSourceFlagsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            PopupKeywordListControl sender = d as PopupKeywordListControl;
            if (sender != null) {
                sender.FilterSourceFlags_private = (IFilter.FilterSourceFlags)e.NewValue;
            }
        }

        protected IFilter.FilterSourceFlags FilterSourceFlags_private {
            set {
            }
        }

        #region Scrolling

        /// <summary>
        /// Update Scrolling Mechanism
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">EventArgs</param>
        private void PopupKeywordListControl_LayoutUpdated(object sender, EventArgs e) {
            // Force an update to the scrolling behavior of this control
            new MouseWheelController(this.FindChild<ScrollViewer>());
        }

        #endregion // Scrolling

        /// <summary>
        /// The button controls call this after FilterSourceFlags is set and before the popup is
        /// shown.
        /// </summary>
        public void Init(IPresenterItem presenterItem, CommandBindingCollection commandBindings) {
            base.Init(presenterItem, commandBindings);
            this.SetDataContext();
        }

        private void DFHyperlinkButton_Click(object sender, RoutedEventArgs e) {
            // Closes the containing popup straight away inside Click, whereas the collection and
            // parent match popups defer the close through the dispatcher.
            PopupDialog.CloseContainerPopup(this);
        }

        private void KeywordLinePanel_Loaded(object sender, RoutedEventArgs e) {
            KeywordLinePanel panel = sender as KeywordLinePanel;
            if (panel != null) {
                panel.FilterSourceFlags = FilterSourceFlags;
            }
        }
    }
}
