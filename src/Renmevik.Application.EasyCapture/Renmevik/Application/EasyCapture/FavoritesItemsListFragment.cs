/*
 * Shows the user's favorite presenter items in a grid and lets the user remove several from
 * favorites or download them into a chosen collection. A host pushes each new item list through
 * ChangeRemoteContentDocItemViewModelList. That call creates or refreshes the
 * FavoritesListAdapter, points the property-change gatherer at the list, and updates the
 * empty-state texts and the count header. Per-item property changes come back through
 * OnGatheredDocListPropertyChanged to redraw visible cells and refresh the action-mode menu.
 * Long-press multi-select runs through the platform ActionMode callbacks, which act on the
 * application's favorite view model. Grid and swipe handlers are attached in OnStart and detached
 * in OnStop, and the ItemClicked and RefreshData events hand clicks and pull-to-refresh back to
 * the host.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.View;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using System.Linq;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Library.Synchronization;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;
using ActionMode = Android.Views.ActionMode;
using Android.App;
using Renmevik.Common;
using Renmevik.Common.Statistics;
using ActionBar = AndroidX.AppCompat.App.ActionBar;
using Android.Graphics;
using Android.Provider;
using Renmevik.ViewModel;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// The GridView's multi-choice listener drives the platform ActionMode callbacks. The AndroidX
    /// ActionMode callbacks are also implemented, but they build the menu only and handle no item
    /// clicks.
    /// </summary>
    public class FavoritesItemsListFragment : Fragment, AbsListView.IMultiChoiceModeListener, AndroidX.AppCompat.View.ActionMode.ICallback, ActionMode.ICallback, SwipeRefreshLayout.IOnRefreshListener
    {
        /// <summary>
        /// Records which contextual mode is open. It decides which menu OnCreateActionMode builds,
        /// and whether ending the mode deselects items and clears the grid's checks.
        /// </summary>
        private enum ActionModeKindEnum
        {
            None,
            MultiSelect,
            Search
        }

        /// <summary>
        /// These menu ids are matched in OnActionItemClicked and enabled or greyed in
        /// PrivatePrepareActionModeMenu.
        /// </summary>
        private const int DOWNLOAD_MENU_ID = 20;
        private const int REMOVE_FROM_FAVORITE_MENU_ID = 22;
        /// <summary>
        /// The collection picker and the download progress dialog are both shown under this tag.
        /// </summary>
        private const string DOWNLOAD_DLG_FRAGMENT_TAG = "remdochub_dlgdwnl";

        /// <summary>
        /// Forwards property changes from every item of the current list, together with the item's
        /// index. It is created in OnCreate and is re-pointed at each new list in
        /// ChangeRemoteContentDocItemViewModelList.
        /// </summary>
        private PropertyChangedEventGatherDispatcher m_modelEventCollector;
        private GridView m_gridview;
        private ActionModeKindEnum m_actionModeKind;
        private ActionMode m_actionMode;
        private SwipeRefreshLayout m_swipeRefreshLayout;
        private View m_loadingAnimation;
        /// <summary>
        /// Applied to the freshly inflated view in OnCreateView to put localized text into the
        /// empty-state TextViews.
        /// </summary>
        private readonly LocalizedStringMapper.ResMapperDesc[] STRING_MAPPER =
        {
            new LocalizedStringMapper.ResMapperDesc(LocalizedStringMapper.UIControlTypeEnum.TextView, Resource.Id.noItemText, EasyCaptureStrings.IDS_NO_VIDEOS),
            new LocalizedStringMapper.ResMapperDesc(LocalizedStringMapper.UIControlTypeEnum.TextView, Resource.Id.noItemDescriptionText, "")
        };

        public event Action<int> ItemClicked;
        public event Action RefreshData;
        /// <summary>
        /// A value of -1 means no cell is marked as current. MarkCurrentItem sets it, and every
        /// list change resets it.
        /// </summary>
        int m_lastSelectedItemPosition = -1;
        private Handler m_handler = new Handler(Looper.MainLooper);

        public FavoritesItemsListFragment()
        {
        }

        /// <summary>
        /// JNI constructor used by the Xamarin runtime when it has to wrap an existing Java
        /// instance.
        /// </summary>
        protected FavoritesItemsListFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        public override void OnCreate(Bundle savedInstanceState)
        {   
            base.OnCreate(savedInstanceState);
            // The gatherer is created and subscribed once per fragment instance and unsubscribed
            // in OnDestroy, so it lives longer than the views.
            m_modelEventCollector = new PropertyChangedEventGatherDispatcher();
            m_modelEventCollector.PropertyChanged += OnGatheredDocListPropertyChanged;             
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The layout is inflated without a parent, so the container's layout parameters are
            // not applied to its root.
            var view = inflater.Inflate(Resource.Layout.fragment_item_grid, null);
            HasOptionsMenu = true;

            LocalizedStringMapper.ApplyStringRemapping(view, STRING_MAPPER);

            // The header starts at zero. Zero is not above 1, so SetDocCountInHeader formats it
            // with the singular string.
            SetDocCountInHeader(view, 0);
            m_gridview = view.FindViewById<GridView>(Resource.Id.gridView);
            m_swipeRefreshLayout = view.FindViewById(Resource.Id.remote_item_swipelayout) as SwipeRefreshLayout;
            m_loadingAnimation = view.FindViewById(Resource.Id.loadingPanel);

            // The layout's sort spinner, when present, is hidden.
            var sortBySpinner = view.FindViewById(Resource.Id.sortBySpinner) as Spinner;
            if(sortBySpinner!=null)
                sortBySpinner.Visibility = ViewStates.Gone;
            return view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);
            var activity = Activity;
        }

        public override void OnStart()
        {
            base.OnStart();
            // Grid and swipe handlers exist only between OnStart and OnStop, so grid events reach
            // only a started fragment.
            RegisterUIHandlers(true);
        }

        public override void OnResume()
        {
            base.OnResume();
            
            // Any checks left on the grid are cleared on resume, so a stale selection does not
            // show without an active action mode.
            if (View != null && m_gridview != null)
            {
                if (m_gridview.CheckedItemCount > 0)
                {
                    m_gridview.ClearChoices();
                }
            }
        }

        public override void OnStop()
        {
            base.OnStop();
            RegisterUIHandlers(false);
            // Passing null detaches the gatherer from the list. After a restart no property
            // changes arrive until the next ChangeRemoteContentDocItemViewModelList call attaches
            // a list again.
            m_modelEventCollector.SetEventSources(null, -1);
        }

        public override void OnDestroyView()
        {
            // The Java view wrappers are disposed and the fields nulled, so later calls such as
            // GetViewByPosition or RegisterUIHandlers skip the grid.
            base.OnDestroyView();
            if (m_gridview != null)
            {
                m_gridview.Dispose();
                m_gridview = null;
            }
            if (m_swipeRefreshLayout != null)
            {
                m_swipeRefreshLayout.Dispose();
                m_swipeRefreshLayout = null;
            }
            if (m_loadingAnimation != null)
            {
                m_loadingAnimation.Dispose();
                m_loadingAnimation = null;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            m_modelEventCollector.PropertyChanged -= OnGatheredDocListPropertyChanged;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The loading panel follows isRefreshing even when the view is gone. Past the View check,
        /// m_gridview is expected to be set. The first call creates the adapter, but only while
        /// attached to an Activity. Later calls swap the list inside the existing adapter.
        /// </summary>
        public void ChangeRemoteContentDocItemViewModelList(IList<IPresenterItem> newList, int totalDocCount, bool isRefreshing)
        {
            if(m_loadingAnimation!=null)
                m_loadingAnimation.Visibility = isRefreshing ? ViewStates.Visible : ViewStates.Invisible;
            if (View == null)
                return;
            
            if (m_gridview.Adapter == null)
            {
                if (Activity != null)
                {
                    m_gridview.Adapter = new FavoritesListAdapter(newList);
                }
            }
            else
            {
                var adapter = m_gridview.Adapter as FavoritesListAdapter;
                if (adapter != null)
                {
                    adapter.ChangeDocItemViewModelList(newList);
                }
            }

            // A null list still resets the gatherer, with a count of 0.
            m_modelEventCollector.SetEventSources(newList, newList == null ? 0 : newList.Count);
            
            // The empty state applies only to a known empty list that is not refreshing. An empty
            // list with isRefreshing true passes false, and so does a null list.
            SetEmptyContentVisibility(newList != null && newList.Count == 0 && !isRefreshing);
            SetDocCountInHeader(View, totalDocCount);
            // Positions from the previous list no longer match, so the current-item marker is
            // forgotten.
            m_lastSelectedItemPosition = -1;
        }

        /// <summary>
        /// Only affects a cell that is currently on screen; an off-screen position changes nothing.
        /// Hiding the marker leaves m_lastSelectedItemPosition as it was, and only showing it
        /// records the position.
        /// </summary>
        public void MarkCurrentItem(int position, bool visible)
        {
            var itemView = GetViewByPosition(position);
            if (itemView != null)
            {
                var itemCurrentImage = itemView.FindViewById<ImageView>(Resource.Id.itemImage_current);

                if (itemCurrentImage != null)
                {
                    itemCurrentImage.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;

                    if (visible)
                        m_lastSelectedItemPosition = position;
                }
            }
        }

        public void ScrollToMakeItemAtPositionVisible(int position)
        {
            if (View != null)
            {
                if (m_gridview != null)
                {
                    // Scrolls with animation. Calls made before the view exists or after it is
                    // destroyed are ignored.
                    m_gridview.SmoothScrollToPosition(position);
                }
            }   
        }

        public void DisplayRefreshAnimation()
        {
            // The panel stays visible until a ChangeRemoteContentDocItemViewModelList call with
            // isRefreshing false hides it.
            if (m_loadingAnimation != null)
                m_loadingAnimation.Visibility = ViewStates.Visible;
        }

        #region AbsListView.IMultiChoiceModeListener implementation

        public void OnItemCheckedStateChanged(ActionMode mode, int position, long id, bool @checked)
        {
            if (View != null)
            {
                IPresenterItemMatchViewModel viewModel = null;
                
                if (m_gridview != null)
                {
                    // The title counts the checked cells: 1 gives IDS_1_VIDEOFormat(1), and 3
                    // gives IDS_X_VIDEOSFormat(3).
                    mode.Title = (m_gridview.CheckedItemCount == 1) ?
                        EasyCaptureStrings.IDS_1_VIDEOFormat(1) :
                        EasyCaptureStrings.IDS_X_VIDEOSFormat(m_gridview.CheckedItemCount);

                    var adapter = m_gridview.Adapter as FavoritesListAdapter;
                    if (adapter != null)
                    {
                        viewModel = adapter[position] as IPresenterItemMatchViewModel;
                    }
                    // Menu enablement is recomputed on every check change, because each toggle can
                    // change what the selection allows.
                    PrivatePrepareActionModeMenu(mode.Menu);
                }

                // The grid check is mirrored onto the item's IsSelected only for items with a
                // Match. The value is written only when it differs.
                if (viewModel != null && viewModel.Match != null)
                {
                    if (viewModel.IsSelected != @checked)
                        viewModel.IsSelected = @checked;
                }
            }
        }

        public bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            switch (item.ItemId)
            {
                case REMOVE_FROM_FAVORITE_MENU_ID:
                {
                    // Removal walks the SelectedPresenterItems of the application's favorite view
                    // model, not the grid's checked positions.
                    var presenterItemMatchViewModel =
                        ((RenmevikExpressApplication)Activity.Application).
                        ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel;
                    var selection = presenterItemMatchViewModel.SelectedPresenterItems;
                    int numItemsRemoved = 0;
                    
                    // An item is skipped when it is not a match, has no view-model extension, or
                    // cannot be removed from favorites. Each removed item is counted and reported
                    // to analytics with its pool id.
                    foreach(var item_ in selection)
                    {
                        var match = item_ as IPresenterItemMatch;
                        if (match != null)
                        {
                            var matchViewModel = match.Extension as IPresenterItemMatchViewModel;
                            if (matchViewModel != null)
                            {
                                if (matchViewModel.CanRemoveMatchFavorite)
                                {
                                    ++numItemsRemoved;
                                    matchViewModel.RemoveMatchFavorite();
                                    
                                    ((RenmevikExpressApplication)Activity.Application).SendGoogleAnalyticsEvent(
                                      StatisticsTrackingEventCategory.Favorite.ToString(),
                                      StatisticsTrackingEventAction.Removed.ToString(),
                                      match.ContentReference.PoolId.ToString());
                                }
                            }
                        }
                    }
                    // The toast reports the result: 0 removed shows the zero message, 1 shows the
                    // singular text, and 4 shows IDS_N_REMOVED_FROM_FAVORITEFormat(4).
                    if (numItemsRemoved == 0)
                    {
                        Toast.MakeText(Context, EasyCaptureStrings.IDS_0_REMOVED_FROM_FAVORITE, ToastLength.Short).Show();
                    }
                    else
                    {
                        Toast.MakeText(Context, (numItemsRemoved == 1) ? 
                            EasyCaptureStrings.IDS_1_REMOVED_FROM_FAVORITE : 
                            EasyCaptureStrings.IDS_N_REMOVED_FROM_FAVORITEFormat(numItemsRemoved), ToastLength.Short).Show();
                    }
                    // Finishing the mode calls OnDestroyActionMode, which deselects everything and
                    // clears the grid's checks.
                    mode.Finish();
                    break;
                }
                // The references are copied out of the selection before mode.Finish clears it. The
                // dialog handlers below use only this captured list.
                case DOWNLOAD_MENU_ID:
                {
                    //Prepare the references
                    List<DCPReference> references = new List<DCPReference>();
                    var presenterItemMatchViewModel =
                        ((RenmevikExpressApplication)Activity.Application).
                        ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel;
                    foreach (var item_ in presenterItemMatchViewModel.SelectedPresenterItems)
                    {
                        if (item_.ContentReference != null)
                        {
                            references.Add(item_.ContentReference);
						}
                    }

                    AndroidX.Fragment.App.FragmentTransaction ft = Activity.
							SupportFragmentManager.BeginTransaction();

                    // First a collection picker is shown. Picking a collection then opens the
                    // download progress dialog.
                    var downloadToDlg = OrganizerCollListDownloadToDialog.CreateDialog();

                    // The handler is declared as null first so the lambda can refer to itself and
                    // unsubscribe.
                    CollectionSelectedHandler collectionSelectedHandler = null;
					collectionSelectedHandler = (FragmentActivity activity, IPresenterItemCollection collectionSelected) =>
							{
								// A null collection means nothing was picked, so no download
								// starts. The handler still detaches itself below.
								if (collectionSelected != null)
								{
                                    AndroidX.Fragment.App.FragmentTransaction fragmentTransaction = activity.SupportFragmentManager.BeginTransaction();
                                    var downloadProgressDlg = DownloadProgressFragment.CreateFromDCPReferences(references.ToArray());
                                    // The download targets the picked collection's id.
                                    downloadProgressDlg.DownloadViewModel.DestinationCollection = collectionSelected.Id;

                                    DownloadFinishedHandler downloadSuccessHandler = null;
                                    // On success the handler shows a toast, singular for one
                                    // reference and plural otherwise. It detaches itself after the
                                    // first DownloadFinished, whether the download succeeded or
                                    // not.
                                    downloadSuccessHandler = (FragmentActivity activity2, bool downloadSuccess) =>
                                    { if (downloadSuccess && activity2 != null) {
                                            Toast.MakeText(activity2, (references.Count == 1) ?
                                                EasyCaptureStrings.IDS_DOWNLOAD_SUCCESSTOFormat ( collectionSelected.Name) :
                                                EasyCaptureStrings.IDS_DOWNLOAD_SUCCESSESTOFormat(collectionSelected.Name), Android.Widget.ToastLength.Short).Show();
                                      } 
                                      downloadProgressDlg.DownloadViewModel.DownloadFinished -= downloadSuccessHandler;
                                      downloadSuccessHandler = null;
                                    };
                                    downloadProgressDlg.DownloadViewModel.DownloadFinished += downloadSuccessHandler;
                                    downloadProgressDlg.Show(fragmentTransaction, DOWNLOAD_DLG_FRAGMENT_TAG);
                                }
                                // Detaching and nulling the captured variable makes the picker
                                // handler fire once and stops the closure from holding on to the
                                // dialog.
                                downloadToDlg.Proxy.CollectionSelected -= collectionSelectedHandler;
                                downloadToDlg = null;
								};
					        downloadToDlg.Proxy.CollectionSelected += collectionSelectedHandler;
					        downloadToDlg.Show(ft, DOWNLOAD_DLG_FRAGMENT_TAG);
                    // The mode ends as soon as the picker is shown. The rest of the download
                    // happens through the handlers above.
                    mode.Finish();
                    break;
                }
                default:
                    // Returning false tells the action mode that this fragment did not handle the
                    // item.
                    return false;
            }
            return true;
        }

        public bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            // A mode started from the grid's long press arrives while the kind is None, so it
            // becomes a multi-select mode.
            if (m_actionModeKind == ActionModeKindEnum.None)
                m_actionModeKind = ActionModeKindEnum.MultiSelect;

            FreezeUIForActionMode(true);

            if (m_actionModeKind == ActionModeKindEnum.MultiSelect)
            {
                mode.Title = EasyCaptureStrings.IDS_SELECT_VIDEOS;
                List<MenuBuilder.MenuDesc> menuItems = new List<MenuBuilder.MenuDesc>();
                var myRenmevikSubscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
                RenmevikExpressApplication app = (RenmevikExpressApplication)Activity.Application;
                // Download is offered only when the configuration allows it and the subscription
                // exists and is valid. Remove is always offered. Both items are then enabled or
                // greyed by PrivatePrepareActionModeMenu.
                if (app.ApplicationConfiguration.AllowDownload &&
                    myRenmevikSubscription != null && 
					myRenmevikSubscription.IsValid)
                {
                    menuItems.Add(new MenuBuilder.MenuDesc(DOWNLOAD_MENU_ID, 
                        EasyCaptureStrings.IDS_DOWNLOAD, Resource.Drawable.ic_action_download, ShowAsAction.Always));
                }
                menuItems.Add(new MenuBuilder.MenuDesc(REMOVE_FROM_FAVORITE_MENU_ID, 
                    EasyCaptureStrings.IDS_REMOVEFROMFAVORITES, Resource.Drawable.ic_action_favorite_on, ShowAsAction.IfRoom));
                MenuBuilder.Build(Activity.ApplicationContext, menu, menuItems);
            }
            else
            {
                mode.Title = "bouzou";
            }
            // The mode is kept so that OnGatheredDocListPropertyChanged can invalidate it when an
            // item's capabilities change.
            m_actionMode = mode;
            
            return true;
        }

        public void OnDestroyActionMode(ActionMode mode)
        {
            FreezeUIForActionMode(false);
            // Only a multi-select mode deselects everything in the favorite view model and clears
            // the grid's checks. The kind and the stored mode are reset whatever kind it was.
            if (m_actionModeKind == ActionModeKindEnum.MultiSelect)
            {
                ((RenmevikExpressApplication)Activity.Application).
                ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.FavoritePresenterItemMatchViewModel.DeselectAll();
                if (m_gridview != null)
                {
                    m_gridview.ClearChoices();
                }
            }
            m_actionModeKind = ActionModeKindEnum.None;
            m_actionMode = null;
        }

        public bool OnPrepareActionMode(ActionMode mode, IMenu menu)
        {
            // Reached when the mode is created or invalidated, so the enabled state of the menu
            // items follows the current selection.
            PrivatePrepareActionModeMenu(menu);
            return true;
        }

        void FreezeUIForActionMode(bool freeze)
        {
            var view = View;
            if (view != null)
            {
            }
        }
        #endregion

        public void OnRefresh()
        {
            // The swipe indicator is turned off at once. RefreshData then lets the host reload,
            // and the host can show progress through DisplayRefreshAnimation or isRefreshing.
            if (m_swipeRefreshLayout != null)
                m_swipeRefreshLayout.Refreshing = false;
            if (RefreshData != null)
                RefreshData();
        }

        #region ActionMode.ICallback implementation
        /// <summary>
        /// Android support library calls since compile with AndroidX
        /// </summary>
        public bool OnActionItemClicked(AndroidX.AppCompat.View.ActionMode mode, IMenuItem item)
        {
            // No menu action is handled on the AndroidX path.
            return false;
        }

        public bool OnCreateActionMode(AndroidX.AppCompat.View.ActionMode mode, IMenu menu)
        {
            // Unlike the platform callback, this one does not turn None into MultiSelect and does
            // not store the mode. m_actionMode therefore never refers to an AndroidX mode.
            FreezeUIForActionMode(true);

            if (m_actionModeKind == ActionModeKindEnum.MultiSelect)
            {
                mode.Title = EasyCaptureStrings.IDS_SELECT_VIDEOS;
                List<MenuBuilder.MenuDesc> menuItems = new List<MenuBuilder.MenuDesc>();
                var myRenmevikSubscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
                RenmevikExpressApplication app = (RenmevikExpressApplication)Activity.Application;
                if (app.ApplicationConfiguration.AllowDownload &&
                    myRenmevikSubscription != null &&
                    myRenmevikSubscription.IsValid)
                {
                    menuItems.Add(new MenuBuilder.MenuDesc(DOWNLOAD_MENU_ID,
                        EasyCaptureStrings.IDS_DOWNLOAD, Resource.Drawable.ic_action_download, ShowAsAction.Always));
                }
                menuItems.Add(new MenuBuilder.MenuDesc(REMOVE_FROM_FAVORITE_MENU_ID,
                    EasyCaptureStrings.IDS_REMOVEFROMFAVORITES, Resource.Drawable.ic_action_favorite_on, ShowAsAction.IfRoom));
                MenuBuilder.Build(Activity.ApplicationContext, menu, menuItems);
            }
            else
            {
                mode.Title = "bouzou";
            }

            return true;
        }

        /// <inheritdoc cref="OnActionItemClicked"/>
        public void OnDestroyActionMode(AndroidX.AppCompat.View.ActionMode mode)
        {
            // Unlike the platform callback, this one resets the kind without deselecting items or
            // clearing the grid's checks.
            FreezeUIForActionMode(false);
            m_actionModeKind = ActionModeKindEnum.None;
            m_actionMode = null;
        }

        /// <inheritdoc cref="OnActionItemClicked"/>
        public bool OnPrepareActionMode(AndroidX.AppCompat.View.ActionMode mode, IMenu menu)
        {
           // Menu enablement is not recomputed on this path.
           return true;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Collects view models for checked positions whose adapter item is an
        /// IPresenterItemMatchViewModel. Download is enabled only when at least one item is
        /// collected and all of them can download. Remove is enabled when any of them can be
        /// removed. For example, with 3 checked, 2 downloadable and 1 removable, download is greyed
        /// and remove is enabled.
        /// </summary>
        private void PrivatePrepareActionModeMenu(IMenu menu)
        {
            IPresenterItemMatchViewModel firstItemViewModel = null;
            var vmList = new List<IPresenterItemMatchViewModel>();
            if (m_gridview != null)
            {
                if (m_gridview.CheckedItemCount >= 1)
                {
                    var adapter = m_gridview.Adapter as FavoritesListAdapter;
                    if (adapter != null)
                    {
                        var checkedItems = m_gridview.CheckedItemPositions;
                        // CheckedItemPositions can keep entries for positions that were unchecked,
                        // with a false value, so only entries whose value is true are used.
                        for (int i = 0; i < checkedItems.Size(); i++)
                        {
                            if (checkedItems.ValueAt(i))
                            {
                                int position = checkedItems.KeyAt(i);
                                if (adapter[position] is IPresenterItemMatchViewModel)
                                {
                                    if (firstItemViewModel == null)
                                        firstItemViewModel = (IPresenterItemMatchViewModel)adapter[position];
                                    vmList.Add((IPresenterItemMatchViewModel)adapter[position]);
                                }
                            }
                        }
                    }
                }
            }

            var canDownload = vmList.Count >= 1 && vmList.All(x => x.CanDownloadMatch);
            var canRemoveFavorite = m_gridview.CheckedItemCount >= 1 && vmList.Any(x => x.CanRemoveMatchFavorite);
            
            MenuBuilder.EnableAndGreyMenuItem(menu, DOWNLOAD_MENU_ID, canDownload, UIHelper.GetColor(Activity, Resource.Color.action_icon_disabled_color));
            MenuBuilder.EnableAndGreyMenuItem(menu, REMOVE_FROM_FAVORITE_MENU_ID, canRemoveFavorite, UIHelper.GetColor(Activity, Resource.Color.action_icon_disabled_color));
            
        }
        /// <summary>
        /// When visible is true, the texts depend on network availability: a connection-error title
        /// and a verify-network description when offline, and the no-videos text when online. When
        /// visible is false, the texts are left untouched. In both cases itemListLayout follows the
        /// flag. The using blocks dispose each looked-up view wrapper.
        /// </summary>
        void SetEmptyContentVisibility(bool visible)
        {
            var view = View;
            if (view != null)
            {
                if (visible)
                {
                    var networkInfo = Common.NetworkInformation.Instance.IsNetworkAvailable;
                    using (var noItemText = view.FindViewById(Resource.Id.noItemText) as TextView)
                    {
                        if (noItemText != null)
                        {
                            noItemText.Visibility = ViewStates.Visible;
                            if (!networkInfo)
                            {
                                noItemText.Text = EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_CONNECTIONERROR;
                            }
                            else
                            {
                                noItemText.Text = EasyCaptureStrings.IDS_NO_VIDEOS;
                            }
                        }
                    }
                    using (var noItemDescriptionText = view.FindViewById(Resource.Id.noItemDescriptionText) as TextView)
                    {
                        if (noItemDescriptionText != null)
                        {
                            noItemDescriptionText.Visibility = ViewStates.Visible;
                            if (!networkInfo)
                            {
                                noItemDescriptionText.Text = EasyCaptureStrings.IDS_SYNCSTATUS_DESC_VERIFYNETWORK;
                            }
                            else
                            {
                                noItemDescriptionText.Text = "";
                            }
                        }
                    }
                }

                using (var itemListLayout = view.FindViewById<LinearLayout>(Resource.Id.itemListLayout))
                {
                    if (itemListLayout != null)
                    {
                        itemListLayout.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;
                    }
                }

            }
        }

        /// <summary>
        /// Counts above 1 use the plural format, so 5 gives IDS_X_VIDEOSFormat(5). A count of 1 or
        /// 0 uses the singular format with that number.
        /// </summary>
        static void SetDocCountInHeader(View view, int docCount)
        {
            if (view != null)
            {
                var docCountText = view.FindViewById<TextView>(Resource.Id.itemCountInCategory);
                if (docCountText != null)
                {
                    docCountText.Text = (docCount > 1) ?
                        EasyCaptureStrings.IDS_X_VIDEOSFormat(docCount) :
                        EasyCaptureStrings.IDS_1_VIDEOFormat(docCount);
                }
            }
        }

        /// <summary>
        /// Only visible cells have views. The child index is relative to the first visible
        /// position: with cells 10 to 20 on screen, position 13 maps to child 3, and position 25
        /// returns null.
        /// </summary>
        View GetViewByPosition(int position)
        {
            if (View == null)
                return null;
            
            if (m_gridview == null)
                return null;

            if (position < m_gridview.FirstVisiblePosition || position > m_gridview.LastVisiblePosition)
                return null;
            
            return m_gridview.GetChildAt(position - m_gridview.FirstVisiblePosition);
        }

        /// <summary>
        /// Attaching and detaching mirror each other, so OnStart and OnStop leave no handler added
        /// twice or left behind.
        /// </summary>
        private void RegisterUIHandlers(bool register)
        {
            if (m_gridview != null)
            {
                if (register)
                {
                    // This solution of onItemClick is not good because
                    // it does not handle well the evaluation of MOTION_EVENT_ACTION_OUTSIDE that
                    // should set IsPressed of the selected item to cancel; anyway, let us leave it like
                    // this at least until we have a heavy content usage app
                    m_gridview.ItemClick += OnGridViewItemClick;

                    // Setting the listener makes the grid call the platform ActionMode callbacks
                    // above during multi-select.
                    m_gridview.SetMultiChoiceModeListener(this);
                    m_gridview.Recycler += OnGridViewRecycler;
                }
                else
                {
                    m_gridview.ItemClick -= OnGridViewItemClick;
                    m_gridview.SetMultiChoiceModeListener(null);
                    m_gridview.Recycler -= OnGridViewRecycler;
                }
            }
            if (m_swipeRefreshLayout != null)
            {
                m_swipeRefreshLayout.SetOnRefreshListener(register ? this : null);
            }
        }

        /// <summary>
        /// The index is the item's position in the list the gatherer was given. It is used as a
        /// grid position, so only a cell that is on screen is redrawn.
        /// </summary>
        private void OnGatheredDocListPropertyChanged(object sender, int index, string propertyName)
        {
            var thumbnailItem = sender as IPresenterItemMatchViewModel;
            if (thumbnailItem != null)
            {
                var itemView = GetViewByPosition(index);
                if (itemView != null)
                {
                    FavoritesItemView.UpdateViewWithViewModelData(itemView, thumbnailItem, propertyName);
                }

                // When a capability changes during multi-select, the action mode is invalidated.
                // OnPrepareActionMode then recomputes which menu items are enabled.
                if (propertyName == "DVM.CanDownloadMatch" ||
                    propertyName == "DVM.CanAddMatchFavorite" ||
                    propertyName == "DVM.CanRemoveMatchFavorite")
                {
                    if (m_actionModeKind == ActionModeKindEnum.MultiSelect)
                    {
                        if (m_actionMode != null)
                            m_actionMode.Invalidate();
                    }
                }
            }
        }

        private void OnGridViewItemClick(object o, AdapterView.ItemClickEventArgs a)
        {
            // Clicks are forwarded as adapter positions, and only while the fragment is attached
            // to an Activity.
            if (Activity != null)
            {
                if (ItemClicked != null)
                {
                    ItemClicked(a.Position);
                }
            }
        }

        private void OnGridViewRecycler(object o, AbsListView.RecyclerEventArgs a)
        {
            // This is needed for the information to be clear in the logcat but we are not sure yet it is
            // needed to release a a potential Bitmap
            using (var imageView = a.View.FindViewById(Resource.Id.itemImage_thumbnail) as ImageView)
            {
                if (imageView != null)
                {
                    // The thumbnail's bitmap is disposed and the image cleared before the cell
                    // view is reused.
                    using (var drawable = imageView.Drawable as BitmapDrawable)
                    {
                        if (drawable != null && drawable.Bitmap != null)
                            drawable.Bitmap.Dispose();
                    }
                    imageView.SetImageBitmap(null);
                }
            }
        }

        #endregion
    }
}
