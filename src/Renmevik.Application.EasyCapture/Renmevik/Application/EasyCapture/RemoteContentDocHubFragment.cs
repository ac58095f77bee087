/*
 * Builds the action-bar menu for the remote document match currently shown, and carries out the
 * chosen action. Share is always offered. Download is offered only when the app configuration
 * allows it and the subscription is valid, and rename and description editing follow the same kind
 * of gate. Both favorite items are always added. Each item is then enabled or greyed from the
 * match view model's Can* flags. When an item is selected, the current item is looked up again
 * from the application's remote organizer lister. Favorite changes send an analytics event and
 * show a toast, and download opens a collection picker that leads into a progress dialog, with
 * each event handler removing itself after it fires.
 */
using Android.OS;

using AndroidX.Fragment.App;

namespace Renmevik.Application.EasyCapture
{
	using System.Collections.Generic;
	
	using Android.Widget;
	
	using AndroidX.Fragment.App;
	
	using Renmevik.Common.Statistics;
	
	using Renmevik.Library.Base;
	
	using Renmevik.Model.Presenter;
	
	using Renmevik.Model.Session;
	
	using Renmevik.ViewModel.Organizer;
	
	using Renmevik.ViewModel.Presenter;
	
	using Renmevik.Library.Synchronization;
	
	using Renmevik.Application.EasyCaptureBase.Resources;
	
	public class RemoteContentDocHubFragment : RemoteContentDocHubFragmentBase
	{
		/// <summary>
		/// Menu ids 40 to 46 serve both as ids given to MenuBuilder and as the switch cases in
		/// OnOptionsItemSelected, so they must stay distinct from each other and from ids the base
		/// class uses.
		/// </summary>
		private const int DOWNLOAD_MENU_ID = 40;
		
		private const int ADD_TO_FAVORITE_MENU_ID = 41;
		
		private const int REMOVE_FROM_FAVORITE_MENU_ID = 42;
		
		private const int DELETE_MENU_ID = 43;
		
		private const int RENAME_DOCUMENT_NAME_MENU_ID = 44;
		
		private const int EDIT_DOC_DESCRIPTION_MENU_ID = 45;
		
		private const int SHARE_MENU_ID = 46;
		
		/// <summary>
		/// The collection picker and the progress dialog are both shown under this same tag.
		/// </summary>
		private const string DOWNLOAD_DLG_FRAGMENT_TAG = "remdochub_dlgdwnl";
		
