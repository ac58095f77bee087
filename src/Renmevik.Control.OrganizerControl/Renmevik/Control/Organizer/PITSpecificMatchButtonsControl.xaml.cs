/*
 * Match row buttons that open popups: a click reads the match bound as DataContext, builds a
 * collection or keyword list for it, wraps that list in a fixed-size PopupDialog, shows it and
 * then places it next to the clicked button. Each popup closes itself when the user clicks outside
 * it, through PopupDialog_ClickOutside.
 */
namespace Renmevik.Control.Organizer {
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Renmevik.Windows.Controls;
    using Renmevik.Control.Common;
    using Library.Base;
    using Model.Presenter;
    using Renmevik.ViewModel;

    public partial class PITSpecificMatchButtonsControl {
        #region Properties

        /// <summary>
        /// Created once per control and handed to every popup list built here through Init.
        /// </summary>
        protected CommandBindingCollection CommandBindings = new CommandBindingCollection();
        #endregion Properties

        public PITSpecificMatchButtonsControl() {
            this.InitializeComponent();
        }

        /// <summary>
        /// The popup placeholder dedicated to show the QC Alert colored list
        /// </summary>
        public StackPanel StatusPopupPlaceHolder {
            get { return this.m_statusPopupPlaceHolder; }
        }

        private void CollectionsPopupButton_Click(object sender, RoutedEventArgs e) {
            var presenterItemMatch = this.DataContext as IPresenterItemMatch;
            // With no match bound as DataContext, the click opens nothing.
            if (presenterItemMatch != null) {
                var listControl = new PopupCollectionListControl();
                listControl.Init(presenterItemMatch, this.CommandBindings);
                PopupDialog popup = new PopupDialog() {
                    Width = 240,
                    Height = 110,
                    PopupTitle = Organizer.Resources.OrganizerStrings.IDS_COLLECTIONLIST_POPUP_TITLE,
                    PopupContent = listControl
                };
                popup.ClickOutside += PopupDialog_ClickOutside;
                popup.Show(DialogStyle.WithBackGround);
                // The position is computed from the clicked button and the popup's 240 by 110
                // size, so it has to come after the size is set in the initializer above.
                popup.PopupPosition = PopupDialog.ComputePopupPosition(sender, popup.Width, popup.Height);
            }
        }

        private void KeywordsPopupButton_Click(object sender, RoutedEventArgs e) {
            IPresenterItemMatch presenterItemMatch = this.DataContext as IPresenterItemMatch;
            if (presenterItemMatch != null) {
                // Document tells the keyword panels the keywords come from a match (its document).
                var listControl = new PopupKeywordListControl{ FilterSourceFlags = IFilter.FilterSourceFlags.Document}; 
                listControl.Init(presenterItemMatch, this.CommandBindings);
                PopupDialog popup = new PopupDialog() {
                    Width = 240,
                    Height = 140,
                    PopupTitle = Organizer.Resources.OrganizerStrings.IDS_KEYWORDLIST_POPUP_TITLE,
                    PopupContent = listControl
                };
                popup.ClickOutside += PopupDialog_ClickOutside;
                popup.Show(DialogStyle.WithBackGround);
                // Same placement as the collection popup, using this popup's taller 140 height.
                popup.PopupPosition = PopupDialog.ComputePopupPosition(sender, popup.Width, popup.Height);
            }
        }


        protected void PopupDialog_ClickOutside(object sender, MouseEventArgs e) {
            PopupDialog popup = sender as PopupDialog;
            if (popup != null) {
                // Unhooking before closing drops the popup's delegate to this control, so a closed
                // popup neither calls this handler again nor keeps this control reachable.
                popup.ClickOutside -= PopupDialog_ClickOutside;
                popup.Close();
            }
        }
    }
}
