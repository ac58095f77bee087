/*
 * Lets the user pick a destination collection for one document and moves it there. OnCreateDialog
 * builds a collection lister view model, sorted A–Z, and binds it to a list whose first row is the
 * local collection; the document's current collection is shown disabled. Between OnResume and
 * OnPause the dialog follows the lister's changes and holds the Move and Add Collection buttons.
 * Picking a row sets the lister's selection, which enables Move. OnDestroyView disposes the lister
 * and the list view, so a new view builds a fresh lister.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.ViewModel.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.Library.Synchronization;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Dialog that lets the user pick the collection PresenterItemMatch moves into; Move moves it
    /// there and has the move synchronized, Cancel leaves it where it is.
    /// </summary>
    public class OrganizerCollListMoveToDialog : AppCompatDialogFragment
    {
        #region ctor

        /// <summary>
        /// Needed by Xamarin so the runtime can wrap an existing Java instance; it must stay even
        /// though nothing here calls it.
        /// </summary>
        protected OrganizerCollListMoveToDialog (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

        /// <summary>
        /// Used by CreateDialog; Android also needs a public parameterless constructor to recreate
        /// the fragment.
        /// </summary>
        public OrganizerCollListMoveToDialog ()
        {
        }
        #endregion ctor

        /// <summary>
        /// The document to move; set before the dialog is shown.
        /// </summary>
        public IPresenterItemMatch PresenterItemMatch { get; set; }

        /// <summary>
        /// Null before OnCreateDialog creates the lister and after OnDestroyView disposes it;
        /// otherwise it is the selection ListView_ItemClick sets.
        /// </summary>
        public Renmevik.Model.Presenter.IPresenterItemCollection SelectedPICollection
        {
            get
            {
                return m_collectionListerViewModel?.SelectedPICollection;
            }
        }

        #region JavaLifeCycle

        /// <summary>
        /// Builds the view model before inflating so the adapter can be bound to it straight away.
        /// The layout is the one of the download-to dialog: a collection list and an error panel.
        /// </summary>
        public override Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState)
        {
            Android.App.Dialog result = null;
            // CreateViewModel does nothing when a lister already exists, so a second dialog
            // creation reuses it.
            CreateViewModel();
            using (var layout = this.Activity.LayoutInflater.Inflate (Resource.Layout.OrganizerCollListDownloadToDialog, null)) {
                m_listView = layout.FindViewById <ListView> (Resource.Id.listView);
                if (m_listView != null) {
                    var adapter = new OrganizerCollItemListAdapter();
                    adapter.PresenterItemCollectionListerViewModel = m_collectionListerViewModel;
                    // Position 0 becomes the local collection, and it can be picked.
                    adapter.ShowLocalCollection = true;
                    adapter.LocalCollectionEnabled = true;
                    // With the match set, the adapter disables the row of the collection the
                    // document is already in.
                    adapter.PresenterItemMatch = PresenterItemMatch;
                    m_listView.Adapter = adapter;
                    m_listView.ChoiceMode = ChoiceMode.Single;
                    // Blocking descendant focus keeps row children from taking clicks, so
                    // ItemClick reaches the list.
                    m_listView.DescendantFocusability = DescendantFocusability.BlockDescendants;
                    m_listView.ItemClick += ListView_ItemClick;
                }
                using (var connectionErrorPanel = layout.FindViewById<LinearLayout> (Resource.Id.expressSecurityError)) {
                    if (connectionErrorPanel != null) {
                        // The shared layout's error panel is hidden, and nothing in this dialog
                        // shows it again.
                        connectionErrorPanel.Visibility = ViewStates.Gone;
                    }
                }
                using (AlertDialog.Builder builder = new AlertDialog.Builder (this.Activity, Resource.Style.EasyCaptureAlertDialogStyle)) {
                    builder.SetView (layout);
                    builder.SetTitle (EasyCaptureStrings.IDS_MOVETO_ELLIPSIS);
                    builder.SetCancelable(true);
                    // The move runs from the builder's listener, after which the AlertDialog
                    // closes.
                    builder.SetPositiveButton (EasyCaptureStrings.IDS_MOVE, (sender, e) => Dialog_MoveButtonClicked (sender, e));
                    // The empty handler means Cancel only closes the dialog.
                    builder.SetNegativeButton (EasyCaptureStrings.IDS_CANCEL, (sender, e) => { });
                    // A null listener keeps the dialog open when a collection is added; the
                    // Click is wired in RegisterUIHandler.
                    builder.SetNeutralButton (EasyCaptureStrings.IDS_ADD_COLLECTION, (IDialogInterfaceOnClickListener)null);
                    result = builder.Create();
                }
            }
            return result;
        }

        /// <summary>
        /// Dialog buttons exist only once the AlertDialog is shown, so the handlers are looked up
        /// here and not in OnCreateDialog.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            RegisterViewModel();
            RegisterUIHandler();
            // No selection yet leaves Move disabled until a row is picked.
            UpdateMoveButtonEnabled();
        }

        public override void OnPause()
        {
            base.OnPause();
            // Handlers are removed in reverse order of OnResume, so nothing reacts while the
            // dialog is paused.
            UnregisterUIHandler();
            UnregisterViewModel();
        }

        public override void OnDestroyView()
        {
            // The field is reset to null here, so CreateViewModel builds a new lister when the
            // view is created again.
            DestroyViewModel();
            if (m_listView != null) {
                m_listView.Dispose();
                m_listView = null;
            }
            base.OnDestroyView();
        }

        #endregion JavaLifeCycle

        #region ListView
        /// <summary>
        /// Ids that match no collection, such as the row for the local collection, select the
        /// local collection.
        /// </summary>
        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The local row reports the local collection's Id, or -1 when it cannot be resolved.
            // For example, with listed ids 5 and 7 and a click reporting -1, no listed item
            // matches and the local collection is used.
            var item = m_collectionListerViewModel.PresenterItemCollectionList.FirstOrDefault (x => x.Id == e.Id);
            if (item == null) {
                item = m_collectionListerViewModel.LocalPresenterItemCollection;
            }
            // With no local collection either, the selection stays as it was.
            if (item != null) {
                m_collectionListerViewModel.SelectedPICollection = item;
                // Redrawing the rows moves the checked mark to the new selection.
                if ((m_listView != null) && (m_listView.Adapter != null)) {
                    (m_listView.Adapter as OrganizerCollItemListAdapter).NotifyDataSetChanged ();
                }
            }
        }
        #endregion ListView

        #region ViewModel

        void CreateViewModel ()
        {
            if (m_collectionListerViewModel == null) {
                var collectionListerViewModel = new PresenterItemCollectionListerViewModel ();
                // Takes the presenter context from the application's view model, so the activity's
                // application must be a RenmevikExpressApplication.
                var applicationViewModel = ( this.Activity.Application as RenmevikExpressApplication ).ApplicationController.ApplicationViewModel;
                collectionListerViewModel.Init (applicationViewModel.PresenterContext, applicationViewModel.PresenterContext.PresenterItemRetrieverFactory);
                // The lister is sorted and activated before it is stored, so the adapter bound
                // next sees it ready.
                collectionListerViewModel.SortAlphaAZ ();
                collectionListerViewModel.Activate (true);
                m_collectionListerViewModel = collectionListerViewModel;
            }
        }

        void RegisterViewModel ()
        {
            if (m_collectionListerViewModel != null) {
                // Subscribed only while resumed; UnregisterViewModel removes it in OnPause.
                m_collectionListerViewModel.PropertyChanged += CollectionListViewModel_PropertyChanged;
            }
        }

        void UnregisterViewModel ()
        {
            if (m_collectionListerViewModel != null) {
                m_collectionListerViewModel.PropertyChanged -= CollectionListViewModel_PropertyChanged;
            }
        }

        private void CollectionListViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A selection change toggles Move; a new collection list redraws the rows.
            if (BindableObject.IsProperty(sender, e, "SelectedPICollection")) {
                UpdateMoveButtonEnabled();
            } else if (BindableObject.IsProperty (sender, e, "PresenterItemCollectionList")) {
                if ((m_listView != null) && (m_listView.Adapter != null)) {
                    (m_listView.Adapter as OrganizerCollItemListAdapter).NotifyDataSetChanged ();
                }
            }
        }

        void DestroyViewModel ()
        {
            if (m_collectionListerViewModel != null) {
                // Disposing and nulling go together so SelectedPICollection returns null
                // afterwards.
                m_collectionListerViewModel.Dispose ();
                m_collectionListerViewModel = null;
            }
        }
        #endregion ViewModel

        #region UIHandlers
        /// <summary>
        /// Moves the document into the selected collection, as a capture into a browsed collection
        /// does: the scheduler is told of a move out of or into a synchronized collection, and a
        /// synchronization is scheduled.
        /// </summary>
        private void Dialog_MoveButtonClicked(object sender, DialogClickEventArgs e)
        {
            var match = PresenterItemMatch;
            var destination = SelectedPICollection;
            // Nothing moves when there is no document, no selection, no current collection, or the
            // destination is where the document already is (both Id 12, say); the dialog still
            // closes.
            if (match == null || destination == null || match.ParentCollection == null || match.ParentCollection.Id == destination.Id) {
                return;
            }

            // The move comes first; the scheduler is told and a synchronization is scheduled only
            // after it.
            match.MoveToCollection (match.ParentCollection.Id, destination.Id, false);

            var syncMatch = match as IPresenterItemSynchronization;
            if (syncMatch != null && syncMatch.IsInSyncCollection) {
                SynchronizationScheduler.Instance.DocumentMoved (match);
            }
            // Scheduled after every move, whether or not the scheduler was told of it.
            SynchronizationScheduler.Instance.ScheduleSynchronization ();
        }

        /// <summary>
        /// Users without a subscription are sent to the promotion screen instead of getting the
        /// create dialog.
        /// </summary>
        private void Dialog_CreateNewCollectionButtonClicked(object sender, EventArgs e)
        {
            var myRenmevikSubscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
            // A missing subscription object counts the same as having no subscription.
            if ((myRenmevikSubscription == null) || (!myRenmevikSubscription.HasSubscription)) {
                var promoIntent = new Intent (this.Activity, typeof (PromoMyRenmevikActivity));
                promoIntent.PutExtra (PromoMyRenmevikActivity.PromoTitle, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_TITLE);
                promoIntent.PutExtra (PromoMyRenmevikActivity.PromoText, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_NEWCLOUDCOLLECTION_MSG);
                promoIntent.PutExtra (PromoMyRenmevikActivity.PromoImageId, Resource.Drawable.promo_redirect_web);
                this.Activity.StartActivity (promoIntent);
            } else {
                var dialog = OrganizerCollListCreateNewCollectionDialog.CreateDialog () as DialogFragment;
                // Not cancelable, so back and touching outside do not close the create dialog;
                // only its own buttons do.
                dialog.Cancelable = false;
                dialog.Show(this.Activity.SupportFragmentManager, "OrganizerCollListCreateNewCollectionDialog");
            }
        }

        private void UpdateMoveButtonEnabled ()
        {
            if ((m_collectionListerViewModel != null) && (m_moveButton != null)) {
                // Enabled exactly when a collection is selected; nothing happens while the button
                // has not been looked up.
                m_moveButton.Enabled = (m_collectionListerViewModel.SelectedPICollection != null);
            }
        }

        private void RegisterUIHandler ()
        {
            // Move is only enabled or disabled here; its click stays with the builder's listener.
            m_moveButton = (this.Dialog as AlertDialog).GetButton ((int)DialogButtonType.Positive);
            m_createNewCollectionButton = (this.Dialog as AlertDialog).GetButton ((int)DialogButtonType.Neutral);
            if (m_createNewCollectionButton != null) {
                // This Click handler, not the builder, runs for Add Collection.
                m_createNewCollectionButton.Click += Dialog_CreateNewCollectionButtonClicked;
            }
        }

        private void UnregisterUIHandler ()
        {
            if (m_createNewCollectionButton != null) {
                m_createNewCollectionButton.Click -= Dialog_CreateNewCollectionButtonClicked;
            }
            // Dropping the references makes the next OnResume look the buttons up afresh.
            m_createNewCollectionButton = null;
            m_moveButton = null;
        }
        #endregion UIHandlers

        #region UIProperties
        /// <summary>
        /// Set in OnCreateDialog, disposed and cleared in OnDestroyView.
        /// </summary>
        ListView m_listView;
        /// <summary>
        /// Valid only between OnResume and OnPause.
        /// </summary>
        Button m_createNewCollectionButton;
        Button m_moveButton;
        #endregion UIProperties

        #region ViewModelProperties
        /// <summary>
        /// Lives from OnCreateDialog to OnDestroyView and is shared with the adapter.
        /// </summary>
        IPresenterItemCollectionListerViewModel m_collectionListerViewModel;
        #endregion ViewModelProperties

        /// <summary>
        /// Returns a new dialog; the caller sets PresenterItemMatch before showing it.
        /// </summary>
        public static OrganizerCollListMoveToDialog CreateDialog ()
        {
            return new OrganizerCollListMoveToDialog ();
        }
    }
}
