/*
 * Shows a dialog that lists presenter item collections, lets the user pick one, and reports the
 * choice through a shared static proxy. The proxy receives the picked collection when Download is
 * pressed, and null on Cancel or when the dialog is cancelled. OnCreateDialog builds the view
 * model and the list before the dialog exists. OnResume then attaches the property and cache
 * listeners and fetches the dialog's buttons, and OnPause detaches them in reverse. Row clicks,
 * view model property changes and newly cached collections update the selection or redraw the
 * list, and the Download button is enabled only while a selection exists.
 */
using System;
using System.Linq;
using System.IO;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.ViewModel.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.Library.Synchronization;
using Renmevik.Model.Session;

namespace Renmevik.Application.EasyCapture
{
    public class OrganizerCollListDownloadToDialog : AppCompatDialogFragment
    {
        private static int g_nextId = 100 ;
        /// <summary>
        /// Each instance takes the current value of the shared counter and advances it, so the
        /// first dialog's AAID is 100 and the second's 101.
        /// </summary>
        private int  AAID = g_nextId++ ;
        #region ctor

        protected OrganizerCollListDownloadToDialog (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

        public OrganizerCollListDownloadToDialog ()
        {
        }
        #endregion ctor

        #region JavaLifeCycle

        /// <summary>
        /// Null before CreateViewModel has run and after DestroyViewModel has disposed the view
        /// model, as well as when nothing is selected.
        /// </summary>
        public Renmevik.Model.Presenter.IPresenterItemCollection SelectedPICollection
        {
            get
            {
                return m_collectionListerViewModel?.SelectedPICollection;
            }
        }

        public override Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState)
        {
            Android.App.Dialog result = null;
            // The view model must exist before it is handed to the adapter below; CreateViewModel
            // does nothing if one is already held.
            CreateViewModel();
            // Inflated with no parent because the builder attaches it through SetView; the using
            // block disposes only the managed wrapper once the dialog has been built from it.
            using (var layout = this.Activity.LayoutInflater.Inflate (Resource.Layout.OrganizerCollListDownloadToDialog, null)) {
                m_listView = layout.FindViewById <ListView> (Resource.Id.listView);
                if (m_listView != null) {
                    var adapter = new OrganizerCollItemListAdapter();
                    adapter.PresenterItemCollectionListerViewModel = m_collectionListerViewModel;
                    // The adapter shows the local collection as a row; a click on a row whose id
                    // matches no listed collection falls back to it in ListView_ItemClick.
                    adapter.ShowLocalCollection = true;
                    adapter.LocalCollectionEnabled = true;
                    m_listView.Adapter = adapter;
                    m_listView.ChoiceMode = ChoiceMode.Single;
                    // Keeps the child views of a row from taking focus, so taps reach the row
                    // itself and raise ItemClick.
                    m_listView.DescendantFocusability = DescendantFocusability.BlockDescendants;
                    m_listView.ItemClick += ListView_ItemClick;
                }
                using (var connectionErrorPanel = layout.FindViewById<LinearLayout> (Resource.Id.expressSecurityError)) {
                    if (connectionErrorPanel != null) {
                        // The error panel in this layout has no use in this dialog and is hidden.
                        connectionErrorPanel.Visibility = ViewStates.Gone;
                    }
                }
                using (AlertDialog.Builder builder = new AlertDialog.Builder (this.Activity, Resource.Style.EasyCaptureAlertDialogStyle)) {
                    builder.SetView (layout);
                    builder.SetTitle (EasyCaptureStrings.IDS_MYCOLLECTIONS);
                    builder.SetCancelable(true);
                    // Both buttons report through the proxy, and because they are set through the
                    // builder the dialog still closes itself after the handler runs.
                    builder.SetPositiveButton (EasyCaptureStrings.IDS_DOWNLOAD, (sender, e) => Dialog_DownloadButtonClicked (sender, e));
                    builder.SetNegativeButton (EasyCaptureStrings.IDS_CANCEL, (sender, e) => Dialog_CancelButtonClicked (sender, e));
                    // No listener is set here: RegisterUIHandler hooks Click straight onto the
                    // Button, which replaces the dialog's own click handling, so pressing it does
                    // not close this dialog.
                    builder.SetNeutralButton (EasyCaptureStrings.IDS_ADD_COLLECTION, (IDialogInterfaceOnClickListener)null);
                    result = builder.Create();
                }
            }
            return result;
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnSaveInstanceState(Android.OS.Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Listeners are added on every resume and removed on every pause, so they are live
            // only while the dialog is in the foreground.
            RegisterViewModel();
            // Must come after base.OnResume, because the AlertDialog's buttons can only be looked
            // up once the dialog has been shown, which happens before resume.
            RegisterUIHandler();
            if (m_downloadButton != null) {
                // Starts disabled; the next call turns it back on only if a collection is already
                // selected, for example one chosen before the dialog was paused.
                m_downloadButton.Enabled = false;
            }
            UpdateDownloadButtonEnabled();
            ViewModelToView();
        }

        public override void OnPause()
        {
            base.OnPause();
            // Detaches in the reverse order of OnResume.
            UnregisterUIHandler();
            UnregisterViewModel();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnDestroyView()
        {
            // Disposing here rather than in OnDestroy pairs the view model with the view built in
            // OnCreateDialog, so a recreated view gets a new view model.
            DestroyViewModel();
            if (m_listView != null) {
                m_listView.Dispose();
                m_listView = null;
            }
            base.OnDestroyView();
        }

        #endregion JavaLifeCycle

        #region ListView
        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Id is the adapter's item id for the tapped row and is compared with each
            // collection's Id; the first match wins.
            var item = m_collectionListerViewModel.PresenterItemCollectionList.FirstOrDefault (x => x.Id == e.Id);
            if (item != null) {
                m_collectionListerViewModel.SelectedPICollection = item;
                // Redraws the rows so their checked state follows the new selection.
                if ((m_listView != null) && (m_listView.Adapter != null)) {
                    (m_listView.Adapter as OrganizerCollItemListAdapter).NotifyDataSetChanged ();
                }
            } else {
                // No listed collection has that id, so the tap is taken as the local collection
                // row; if there is no local collection, the selection is left as it was.
                if (m_collectionListerViewModel.LocalPresenterItemCollection != null) {
                    m_collectionListerViewModel.SelectedPICollection = m_collectionListerViewModel.LocalPresenterItemCollection;
                    if ((m_listView != null) && (m_listView.Adapter != null)) {
                        (m_listView.Adapter as OrganizerCollItemListAdapter).NotifyDataSetChanged ();
                    }
                }
            }
        }
        #endregion ListView

        #region ViewModel

        void CreateViewModel ()
        {
            // Runs once per view lifetime: the view model is built, given the shared presenter
            // context and its retriever factory, sorted A to Z and activated before it is stored.
            if (m_collectionListerViewModel == null) {
                var collectionListerViewModel = new PresenterItemCollectionListerViewModel ();
                var applicationViewModel = ( this.Activity.Application as RenmevikExpressApplication ).ApplicationController.ApplicationViewModel;
                collectionListerViewModel.Init (applicationViewModel.PresenterContext, applicationViewModel.PresenterContext.PresenterItemRetrieverFactory);
                collectionListerViewModel.SortAlphaAZ ();
                collectionListerViewModel.Activate (true);
                m_collectionListerViewModel = collectionListerViewModel;
            }
        }

        /// <summary>
        /// Besides the view model's own events, this adds a handler to the application-wide global
        /// cache, which outlives this dialog, so UnregisterViewModel must remove it on every pause.
        /// </summary>
        void RegisterViewModel ()
        {
            if (m_collectionListerViewModel != null) {
                m_collectionListerViewModel.PropertyChanged += CollectionListViewModel_PropertyChanged;
            }
            ((RenmevikExpressApplication)this.Activity.Application).ApplicationController.ApplicationViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemAdded += PresenterDataGlobalCache_PresenterItemAdded;
        }

        /// <summary>
        /// Selects a collection as soon as it appears in the global cache, provided the view model
        /// already lists it, and scrolls the list to it.
        /// </summary>
        private void PresenterDataGlobalCache_PresenterItemAdded (IPresenterItem presenterItem)
        {
            var presenterItemCollection = presenterItem as Renmevik.Model.Presenter.IPresenterItemCollection;
            if ((presenterItemCollection != null) && (m_collectionListerViewModel != null) && (m_collectionListerViewModel.PresenterItemCollectionList != null) && (m_collectionListerViewModel.PresenterItemCollectionList.Contains (presenterItemCollection))) {
                m_collectionListerViewModel.SelectedPICollection = presenterItemCollection;
                if (m_listView != null) {
                    var pos = m_collectionListerViewModel.PresenterItemCollectionList.IndexOf (presenterItemCollection);
                    // The list position is one past the item's index in
                    // PresenterItemCollectionList, so a collection at index 0 is scrolled to row
                    // 1.
                    m_listView.SetSelection (pos + 1);
                }
            }
        }

        private void CollectionListViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A new selection only changes whether Download is enabled, while a new list only
            // needs the rows redrawn.
            if (BindableObject.IsProperty(sender, e, "SelectedPICollection")) {
                UpdateDownloadButtonEnabled();
            } else if (BindableObject.IsProperty (sender, e, "PresenterItemCollectionList")) {
                if ((m_listView != null) && (m_listView.Adapter != null)) {
                    ( m_listView.Adapter as OrganizerCollItemListAdapter ).NotifyDataSetChanged ();
                }
            }
        }

