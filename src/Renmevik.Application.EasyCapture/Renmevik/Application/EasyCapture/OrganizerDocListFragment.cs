/*
 * Shows the user's local video documents in a grid, together with a header count, a sort spinner,
 * toolbar search and sync items, and a floating plus button for capture. It reads its state from
 * the application's view-model chain (search string, content flag, sorting context, selected
 * items) and raises events such as item click, camera, camera roll and sync for the host activity
 * to act on. Lifecycle calls come in pairs: OnStart subscribes the UI handlers and OnStop removes
 * them, and OnDestroyView releases the grid and the snackbar. Two action modes share
 * m_actionModeKind: the grid's multi-choice mode for share, delete, publish and move-to, and a
 * support action mode started by the plus button to pick a capture source. The host pushes each
 * new list through ChangeOrganizerDocItemViewModelList, which refreshes the adapter, the header,
 * the empty state and the menu.
 */
#define DEBUG
using System;
using System.Collections.Generic;
using System.Linq;
 
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidView = Android.Views.View;

using Activity = Android.App.Activity;
using ListFragment = AndroidX.Fragment.App.Fragment;

using Renmevik.Library.Publishing;
using Renmevik.Library.Base;
using Renmevik.Library.Synchronization;

using Renmevik.Common;
using Renmevik.Common.Statistics;