		public override void OnCreateOptionsMenu(Android.Views.IMenu menu, Android.Views.MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
			// With no activity there is no application configuration to read, so only what the
			// base class added stays in the menu.
			if ( this.Activity == null)
			{
				return;
				
			}
			
			// With no current match, none of this fragment's items are added.
			if ( this.CurrentPIMatchVM == null)
			{
				return;
				
			}
			
			List<MenuBuilder.MenuDesc> menuItems = new List<MenuBuilder.MenuDesc>();
			menuItems.Add(new MenuBuilder.MenuDesc(SHARE_MENU_ID, EasyCaptureStrings.IDS_ACTION_SHARE, Resource.Drawable.ic_action_share, Android.Views.ShowAsAction.Always));
			
			// The subscription is read once here and gates both the download item and the edit
			// items.
			ImyRenmevikSubscription subscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
			if (((RenmevikExpressApplication)this.Activity.Application).ApplicationConfiguration.AllowDownload && subscription != null && subscription.IsValid)
			{
				menuItems.Add(new MenuBuilder.MenuDesc(DOWNLOAD_MENU_ID, EasyCaptureStrings.IDS_DOWNLOAD, Resource.Drawable.ic_action_download, Android.Views.ShowAsAction.Always));
			}
			
			menuItems.Add(new MenuBuilder.MenuDesc(ADD_TO_FAVORITE_MENU_ID, EasyCaptureStrings.IDS_ADDTOFAVORITES, Resource.Drawable.ic_action_appbar_addtofav, Android.Views.ShowAsAction.Always));
			// Add and remove favorite are both always added; the enable and grey step below
			// decides which one is usable.
			menuItems.Add(new MenuBuilder.MenuDesc(REMOVE_FROM_FAVORITE_MENU_ID, EasyCaptureStrings.IDS_REMOVEFROMFAVORITES, Resource.Drawable.ic_action_appbar_addtofav_2, Android.Views.ShowAsAction.IfRoom));

			
			// The edit items have no icon (0) and ShowAsAction.Never, so they appear only in the
			// overflow menu.
			if (((RenmevikExpressApplication)this.Activity.Application).ApplicationConfiguration.AllowEditRemoteDocument && subscription != null && subscription.IsValid)
			{
				menuItems.Add(new MenuBuilder.MenuDesc(RENAME_DOCUMENT_NAME_MENU_ID, EasyCaptureStrings.IDS_EDIT_NAME, 0, Android.Views.ShowAsAction.Never));
				menuItems.Add(new MenuBuilder.MenuDesc(EDIT_DOC_DESCRIPTION_MENU_ID, EasyCaptureStrings.IDS_EDIT_DESCRIPTION, 0, Android.Views.ShowAsAction.Never));
			}
			
			MenuBuilder.Build(this.Activity.ApplicationContext, menu, menuItems);
			
			
			// Each flag comes from the view model after the menu is built; rename and description
			// both use CanEditMatch.
			bool canDownloadMatch = CurrentPIMatchVM != null && CurrentPIMatchVM.CanDownloadMatch;
			bool canAddMatchFavorite = CurrentPIMatchVM != null && CurrentPIMatchVM.CanAddMatchFavorite;
			bool canRemoveMatchFavorite = CurrentPIMatchVM != null && CurrentPIMatchVM.CanRemoveMatchFavorite;
			bool canEditMatch = CurrentPIMatchVM != null && CurrentPIMatchVM.CanEditMatch;
			
			MenuBuilder.EnableAndGreyMenuItem(menu, DOWNLOAD_MENU_ID, canDownloadMatch, UIHelper.GetColor(this.Activity, Resource.Color.TextAndActionBarTitlesColor));
			MenuBuilder.EnableAndGreyMenuItem(menu, ADD_TO_FAVORITE_MENU_ID, canAddMatchFavorite, UIHelper.GetColor(this.Activity, Resource.Color.TextAndActionBarTitlesColor));
			MenuBuilder.EnableAndGreyMenuItem(menu, REMOVE_FROM_FAVORITE_MENU_ID, canRemoveMatchFavorite, UIHelper.GetColor(this.Activity, Resource.Color.TextAndActionBarTitlesColor));
			
			// Share is always enabled, with no condition on the match.
			MenuBuilder.EnableAndGreyMenuItem(menu, SHARE_MENU_ID, true, UIHelper.GetColor(this.Activity, Resource.Color.TextAndActionBarTitlesColor));
			
			MenuBuilder.EnableAndGreyMenuItem(menu, RENAME_DOCUMENT_NAME_MENU_ID, canEditMatch, UIHelper.GetColor(this.Activity, Resource.Color.TextAndActionBarTitlesColor));
			MenuBuilder.EnableAndGreyMenuItem(menu, EDIT_DOC_DESCRIPTION_MENU_ID, canEditMatch, UIHelper.GetColor(this.Activity, Resource.Color.TextAndActionBarTitlesColor));
		}
		