        void UnregisterViewModel ()
        {
            if (m_collectionListerViewModel != null) {
                m_collectionListerViewModel.PropertyChanged -= CollectionListViewModel_PropertyChanged;
            }
            ((RenmevikExpressApplication)this.Activity.Application).ApplicationController.ApplicationViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemAdded -= PresenterDataGlobalCache_PresenterItemAdded;
        }

        void DestroyViewModel ()
        {
            if (m_collectionListerViewModel != null) {
                m_collectionListerViewModel.Dispose ();
                m_collectionListerViewModel = null;
            }
        }

        void ViewModelToView ()
        {
        }
        #endregion ViewModel

        #region UIHandlers
        /// <summary>
        /// Hands the current selection to the shared proxy; the button is enabled only while a
        /// selection exists.
        /// </summary>
        private void Dialog_DownloadButtonClicked(object sender, DialogClickEventArgs e)
        {
            Proxy.DoCollectionSelected (this.Activity, SelectedPICollection);
        }

        /// <summary>
        /// Runs when the dialog is cancelled, such as by the back key, which SetCancelable(true)
        /// permits; the proxy then gets null as the selection, just as with the Cancel button.
        /// </summary>
        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            Proxy.DoCollectionSelected (this.Activity, null);
        }

        private void Dialog_CancelButtonClicked(object sender, DialogClickEventArgs e)
        {
            Proxy.DoCollectionSelected (this.Activity, null);
        }

