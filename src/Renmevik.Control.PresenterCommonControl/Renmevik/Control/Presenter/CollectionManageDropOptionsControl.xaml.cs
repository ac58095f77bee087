using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Renmevik.Windows;
using Renmevik.Windows.Controls;
using Renmevik.ViewModel.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.Control.Presenter.Resources;
using Renmevik.Control.Common;
using Renmevik.Common;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// This class is the user control shown when a drop operation
    /// of a collection control over a list box control occurs
    /// </summary>
    public partial class CollectionManageDropOptionsControl : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
    
        public CollectionManageDropOptionsControl()
        {
            this.InitializeComponent();

            // Both links share the same guard and the same close step; they differ only in the
            // boolean passed to MovePresenterItemsToCollection.
            m_moveHyperlinkButton.Click += new RoutedEventHandler(Button_MoveClick);
            m_duplicateHyperlinkButton.Click += new RoutedEventHandler(Button_DuplicateClick);
        }
        
        /// <summary>
        /// The manage collection view model 
        /// source to move or duplicate items
        /// </summary>
       public ICollectionManageViewModel CollectionManageViewModel
       {
           get;
           set;
       }

        /// <summary>
        /// The presenter items to move or to duplicate
        /// </summary>
       public List<IPresenterItem> PresenterItemList
       {
           get;
           set;
       }

        #region Click handling

        /// <summary>
        /// Move items to target
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Args</param>
        private void Button_MoveClick(object sender, RoutedEventArgs e)
        {
            // Both properties are set by the drop target before the popup is shown; if either is
            // null, the click just closes the popup.
            if (CollectionManageViewModel != null && PresenterItemList != null)
            {
                // true moves the items into the collection; the duplicate handler passes false.
                CollectionManageViewModel.MovePresenterItemsToCollection(PresenterItemList, true);
            }

            // Close the popup anyway, even if error
            ClosePopup();
         }

        /// <summary>
        /// Duplicate items in target
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Routed Event Args</param>
        private void Button_DuplicateClick(object sender, RoutedEventArgs e)
        {
            if (CollectionManageViewModel != null && PresenterItemList != null)
            {
                // false keeps the items where they are and adds copies to the collection.
                CollectionManageViewModel.MovePresenterItemsToCollection(PresenterItemList, false);
            }

            // Close the popup anyway, even if error
            ClosePopup();
        }

        /// <summary>
        /// Call for closing the parent popup that
        /// contains this user control
        /// </summary>
        private void ClosePopup()
        {
            // Closes the PopupDialog that hosts this control, so the control is only usable inside
            // such a popup.
            PopupDialog.CloseContainerPopup(this);
        }

        #endregion
}
}
