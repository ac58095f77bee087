/*
 * Segment row buttons that open popups for the segment bound as DataContext: one shows the
 * segment's parent match, taken from its view model extension, and one lists the segment's
 * keywords marked as coming from a segment. Each popup is a fixed-size PopupDialog that is shown
 * first, then placed next to the clicked button, and closed by a click outside it.
 */
namespace Renmevik.Control.Organizer {
    using System.Windows;
    using System.Windows.Input;
    using Renmevik.Windows.Controls;
    using Library.Base;
    using Model.Presenter;
    using ViewModel.Presenter;
    using Control.Common;

    public partial class PITSpecificSegmentButtonsControl {

        #region Properties

        /// <summary>
        /// One collection per control, passed to every popup list it builds.
        /// </summary>
        protected CommandBindingCollection CommandBindings = new CommandBindingCollection();
        #endregion Properties

        public PITSpecificSegmentButtonsControl() {
            this.InitializeComponent();
        }

        private void DocumentsPopupButton_Click(object sender, RoutedEventArgs e) {
            var presenterItemSegment = this.DataContext as IPresenterItemSegment;
            if (presenterItemSegment != null) {
                // The parent match is only reachable through the segment's Extension; when that is
                // not an IPresenterItemSegmentViewModel, no popup opens.
                var viewModel = presenterItemSegment.Extension as IPresenterItemSegmentViewModel;
                if (viewModel != null) {
                    var listControl = new PopupParentMatchControl();
                    // GetParentMatch supplies the match that PopupParentMatchControl binds to.
                    listControl.Init(viewModel.GetParentMatch(), this.CommandBindings);
                    PopupDialog popup = new PopupDialog() {
                        Width = 240,
                        Height = 110,
                        PopupTitle = Organizer.Resources.OrganizerStrings.IDS_ParentDocumentPopupTitle,
                        PopupContent = listControl
                    };
                    popup.ClickOutside += PopupDialog_ClickOutside;
                    popup.Show(DialogStyle.WithBackGround);
                    popup.PopupPosition = PopupDialog.ComputePopupPosition(sender, popup.Width, popup.Height);
                }
            }
        }

        private void KeywordsPopupButton_Click(object sender, RoutedEventArgs e) {
            IPresenterItemSegment presenterItemSegment = this.DataContext as IPresenterItemSegment;
            if (presenterItemSegment != null) {
                // Segment marks these keywords as coming from a segment, unlike the match
                // popup.
                var listControl = new PopupKeywordListControl { FilterSourceFlags = IFilter.FilterSourceFlags.Segment }; 
                // FilterSourceFlags is set in the initializer above, so it is in place before the
                // keyword panels load and copy it.
                listControl.Init(presenterItemSegment, this.CommandBindings);
                PopupDialog popup = new PopupDialog() {
                    Width = 240,
                    Height = 140,
                    PopupTitle = Organizer.Resources.OrganizerStrings.IDS_KEYWORDLIST_POPUP_TITLE,
                    PopupContent = listControl
                };
                popup.ClickOutside += PopupDialog_ClickOutside;
                popup.Show(DialogStyle.WithBackGround);
                popup.PopupPosition = PopupDialog.ComputePopupPosition(sender, popup.Width, popup.Height);
            }
        }

        protected void PopupDialog_ClickOutside(object sender, MouseEventArgs e) {
            PopupDialog popup = sender as PopupDialog;
            if (popup != null) {
                // Unhooking first means the closed popup no longer holds a delegate to this
                // control.
                popup.ClickOutside -= PopupDialog_ClickOutside;
                popup.Close();
            }
        }
    }
}