        /// <summary>
        /// Without a subscription object, or with one reporting no subscription, the user is sent
        /// to the promo screen, with its title, text and image passed as extras under the promo
        /// activity's keys. Otherwise the create-collection dialog is shown and cannot be
        /// cancelled.
        /// </summary>
        private void Dialog_CreateNewCollectionButtonClicked(object sender, EventArgs e)
        {
            var myRenmevikSubscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
            if ((myRenmevikSubscription == null) || (!myRenmevikSubscription.HasSubscription)) {
                var promoIntent = new Intent (this.Activity, typeof (PromoMyRenmevikActivity));
                promoIntent.PutExtra (PromoMyRenmevikActivity.PromoTitle, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_TITLE);
                promoIntent.PutExtra (PromoMyRenmevikActivity.PromoText, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_MSG);
                promoIntent.PutExtra (PromoMyRenmevikActivity.PromoImageId, Resource.Drawable.promo_redirect_web);
                this.Activity.StartActivity (promoIntent);
            } else {
                var dialog = OrganizerCollListCreateNewCollectionDialog.CreateDialog () as DialogFragment;
                dialog.Cancelable = false;
                dialog.Show(this.Activity.SupportFragmentManager, "OrganizerCollListCreateNewCollectionDialog");
            }
        }

        private void UpdateDownloadButtonEnabled ()
        {
            // Does nothing while either is missing, that is before OnResume has run or after
            // OnPause.
            if ((m_collectionListerViewModel != null) && (m_downloadButton != null)) {
                m_downloadButton.Enabled = (m_collectionListerViewModel.SelectedPICollection != null);
            }
        }

        private void RegisterUIHandler ()
        {
            // Positive is Download and Neutral is Add Collection, as set on the builder in
            // OnCreateDialog.
            m_downloadButton = (this.Dialog as AlertDialog).GetButton ((int)DialogButtonType.Positive);
            m_createNewCollectionButton = (this.Dialog as AlertDialog).GetButton ((int)DialogButtonType.Neutral);
            if (m_createNewCollectionButton != null) {
                m_createNewCollectionButton.Click += Dialog_CreateNewCollectionButtonClicked;
            }
        }

        private void UnregisterUIHandler ()
        {
            if (m_createNewCollectionButton != null) {
                m_createNewCollectionButton.Click -= Dialog_CreateNewCollectionButtonClicked;
            }
            // Cleared so UpdateDownloadButtonEnabled does nothing until the next OnResume fetches
            // the buttons again.
            m_createNewCollectionButton = null;
            m_downloadButton = null;
        }
        #endregion UIHandlers

        #region UIProperties
        ListView m_listView;
        Button m_createNewCollectionButton;
        Button m_downloadButton;
        /// <summary>
        /// One proxy serves the whole process; every instance reports to it, and the Proxy property
        /// below just returns it.
        /// </summary>
        public static OrganizerCollListDownloadToDialogProxy g_proxy = new OrganizerCollListDownloadToDialogProxy ();
        public OrganizerCollListDownloadToDialogProxy Proxy
        {
            get
            {
                return g_proxy;
            }
        }
        #endregion UIProperties

        #region ViewModelProperties
        IPresenterItemCollectionListerViewModel m_collectionListerViewModel;
        #endregion ViewModelProperties

        /// <summary>
        /// Plain factory; the dialog needs no arguments because all its state comes from the
        /// application view model.
        /// </summary>
        public static OrganizerCollListDownloadToDialog CreateDialog ()
        {
            return new OrganizerCollListDownloadToDialog ();
        }
    }
}