		public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
		{
			// Handled favorite, download and share cases break and fall through to the base
			// handler, while rename and description return true directly.
			switch (item.ItemId)
			{
				case ADD_TO_FAVORITE_MENU_ID:
					
					// The match is taken from the browsing lister's CurrentItem, not from
					// CurrentPIMatchVM. If the item is not a match, or its Extension is not a
					// match view model, nothing happens and no toast is shown.
					IPresenterItemMatch pim = ((RenmevikExpressApplication)this.Activity.Application).ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem as IPresenterItemMatch;
					bool match = false;
					if (pim != null && pim.Extension is IPresenterItemMatchViewModel)
					{
						IPresenterItemMatchViewModel match_vm = pim.Extension as IPresenterItemMatchViewModel;
						// match becomes true only when the view model allows the add, so the toast
						// below appears only after a real change.
						if (match_vm != null && match_vm.CanAddMatchFavorite)
						{
							match = true;
							match_vm.AddMatchFavorite();
							
							// The analytics event is sent with category Favorite, action Added
							// and, as label, the pool id of the item's content reference.
							string category = StatisticsTrackingEventCategory.Favorite.ToString();
							string action = StatisticsTrackingEventAction.Added.ToString();
							string label = pim.ContentReference.PoolId.ToString();
							((RenmevikExpressApplication)this.Activity.Application).SendGoogleAnalyticsEvent(category, action, label);
						}
					}
					
					if (match)
						Toast.MakeText(Context, EasyCaptureStrings.IDS_1_ADDED_TO_FAVORITE, Android.Widget.ToastLength.Short).Show();
					
					break;
				case REMOVE_FROM_FAVORITE_MENU_ID:
					
					pim = ((RenmevikExpressApplication)this.Activity.Application).ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem as IPresenterItemMatch;
					match = false;
					if (pim != null && pim.Extension is IPresenterItemMatchViewModel)
					{
						IPresenterItemMatchViewModel match_vm = pim.Extension as IPresenterItemMatchViewModel;
						// This mirrors the add case, with CanRemoveMatchFavorite gating the change
						// and Removed as the analytics action.
						if (match_vm != null && match_vm.CanRemoveMatchFavorite)
						{
							match = true;
							match_vm.RemoveMatchFavorite();
							
							string category = StatisticsTrackingEventCategory.Favorite.ToString();
							string action = StatisticsTrackingEventAction.Removed.ToString();
							string label = pim.ContentReference.PoolId.ToString();
							((RenmevikExpressApplication)this.Activity.Application).SendGoogleAnalyticsEvent(category, action, label);
						}
					}
					
					if (match)
						Toast.MakeText(Context, EasyCaptureStrings.IDS_1_REMOVED_FROM_FAVORITE, Android.Widget.ToastLength.Short).Show();
					
					break;
				case DOWNLOAD_MENU_ID:
					
					IPresenterItemMatch matchModel = ((RenmevikExpressApplication)this.Activity.Application).ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem as IPresenterItemMatch;
					// Download needs a content reference, because the progress dialog is created
					// from it.
					if (matchModel != null && matchModel.ContentReference != null)
					{
						
						FragmentTransaction dtransaction = this.Activity.SupportFragmentManager.BeginTransaction();
						
						OrganizerCollListDownloadToDialog downloadToDlg = OrganizerCollListDownloadToDialog.CreateDialog();
						// The handler is declared as null first so the lambda can refer to itself
						// and unsubscribe.
						CollectionSelectedHandler collectionSelectedHandler = null;
						collectionSelectedHandler = (activity, collectionSelected) =>
						{
							// A null selection skips the download but still unsubscribes the
							// handler below.
							if (collectionSelected != null)
							{
								FragmentTransaction transaction = activity.SupportFragmentManager.BeginTransaction();
								var downloadProgressDlg = DownloadProgressFragment.CreateFromDCPReference(matchModel.ContentReference);
								// The destination collection is set to the selected collection's
								// id before the dialog is shown.
								downloadProgressDlg.DownloadViewModel.DestinationCollection = collectionSelected.Id;
								
								DownloadFinishedHandler downloadSuccessHandler = null;
								// The success toast names the chosen collection and appears only
								// when the download succeeded and an activity is still given. The
								// handler detaches itself in either case.
								downloadSuccessHandler = (FragmentActivity activity2, bool downloadSuccess) =>
								{
									if (downloadSuccess && activity2 != null)
									{
										Android.Widget.Toast.MakeText(activity2, EasyCaptureStrings.IDS_DOWNLOAD_SUCCESSTOFormat(collectionSelected.Name), Android.Widget.ToastLength.Short).Show();
									}
									downloadProgressDlg.DownloadViewModel.DownloadFinished -= downloadSuccessHandler;
									downloadSuccessHandler = null;
								};
								downloadProgressDlg.DownloadViewModel.DownloadFinished += downloadSuccessHandler;
								
								downloadProgressDlg.Show(transaction, DOWNLOAD_DLG_FRAGMENT_TAG);
							}
							
							// Detaching after the first selection keeps a later CollectionSelected
							// event from starting a second download.
							downloadToDlg.Proxy.CollectionSelected -= collectionSelectedHandler;
							downloadToDlg = null;
						};
						downloadToDlg.Proxy.CollectionSelected += collectionSelectedHandler;
						downloadToDlg.Show(dtransaction, DOWNLOAD_DLG_FRAGMENT_TAG);
					}
					
					break;
				case RENAME_DOCUMENT_NAME_MENU_ID:
					// The click handlers are called with null sender and arguments.
					OnNameClick(null, null);
					return true;
				case EDIT_DOC_DESCRIPTION_MENU_ID:
					OnDescriptionClick(null, null);
					return true;
				case SHARE_MENU_ID:
					IPresenterItemMatch matchModel2 = ((RenmevikExpressApplication)this.Activity.Application).ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem as IPresenterItemMatch;
					if (matchModel2 != null)
					{
						// Sharing uses the current lister item passed to ShareItemHelper.
						ShareItemHelper.ShareItem(Activity, matchModel2);
					}
					
					break;
			}
			
			// The base class still sees every item, including the ones handled above.
			return base.OnOptionsItemSelected(item);
		}
	}
}
