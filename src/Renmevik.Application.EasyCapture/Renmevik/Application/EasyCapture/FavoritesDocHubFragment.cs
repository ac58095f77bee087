/*
 * Builds the action bar menu for a fragment that lists favorite remote documents, and carries out
 * the chosen actions. OnCreateOptionsMenu always adds share and remove-from-favorites items, and
 * adds download and edit items only when the application configuration allows them and the
 * subscription is valid; it then enables or greys every item except share, based on
 * CurrentPIMatchVM. OnOptionsItemSelected instead reads the current item from the favorites view
 * model and acts on it. Removal sends an analytics event, download chains a destination dialog
 * into a progress dialog, and the edit items hand off to OnNameClick and OnDescriptionClick.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common.Statistics;
using Renmevik.Library.Base;
using Renmevik.Library.Synchronization;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Presenter;
using System.Collections.Generic;

namespace Renmevik.Application.EasyCapture
{
    public class FavoritesDocHubFragment : RemoteContentDocHubFragmentBase
    {
        /// <summary>
        /// These IDs are used both to build the menu and to dispatch in OnOptionsItemSelected, so
        /// each must stay distinct from the others and from any IDs the base class adds.
        /// </summary>
        private const int DOWNLOAD_MENU_ID = 40;
        private const int REMOVE_FROM_FAVORITE_MENU_ID = 42;
        private const int RENAME_DOCUMENT_NAME_MENU_ID = 43;
        private const int EDIT_DOC_DESCRIPTION_MENU_ID = 44;
        private const int SHARE_MENU_ID = 45;

        /// <summary>
        /// One tag is shared by the download-to dialog and the download progress dialog that
        /// replaces it.
        /// </summary>
        private const string DOWNLOAD_DLG_FRAGMENT_TAG = "fremdochub_dlgdwnl";

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // Without an attached Activity there is no application object to cast below, so the
            // base menu stays as it is.
            if (Activity == null)
            {
                return;
            }

            List<MenuBuilder.MenuDesc> menuDescriptors = new();

            menuDescriptors.Add(new MenuBuilder.MenuDesc(SHARE_MENU_ID, EasyCaptureStrings.IDS_ACTION_SHARE, Resource.Drawable.icon_action_share, ShowAsAction.Always));

            // for download
            // if everything ok => download item is created
            ImyRenmevikSubscription validSubscr = SynchronizationScheduler.Instance.myRenmevikSubscription;
            // This flag and the subscription check must both pass; a null subscription counts as
            // invalid.
            bool allowDownload = ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.AllowDownload;

            if(allowDownload && validSubscr != null && validSubscr.IsValid)
            {
                menuDescriptors.Add(new MenuBuilder.MenuDesc(DOWNLOAD_MENU_ID, 
                                                             EasyCaptureStrings.IDS_DOWNLOAD,
                                                             Resource.Drawable.download_white,
                                                             ShowAsAction.Always));
            }

            // Unlike download and edit, this item is added regardless of configuration or
            // subscription.
            MenuBuilder.MenuDesc removeFromFavoritesMenuIcon = new(REMOVE_FROM_FAVORITE_MENU_ID, EasyCaptureStrings.IDS_REMOVEFROMFAVORITES, Resource.Drawable.ic_favorite_blue,
                                                                   ShowAsAction.IfRoom);
            menuDescriptors.Add(removeFromFavoritesMenuIcon);

            // Rename Document Name 
            if (((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.AllowEditRemoteDocument && validSubscr != null && validSubscr.IsValid)
            {
                // An icon id of 0 with ShowAsAction.Never places the entry in the overflow menu as
                // text only.
                menuDescriptors.Add(new MenuBuilder.MenuDesc(RENAME_DOCUMENT_NAME_MENU_ID,
                                                             EasyCaptureStrings.IDS_EDIT_NAME,
                                                             0,
                                                             ShowAsAction.Never));
                menuDescriptors.Add(new MenuBuilder.MenuDesc(EDIT_DOC_DESCRIPTION_MENU_ID,
                                                             EasyCaptureStrings.IDS_EDIT_DESCRIPTION,
                                                             0,
                                                             ShowAsAction.Never));
            }

            // Building must come before the enable calls below, because those look up the items by
            // ID in the built menu.
            MenuBuilder.Build(Activity.ApplicationContext, menu, menuDescriptors);

            // A null CurrentPIMatchVM makes all three flags false, so every item below is disabled
            // and greyed.
            bool isDownloadable = CurrentPIMatchVM != null && CurrentPIMatchVM.CanDownloadMatch;
            bool isRemoveFavoritesEnabled = CurrentPIMatchVM != null && CurrentPIMatchVM.CanRemoveMatchFavorite;
            bool isEditItemEnabled = CurrentPIMatchVM != null && CurrentPIMatchVM.CanEditMatch;

            // EnableAndGreyMenuItem is also called for IDs that may not have been added, such as
            // download when the subscription is invalid.
            MenuBuilder.EnableAndGreyMenuItem(menu, DOWNLOAD_MENU_ID, isDownloadable, UIHelper.GetColor(Activity, Resource.Color.Grey1));
            MenuBuilder.EnableAndGreyMenuItem(menu, REMOVE_FROM_FAVORITE_MENU_ID, isRemoveFavoritesEnabled, UIHelper.GetColor(Activity, Resource.Color.Grey1));
            MenuBuilder.EnableAndGreyMenuItem(menu, RENAME_DOCUMENT_NAME_MENU_ID, isEditItemEnabled, UIHelper.GetColor(Activity, Resource.Color.Grey1));
            MenuBuilder.EnableAndGreyMenuItem(menu, EDIT_DOC_DESCRIPTION_MENU_ID, isEditItemEnabled, UIHelper.GetColor(Activity, Resource.Color.Grey1));
        }

        /// <summary>
        /// Every case acts on the favorites view model's CurrentItem. The edit cases return true at
        /// once, while the others, and any unknown ID, fall through to the base handler.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;

            switch (itemId)
            {
                case REMOVE_FROM_FAVORITE_MENU_ID:
                    {
                        // The current favorite is re-read and CanRemoveMatchFavorite is checked
                        // again here, because the menu state may be older than the selection.
                        IPresenterItemMatch matchModel = ((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.CurrentItem as IPresenterItemMatch;

                        bool isCallAvailable = false;
                        if (matchModel != null)
                        {
                            IPresenterItemMatchViewModel favoritePIMatchVm = matchModel.Extension as IPresenterItemMatchViewModel;
                            if (favoritePIMatchVm != null && favoritePIMatchVm.CanRemoveMatchFavorite)
                            {
                                isCallAvailable = true;
                                favoritePIMatchVm.RemoveMatchFavorite();

                                var eventCategory = StatisticsTrackingEventCategory.Favorite.ToString();
                                var eventAction = StatisticsTrackingEventAction.Removed.ToString();
                                // The analytics label is the item's pool id, with Favorite as the
                                // category and Removed as the action.
                                var tag = matchModel.ContentReference.PoolId.ToString();
                                ((RenmevikExpressApplication)Activity.Application).SendGoogleAnalyticsEvent(eventCategory, eventAction, tag);
                            }
                        }

                        // The toast appears only if RemoveMatchFavorite was actually called, not
                        // when the item or its view model was missing.
                        if (isCallAvailable)
                        {
                            Toast.MakeText(Context, EasyCaptureStrings.IDS_1_REMOVED_FROM_FAVORITE, ToastLength.Short).Show();
                        }
                    }
                    break;
                case DOWNLOAD_MENU_ID:
                    {
                        IPresenterItemMatch matchModel = ((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.CurrentItem as IPresenterItemMatch;
                        // Without a content reference there is nothing to download, so no dialog
                        // is shown and control goes to the base handler.
                        if (matchModel == null || matchModel.ContentReference == null)
                        {
                            break;
                        }

                        FragmentTransaction ft = Activity.SupportFragmentManager.BeginTransaction();

                        // downloadTo dialog
                        OrganizerCollListDownloadToDialog downloadToDlg = OrganizerCollListDownloadToDialog.CreateDialog();
                        // The variable is declared as null first so the delegate can refer to
                        // itself and unsubscribe from inside its own body.
                        CollectionSelectedHandler collectionSelectedHandler = null;
                        collectionSelectedHandler = delegate (FragmentActivity activity, IPresenterItemCollection collectionSelected)
                        {
                            // A null selection ends the flow without starting a download, but the
                            // handler still detaches below.
                            if(collectionSelected != null)
                            {
                                FragmentTransaction transaction = activity.SupportFragmentManager.BeginTransaction();

                                DownloadProgressFragment downloadProgressDlg = DownloadProgressFragment.CreateFromDCPReference(matchModel.ContentReference);
                                // The destination is set before Show so the progress dialog
                                // downloads into the chosen collection's Id.
                                downloadProgressDlg.DownloadViewModel.DestinationCollection = collectionSelected.Id;

                                DownloadFinishedHandler downloadSuccessHandler = null;
                                // This handler runs once: it shows the success toast only if the
                                // download succeeded and an activity is still available, then
                                // unsubscribes whatever the outcome.
                                downloadSuccessHandler = delegate (FragmentActivity activity2, bool downloadSuccess)
                                {
                                    if (downloadSuccess && activity2 != null)
                                    {
                                        Toast.MakeText(activity2, EasyCaptureStrings.IDS_DOWNLOAD_SUCCESSTOFormat(collectionSelected.Name), ToastLength.Short).Show();
                                    }

                                    downloadProgressDlg.DownloadViewModel.DownloadFinished -= downloadSuccessHandler;
                                    downloadSuccessHandler = null;

                                    return;
                                };

                                downloadProgressDlg.DownloadViewModel.DownloadFinished += downloadSuccessHandler;
                                downloadProgressDlg.Show(transaction, DOWNLOAD_DLG_FRAGMENT_TAG);
                            }
                            // detach the handler to allow garbage collect
                            downloadToDlg.Proxy.CollectionSelected -= collectionSelectedHandler;
                            // Clearing the captured reference, together with removing the handler,
                            // means the dialog is not kept alive by this closure.
                            downloadToDlg = null;
                        };

                        // The handler is subscribed before Show so a selection made in the dialog
                        // is not missed.
                        downloadToDlg.Proxy.CollectionSelected += collectionSelectedHandler;

                        downloadToDlg.Show(ft, DOWNLOAD_DLG_FRAGMENT_TAG);
                    }

                    break;
                case RENAME_DOCUMENT_NAME_MENU_ID:
                    OnNameClick(null, null);
                    // Returning here skips the base handler, so the list is not refreshed for
                    // rename.
                    return true; // no need refresh list
                case EDIT_DOC_DESCRIPTION_MENU_ID:
                    OnDescriptionClick(null, null);
                    return true; // no need refresh list
                case SHARE_MENU_ID:
                    // Share does nothing when the current favorite is not an IPresenterItemMatch,
                    // and then falls through to the base handler.
                    IPresenterItemMatch matchModelToShare = ((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.CurrentItem as IPresenterItemMatch;
                    if (matchModelToShare != null)
                    {
                        ShareItemHelper.ShareItem(Activity, matchModelToShare);
                    }
                    break;
            }

            // Remove, download, share and unhandled IDs all end here and return the base handler's
            // result.
            return base.OnOptionsItemSelected(item);
        }
    }
}
