/*
 * Turns one presenter item collection into an organizer list row. It reuses the recycled view
 * passed in or inflates OrganizerCollectionItem. It then sets the title, the item count text, the
 * synced or not-synced icon, and the selection button's checked and enabled states. Each field is
 * looked up by id and skipped if the layout lacks it.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Model.Presenter;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// XID.OrganizerCollItemView
    /// </summary>
    public static class OrganizerCollItemView
    {
        /// <summary>
        /// Create an android view for a collection item
        /// </summary>
        /// <param name="piCollection"></param>
        /// <param name="isSelected"></param>
        /// <param name="isEnabled"></param>
        /// <param name="parent"></param>
        /// <param name="optionalConvertView"></param>
        /// <returns></returns>
        public static View CreateViewFromCollectionItem(IPresenterItemCollection piCollection,
            bool isSelected, bool isEnabled, ViewGroup parent, View optionalConvertView)
        {
            var result = optionalConvertView;

            // A recycled view is refilled in place. A new view is inflated only when none is
            // supplied.
            if (result == null)
            {
                // With a null root the view is inflated detached, so it is not added to parent
                // here.
                result = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.OrganizerCollectionItem, null);
            }

            FillViewWithCollectionlData(result, piCollection, isSelected, isEnabled);

            return result;
        }

        private static void FillViewWithCollectionlData(View view, IPresenterItemCollection piCollection, bool isSelected, bool isEnabled)
        {
            // A null collection leaves the view untouched. A recycled view then keeps the previous
            // row's content.
            if (piCollection == null)
            {
                return;
            }
            var titleTextView = view.FindViewById<TextView>(Resource.Id.textview_Title);
            if (titleTextView != null)
            {
                titleTextView.Text = piCollection.Name ?? "";
            }

            var numVideosTextView = view.FindViewById<TextView>(Resource.Id.textview_NumVideos);
            if (numVideosTextView != null)
            {
                var itemCount = piCollection.GetChildCount();
                // Only counts above 1 use the plural format. Counts of 1, 0 and below all use the
                // single-video format, so 0 is shown with that format too.
                numVideosTextView.Text = itemCount > 1 ? 
                    EasyCaptureStrings.IDS_X_VIDEOSFormat(itemCount) : 
                    EasyCaptureStrings.IDS_1_VIDEOFormat(itemCount);
            }

            var syncIcon = view.FindViewById<ImageView>(Resource.Id.imageview_SyncIcon);
            if (syncIcon != null)
            {
                if (piCollection.IsSynchronized)
                {
                    syncIcon.SetImageResource(Resource.Mipmap.studio_synced);
                }
                else
                {
                    syncIcon.SetImageResource(Resource.Mipmap.studio_not_synced);
                }
            }

            // The control under this id is a RadioButton. Enabled comes from the adapter's rule
            // for local and match rows.
            var isSelectedCheckBox = view.FindViewById<RadioButton>(Resource.Id.checkbox_IsSelected);
            if (isSelectedCheckBox != null)
            {
                isSelectedCheckBox.Checked = isSelected;
                isSelectedCheckBox.Enabled = isEnabled;
            }
        }
    }
}