using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;
using Renmevik.Application.EasyCaptureBase.Resources;
using RenmevikExpressApplication = Renmevik.Application.EasyCapture.RenmevikExpressApplication;
using AApp = AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// One instance serves as the grid's multi-choice listener, registered in RegisterUIHandlers.
    /// It is also the callback for the support action mode that OnActionButtonPlusClick starts.
    /// Because of this, the same object holds two parallel sets of action-mode callbacks.
    /// </summary>
    public class OrganizerDocListFragment : AndroidX.Fragment.App.Fragment
           , AbsListView.IMultiChoiceModeListener
           , AbsListView.IOnScrollListener
           , AndroidX.AppCompat.View.ActionMode.ICallback
    {
        /// <summary>
        /// Receives the current list and its count from ChangeOrganizerDocItemViewModelList so that
        /// it can follow the items shown in the grid.
        /// </summary>
        private PropertyChangedEventGatherDispatcher m_modelEventCollector;
        #region Construction

        /// <summary>
        /// Android fragments need a public parameterless constructor, because the framework
        /// re-creates them through it.
        /// </summary>
        public OrganizerDocListFragment()
        {
        }

        /// <summary>
        /// Used by the .NET Android runtime when it wraps an existing Java instance of this
        /// fragment.
        /// </summary>
        protected OrganizerDocListFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        #endregion

        #region Events
        /// <summary>
        /// Raised with the adapter position of a tapped cell, and only while the fragment is
        /// attached to an activity.
        /// </summary>
        public event Action<int> ItemClicked;
        /// <summary>
        /// Raised by the camera-roll button of the capture-choice mode, before that mode is closed.
        /// </summary>
        public event Action ActionButtonCameraRollClicked;
        /// <summary>
        /// Raised by the video-camera button of the capture-choice mode, before that mode is
        /// closed.
        /// </summary>
        public event Action ActionButtonVideoCameraClicked;
        /// <summary>
        /// Raised when the sync toolbar item is selected. The base handling still runs afterwards.
        /// </summary>
        public event Action SynchroMenuClicked;

        #endregion

        #region Public methods

        /// <summary>
        /// Inflates the layout, applies the localized empty-state strings, caches the grid and
        /// fills the sort spinner. The header starts at a count of zero. The real count arrives
        /// with the first ChangeOrganizerDocItemViewModelList call.
        /// </summary>
        public override AndroidView OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The layout is inflated with a null parent, so the root's layout attributes are not
            // resolved against the container. The fragment manager attaches the returned view
            // itself.
            var view = inflater.Inflate(Resource.Layout.OrganizerDocListFragment, null);
            // Without this flag, OnCreateOptionsMenu and OnOptionsItemSelected are not called for
            // this fragment.
            HasOptionsMenu = true;

            // Change some string according to context 
            LocalizedStringMapper.ApplyStringRemapping(view, STRING_MAPPER);

            // The cached grid is used by nearly every later method. OnDestroyView sets it back to
            // null, which is why most callers check it first.
            m_gridview = view.FindViewById<GridView>(Resource.Id.FragmentOrganizerDocList_GridView);

            // With a count of 0, SetDocCountInHeader takes the singular branch, because 0 is not
            // greater than 1. It then shows the singular format with 0.
            SetDocCountInHeader(view, 0);

            // Fill sort spinner
            var currentSortingOrder = ((RenmevikExpressApplication)base.Activity.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.SortingViewModel.SortingContext;
            // The adapter lists the four labels of SORT_SPINNER_MENU. Their order must match the
            // position switch in OnSpinnerSortCriteriaItemClick.
            var spinnerAdapter = new SortingContextAdapter(view.Context, SORT_SPINNER_MENU);

            // Preselects the label that matches the stored sorting context, so the spinner shows
            // the order the list is really in.
            InitializeFillSortSpinnerView(view, currentSortingOrder, spinnerAdapter);


            return view;
        }

        /// <summary>
        /// Rebuilt every time the menu is invalidated, for example after each list change in
        /// ChangeOrganizerDocItemViewModelList. Search and content state are therefore re-read on
        /// each build.
        /// </summary>
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            // A detached fragment has no activity, so only the base menu handling runs.
            if (Activity == null)
                return;

            // A non-empty search string means a search is active. OnStart and the page-view choice
            // use the same test.
            var isInSearch = !string.IsNullOrEmpty(((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.SearchViewModel.StringToSearch);
            var hasContent = ((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.HasContentData;

            // The search item is left out while a search is running or when the list has no
            // content. Example: not searching but with an empty list, hasContent is false, so
            // TOOL_BAR_NO_SEARCH_MENU is used with only the sync item, and FindItem below returns
            // null.
            MenuBuilder.Build(Activity.ApplicationContext, menu, (isInSearch || !hasContent) ? TOOL_BAR_NO_SEARCH_MENU : TOOL_BAR_MENU);

            // The sync item is always enabled and tinted white.
            MenuBuilder.EnableAndGreyMenuItem(menu, SYNCHRO_MENU_ID, true, UIHelper.GetColor(Activity, Resource.Color.STLS000320_EasyCaptureWhite));

            // This item is present only when TOOL_BAR_MENU was chosen above.
            var searchItem = menu.FindItem(SEARCH_MENU_ID);
            if (searchItem != null)
            {
                // A new SearchView is created on every menu build and set as the item's action
                // view. TOOL_BAR_MENU marks the item CollapseActionView, so the view expands when
                // the icon is tapped.
                var searchView = new AndroidX.AppCompat.Widget.SearchView(Context);
                searchItem.SetActionView(searchView);

                var searchManager = (Android.App.SearchManager)Activity.GetSystemService(Context.SearchService);
                // Links the view to the activity's searchable configuration through the system
                // search manager, so submitted queries are delivered to that activity.
                searchView.SetSearchableInfo(searchManager.GetSearchableInfo(Activity.ComponentName));

                // This and the next lookups recolor internal SearchView parts white. Each id
                // belongs to the AppCompat search layout and is null-checked, so a missing part is
                // skipped rather than failing.
                var searchPlate = searchView.FindViewById(Resource.Id.search_plate);
                if (searchPlate != null && searchPlate.Background != null)
                {
                    searchPlate.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(UIHelper.GetColor(Activity, Resource.Color.STLS000320_EasyCaptureWhite), Android.Graphics.PorterDuff.Mode.SrcAtop));
                }
                var searchEditTextUnderline = searchView.FindViewById(Resource.Id.search_edit_frame);
                if (searchEditTextUnderline != null && searchEditTextUnderline.Background != null) searchEditTextUnderline.Background.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(UIHelper.GetColor(Activity, Resource.Color.STLS000320_EasyCaptureWhite), Android.Graphics.PorterDuff.Mode.SrcAtop));

                var searchIcon = searchView.FindViewById<ImageView>(Resource.Id.search_mag_icon);
                if (searchIcon != null) searchIcon.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(UIHelper.GetColor(Activity, Resource.Color.STLS000320_EasyCaptureWhite), Android.Graphics.PorterDuff.Mode.SrcAtop));

                var searchText = searchView.FindViewById<EditText>(Resource.Id.search_src_text);
                if (searchText != null) searchText.SetTextColor(UIHelper.GetColor(Activity, Resource.Color.STLS000320_EasyCaptureWhite));

                // Enabled and tinted to match the sync item.
                MenuBuilder.EnableAndGreyMenuItem(menu, SEARCH_MENU_ID, true, UIHelper.GetColor(Activity, Resource.Color.STLS000320_EasyCaptureWhite));
            }
        }

        /// <summary>
        /// Only delegates to the base class. It is kept as an override point.
        /// </summary>
        public override void OnOptionsMenuClosed(IMenu menu)
        {
            base.OnOptionsMenuClosed(menu);
        }

        /// <summary>
        /// Subscribes the UI handlers and sends one page-view event. The event is the search
        /// variant when a search string is set and the plain list variant otherwise.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            // Paired with RegisterUIHandlers(false) in OnStop. Each start-stop cycle therefore
            // adds and removes each handler exactly once, which avoids duplicate subscriptions.
            RegisterUIHandlers(true);

            if (!string.IsNullOrEmpty(((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.SearchViewModel.StringToSearch))
                ((RenmevikExpressApplication)Activity.Application).SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.AllVideosSearch.ToString());
            else
                ((RenmevikExpressApplication)Activity.Application).SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.AllVideos.ToString());
        }

        public override void OnResume()
        {
            base.OnResume();

            // Clear selection
            if (View != null && m_gridview != null && m_gridview.CheckedItemCount != 0)
        #pragma warning disable XA0001
                m_gridview.ClearChoices();
        #pragma warning restore XA0001
        }

        /// <summary>
        /// Order matters: base.OnStop runs, then the handlers are removed, then the event collector
        /// is detached.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
            RegisterUIHandlers(false);

            // A null list with a count of -1 detaches the collector.
            // ChangeOrganizerDocItemViewModelList attaches it again with the next list.
            m_modelEventCollector.SetEventSources(null, -1);
        }
        /// <summary>
        /// The grid's managed wrapper is disposed and the field cleared, because the view hierarchy
        /// it belonged to is gone. The snackbar is dismissed for the same reason, since it was made
        /// on this fragment's view.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();

            if (m_gridview != null)
            {
                m_gridview.Dispose();
                m_gridview = null;
            }

            DismissSnackbar();
        }

        /// <summary>
        /// Raises SynchroMenuClicked for the sync item. It returns the base result even then, so
        /// selecting sync is not reported as consumed here.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == SYNCHRO_MENU_ID)
            {
                if (SynchroMenuClicked != null)
                    SynchroMenuClicked();
            }

            return base.OnOptionsItemSelected(item);
        }
      
        /// <summary>
        /// Installs a new list. The first call creates the adapter; later calls swap the list
        /// inside the existing adapter. It then updates the event collector, the empty state and
        /// the header count, forgets the marked item and invalidates the toolbar menu. When the
        /// view does not exist yet, the call does nothing and the list is not kept.
        /// </summary>
        public void ChangeOrganizerDocItemViewModelList(IList<IPresenterItem> newList, bool isRefreshing, bool isInSearch)
        {
            // Before OnCreateView or after OnDestroyView there is no view, so the whole update is
            // skipped.
            if (View != null)
            {
                // Only an adapter of type OrganizerDocItemListAdapter receives the new list. Any
                // other adapter type is left unchanged.
                if (m_gridview.Adapter == null)
                    m_gridview.Adapter = new OrganizerDocItemListAdapter(newList);
                else if (m_gridview.Adapter is OrganizerDocItemListAdapter adapter)
                    adapter.ChangeOrganizerDocItemViewModelList(newList);

                // A null list is reported with a count of 0, unlike the -1 used in OnStop.
                m_modelEventCollector.SetEventSources(newList, newList == null ? 0 : newList.Count);

                // Example: an empty list while not refreshing passes visible true, so the empty
                // texts appear. During a refresh, or for a null or non-empty list, visible is
                // false and only the top bar is hidden.
                SetEmptyContentVisibility(newList != null && newList.Count == 0 && !isRefreshing, isInSearch);
                // A null list counts as 0 and therefore shows the singular format.
                SetDocCountInHeader(View, newList == null ? 0 : newList.Count);

                // Marked positions refer to the old list, so the mark is reset to -1, which means
                // none.
                m_lastSelectedItemPosition = -1;

                // Triggers OnCreateOptionsMenu again, so the search item follows the new
                // HasContentData.
                Activity.InvalidateOptionsMenu();
            }
        }

        /// <summary>
        /// Shows or hides the viewed-frame overlay on the cell at a position. Only on-screen cells
        /// are reached, because GetViewByPosition returns null for the others; an off-screen
        /// position changes nothing, not even m_lastSelectedItemPosition. Hiding the overlay leaves
        /// the remembered position as it was.
        /// </summary>
        public void MarkCurrentItem(int position, bool visible)
        {
            var view = GetViewByPosition(position);
            if (view != null)
            {
                var v = view.FindViewById<ImageView>(Resource.Id.LayoutOrganizerDocItem_ViewedVideoBounding);
                if (v != null)
                {
                    v.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;
                    if (visible)
                        m_lastSelectedItemPosition = position; // remember when marking
                }
            }
        }

        /// <summary>
        /// Negative positions are ignored, so the -1 "none" value used elsewhere can be passed
        /// safely. SetSelection scrolls the grid so that the position is visible.
        /// </summary>
        public void ScrollToMakeItemAtPositionVisible(int position)
        {
            if (position < 0)
                return;

            if (View != null && m_gridview != null)
                m_gridview.SetSelection(position);
        }

        #endregion

        #region Overrides of AbsListView.IMultiChoiceModeListener

        /// <summary>
        /// Called by the grid for each check or uncheck while multi-select is active. It updates
        /// the title, enables share and move-to only when at most one cell is checked, and copies
        /// the checked state into the item's view model.
        /// </summary>
        public void OnItemCheckedStateChanged(ActionMode mode, int position, long id, bool @checked)
        {
            if (View != null)
            {
                IPresenterItemMatchViewModel itemViewModel = null;

                if (m_gridview != null)
                {
                    // Example: with 3 cells checked, the title is the plural format with 3, and
                    // share and move-to below are greyed because 3 is greater than 1.
                    mode.Title = (m_gridview.CheckedItemCount == 1) ? EasyCaptureStrings.IDS_1_VIDEO_SELECTED : EasyCaptureStrings.IDS_X_VIDEOS_SELECTEDFormat(m_gridview.CheckedItemCount);

                    MenuBuilder.EnableAndGreyMenuItem(mode.Menu, SHARE_MENU_ID, m_gridview.CheckedItemCount <= 1, UIHelper.GetColor(Activity, Resource.Color.STLS000320_EasyCaptureWhite));
                    MenuBuilder.EnableAndGreyMenuItem(mode.Menu, MOVOTO_MENU_ID, m_gridview.CheckedItemCount <= 1, UIHelper.GetColor(Activity, Resource.Color.STLS000320_EasyCaptureWhite));

                    // The adapter indexer returns the item at the toggled position. Items that are
                    // not match view models become null and are skipped below.
                    if (m_gridview.Adapter is OrganizerDocItemListAdapter adapter)
                        itemViewModel = adapter[position] as IPresenterItemMatchViewModel;
                }

                // IsSelected is written only for items that carry a Match, and only when the value
                // actually differs from @checked.
                if (itemViewModel != null)
                    if (itemViewModel.Match != null)
                        if (itemViewModel.IsSelected != @checked)
                            itemViewModel.IsSelected = @checked;
            }
        }

        /// <summary>
        /// Handles the multi-select bar. Share and move-to act on the view model's single
        /// SelectedPresenterItem. Delete and publish act on all selected items. The default case
        /// returns false, so unknown items are left to other handlers.
        /// </summary>
        public bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            switch (item.ItemId)
            {
                case SHARE_MENU_ID:
                    {
                        // A null selection makes share do nothing, but the mode is still finished.
                        var pim = (IPresenterItemMatch)((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.SelectedPresenterItem;
                        if (pim != null)
                            ShareItemHelper.ShareItem(Activity, pim);
                        // Finishing the mode calls OnDestroyActionMode, which deselects everything
                        // and clears the grid's checks.
                        mode.Finish();
                        break;
                    }

                case MOVOTO_MENU_ID:
                    // Moving to a collection requires a valid subscription. Without one, a promo
                    // screen with a move-to title, text and image is opened instead.
                    var mySubscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
                    if (mySubscription == null || !mySubscription.IsValid)
                    {
                        var promo = new Intent(Activity, typeof(PromoMyRenmevikActivity));
                        promo.PutExtra(PromoMyRenmevikActivity.PromoTitle, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_TITLE);
                        promo.PutExtra(PromoMyRenmevikActivity.PromoText,  EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_MSG);
                        promo.PutExtra(PromoMyRenmevikActivity.PromoImageId, Resource.Drawable.PromoCollectionHead);
                        StartActivity(promo);
                    }
                    else
                    {
                        var pim = (IPresenterItemMatch)((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.SelectedPresenterItem;
                        if (pim != null)
                        {
                            // Locked items cannot be moved. They get a warning dialog instead of
                            // the collection picker.
                            if (!pim.IsLocked)
                            {
                                // The picker is a dialog fragment shown through the activity's
                                // support fragment manager, and it receives the item to move.
                                var dialog = OrganizerCollListMoveToDialog.CreateDialog();
                                dialog.PresenterItemMatch = pim;
                                dialog.Show(Activity.SupportFragmentManager, "OrganizerCollListMoveToDialog");
                            }
                            else
                            {
                                using (var alertBuilder = new AApp.AlertDialog.Builder(Context, Resource.Style.RenmevikDialogTheme))
                                {
                                    alertBuilder.SetTitle("");
                                    alertBuilder.SetMessage(EasyCaptureStrings.IDS_WARNING_MSG_CANNOTMOVETOCOL_LOCKED);
                                    alertBuilder.SetCancelable(true);
                                    // With a null listener, tapping OK simply closes the dialog.
                                    // SetCancelable(true) also lets back or an outside tap close
                                    // it.
                                    alertBuilder.SetNegativeButton(EasyCaptureStrings.IDS_OK, (IDialogInterfaceOnClickListener)null);
                                    alertBuilder.Create().Show();
                                }
                            }
                        }
                    }

                    // The mode is finished on every move-to path, including after the promo or the
                    // warning is shown.
                    mode.Finish();
                    break;

                case DELETE_MENU_ID:
                    {
                        var listerVM = ((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel;
                        // A single selection goes to DeleteDocument. Larger selections are
                        // collected and passed to DeleteDocuments in one call.
                        if (listerVM.SelectedItemCount == 1)
                        {
                            if (listerVM.SelectedItem is IPresenterItemMatch)
                                DocumentDeleter.DeleteDocument(Activity, listerVM.SelectedPresenterItem as IPresenterItemMatch);
                        }
                        else if (listerVM.SelectedItemCount > 1)
                        {
                            // The array is sized from SelectedItemCount and filled from
                            // SelectedPresenterItems. Example: 3 selected items give an array of
                            // 3. Entries that are not IPresenterItemMatch become null through the
                            // as cast.
                            var pims = new IPresenterItemMatch[listerVM.SelectedItemCount];
                            var selectedItems = listerVM.SelectedPresenterItems;
                            var index = 0;
                            foreach (var metaInfo in selectedItems)
                                pims[index++] = metaInfo as IPresenterItemMatch;
                            DocumentDeleter.DeleteDocuments(Activity, pims);
                        }
                        mode.Finish();
                        break;
                    }

                case PUBLISH_MENU_ID:
                    {
                        var listerVM = ((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel;
                        // With nothing selected it returns true without finishing, so the action
                        // mode stays open.
                        if (listerVM.SelectedItemCount == 0)
                            return true;

                        var subscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
                        // Without a valid subscription, a publish promo is started. The method
                        // returns before mode.Finish, so the selection stays active.
                        if (subscription == null || !subscription.IsValid)
                        {
                            var promo = new Intent(Activity, typeof(PromoMyRenmevikActivity));
                            promo.PutExtra(PromoMyRenmevikActivity.PromoTitle, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_PUBLISH_TITLE);
                            promo.PutExtra(PromoMyRenmevikActivity.PromoText, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_PUBLISH_MSG);
                            promo.PutExtra(PromoMyRenmevikActivity.PromoImageId, Resource.Drawable.PromoPublish);
                            Activity.StartActivity(promo);
                            return true;
                        }

                        // Cast is deferred until ToArray runs. ToArray stores a fixed snapshot of
                        // the selection on the application view model before PublishActivity
                        // starts.
                        var pims = listerVM.SelectedPresenterItems.Cast<IPresenterItemMatch>();
                        ((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.PIMatchesToPublish = pims.ToArray();
                        var publishActivity = new Intent(Activity, typeof(PublishActivity));
                        StartActivity(publishActivity);
                        mode.Finish();
                        return true;
                    }
                default:
                    return false;
            }

            // Reached by the cases that break out of the switch. Each of them reports the item as
            // handled.
            return true;
        }

        /// <summary>
        /// Called when the grid enters multi-choice mode. If no mode is active, the kind becomes
        /// MultiSelect before FreezeUIForActionMode runs, because that method reads the kind to
        /// choose which controls to disable.
        /// </summary>
        public bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            if (m_actionModeKind == ActionModeKindEnum.None)
                m_actionModeKind = ActionModeKindEnum.MultiSelect;

            FreezeUIForActionMode(true);

            if (m_actionModeKind == ActionModeKindEnum.MultiSelect)
            {
                mode.Title = EasyCaptureStrings.IDS_SELECT_VIDEOS;

                // Builds the share, delete, publish and move-to items from
                // ACTION_MODE_MULTISELECT_BAR_MENU.
                MenuBuilder.Build(Activity.ApplicationContext, menu, ACTION_MODE_MULTISELECT_BAR_MENU);

                if (Activity.PackageName == "com.renmevik.sfvasf" ||
                    Activity.PackageName == "com.renmevik.android.vfb" ||
                    Activity.PackageName == "com.renmevik.eis" ||
                    Activity.PackageName == "com.renmevik.sihfplayer" ||
                    Activity.PackageName == "com.renmevik.chpm" ||
                    Activity.PackageName == "com.renmevik.tcan" ||
                    Activity.PackageName == "com.renmevik.tuni")
                {
                    MenuBuilder.EnableAndGreyMenuItem(menu, DELETE_MENU_ID, true, UIHelper.GetColor(Activity, Resource.Color.STLS000320_EasyCaptureWhite));
                }

                MenuBuilder.EnableAndGreyMenuItem(menu, DELETE_MENU_ID, true, UIHelper.GetColor(Activity, Resource.Color.STLS000320_EasyCaptureWhite));
            }
            else if (m_actionModeKind == ActionModeKindEnum.CaptureChoice)
            {
                // Reached when the kind was already CaptureChoice as this grid mode started.
                mode.Title = EasyCaptureStrings.IDS_SELECTCAPTURESOURCE;
            }
            else
                mode.Title = "";

            // Returning true lets the action mode start.
            return true;
        }

        /// <summary>
        /// Unfreezes first, while m_actionModeKind still holds the closing kind, so the matching
        /// controls are restored. Only then is the kind reset to None.
        /// </summary>
        public void OnDestroyActionMode(ActionMode mode)
        {
            FreezeUIForActionMode(false);

            // For multi-select, the view-model selection and the grid's checked cells are both
            // cleared, so the next mode starts from an empty selection.
            if (m_actionModeKind == ActionModeKindEnum.MultiSelect)
            {
                ((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.DeselectAll();

                if (m_gridview != null)
        #pragma warning disable XA0001
                    m_gridview.ClearChoices();
        #pragma warning restore XA0001
            }

            m_actionModeKind = ActionModeKindEnum.None;
            m_actionMode = null;
        }

        /// <summary>
        /// Nothing changes between invalidations. Returning true keeps the mode.
        /// </summary>
        public bool OnPrepareActionMode(ActionMode mode, IMenu menu)
        {
            return true;
        }
        #endregion

        #region Overrides of AbsListView.IOnScrollListener

        /// <summary>
        /// Required by IOnScrollListener. No scroll position is used.
        /// </summary>
        public void OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
        }

        /// <summary>
        /// Each scroll state is listed with an empty case, so no state triggers any action.
        /// </summary>
        public void OnScrollStateChanged(AbsListView view, ScrollState scrollState)
        {
            switch (scrollState)
            {
                case ScrollState.Fling:
                    break;

                case ScrollState.Idle:
                    break;

                case ScrollState.TouchScroll:
                    break;
            }
        }

        /// <summary>
        /// Enables or disables controls for the current action mode. The sort spinner is toggled
        /// for every kind. In MultiSelect, only the plus button is disabled. In CaptureChoice, the
        /// grid is disabled, the three capture buttons are shown, and the plus icon is swapped.
        /// Example: freeze true in CaptureChoice makes the buttons Visible with bt_add_video;
        /// freeze false makes them Invisible again with bt_capture_video.
        /// </summary>
        private void FreezeUIForActionMode(bool freeze)
        {
            if (View != null)
            {
                // The using block disposes only the managed wrapper returned by FindViewById. The
                // view itself stays in the layout.
                using (var fragmentOrganizerDocList_Spinner = View.FindViewById(Resource.Id.FragmentOrganizerDocList_Spinner) as Spinner)
                {
                    if (fragmentOrganizerDocList_Spinner != null)
                        fragmentOrganizerDocList_Spinner.Enabled = !freeze;
                }

                if (m_actionModeKind == ActionModeKindEnum.MultiSelect)
                {
                    using (var fragmentOrganizerDocList_ButtonPlus = View.FindViewById(Resource.Id.FragmentOrganizerDocList_FloatingButtonPlus))
                    {
                        if (fragmentOrganizerDocList_ButtonPlus != null) fragmentOrganizerDocList_ButtonPlus.Enabled = !freeze;
                    }
                }
                else if (m_actionModeKind == ActionModeKindEnum.CaptureChoice)
                {
                    if (m_gridview != null)
                        m_gridview.Enabled = !freeze;

                    // The three capture buttons are Invisible rather than Gone when unfrozen, so
                    // they keep their place in the layout.
                    using (var fragmentOrganizerDocList_ActionButtonCaptureVideo = View.FindViewById(Resource.Id.FragmentOrganizerDocList_ActionButtonCaptureVideo))
                    {
                        if (fragmentOrganizerDocList_ActionButtonCaptureVideo != null)
                            fragmentOrganizerDocList_ActionButtonCaptureVideo.Visibility = freeze ? ViewStates.Visible : ViewStates.Invisible;
                    }
                    using (var fragmentOrganizerDocList_ActionButtonVideoCamera = View.FindViewById(Resource.Id.FragmentOrganizerDocList_ActionButtonVideoCamera))
                    {
                        if (fragmentOrganizerDocList_ActionButtonVideoCamera != null)
                            fragmentOrganizerDocList_ActionButtonVideoCamera.Visibility = freeze ? ViewStates.Visible : ViewStates.Invisible;
                    }
                    using (var fragmentOrganizerDocList_ActionButtonCameraRoll = View.FindViewById(Resource.Id.FragmentOrganizerDocList_ActionButtonCameraRoll))
                    {
                        if (fragmentOrganizerDocList_ActionButtonCameraRoll != null)
                            fragmentOrganizerDocList_ActionButtonCameraRoll.Visibility = freeze ? ViewStates.Visible : ViewStates.Invisible;
                    }
                    using (var fragmentOrganizerDocList_ButtonPlus = View.FindViewById(Resource.Id.FragmentOrganizerDocList_FloatingButtonPlus) as Google.Android.Material.FloatingActionButton.FloatingActionButton)
                    {
                        if (fragmentOrganizerDocList_ButtonPlus != null)
                            fragmentOrganizerDocList_ButtonPlus.SetImageResource(freeze ? Resource.Drawable.bt_add_video : Resource.Drawable.bt_capture_video);
                    }
                }
            }
        }
        #endregion

        #region Overrides of AndroidX.AppCompat.View.ActionMode.ICallback

        /// <summary>
        /// No support-mode items are built here, so none are handled.
        /// </summary>
        public bool OnActionItemClicked(AndroidX.AppCompat.View.ActionMode mode, IMenuItem item)
        {
            return false;
        }

        /// <summary>
        /// The support action mode started by the plus button. OnActionButtonPlusClick sets the
        /// kind to CaptureChoice before starting it, so this freeze disables the grid and reveals
        /// the capture buttons.
        /// </summary>
        public bool OnCreateActionMode(AndroidX.AppCompat.View.ActionMode mode, IMenu menu)
        {
            FreezeUIForActionMode(true);

            if (m_actionModeKind == ActionModeKindEnum.MultiSelect)
            {
                mode.Title = EasyCaptureStrings.IDS_SELECT_VIDEOS;

                // Same multi-select menu as the grid path, in case the kind is MultiSelect when
                // this callback runs.
                MenuBuilder.Build(Activity.ApplicationContext, menu, ACTION_MODE_MULTISELECT_BAR_MENU);
            }
            else if (m_actionModeKind == ActionModeKindEnum.CaptureChoice)
            {
                mode.Title = EasyCaptureStrings.IDS_SELECT_VIDEO_SOURCE;
            }
            else
                mode.Title = "bouzou";

            return true;
        }

        /// <summary>
        /// Unfreezes while the kind is still set, then clears the kind and the stored mode. Unlike
        /// the grid path, it does not touch the selection.
        /// </summary>
        public void OnDestroyActionMode(AndroidX.AppCompat.View.ActionMode mode)
        {
            FreezeUIForActionMode(false);

            m_actionModeKind = ActionModeKindEnum.None;
            m_actionMode = null;
        }

        /// <summary>
        /// Returning true keeps the mode open.
        /// </summary>
        public bool OnPrepareActionMode(AndroidX.AppCompat.View.ActionMode mode, IMenu menu)
        {
            return true;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Attaches the adapter and selects the entry whose label equals the formatted current
        /// order. A trailing space is added in the same way SORT_SPINNER_MENU adds it, so the
        /// strings can compare equal. Example: date descending formats as IDS_SORT_MOSTRECENT and
        /// is found at index 0. Orders without a label in the menu, such as ascending date, give -1
        /// from IndexOf.
        /// </summary>
        private static void InitializeFillSortSpinnerView(AndroidView view, SortingContext currentSortingContext, SortingContextAdapter adapter)
        {
            if (view != null)
            {
                var spinner = (Spinner)view.FindViewById(Resource.Id.FragmentOrganizerDocList_Spinner);

                if (spinner != null)
                {
                    spinner.Adapter = adapter;

                    var currentFormattingCriteria = UIHelper.AddTrailingSpaceOnDevice(FormatSortingOrder(currentSortingContext));
                    var spinnerPosition = Array.IndexOf(SORT_SPINNER_MENU, currentFormattingCriteria);
                    spinner.SetSelection(spinnerPosition);
                }
            }
        }

        /// <summary>
        /// Maps a sorting context to its display label. A null context gives an empty string, and
        /// an unknown order gives a fixed fallback text.
        /// </summary>
        private static string FormatSortingOrder(SortingContext sortingContext)
        {
            if (sortingContext != null)
            {
                switch (sortingContext.SortOrder)
                {
                    case SortingContext.SortOrderEnum.OrderByDate:
                        // Descending date uses the same string as menu entry 0. The ascending
                        // label has no menu entry.
                        return sortingContext.IsAscending ? "Oldest" : EasyCaptureStrings.IDS_SORT_MOSTRECENT;

                    case SortingContext.SortOrderEnum.OrderByModifiedDate:
                        return sortingContext.IsAscending ? "Oldest modified" : EasyCaptureStrings.IDS_SORT_LASTMODIFIED;

                    case SortingContext.SortOrderEnum.OrderByName:
                        // Ascending name matches entry 2 (A-Z), and descending name matches entry
                        // 3 (Z-A).
                        return sortingContext.IsAscending ? EasyCaptureStrings.IDS_SORT_AZ : EasyCaptureStrings.IDS_SORT_ZA;

                    default:
                        return "Undefined sorting";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// When visible is true, both empty texts are shown. The top text reads no-result in a
        /// search and no-videos otherwise. The bottom text is empty in a search and otherwise
        /// invites the first recording. When visible is false, the texts are left as they are. In
        /// both cases the top bar follows visible.
        /// </summary>
        private void SetEmptyContentVisibility(bool visible, bool isInSearch)
        {
            if (View != null)
            {
                if (visible)
                {
                    using (var emptyTextViewTop = View.FindViewById(Resource.Id.FragmentOrganizerDocList_EmptyContentTextViewTop) as TextView)
                    {
                        if (emptyTextViewTop != null)
                        {
                            emptyTextViewTop.Visibility = ViewStates.Visible;
                            if (isInSearch)
                                emptyTextViewTop.Text = EasyCaptureStrings.IDS_NO_RESULT;
                            else emptyTextViewTop.Text = EasyCaptureStrings.IDS_NO_VIDEOS;
                        }
                    }
                    using (var emptyTextViewBottom = View.FindViewById(Resource.Id.FragmentOrganizerDocList_EmptyContentTextViewBottom) as TextView)
                    {
                        if (emptyTextViewBottom != null)
                        {
                            emptyTextViewBottom.Visibility = ViewStates.Visible;
                            if (isInSearch)
                                emptyTextViewBottom.Text = "";
                            else emptyTextViewBottom.Text = EasyCaptureStrings.IDS_RECORD_FIRST;
                        }
                    }
                 }

                // The top bar is shown together with the empty content and set Invisible
                // otherwise.
                using (var fragmentOrganizerDocList_TopBar = View.FindViewById<LinearLayout>(Resource.Id.FragmentOrganizerDocList_TopBar))
                {
                    if (fragmentOrganizerDocList_TopBar != null)
                        fragmentOrganizerDocList_TopBar.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;
                }

            }
        }

        /// <summary>
        /// Counts above 1 use the plural format and everything else uses the singular format.
        /// Example: 5 gives the plural format with 5; 0 or 1 give the singular format with that
        /// number.
        /// </summary>
        private static void SetDocCountInHeader(AndroidView view, int docCount)
        {
            if (view != null)
            {
                var textView = view.FindViewById<TextView>(Resource.Id.FragmentOrganizerDocList_HeaderTextView);
                if (textView != null)
                {
                    textView.Text = docCount > 1 ? EasyCaptureStrings.IDS_X_VIDEOSFormat(docCount) : EasyCaptureStrings.IDS_1_VIDEOFormat(docCount);
                }
            }
        }

        /// <summary>
        /// Returns the cell view for an adapter position, or null when the view or the grid is
        /// missing or the position is off-screen. Children are indexed from the first visible cell.
        /// Example: if the first visible position is 12, position 15 maps to child 3.
        /// </summary>
        public AndroidView GetViewByPosition(int position)
        {
            if (View == null)
                return null;

            if (m_gridview == null)
                return null;

            // calculate visible index i.e: firstPosition visibleItemCount from childCount
            if (position < m_gridview.FirstVisiblePosition || position > m_gridview.LastVisiblePosition)
                return null;

            // we just need to subtract firstvisicible index from needed position, [because they starts from ZERO index.]
            return m_gridview.GetChildAt(position - m_gridview.FirstVisiblePosition);
        }

        /// <summary>
        /// Adds or removes the same method-group handlers on the grid, the plus button, the spinner
        /// and the two capture buttons. Passing false must mirror an earlier true, because -= only
        /// removes a delegate that was added. The view lookups use View directly, so this must run
        /// while the view exists.
        /// </summary>
        private void RegisterUIHandlers(bool register)
        {
            if (m_gridview != null)
            {
                if (register)
                {
                    m_gridview.ItemClick += OnGridViewItemClick;
                    // Makes this fragment receive the multi-choice callbacks. Passing null on
                    // unregister stops them.
                    m_gridview.SetMultiChoiceModeListener(this);
                    // The recycler event lets OnGridViewRecycler release the thumbnail when a cell
                    // leaves the screen.
                    m_gridview.Recycler += OnGridViewRecycler;
                }
                else
                {
                    m_gridview.ItemClick -= OnGridViewItemClick;
                    m_gridview.SetMultiChoiceModeListener(null);
                    m_gridview.Recycler -= OnGridViewRecycler;
                }
            }

            using (var fragmentOrganizerDocList_ButtonPlus = View.FindViewById(Resource.Id.FragmentOrganizerDocList_FloatingButtonPlus))
            {
                if (fragmentOrganizerDocList_ButtonPlus != null)
                {
                    if (register) fragmentOrganizerDocList_ButtonPlus.Click += OnActionButtonPlusClick;
                    else          fragmentOrganizerDocList_ButtonPlus.Click -= OnActionButtonPlusClick;
                }
            }
            using (var fragmentOrganizerDocList_Spinner = View.FindViewById(Resource.Id.FragmentOrganizerDocList_Spinner) as Spinner)
            {
                if (fragmentOrganizerDocList_Spinner != null)
                {
                    if (register) fragmentOrganizerDocList_Spinner.ItemSelected += OnSpinnerSortCriteriaItemClick;
                    else          fragmentOrganizerDocList_Spinner.ItemSelected -= OnSpinnerSortCriteriaItemClick;
                }
            }


            using (var fragmentOrganizerDocList_ActionButtonVideoCamera = View.FindViewById(Resource.Id.FragmentOrganizerDocList_ActionButtonVideoCamera))
            {
                if (fragmentOrganizerDocList_ActionButtonVideoCamera != null)
                {
                    if (register) fragmentOrganizerDocList_ActionButtonVideoCamera.Click += OnActionButtonVideoCameraClick;
                    else          fragmentOrganizerDocList_ActionButtonVideoCamera.Click -= OnActionButtonVideoCameraClick;
                }
            }

            using (var fragmentOrganizerDocList_ActionButtonCameraRoll = View.FindViewById(Resource.Id.FragmentOrganizerDocList_ActionButtonCameraRoll))
            {
                if (fragmentOrganizerDocList_ActionButtonCameraRoll != null)
                {
                    if (register) fragmentOrganizerDocList_ActionButtonCameraRoll.Click += OnActionButtonCameraRollClick;
                    else          fragmentOrganizerDocList_ActionButtonCameraRoll.Click -= OnActionButtonCameraRollClick;
                }
            }
        }

        /// <summary>
        /// Handles a change reported for the item at index, which is treated as the grid position.
        /// Only on-screen cells are updated. When JobStatus becomes null while the status mark is
        /// still visible, the cell is updated a second time with a null property name.
        /// </summary>
        private void OnGatheredDocListPropertyChanged(object sender, int index, string propertyName)
        {
            if (sender is IPresenterItemMatchViewModel pimViewModel)
            {
                var view = GetViewByPosition(index);
                if (view != null)
                {
                    OrganizerDocItemView.UpdateViewWithViewModelData(view, pimViewModel, propertyName);
                    // The cell's tag holds its view holder. The holder is needed to read the
                    // status mark's visibility.
                    var viewHolder = (OrganizerDocItemViewHolder)view.Tag;
                    if (propertyName == "JobStatus" && pimViewModel.Match.JobStatus == null && (viewHolder != null) && viewHolder.StatusMark.Visibility == ViewStates.Visible)
                        OrganizerDocItemView.UpdateViewWithViewModelData(view, pimViewModel, null);
                }
            }
        }

        /// <summary>
        /// Reacts to sync-state changes. When syncing starts or data becomes outdated, the current
        /// snackbar is dismissed and a new one is built. Dismissing first is required, because
        /// MakeAndShowSnackbar does nothing while m_snackbar is set. When either state clears, the
        /// snackbar is removed.
        /// </summary>
        private void OnHandleSynchronizationScheduler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsSynchronizing")
            {
                if (SynchronizationScheduler.Instance.IsSynchronizing)
                {
                    DismissSnackbar();
                    MakeAndShowSnackbar();
                }
                else
                    DismissSnackbar();
            }
            else if (e.PropertyName == "IsOutdated")
            {
                if (SynchronizationScheduler.Instance.IsOutdated)
                {
                    DismissSnackbar();
                    MakeAndShowSnackbar();
                }
                else
                    DismissSnackbar();
            }
        }

        /// <summary>
        /// Hides the snackbar if it is shown, disposes its wrapper and clears the field, so that
        /// the next MakeAndShowSnackbar builds a new one.
        /// </summary>
        private void DismissSnackbar()
        {
            if (m_snackbar != null)
            {
                if (m_snackbar.IsShown)
                    m_snackbar.Dismiss();
                m_snackbar.Dispose();
                m_snackbar = null;
            }
        }

        /// <summary>
        /// Builds an indefinite snackbar only when none exists and the view is present. Syncing
        /// takes priority over outdated. The syncing bar has an empty action; the outdated bar has
        /// a synchronize action that schedules a sync. If neither state holds, nothing is shown.
        /// </summary>
        private void MakeAndShowSnackbar()
        {
            if (m_snackbar == null && View != null)
            {
                if (SynchronizationScheduler.Instance.IsSynchronizing)
                {
                    m_snackbar = Google.Android.Material.Snackbar.Snackbar.Make(View, EasyCaptureStrings.IDS_SYNCSTATUS_SYNCING2, Google.Android.Material.Snackbar.Snackbar.LengthIndefinite);
                    m_snackbar.SetAction("", x => { });
                }
                else if (SynchronizationScheduler.Instance.IsOutdated)
                {
                    m_snackbar = Google.Android.Material.Snackbar.Snackbar.Make(View, EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_OUTDATED, Google.Android.Material.Snackbar.Snackbar.LengthIndefinite);
                    m_snackbar.SetAction(EasyCaptureStrings.IDS_SYNCHRONIZE, x => { SynchronizationScheduler.Instance.ScheduleSynchronization(); });
                }

                if (m_snackbar == null)
                    return;

                var v = m_snackbar.View;
                if (v != null)
                {
                    // Recolors the bar orange and its text white.
                    v.SetBackgroundColor(UIHelper.GetColor(v.Context, Resource.Color.STLS000320_EasyCaptureOrange));
                    var tv = v.FindViewById<TextView>(Resource.Id.snackbar_text);
                    if (tv != null)
                        tv.SetTextColor(UIHelper.GetColor(v.Context, Resource.Color.STLS000320_EasyCaptureWhite));
                }

                m_snackbar.Show();
            }
        }

        /// <summary>
        /// Updates the syncing text with the progress percentage. The progress fraction is
        /// multiplied by 100 and truncated to an int. Example: 0.456 becomes 45, shown as "45%".
        /// MakeAndShowSnackbar creates the bar only if none exists.
        /// </summary>
        private void OnHandleSynchronizationJobScheduler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Progress")
            {
                if (SynchronizationScheduler.Instance.IsSynchronizing)
                {
                    var progressPercentage = (int)(SynchronizationScheduler.Instance.SynchronizationJobScheduler.Progress * 100);
                    MakeAndShowSnackbar();
                    if (m_snackbar != null)
                    {
                        m_snackbar.SetText(string.Format("{0}  {1:F0}%", EasyCaptureStrings.IDS_SYNCSTATUS_SYNCING2, progressPercentage));
                        m_snackbar.SetAction("", x => { });
                    }
                }
            }
        }

        /// <summary>
        /// Empty handler. It is not subscribed in RegisterUIHandlers.
        /// </summary>
        private void OnGridViewLongClick(object o, EventArgs a)
        {
        }

        /// <summary>
        /// Forwards the tapped position only while an activity is attached.
        /// </summary>
        private void OnGridViewItemClick(object o, AdapterView.ItemClickEventArgs a)
        {
            if (Activity != null)
                if (ItemClicked != null)
                    ItemClicked(a.Position);
        }

        /// <summary>
        /// When a cell is moved to the recycle bin, its thumbnail bitmap's managed wrapper is
        /// disposed and the ImageView's bitmap is set to null. The recycled cell then holds no old
        /// thumbnail.
        /// </summary>
        private void OnGridViewRecycler(object o, AbsListView.RecyclerEventArgs a)
        {
            using (var organizerDocItem_Thumbnail = a.View.FindViewById(Resource.Id.LayoutOrganizerDocItemLarge_Image) as ImageView)
            {
                if (organizerDocItem_Thumbnail != null)
                {
                    using (var drawable = organizerDocItem_Thumbnail.Drawable as BitmapDrawable)
                    {
                        if (drawable != null && drawable.Bitmap != null)
                            drawable.Bitmap.Dispose();
                    }
                    organizerDocItem_Thumbnail.SetImageBitmap(null);
                }
            }
        }

        /// <summary>
        /// The plus button toggles the capture-choice mode. From None, it sets CaptureChoice and
        /// starts a support action mode with this fragment as the callback. From CaptureChoice, it
        /// finishes that mode. In MultiSelect it does nothing; that freeze also disables the
        /// button.
        /// </summary>
        private void OnActionButtonPlusClick(object o, EventArgs a)
        {
            if (m_actionModeKind == ActionModeKindEnum.None)
            {
                m_actionModeKind = ActionModeKindEnum.CaptureChoice;
                m_actionMode = ((AppCompatActivity)Activity).StartSupportActionMode(this);
            }
            else if (m_actionModeKind == ActionModeKindEnum.CaptureChoice)
            {
                if (m_actionMode != null)
                {
                    // Finishing triggers OnDestroyActionMode, which restores the UI and resets the
                    // kind.
                    m_actionMode.Finish();
                    m_actionMode = null;
                }
            }
        }

        /// <summary>
        /// Raises the camera event first, then closes the capture-choice mode, so the choice also
        /// dismisses the capture buttons.
        /// </summary>
        private void OnActionButtonVideoCameraClick(object o, EventArgs a)
        {
            if (Activity != null)
            {
                if (ActionButtonVideoCameraClicked != null)
                    ActionButtonVideoCameraClicked();

                if (m_actionMode != null)
                {
                    m_actionMode.Finish();
                    m_actionMode = null;
                }
            }
        }

        /// <summary>
        /// Same order as the video-camera button: raise the event first, then finish the mode.
        /// </summary>
        private void OnActionButtonCameraRollClick(object o, EventArgs a)
        {
            if (Activity != null)
            {
                if (ActionButtonCameraRollClicked != null)
                    ActionButtonCameraRollClicked();

                if (m_actionMode != null)
                {
                    m_actionMode.Finish();
                    m_actionMode = null;
                }
            }
        }

        /// <summary>
        /// Maps a spinner position to a sorting context. The order follows SORT_SPINNER_MENU: 0 is
        /// newest date, 1 is last modified, 2 is A-Z and 3 is Z-A. Any other position falls back to
        /// the factory default. The selection is then recorded on the adapter and the list is
        /// sorted through the view model.
        /// </summary>
        private void OnSpinnerSortCriteriaItemClick(object o, AdapterView.ItemSelectedEventArgs a)
        {
            SortingContextFactory sortingContextFactory = new SortingContextFactory();
            SortingContext sortingContext = null;

            switch (a.Position)
            {
                case 0:
                    sortingContext = sortingContextFactory.CreateSortingContext(SortingContext.SortOrderEnum.OrderByDate, false); // Most recent first
                    break;
                case 1:
                    sortingContext = sortingContextFactory.CreateSortingContext(SortingContext.SortOrderEnum.OrderByModifiedDate, false); 
                    break;
                case 2:
                    sortingContext = sortingContextFactory.CreateSortingContext(SortingContext.SortOrderEnum.OrderByName, true); // Alphabetical A-Z (ascending)
                    break;
                case 3:
                    sortingContext = sortingContextFactory.CreateSortingContext(SortingContext.SortOrderEnum.OrderByName, false); // Alphabetical Z-A (descending)
                    break;
                default:
                    sortingContext = sortingContextFactory.DefaultMatchSorting;
                    break;
            }
            if (a.View != null)
            {
                // The selected item view's parent is the spinner, which gives access to its
                // SortingContextAdapter.
                var newSelectionList = a.View.Parent as Spinner;
                if (newSelectionList != null)
                    if (newSelectionList.Adapter != null)
                        ((SortingContextAdapter)newSelectionList.Adapter).Selection = a.Position;
            }

            ((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.SortingViewModel.Sort(sortingContext);
        }

        #endregion

        #region Enums
        /// <summary>
        /// Kinds of action mode the fragment tracks. None means no mode is open.
        /// </summary>
        private enum ActionModeKindEnum
        {
            None,
            MultiSelect,
            CaptureChoice,
            Search
        }

        #endregion

        #region Fields

        /// <summary>
        /// The labels get the same trailing space that InitializeFillSortSpinnerView adds before
        /// calling IndexOf, so both sides compare alike. Their order defines the positions used in
        /// OnSpinnerSortCriteriaItemClick.
        /// </summary>
        private static readonly string[] SORT_SPINNER_MENU = new string[]
                                                            {
                                                                UIHelper.AddTrailingSpaceOnDevice(EasyCaptureStrings.IDS_SORT_MOSTRECENT),
                                                                UIHelper.AddTrailingSpaceOnDevice(EasyCaptureStrings.IDS_SORT_LASTMODIFIED),
                                                                UIHelper.AddTrailingSpaceOnDevice(EasyCaptureStrings.IDS_SORT_AZ),
                                                                UIHelper.AddTrailingSpaceOnDevice(EasyCaptureStrings.IDS_SORT_ZA)
                                                            };
        /// <summary>
        /// Toolbar items use ids in the 10s and action-mode items use ids in the 20s. Each id must
        /// stay unique within the menu that uses it.
        /// </summary>
        private const int SEARCH_MENU_ID = 10;
        private const int SYNCHRO_MENU_ID = 11;
        private const int SHARE_MENU_ID = 20;
        private const int DELETE_MENU_ID = 21;
        private const int PUBLISH_MENU_ID = 22;
        private const int MOVOTO_MENU_ID = 23;

        /// <summary>
        /// The search item shows as an icon that expands into the SearchView set up in
        /// OnCreateOptionsMenu.
        /// </summary>
        private static readonly MenuBuilder.MenuDesc[] TOOL_BAR_MENU = new MenuBuilder.MenuDesc[]
                                                                        {
                                                                            new MenuBuilder.MenuDesc(SEARCH_MENU_ID, "", Resource.Drawable.STLS000320_IC_Search, ShowAsAction.Always | ShowAsAction.CollapseActionView),
                                                                            new MenuBuilder.MenuDesc(SYNCHRO_MENU_ID, EasyCaptureStrings.IDS_SYNCSTATUS_TITLE, Resource.Drawable.STLS000320_IC_sync, ShowAsAction.Always)
                                                                        };

        /// <summary>
        /// Used while a search is running or when there is no content.
        /// </summary>
        private static readonly MenuBuilder.MenuDesc[] TOOL_BAR_NO_SEARCH_MENU = new MenuBuilder.MenuDesc[]
                                                                        {
                                                                            new MenuBuilder.MenuDesc(SYNCHRO_MENU_ID, EasyCaptureStrings.IDS_SYNCSTATUS_TITLE, Resource.Drawable.STLS000320_IC_sync, ShowAsAction.Always)
                                                                        };
        /// <summary>
        /// Share and delete are always shown. Publish and move-to appear only if there is room.
        /// </summary>
        private static readonly MenuBuilder.MenuDesc[] ACTION_MODE_MULTISELECT_BAR_MENU = new MenuBuilder.MenuDesc[]
                                                                                        {
                                                                                            new MenuBuilder.MenuDesc(SHARE_MENU_ID, EasyCaptureStrings.IDS_ACTION_SHARE, Resource.Drawable.STLS000320_IC_Share, ShowAsAction.Always),
                                                                                            new MenuBuilder.MenuDesc(DELETE_MENU_ID, EasyCaptureStrings.IDS_ACTION_DELETE, Resource.Drawable.STLS000320_IC_Trash, ShowAsAction.Always),
                                                                                            new MenuBuilder.MenuDesc(PUBLISH_MENU_ID, EasyCaptureStrings.IDS_SHARE_PUBLISH_ON_RENMEVIKTV, 0, ShowAsAction.IfRoom),
                                                                                            new MenuBuilder.MenuDesc(MOVOTO_MENU_ID, EasyCaptureStrings.IDS_ACTION_MOVETO, 0, ShowAsAction.IfRoom)
                                                                                        };
        /// <summary>
        /// Default texts that OnCreateView applies to the two empty-state views.
        /// SetEmptyContentVisibility can later replace them.
        /// </summary>
        private readonly LocalizedStringMapper.ResMapperDesc[] STRING_MAPPER = new LocalizedStringMapper.ResMapperDesc[]
                                                                               {
                                                                                    new LocalizedStringMapper.ResMapperDesc(LocalizedStringMapper.UIControlTypeEnum.TextView, Resource.Id.FragmentOrganizerDocList_EmptyContentTextViewTop, EasyCaptureStrings.IDS_NO_VIDEOS),
                                                                                    new LocalizedStringMapper.ResMapperDesc(LocalizedStringMapper.UIControlTypeEnum.TextView, Resource.Id.FragmentOrganizerDocList_EmptyContentTextViewBottom, EasyCaptureStrings.IDS_RECORD_FIRST)
                                                                               };


        /// <summary>
        /// Valid between OnCreateView and OnDestroyView, and null otherwise.
        /// </summary>
        private GridView m_gridview;
        /// <summary>
        /// Shared by both action-mode paths. FreezeUIForActionMode reads it, so it must be reset
        /// only after unfreezing.
        /// </summary>
        private ActionModeKindEnum m_actionModeKind = ActionModeKindEnum.None;
        /// <summary>
        /// The position last marked visible by MarkCurrentItem. -1 means none, and a list change
        /// resets it.
        /// </summary>
        private int m_lastSelectedItemPosition = -1;

        /// <summary>
        /// Holds only the support capture-choice mode. The grid's multi-choice mode is not stored
        /// here.
        /// </summary>
        private AndroidX.AppCompat.View.ActionMode m_actionMode;
        /// <summary>
        /// At most one snackbar exists at a time. It is created in MakeAndShowSnackbar and released
        /// in DismissSnackbar.
        /// </summary>
        private Google.Android.Material.Snackbar.Snackbar m_snackbar;

        #endregion

    }
}
