/*
 * Shows one organizer item in a hub fragment inside a toolbar activity and lets the user move
 * between items with horizontal flings. Touches go through a gesture detector first, and its fling
 * callback changes the current index on the shared lister view model. When that view model reports
 * a new CurrentItem, the handler updates the fragment on the main thread. The fragment events
 * (thumbnail, move, share) and the view model handler are subscribed in OnStart and removed in
 * OnStop, so they only run while the activity is started.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Content.PM;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;

using Renmevik.Common.Statistics;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Presenter;
using Renmevik.Library.Synchronization;

using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Application.EasyCaptureBase;

using Resource = Renmevik.Application.EasyCapture.Resource;



namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Lets a call through only when at least the given number of milliseconds has passed since the
    /// last call it let through. With 2000 ms, a tap at 0 s passes, a tap at 1.5 s is dropped, and
    /// a tap at 2.1 s passes again.
    /// </summary>
    public class DoubleClickKiller
    {
        /// <summary>
        /// Starts at default(DateTime), so the gap on the first CanExecute call is huge and that
        /// call passes.
        /// </summary>
        private DateTime m_lastTime;
        private long m_killDurationMs = 2000;

        public DoubleClickKiller(long killDurationMs)
        {
            m_killDurationMs = killDurationMs;
        }

        public bool CanExecute()
        {
            DateTime utcNow = DateTime.UtcNow;
            DateTime then = m_lastTime;
            // A rejected call returns before the timestamp is updated, so the window keeps
            // counting from the last accepted call, not from the last attempt.
            if (utcNow - then < TimeSpan.FromMilliseconds(m_killDurationMs))
                return false; //kill
            else
            {
                m_lastTime = utcNow;
                return true;
            }
        }
    }

    /// <summary>
    /// ResizeableActivity allows multi-window use, so the activity can be recreated on size changes
    /// and OnCreate has to cope with an already restored fragment.
    /// </summary>
    [Activity(Label = "@string/ApplicationName", Theme = "@style/RenmevikExpressTheme", WindowSoftInputMode = SoftInput.AdjustPan, ResizeableActivity = true)]
    public class DocHubActivity : AppCompatActivity, GestureDetector.IOnGestureListener, IDocHubCurrentItem
    {
        /// <summary>
        /// Taken from the application controller in OnCreate. Every handler reads the current item
        /// through its LocalOrganizerViewModel, so it must be set before OnStart runs.
        /// </summary>
        private ApplicationViewModel m_appViewModel;
        private OrganizerDocHubFragment m_docHubFragment;
        private GestureDetectorCompat m_gestureDetector;
        /// <summary>
        /// Bound to the main looper, so view model notifications raised off the UI thread can be
        /// posted back to it in OnHandleViewModel.
        /// </summary>
        private Handler m_handler = new Handler(Looper.MainLooper);
        private DoubleClickKiller m_doubleClickKiller = new DoubleClickKiller(2000);

        public DocHubActivity()
        {
        }

        /// <summary>
        /// JNI constructor that the Android runtime uses when it needs a managed wrapper for an
        /// existing Java object.
        /// </summary>
        protected DocHubActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            Android.Util.Log.Info(this.ApplicationInfo.PackageName, "OrganizerActivity.OnCreate");
            base.OnCreate(savedInstanceState);

            var application = this.Application as RenmevikExpressApplication;
            m_appViewModel = application.ApplicationController.ApplicationViewModel;

            this.SetContentView(Resource.Layout.OrganizerDocHubActivity);

            var m_toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            m_toolbar.SetTitleTextColor(ContextCompat.GetColor(this, Resource.Color.foreground));
            this.SetSupportActionBar(m_toolbar);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.SetDisplayShowTitleEnabled(false);

            // After recreation the fragment manager has already restored the fragment into
            // hubFragment, so it is reused here. Adding a new one would put a second hub fragment
            // in the same container.
            AndroidX.Fragment.App.Fragment fragment = this.SupportFragmentManager.FindFragmentById(Resource.Id.hubFragment);
            if (fragment != null && fragment is OrganizerDocHubFragment)
                m_docHubFragment = (OrganizerDocHubFragment)fragment;
            else
            {
                m_docHubFragment = new OrganizerDocHubFragment();
                var tran = this.SupportFragmentManager.BeginTransaction();
                tran.Add(Resource.Id.hubFragment, m_docHubFragment);
                tran.Commit();
            }
            // The activity is both the context and the listener, so the IOnGestureListener methods
            // below receive the detected gestures.
            m_gestureDetector = new GestureDetectorCompat(this, this);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Every subscription made here is removed in OnStop, so repeated start and stop cycles
            // do not add duplicate handlers.
            RegisterHubFragmentHandlers(true);
            RegisterGeneralViewModelOrModelHandlers(true);
            if (m_docHubFragment != null)
            {
                // The current item may have changed while the activity was stopped and
                // unsubscribed, so the fragment is refreshed here. A null view model is passed
                // when the item has no match extension.
                var presenterItem = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
                IPresenterItemMatchViewModel vm = null;
                if (presenterItem != null && presenterItem.Extension != null && presenterItem.Extension is IPresenterItemMatchViewModel)
                    vm = presenterItem.Extension as IPresenterItemMatchViewModel;
                m_docHubFragment.UpdateViewWithViewModelData(vm, null);
            }
            var sApp = (RenmevikExpressApplication)this.Application;
            sApp.SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.ORGANIZER_ITEM_DETAIL.ToString());
        }

        protected override void OnStop()
        {
            base.OnStop();
            RegisterHubFragmentHandlers(false);
            RegisterGeneralViewModelOrModelHandlers(false);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Releases the handler and gesture detector wrappers and drops the references to the
            // view model and fragment once the activity is destroyed.
            if (m_handler != null)
            {
                m_handler.Dispose();
                m_handler = null;
            }

            if (m_gestureDetector != null)
            {
                m_gestureDetector.Dispose();
                m_gestureDetector = null;
            }

            if (m_appViewModel != null)
                m_appViewModel = null;

            m_docHubFragment = null;
            base.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            GC.Collect(GC.MaxGeneration);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home is the up arrow enabled in OnCreate. It closes this activity rather than
            // navigating to a parent.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                this.Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // Each touch passes through the detector before it reaches the child views. When the
            // detector reports the gesture handled (here only a fling that OnFling accepts), the
            // event stops here.
            if (m_gestureDetector.OnTouchEvent(ev))
                return true;
            return base.DispatchTouchEvent(ev);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            return base.OnTouchEvent(e);
        }

        public bool OnDown(MotionEvent e)
        {
            // Returning false lets taps and presses continue on to the child views.
            return false;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            bool result = false;
            // Example: diffX = -150, diffY = 40 and velocityX = -800 is mostly horizontal and
            // passes both thresholds of 100. The negative diffX (the finger moved left) therefore
            // advances to the next item.
            float diffY = e2.GetY() - e1.GetY();
            float diffX = e2.GetX() - e1.GetX();
            if (global::System.Math.Abs(diffX) > global::System.Math.Abs(diffY))
            {
                if (global::System.Math.Abs(diffX) > 100 && global::System.Math.Abs(velocityX) > 100)
                {
                    if (diffX > 0)
                        DoSwipeNextOrPreviousItem(false);
                    else
                        DoSwipeNextOrPreviousItem(true);
                }
                // Any mostly horizontal fling is reported as handled, even one below the
                // thresholds, so it is not passed on to the children.
                result = true;
            }
            return result;
        }

        public void OnLongPress(MotionEvent e)
        {

        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }

        public void OnShowPress(MotionEvent e)
        {

        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            return false;
        }

        #region Private Methods

        /// <summary>
        /// Adds or removes the same three handlers, so calls with true and false must stay paired.
        /// </summary>
        private void RegisterHubFragmentHandlers(bool register)
        {
            if (m_docHubFragment != null)
            {
                if (register)
                {
                    m_docHubFragment.ThumbnailClicked += OnHandleDocHubThumbnailClick;
                    m_docHubFragment.MoveToMenuItemClicked += OnHandlerMoveToActionMenuItemClick;
                    m_docHubFragment.ShareCurrentItemClicked += OnHandleDocHubShareClick;
                }
                else
                {
                    m_docHubFragment.ThumbnailClicked -= OnHandleDocHubThumbnailClick;
                    m_docHubFragment.MoveToMenuItemClicked -= OnHandlerMoveToActionMenuItemClick;
                    m_docHubFragment.ShareCurrentItemClicked -= OnHandleDocHubShareClick;
                }
            }
        }

        private void RegisterGeneralViewModelOrModelHandlers(bool register)
        {
            var compound = m_appViewModel.LocalOrganizerViewModel;
            if (register)
                compound.BrowsingViewModel.PresenterItemListerViewModel.PropertyChanged += OnHandleViewModel;
            else
                compound.BrowsingViewModel.PresenterItemListerViewModel.PropertyChanged -= OnHandleViewModel;
        }

        /// <summary>
        /// Does nothing unless the local organizer is active. The options menu is invalidated so
        /// that it is rebuilt for the newly selected item.
        /// </summary>
        private void DoChangeSelectedItemOnDocHub()
        {
            if (m_docHubFragment != null && m_appViewModel.LocalOrganizerViewModel.IsActive)
            {
                var presenterItem = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
                if (presenterItem != null && presenterItem.Extension != null && presenterItem.Extension is IPresenterItemMatchViewModel)
                    m_docHubFragment.UpdateViewWithViewModelData(presenterItem.Extension as IPresenterItemMatchViewModel, null);
                else
                    m_docHubFragment.UpdateViewWithViewModelData(null, null);

                this.InvalidateOptionsMenu();
            }
        }

        /// <summary>
        /// Keeps the index within 0 to TotalItemCount-1. With 5 items, next at index 4 leaves it at
        /// 4, and previous at index 0 leaves it at 0.
        /// </summary>
        private void DoSwipeNextOrPreviousItem(bool next)
        {
            var vm = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel;
            if (next)
            {
                if ((vm.CurrentItemIndex + 1) < vm.TotalItemCount)
                    vm.CurrentItemIndex = vm.CurrentItemIndex + 1;
            }
            else
            {
                if ((vm.CurrentItemIndex - 1) >= 0)
                    vm.CurrentItemIndex = vm.CurrentItemIndex - 1;
            }
        }

        #endregion

        #region Event Handlers

        private void OnHandleViewModel(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only CurrentItem changes matter here; all other property notifications are ignored.
            if (e.PropertyName == "CurrentItem")
            {
                // A missing SynchronizationContext is treated as an off-UI thread, so the update
                // is posted to the main looper. Otherwise it runs immediately.
                if (System.Threading.SynchronizationContext.Current == null)
                    m_handler.Post(DoChangeSelectedItemOnDocHub);
                else
                    DoChangeSelectedItemOnDocHub();
            }
        }

        private void OnHandleDocHubThumbnailClick()
        {
            // Throttled so that a quick double tap cannot enter tagger mode and start
            // TaggerActivity twice.
            if (!m_doubleClickKiller.CanExecute())
                return;

            var presenterItem = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
            // Only items whose extension is a match view model can be tagged. The item itself is
            // then cast to IPresenterItemMatch for the controller.
            if (presenterItem == null || presenterItem.Extension == null || !(presenterItem.Extension is IPresenterItemMatchViewModel))
                return;

            var sApp = (RenmevikExpressApplication)this.Application;
            sApp.ApplicationController.EnterTaggerMode((IPresenterItemMatch)presenterItem);
            // TaggerActivity is started only if entering tagger mode produced a tagger view model.
            if (sApp.ApplicationController.ApplicationViewModel.TaggerViewModel != null)
            {
                var intent = new Intent(this, typeof(TaggerActivity));
                this.StartActivity(intent);
            }
        }

        public void OnHandlerMoveToActionMenuItemClick()
        {
            // Moving an item to a cloud collection needs a valid subscription. Without one, the
            // promo screen is shown with a title, a message and an image passed as extras.
            ImyRenmevikSubscription sub = SynchronizationScheduler.Instance.myRenmevikSubscription;
            if (sub == null || !sub.IsValid)
            {
                // Start the PromoMyRenmevikActivity
                Intent intent = new Intent(this, typeof(PromoMyRenmevikActivity));
                intent.PutExtra(PromoMyRenmevikActivity.PromoTitle, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_TITLE);
                intent.PutExtra(PromoMyRenmevikActivity.PromoText, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_MOVETOCLOUDCOLLECTION_MSG);
                intent.PutExtra(PromoMyRenmevikActivity.PromoImageId, Resource.Drawable.promoay);
                this.StartActivity(intent);
            }
            else
            {
                // The move dialog opens only for an unlocked current item. A locked item gets an
                // alert with a single OK button, and a null item does nothing.
                var dialog = OrganizerCollListMoveToDialog.CreateDialog();
                var selectedItemMatch = (IPresenterItemMatch)m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
                if (selectedItemMatch != null)
                {
                    if (!selectedItemMatch.IsLocked)
                    {
                        dialog.PresenterItemMatch = selectedItemMatch;
                        dialog.Show(this.SupportFragmentManager, "OrganizerCollListMoveToDialog");
                    }
                    else
                    {
                        using (AndroidX.AppCompat.App.AlertDialog.Builder msgbox = new AndroidX.AppCompat.App.AlertDialog.Builder(this, Resource.Style.DialogTheme))
                        {
                            msgbox.SetTitle(string.Empty);
                            msgbox.SetMessage(EasyCaptureStrings.IDS_WARNING_MSG_CANNOTMOVETOCOL_LOCKED);
                            msgbox.SetCancelable(true);
                            msgbox.SetNegativeButton(EasyCaptureStrings.IDS_OK, (IDialogInterfaceOnClickListener)null);
                            var alert = msgbox.Create();
                            alert.Show();
                        }
                    }
                }
            }
        }

        public void OnHandleDocHubShareClick()
        {
            // A null current item is ignored and nothing is shared.
            var presenterItem = m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
            if (presenterItem != null)
            {
                ShareItemHelper.ShareItem(this, presenterItem);
            }
        }
        #endregion

        /// <summary>
        /// Returns the same shared current item the handlers use, exposed through the
        /// IDocHubCurrentItem interface.
        /// </summary>
        public Renmevik.Model.Presenter.IPresenterItem GetCurrentItem()
        {
            return m_appViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
        }
    }
}
