/*
 * Builds and drives the left navigation drawer. CreateLeftDrawerMenu sets the header image and
 * adds menu groups according to the application configuration, UpdateNavigationDrawerHeader shows
 * the login state, and UpdateNavigationDrawerBrandedChannelListWithViewModel adds one item per
 * branded channel. ProcessNavigationItemSelected maps item ids back to screens, so the ids handed
 * to MenuBuilder here and the cases it switches on have to agree; channel items use a numeric
 * range instead of fixed ids. Several methods cast activity.Application to
 * RenmevikExpressApplication and assume that type. A user who is offline but has a saved automatic
 * login id is treated as logged in throughout.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Renmevik.Application.EasyCapture;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Library.Synchronization;
using Renmevik.LibraryCore.WebServices;
using Renmevik.ViewModel.Session;
using Google.Android.Material.Navigation;
using Square.Picasso;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// This class is a helpers with all the navigation related methdos
	/// for the left collapsable menu.
	/// </summary>
	public static class NavigationHelpers
	{
        /// <summary>
        /// Fixed item ids 30 to 34 lie outside the channel range of 100 to 198, so a fixed item is
        /// never taken for a channel.
        /// </summary>
        public const int VIDEOS_NAV_MENU_ID = 30;
        public const int COLLECTION_NAV_MENU_ID = 31;
        public const int FAVORITE_NAV_MENU_ID = 32;
		public const int SUBSCRIPTION_NAV_MENU_ID = 33;

        /// <summary>
        /// Separate group ids are used for the top items (1), settings (2) and branded channels
        /// (3).
        /// </summary>
        private const int GROUP_TOP_NAV_MENU_ID = 1;
		/// <summary>
		/// Unlike the top items, which depend on configuration flags, Settings is added whenever
		/// the drawer menu exists.
		/// </summary>
		private static readonly MenuBuilder.MenuDesc[] NAV_DRAWER_MENU_GROUP_2 = new[]
		{
		   new MenuBuilder.MenuDesc(SETTINGS_NAV_MENU_ID, EasyCaptureStrings.IDS_SETTINGS, Resource.Drawable.setting_black, ShowAsAction.Never),
		};
		private const int SETTINGS_NAV_MENU_ID = 34;
        private const int GROUP_SETTINGS_MENU_ID = 2;

        
        /// <summary>
        /// Add the group of Navigation menu ID to the NavigationView depending on 
        /// the applicationConfiguration.
        /// </summary>
        public static void CreateLeftDrawerMenu(AppCompatActivity activity, 
			NavigationView navView)
		{
            // Each step checks for null and skips whatever is missing. The header is the
            // NavigationView's first header view.
            if (navView != null) {
                var navigationHeader = navView.GetHeaderView(0);
                if (navigationHeader != null)
                {
                    var mImageView = navigationHeader.FindViewById<ImageView>(Resource.Id.image_view);
                    if (mImageView != null)
                    {
                        // Non-branded configurations show the portrait image, and branded ones
                        // show the splash image.
                        if (!((RenmevikExpressApplication)activity.Application).ApplicationConfiguration.IsBranded)
                        {
                            Picasso.With(mImageView.Context).Load(Resource.Drawable.people_image_portrait).Into(mImageView);
                        }
                        else {
                            Picasso.With(mImageView.Context).Load(Resource.Drawable.renmevik_express_splash).Into(mImageView);
                        }

                    }
                }

                if (navView.Menu != null)
                {
                    var menuDescList = new List<MenuBuilder.MenuDesc>();
                
                    // Each Show*Menu flag adds one item, in the order videos, collections,
                    // favorites, subscriptions. If every flag is false, the top group is built
                    // from an empty list.
                    var config = ((RenmevikExpressApplication)activity.Application).ApplicationConfiguration;
                    if (config.ShowAllVideosMenu)
                    {
                        menuDescList.Add(new MenuBuilder.MenuDesc(VIDEOS_NAV_MENU_ID, EasyCaptureStrings.IDS_MYVIDEOS, Resource.Drawable.count_organizer_off, ShowAsAction.Never));
                    }
                    if (config.ShowCollectionsMenu)
                    {
                        menuDescList.Add(new MenuBuilder.MenuDesc(COLLECTION_NAV_MENU_ID, EasyCaptureStrings.IDS_MYCOLLECTIONS, Resource.Drawable.count_collection_off, ShowAsAction.Never));
                    }
                    if (config.ShowFavoritesMenu)
                    {
                        menuDescList.Add(new MenuBuilder.MenuDesc(FAVORITE_NAV_MENU_ID, EasyCaptureStrings.IDS_FAVORITES, Resource.Drawable.fav_list_off, ShowAsAction.Never));
                    }
                    if (config.ShowSubscriptionsMenu)
                    {
                        menuDescList.Add(new MenuBuilder.MenuDesc(SUBSCRIPTION_NAV_MENU_ID, EasyCaptureStrings.IDS_SUBSCRIPTIONS, Resource.Drawable.bubble, ShowAsAction.Never));
                    }
                    // The top group is built before the settings group.
                    MenuBuilder.BuildWithGroup(activity.ApplicationContext, GROUP_TOP_NAV_MENU_ID, navView.Menu, menuDescList);
                    MenuBuilder.BuildWithGroup(activity.ApplicationContext, GROUP_SETTINGS_MENU_ID, navView.Menu, NAV_DRAWER_MENU_GROUP_2);
                }
            }
		}

        /// <summary>
        /// Select the item that was clicked and navigate to the matching activity.
        /// </summary>
        /// <param name="activity">Activity.</param>
        /// <param name="menuItem">Menu item.</param>
        /// <param name="Iam">Menu id of the current activity.</param>
        public static void ProcessNavigationItemSelected(AppCompatActivity activity, IMenuItem menuItem, int Iam)
		{
			// Do nothing if we are already in this activity
			menuItem.SetChecked(false);
			// Iam is the id of the calling screen. Choosing that item again does nothing beyond
			// the uncheck above.
			if (menuItem.ItemId == Iam)
			{
				return;
			}

			switch (menuItem.ItemId)
			{
				case COLLECTION_NAV_MENU_ID:
					Intent colIntent = new Intent(activity, typeof(CollectionActivity));
					// The current activity is finished before the new one starts, so drawer
					// screens replace each other instead of stacking.
					activity.Finish();
					activity.StartActivity(colIntent);
					break;
				case VIDEOS_NAV_MENU_ID:
					Intent orgIntent = new Intent(activity, typeof(OrganizerActivity));
					activity.Finish();
					activity.StartActivity(orgIntent);
					break;
				case FAVORITE_NAV_MENU_ID:
					var combinedSubscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
					// Access needs a logged-in user or no network, and also either a valid
					// subscription or a branded configuration. For example, a user who is logged
					// in and online, with no subscription and no branding, gets false and sees the
					// promo screen.
					var subStatus = ((activity.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel.LoginViewModel.IsUserLoggedIn 
						|| !NetworkInformation.Instance.IsNetworkAvailable) 
						   && ((combinedSubscription != null && combinedSubscription.IsValid) 
						   || ((RenmevikExpressApplication)activity.Application).ApplicationConfiguration.IsBranded);
					if (subStatus)
					{
						Intent favIntent = new Intent(activity, typeof(FavoritesActivity));
						activity.Finish();
						activity.StartActivity(favIntent);
					}
					else
					{
						// The promo screen opens on top of the current activity without finishing
						// it, and carries title, text and image extras.
						Intent promoIntent = new Intent(activity, typeof(PromoMyRenmevikActivity));
						promoIntent.PutExtra(PromoMyRenmevikActivity.PromoTitle, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_TITLE);
						promoIntent.PutExtra(PromoMyRenmevikActivity.PromoText, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_MSG);
						promoIntent.PutExtra(PromoMyRenmevikActivity.PromoImageId, Resource.Drawable.promo_myddf);
						activity.StartActivity(promoIntent);
					}
					break;
				case SUBSCRIPTION_NAV_MENU_ID:
					var combinedSub = SynchronizationScheduler.Instance.myRenmevikSubscription;
					// Same rule as for favorites, leading either to the subscription screen or to
					// the same promo.
					var subsStatus = ((activity.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel.LoginViewModel.IsUserLoggedIn
						|| !NetworkInformation.Instance.IsNetworkAvailable)
							&& ((combinedSub != null && combinedSub.IsValid)
							|| ((RenmevikExpressApplication)activity.Application).ApplicationConfiguration.IsBranded);
					if (subsStatus)
					{
						Intent subIntent = new Intent(activity, typeof(SubscriptionActivity));
						activity.Finish();
						activity.StartActivity(subIntent);
					}
					else
					{
						Intent promoIntent = new Intent(activity, typeof(PromoMyRenmevikActivity));
						promoIntent.PutExtra(PromoMyRenmevikActivity.PromoTitle, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_TITLE);
						promoIntent.PutExtra(PromoMyRenmevikActivity.PromoText, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_SUBSCRIPTIONSANDFAVORITES_MSG);
						promoIntent.PutExtra(PromoMyRenmevikActivity.PromoImageId, Resource.Drawable.promo_myddf);
						activity.StartActivity(promoIntent);
					}
					break;
				case SETTINGS_NAV_MENU_ID:
					// Settings does not finish the caller, so it opens on top and Back returns
					// here.
					Intent setIntent = new Intent(activity, typeof(SettingsActivity));
					activity.StartActivity(setIntent);
					break;
				default:
					// Channel items have ids from 100 to 198, and subtracting the first id gives
					// the list index; for example, item 105 selects channelIndex 5.
					if (menuItem.ItemId >= FIRST_BRANDED_CHANNEL_MENU_ID && menuItem.ItemId < FIRST_BRANDED_CHANNEL_MENU_ID + MAX_BRANDED_CHANNEL_NUMBER)
					{
						int channelIndex = menuItem.ItemId - FIRST_BRANDED_CHANNEL_MENU_ID;
						var ctrl = (BrandedNavigationController)((RenmevikExpressApplication)activity.Application).ApplicationController.BrandedNavigationController;
						// ChannelId is changed only when the index falls inside the list, but the
						// navigation below happens either way.
						if (ctrl != null && ctrl.ChannelList != null && ctrl.ChannelList.Count > channelIndex)
						{
							ctrl.ChannelId = ctrl.ChannelList[channelIndex].Id;
						}
						// If the caller is already the root activity, the changed ChannelId is the
						// only effect; otherwise the root activity replaces the current one.
						if (!(activity is NavigationTreeRootActivity))
						{
							Intent chanIntent = new Intent(activity, typeof(NavigationTreeRootActivity));
							activity.Finish();
							activity.StartActivity(chanIntent);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Updates the NavigationView the navigation header with vm data.
		/// </summary>
		public static void UpdateNavigationDrawerHeader(NavigationView navView, ILoginViewModel loginViewModel)
		{
			if (navView != null)
			{
				var navigationHeader = navView.GetHeaderView(0);
				if (navigationHeader != null && loginViewModel != null)
				{
					bool isLogged = loginViewModel.IsUserLoggedIn;
					var userName = loginViewModel.UserName;
					var email = loginViewModel.Email;
					// When the user is offline with a saved automatic login id, the header shows
					// the saved username, no email and the logged-in avatar.
					if (!isLogged && !NetworkInformation.Instance.IsNetworkAvailable && loginViewModel.LoginSettings != null && !string.IsNullOrEmpty(loginViewModel.LoginSettings.AutomaticLoginId))
					{
						userName = loginViewModel.LoginSettings.Username;
						email = string.Empty;
						isLogged = true;
					}
					// This assumes the header layout contains username_text and sub_text; the
					// using blocks dispose the managed view wrappers after the text is set.
					using (var usernameTextView = navigationHeader.FindViewById(Resource.Id.username_text) as TextView)
					{
						usernameTextView.Text = isLogged ? userName : EasyCaptureStrings.IDS_LOGIN;
					}
					using (var subTextView = navigationHeader.FindViewById(Resource.Id.sub_text) as TextView)
					{
						subTextView.Text = isLogged ? email : string.Empty;
					}
					var mImageView = navigationHeader.FindViewById(Resource.Id.header_image) as ImageView;
					if (mImageView != null)
					{
						if (isLogged)
						{
							// A default avatar is drawn as a 200x200 bitmap from the background
							// colour and initial. Otherwise the URL is loaded through
							// CirclePicassoTransform, with the account icon as placeholder and on
							// error, and the icon alone is shown when there is no URL.
							if (loginViewModel.HasDefaultAvatar)
							{
								mImageView.SetImageBitmap(Renmevik.MonoDroidControl.Helpers.AvatarBuilder.Build(mImageView.Context, loginViewModel.AvatarBgdColor,
								loginViewModel.AvatarInitial, new Android.Graphics.Point(200, 200)));
							}
							else
							{
								if (!string.IsNullOrEmpty(loginViewModel.AvatarUrl))
								{
									Picasso.With(mImageView.Context).Load(loginViewModel.AvatarUrl)
									.Transform(new CirclePicassoTransform())
									.Placeholder(Resource.Drawable.account_white).Error(Resource.Drawable.account_white)
									.Into(mImageView);
								}
								else {
									mImageView.SetImageResource(Resource.Drawable.account_white);
								}
							}
						}
						else
						{
							mImageView.SetImageResource(Resource.Drawable.account_white);
						}
					}
				}
			}
		}
		/// <summary>
		/// Open a Dialog window to allow the user to logout.
		/// </summary>
		/// <param name="activity">Activity.</param>
		/// <param name="loginViewModel">Login view model.</param>
		private static void SignOutAlert(AppCompatActivity activity, ILoginViewModel loginViewModel)
		{
			if (loginViewModel != null)
			{
				// Confirming calls Logout on the view model. Cancel has no listener and only
				// closes the dialog.
				AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(activity, Resource.Style.Theme_RenmevikExpress_Popup);
				builder.SetTitle(EasyCaptureStrings.IDS_CONFIRM_LOGOUT_TITLE);
				builder.SetMessage(EasyCaptureStrings.IDS_CONFIRM_LOGOUT_MSG);
				builder.SetPositiveButton(EasyCaptureStrings.IDS_LOG_OUT, delegate
				{
					loginViewModel.Logout();
				});
				builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, (IDialogInterfaceOnClickListener)null);
				builder.Create().Show();
			}
		}
		/// <summary>
		/// Login or User account depeding of the current logged status.
		/// </summary>
		public static void ProcessNavigationHeaderClick(AppCompatActivity activity, ILoginViewModel loginViewModel)
		{
			// Uses the same logged-in rule as the header: logged in, or offline with a saved
			// automatic login id, leads to the sign-out prompt. Anything else, including a null
			// view model, opens the login dialog.
			if ((loginViewModel != null && loginViewModel.IsUserLoggedIn) ||
				(loginViewModel != null && !loginViewModel.IsUserLoggedIn && !NetworkInformation.Instance.IsNetworkAvailable && loginViewModel.LoginSettings != null && !string.IsNullOrEmpty(loginViewModel.LoginSettings.AutomaticLoginId)))
			{
				SignOutAlert(activity, loginViewModel);
			}
			else
			{
				(activity.Application as RenmevikExpressApplication).ApplicationController.LoginDialog();
			}
		}

		/// <summary>
		/// Updates the navigation drawer branded channel list with view model.
		/// </summary>
		/// <param name="navViewId">Nav view id.</param>
		public static void UpdateNavigationDrawerBrandedChannelListWithViewModel(AppCompatActivity activity, 
            int navViewId, BrandedNavigationController ctrl)
		{
			// With a null controller or an empty channel list nothing is added, so the channel
			// submenu appears only when there are channels.
			if (ctrl != null && ctrl.ChannelList != null && ctrl.ChannelList.Count > 0)
			{
				using (var navView = activity.FindViewById(navViewId) as NavigationView)
				{
					if (navView != null)
					{
						var menuDescList = new List<MenuBuilder.MenuDesc>();
						int channelIndex = 0;
						foreach (var channel in ctrl.ChannelList)
						{
							// Item ids follow list order, so the first channel gets 100 and the
							// second 101, matching the index lookup in
							// ProcessNavigationItemSelected.
							menuDescList.Add(new MenuBuilder.MenuDesc(FIRST_BRANDED_CHANNEL_MENU_ID + channelIndex, channel.Name, channel.LogoUrl, channel.Id));
							channelIndex++;
						}
						// Whenever the NavigationView is laid out, every item text in its
						// design_navigation_view container is set to end ellipsis, so long channel
						// names are cut off with an ellipsis. Each call of this method adds one
						// more handler.
						navView.LayoutChange += (sender, e) => {
							NavigationView navV = sender as NavigationView;
							if (navV != null)
							{
								var container = navV.FindViewById<ViewGroup>(Resource.Id.design_navigation_view);
								if (container != null)
								{
									for (int _childCount = container.ChildCount, _i = 0; _i < _childCount; _i++)
									{
										// Process each item
										var _itemView = container.GetChildAt(_i);
										if (_itemView != null)
										{
											var itextView = _itemView.FindViewById<CheckedTextView>(Resource.Id.design_menu_item_text);
											if (itextView != null)
											{
												itextView.Ellipsize = Android.Text.TextUtils.TruncateAt.End;
											}
										}
									}
								}
							}
						};
						// The channels go into a submenu headed by the channel title string,
						// within group 3.
						MenuBuilder.BuildWithGroupInSubMenu(activity.ApplicationContext, GROUP_BRANDED_CHANNELS_MENU_ID, navView.Menu, menuDescList, EasyCaptureStrings.IDS_CHANNEL_HEADER_TITLE);
					}
				}
			}
		}

        #region top submenu constants
        /// <summary>
        /// FIRST_BRANDED_CHANNEL_MENU_ID plus up to MAX_BRANDED_CHANNEL_NUMBER entries gives the
        /// accepted range of 100 to 198 checked when an item is selected.
        /// </summary>
        private const int GROUP_BRANDED_CHANNELS_MENU_ID = 3;
        private const int FIRST_BRANDED_CHANNEL_MENU_ID = 100;
        private const int MAX_BRANDED_CHANNEL_NUMBER = 99;
        #endregion
    }
}
