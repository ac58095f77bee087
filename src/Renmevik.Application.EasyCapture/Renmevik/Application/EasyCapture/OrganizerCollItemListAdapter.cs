/*
 * Feeds Android list rows from the collections held by the lister view model. When
 * ShowLocalCollection is set, the view model's local collection takes row 0 and every listed
 * collection moves down one row. GetView works out whether each row is selected and enabled, then
 * passes the row's collection to OrganizerCollItemView to build or refill the row view.
 */
using Android.Views;
using Android.Widget;

using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;

using JObject = System.Object;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Adapter listing presenter item collections
    /// </summary>
    public class OrganizerCollItemListAdapter : BaseAdapter<IPresenterItemCollection>
    {
        /// <summary>
        /// May be null. Count then reports no listed collections, and every position resolves to
        /// null.
        /// </summary>
        public IPresenterItemCollectionListerViewModel PresenterItemCollectionListerViewModel { get; set; }
        /// <summary>
        /// Adds a row at position 0 for the local collection, so Count is one higher than the list
        /// size.
        /// </summary>
        public bool ShowLocalCollection { get; set; }
        public bool LocalCollectionEnabled { get; set; }

        /// <summary>
        /// Match whose parent collection is shown disabled in GetView. If it is null, every listed
        /// row is enabled.
        /// </summary>
        public IPresenterItemMatch PresenterItemMatch { get; set; }
  
        public override long GetItemId(int position)
        {
            var pic = this.GetPresenterItemCollectionFromPosition(position);
            // Rows whose collection cannot be resolved get the id -1.
            return pic == null ? -1 : pic.Id;
        }

        public override int Count
        {
            get
            {
                var result = 0;
                if (this.PresenterItemCollectionListerViewModel != null && this.PresenterItemCollectionListerViewModel.PresenterItemCollectionList != null)
                {
                    result = this.PresenterItemCollectionListerViewModel.PresenterItemCollectionList.Count;
                }

                // The local row is counted even when LocalPresenterItemCollection is null. Such a
                // row resolves to a null collection.
                if (ShowLocalCollection)
                {
                    ++result;
                }

                return result;
            }
        }

        public override IPresenterItemCollection this[int index]
        {
            get { return this.GetPresenterItemCollectionFromPosition(index); }
        }

        /// <summary>
        /// The row of the lister's selected collection is checked; the local row is enabled by
        /// LocalCollectionEnabled, and the row of PresenterItemMatch's own collection is disabled.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var pic = this.GetPresenterItemCollectionFromPosition(position);
            // The view model is dereferenced only when pic is non-null. A non-null pic can only
            // come from a non-null view model.
            var isSelected = pic != null && this.PresenterItemCollectionListerViewModel.SelectedPICollection == pic;
            // Row 0 in local mode takes its enabled state from LocalCollectionEnabled alone. Any
            // other row is disabled only when it holds the match's own parent collection.
            var isEnabled = (this.ShowLocalCollection && position == 0) ? this.LocalCollectionEnabled :
                (this.PresenterItemMatch == null || this.PresenterItemMatch.ParentCollection != pic);
            return OrganizerCollItemView.CreateViewFromCollectionItem(pic, isSelected, isEnabled, parent, convertView);
        }

        #region Private Methods
        /// <summary>
        /// Gets the collection at the given position.
        /// </summary>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        private IPresenterItemCollection GetPresenterItemCollectionFromPosition(int position)
        {
            IPresenterItemCollection result = null;
            // Returns null for every position if the view model or its list is missing. In local
            // mode it also returns null when the local collection is missing.
            if (this.PresenterItemCollectionListerViewModel == null ||
                this.PresenterItemCollectionListerViewModel.PresenterItemCollectionList == null ||
               (this.ShowLocalCollection &&
                this.PresenterItemCollectionListerViewModel.LocalPresenterItemCollection == null))
            {
                return null;
            }

            if (this.ShowLocalCollection)
            {
                if (position == 0)
                {
                    result = this.PresenterItemCollectionListerViewModel.LocalPresenterItemCollection;
                }
                else
                {
                    // Example: with the local row shown, position 3 reads list index 2.
                    result = this.PresenterItemCollectionListerViewModel.PresenterItemCollectionList[position - 1];
                }
            }
            else
            {
                result = this.PresenterItemCollectionListerViewModel.PresenterItemCollectionList[position];
            }
            return result;
        }

        #endregion
    }
}
