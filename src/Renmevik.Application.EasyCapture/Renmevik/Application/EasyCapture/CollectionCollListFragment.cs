/*
 * Shows the user's collections in a RecyclerView, with a sort spinner, an add button and a
 * snackbar that follows the synchronization state. OnCreateView inflates the layout, fills the
 * spinner, sets up the list and creates the view model once; OnStart activates the model,
 * subscribes handlers and refreshes; OnStop unsubscribes the same handlers. List changes reach
 * DoUpdateCollectionList, which creates or updates the adapter and the count label. Tapping a row
 * points the local browsing view model at that collection and opens OrganizerActivity. The
 * ellipsis popup renames, deletes or shares a collection, and rename and delete report the change
 * to the SynchronizationScheduler singleton.
 */
using System;
using System.Linq;

using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;

using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Common;
using Renmevik.Common.Statistics;
using Renmevik.Control.Presenter;
using Renmevik.Library.Synchronization;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Presenter;

using Google.Android.Material.FloatingActionButton;
using Google.Android.Material.Snackbar;

namespace Renmevik.Application.EasyCapture
{
	public partial class CollectionCollListFragment : Fragment
	{
		/// <summary>
		/// Raised by the add button only while the fragment has an activity; what adding does is
		/// left to the subscribers.
		/// </summary>
		public event Action ActionButtonPlusClicked;
		/// <summary>
		/// The order must match the switch in OnSpinnerSortCriteriaItemClick (0 A–Z, 1 Z–A, 2 most
		/// content); reordering entries changes which sort a choice runs.
		/// </summary>
		private static readonly string[] SORT_SPINNER_LIST = new string[] {
			UIHelper.AddTrailingSpaceOnDevice(EasyCaptureStrings.IDS_SORT_AZ),
			UIHelper.AddTrailingSpaceOnDevice (EasyCaptureStrings.IDS_SORT_ZA),
			UIHelper.AddTrailingSpaceOnDevice (EasyCaptureStrings.IDS_SORT_MOSTCONTENT)
		};

		/// <summary>
		/// Set in OnCreateView and disposed and cleared in OnDestroyView, so every use checks for
		/// null first.
		/// </summary>
		private FloatingActionButton m_addButton;
		/// <summary>
		/// Built only while null, so one view model is kept for the fragment's lifetime even when
		/// its view is recreated.
		/// </summary>
		private IPresenterItemCollectionListerViewModel m_collectionListerViewModel;
		/// <summary>
		/// At most one snackbar exists at a time: MakeAndShowSnackbar builds one only while this is
		/// null, and DismissSnackbar sets it back to null.
		/// </summary>
		private Snackbar m_snackbar;
		private const int DELETE_MENU_ID = 21;
		/// <summary>
		/// Blocks a second ellipsis popup while one is open; the popup's dismiss handler clears it.
		/// </summary>
		private bool m_viewItemPopupMenuIsShow = false;

		public CollectionCollListFragment ()
		{
		}

		/// <summary>
		/// Constructor the Xamarin.Android runtime uses to wrap an existing Java instance of this
		/// fragment.
		/// </summary>
		protected CollectionCollListFragment (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		#region Fragment Callbacks

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Inflated with a null root; the returned view is attached to the container by the
			// fragment manager.
			View view = inflater.Inflate (Resource.Layout.fragment_library_coll_list, null);
			// Needed for the options menu callbacks below to be called.
			HasOptionsMenu = true;

			SortingContextAdapter adapter = new SortingContextAdapter (view.Context, CollectionCollListFragment.SORT_SPINNER_LIST);
			CollectionCollListFragment.InitializeFillSortSpinnerView (view, adapter);

			m_addButton = view.FindViewById (Resource.Id.actionButtonPlus) as FloatingActionButton;

			// Disposing here releases only the managed wrapper; the Java RecyclerView stays in the
			// view hierarchy.
			using (RecyclerView recyclerView = view.FindViewById<RecyclerView> (Resource.Id.recyclerCollectionsList))
            {
				if (recyclerView != null)
                {
					recyclerView.SetLayoutManager (new LinearLayoutManager (Activity));

					// Swipe and drag behaviour comes entirely from the callback passed here.
					ItemTouchHelper itemTouchHelper = new ItemTouchHelper (new CollectionCollItemViewSimpleCallback ());
					itemTouchHelper.AttachToRecyclerView (recyclerView);
				}
			}

			// No adapter is set at this point; DoUpdateCollectionList creates it on the first list
			// update, after Refresh in OnStart.
			CreateViewModel ();

			return view;
		}

		private void CreateViewModel ()
		{
			if (m_collectionListerViewModel == null) {
				PresenterItemCollectionListerViewModel viewModel = new PresenterItemCollectionListerViewModel ();
				// The application object must be a RenmevikExpressApplication; the view model
				// shares the app-wide presenter context and retriever factory.
				ApplicationViewModel appViewModel = (Activity.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel;
				viewModel.Init (appViewModel.PresenterContext, appViewModel.PresenterContext.PresenterItemRetrieverFactory);
                m_collectionListerViewModel = viewModel;
			}
		}

		public override void OnStart ()
		{
			// Activation comes before handler registration and Refresh, so the refresh runs on an
			// active model.
			if (!m_collectionListerViewModel.IsActive) {
				((IMainViewModel)m_collectionListerViewModel).Activate (true);
			}
			base.OnStart ();

			// Start and stop each register the same handlers once, keeping subscriptions balanced;
			// registering twice without unregistering would fire each callback twice.
			RegisterUIHandlers (true);
			RegisterViewModelHandlers (true);
			// Runs after subscribing, so the resulting list change reaches
			// OnViewModelPropertyChanged and fills the list.
			m_collectionListerViewModel.Refresh ();

			(Activity.Application as RenmevikExpressApplication).SendGoogleAnalyticsPageView (StatisticsTrackingEventPage.Collections.ToString ());
		}

		public override void OnStop ()
		{
			base.OnStop ();

			// Undoes what OnStart attached, so no handler runs while the fragment is stopped.
			RegisterUIHandlers (false);
			RegisterViewModelHandlers (false);
		}

		public override void OnDestroyView ()
		{
			base.OnDestroyView ();

			if (m_addButton != null) {
				m_addButton.Dispose ();
				m_addButton = null;
			}

			// The snackbar is anchored to this view, so it is dismissed and released with it.
			DismissSnackbar ();
		}

		public override void OnDestroy ()
		{
			base.OnDestroy ();
		}

		public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu (menu, inflater);
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			int itemId = item.ItemId; 
			return base.OnOptionsItemSelected (item);
		}

		#endregion Fragment Callbacks

		/// <summary>
		/// Only the add button is disabled; the list and the spinner still take input.
		/// </summary>
		public void FreezeUIInputForForeignActionMode (bool freeze)
		{
			if (m_addButton != null) {
				m_addButton.Enabled = !freeze;
			}
		}

		#region View Methods

		private void RegisterUIHandlers (bool register)
		{
			if (m_addButton != null) {
				if (register) {
					m_addButton.Click += OnActionButtonPlusClick;
				} else {
					m_addButton.Click -= OnActionButtonPlusClick;
				}
			}
			// On the first start the adapter may not exist yet, so nothing gets attached here;
			// DoUpdateCollectionList attaches it once it creates the adapter.
			RegisterRecyclerViewHandler (register);

			// Uses the fragment's View, so this must only run while the view exists, between
			// OnStart and OnStop.
			using (Spinner spinnerSortCriteria = View.FindViewById (Resource.Id.sortCriteria) as Spinner) {
				if (spinnerSortCriteria != null) {
					if (register) {
						spinnerSortCriteria.ItemSelected += OnSpinnerSortCriteriaItemClick;
					} else {
						spinnerSortCriteria.ItemSelected -= OnSpinnerSortCriteriaItemClick;
					}
				}
			}
		}

		private void RegisterRecyclerViewHandler (bool register)
		{
			using (RecyclerView recyclerView = View.FindViewById (Resource.Id.recyclerCollectionsList) as RecyclerView) {
				if (recyclerView != null) {
					CollectionCollItemListRecyclerViewAdapter adapter = recyclerView.GetAdapter () as CollectionCollItemListRecyclerViewAdapter;

					if (adapter != null)
					{
						if (register) {
							adapter.ItemClick += OnRecyclerViewItemClicked;
							adapter.EllipsisClick += OnViewItemEllipsisClicked;
						} else {
							adapter.ItemClick -= OnRecyclerViewItemClicked;
							adapter.EllipsisClick -= OnViewItemEllipsisClicked;
						}
					}
				}
			}
		}

		private void OnActionButtonPlusClick (object o, EventArgs a)
		{
			if (Activity != null) {
				if (ActionButtonPlusClicked != null) {
					ActionButtonPlusClicked ();
				}
			}
		}

		private void OnViewModelPropertyChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only a change to the collection list redraws; other property changes are ignored.
			if (e.PropertyName == "PresenterItemCollectionList")
			{
                DoUpdateCollectionList ();
			}
		}

		/// <summary>
		/// When a flag turns true the old snackbar is dismissed first, because MakeAndShowSnackbar
		/// does nothing while one exists; that is what lets the message switch between syncing and
		/// outdated.
		/// </summary>
		private void OnHandleSynchronizationScheduler (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
            if (e.PropertyName == "IsSynchronizing")
			{
                if (SynchronizationScheduler.Instance.IsSynchronizing)
                {
					DismissSnackbar ();
					MakeAndShowSnackbar ();
				} else {
					DismissSnackbar ();
				}
            }
            else if (e.PropertyName == "IsOutdated")
            {
				
                if (SynchronizationScheduler.Instance.IsOutdated)
                {
					DismissSnackbar ();
					MakeAndShowSnackbar ();
				} else {
					DismissSnackbar ();
				}
			}
		}

		/// <summary>
		/// Dismisses only a visible snackbar but always disposes it and clears the field, so the
		/// next MakeAndShowSnackbar can build a new one.
		/// </summary>
		private void DismissSnackbar ()
		{
			if (m_snackbar != null) {
				if (m_snackbar.IsShown) {
					m_snackbar.Dismiss ();
                }
				m_snackbar.Dispose ();
				m_snackbar = null;
			}
		}

		private void MakeAndShowSnackbar ()
		{
			// Does nothing while a snackbar exists or the view is gone; synchronizing wins over
			// outdated, and if neither holds no snackbar is created.
			if (m_snackbar == null && View != null)
            {
                if (SynchronizationScheduler.Instance.IsSynchronizing)
                {
					m_snackbar = Snackbar.Make (View, EasyCaptureStrings.IDS_SYNCSTATUS_SYNCING2, Snackbar.LengthIndefinite);
					// The syncing message gets an action with empty text and a handler that does
					// nothing.
					m_snackbar.SetAction ("", (x) => { });
				} else if (SynchronizationScheduler.Instance.IsOutdated) {
					m_snackbar = Snackbar.Make (View, EasyCaptureStrings.IDS_SYNCSTATUS_TITLE_OUTDATED, Snackbar.LengthIndefinite);
					// The outdated message offers an action that asks the scheduler to
					// synchronize.
					m_snackbar.SetAction (EasyCaptureStrings.IDS_SYNCHRONIZE, (x) => {
                        SynchronizationScheduler.Instance.ScheduleSynchronization ();
					});
                }
                if (m_snackbar == null)
                {
					return;
				}
				Android.Views.View snackBarView = m_snackbar.View;
                if (snackBarView != null)
                {
					// Background and text use the app's synchronizing colours in place of the
					// snackbar defaults.
					snackBarView.SetBackgroundColor (UIHelper.GetColor (snackBarView.Context, Renmevik.Application.EasyCapture.Resource.Color.synchronizingbackground));
					Android.Widget.TextView textView = snackBarView.FindViewById<Android.Widget.TextView> (Renmevik.Application.EasyCapture.Resource.Id.snackbar_text);
					if (textView != null)
					{
						textView.SetTextColor (UIHelper.GetColor (Activity, Renmevik.Application.EasyCapture.Resource.Color.synchronizingtextcolor));
                    }
				}
                m_snackbar.Show();
			}
		}

		private void OnHandleSynchronizationJobScheduler (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
            if (e.PropertyName == "Progress")
            {
                // The cast truncates: a Progress of 0.456 gives 45.6, shown as 45%.
                var progress = (int)(SynchronizationScheduler.Instance.SynchronizationJobScheduler.Progress * 100);
                // Makes sure a snackbar exists, doing nothing if one is already shown, so progress
                // updates only change its text.
                this.MakeAndShowSnackbar ();
                if (m_snackbar != null)
                {
                    m_snackbar.SetText (string.Format ("{0}  {1:F0}%", EasyCaptureStrings.IDS_SYNCSTATUS_SYNCING2, progress));
                }
            }
		}

		private void OnListViewItemClicked (object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
		{
			if (Activity != null) {
				var t = (Activity.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel as LocalBrowsingViewModel;
				//if title row is clicked, redirect to Local
				if (e.Position == 0) {
					t.PresenterItemCollection = m_collectionListerViewModel.LocalPresenterItemCollection;
				} else {
					// List indices are shifted by one because row 0 is the local collection:
					// position 3 maps to PresenterItemCollectionList[2].
					t.PresenterItemCollection = m_collectionListerViewModel.PresenterItemCollectionList [e.Position - 1];
				}
				// The browsing model is refreshed before the activity starts, so OrganizerActivity
				// opens on the chosen collection.
				t.Refresh ();
				Android.Content.Intent i = new Android.Content.Intent (Activity, typeof(OrganizerActivity));
				StartActivity (i);
			}
		}

		/// <summary>
		/// e is the adapter position; row 0 is the local collection, and row n is
		/// PresenterItemCollectionList[n - 1].
		/// </summary>
		void OnRecyclerViewItemClicked(object sender, int e)
		{
			if (Activity != null)
            {
                LocalBrowsingViewModel t = (Activity.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel as LocalBrowsingViewModel;
                //if title row is clicked, redirect to Local
                if (e == 0)
                {
                    t.PresenterItemCollection = m_collectionListerViewModel.LocalPresenterItemCollection;
                }
                else
                {
                    t.PresenterItemCollection = m_collectionListerViewModel.PresenterItemCollectionList[e - 1];
                }
                t.Refresh ();
                Android.Content.Intent i = new Android.Content.Intent (Activity, typeof (OrganizerActivity));
                StartActivity(i);
            }
		}

		/// <summary>
		/// e is the adapter position of the tapped row; its view holder supplies the ellipsis
		/// anchor and the collection the chosen action applies to.
		/// </summary>
		private void OnViewItemEllipsisClicked(object sender, int e)
		{
            using (RecyclerView recyclerView = View.FindViewById (Resource.Id.recyclerCollectionsList) as RecyclerView)
            {
                if (recyclerView != null && !m_viewItemPopupMenuIsShow)
                {
					m_viewItemPopupMenuIsShow = true;
                    RecyclerView.ViewHolder viewHolder = recyclerView.FindViewHolderForAdapterPosition(e);

                    AndroidX.AppCompat.Widget.PopupMenu popupMenu = new AndroidX.AppCompat.Widget.PopupMenu(this.Context, ((CollectionCollItemViewHolder)viewHolder).Ellipsis);

                    var editItem = popupMenu.Menu.Add(EasyCaptureStrings.IDS_RENAME);
                    var deleteItem = popupMenu.Menu.Add(EasyCaptureStrings.IDS_DELETE);
					var shareItem = popupMenu.Menu.Add (EasyCaptureStrings.IDS_ACTION_SHARE);
                    // Clearing the flag on dismiss lets the next ellipsis tap open a new menu.
                    popupMenu.DismissEvent += (object sender2, AndroidX.AppCompat.Widget.PopupMenu.DismissEventArgs e2) =>
                        {
							m_viewItemPopupMenuIsShow = false;
                        };
                    popupMenu.MenuItemClick += (object sender2, AndroidX.AppCompat.Widget.PopupMenu.MenuItemClickEventArgs e2) =>
					{
						// Menu items are matched by reference to the objects Add returned, not by
						// id or title.
						if (e2.Item == editItem)
                        {
							this.EditPICollection(((CollectionCollItemViewHolder)viewHolder).PICollection);
						} else if (e2.Item == deleteItem) {
							this.DeletePICollection(((CollectionCollItemViewHolder)viewHolder).PICollection);
						} else if (e2.Item == shareItem) {
							this.SharePICollection (((CollectionCollItemViewHolder)viewHolder).PICollection);
						}
				    };
                    popupMenu.Show();
                }
            }
		}

		/// <summary>
		/// Deletion happens only from the confirmation's delete button; cancel or back closes the
		/// dialog with no change.
		/// </summary>
		private void DeletePICollection(Renmevik.Model.Presenter.IPresenterItemCollection piCollection)
		{
			using (var dialog = new AlertDialog.Builder (Context, Renmevik.Application.EasyCapture.Resource.Style.ECTheme_AlertDialog)) {
				dialog.SetTitle (EasyCaptureStrings.IDS_DELETE_ITEM);
				dialog.SetMessage (EasyCaptureStrings.IDS_DELETE_CLOUD_COLLECTION_CONFIRMATIONFormat (piCollection.Name));
				dialog.SetCancelable (true);
				dialog.SetNegativeButton (EasyCaptureStrings.IDS_CANCEL, (IDialogInterfaceOnClickListener)null);
				dialog.SetNeutralButton (EasyCaptureStrings.IDS_DELETE, (sender2, e2) => {
					// The collection is deleted first, then the scheduler is told so the deletion
					// can be synchronized.
					piCollection.DeleteCollection ();
					Renmevik.Library.Synchronization.SynchronizationScheduler.Instance.CollectionDeleted (piCollection);
				});
				dialog.Create ().Show ();
			}
		}

		/// <summary>
		/// The rename dialog is prefilled with the current name; confirming either warns that the
		/// name is in use or stores the new name and notifies the scheduler.
		/// </summary>
		private void EditPICollection(Renmevik.Model.Presenter.IPresenterItemCollection piCollection)
		{
			AlertDialog dialog = null;
			using (var view = ((LayoutInflater)Context.GetSystemService (Context.LayoutInflaterService)).Inflate (Resource.Layout.dialog_rename_collection, null)) {
				using (var editText = view.FindViewById<EditText>(Resource.Id.newName)) {
					editText.Text = piCollection.Name;
					editText.Hint = EasyCaptureStrings.IDS_COLLECTION_NAME;
					using (var dialogBuilder = new AlertDialog.Builder (Context, Renmevik.Application.EasyCapture.Resource.Style.ECTheme_AlertDialog)) {
						dialogBuilder.SetTitle (EasyCaptureStrings.IDS_RENAME_COLLECTION);
						dialogBuilder.SetView (view);
						dialogBuilder.SetCancelable (true);
						dialogBuilder.SetNegativeButton (EasyCaptureStrings.IDS_CANCEL, (IDialogInterfaceOnClickListener)null);
						dialogBuilder.SetPositiveButton (EasyCaptureStrings.IDS_OK, (sender2, e2) => {
							// The EditText is looked up again through the dialog, because the
							// outer wrapper is disposed by the time OK is pressed.
							using (var editText2 = ((AlertDialog)sender2).FindViewById<EditText> (Resource.Id.newName)) {
								if (editText2 != null) {
									var newCollectionNameWithoutDiacritics = DataFormatter.RemoveDiacritics (editText2.Text);
									// Both sides pass through RemoveDiacritics and
									// ToLowerInvariant, and the collection being renamed is in the
									// list too; renaming "Trips" to "trips" matches its own entry
									// and is reported as in use.
									if (m_collectionListerViewModel.PresenterItemCollectionList.FirstOrDefault (x => DataFormatter.RemoveDiacritics (x.Name).ToLowerInvariant () == newCollectionNameWithoutDiacritics.ToLowerInvariant ()) != null) {
										using (var alert = new AlertDialog.Builder (Activity, Renmevik.Application.EasyCapture.Resource.Style.ECTheme_AlertDialog)) {
											alert.SetTitle (EasyCaptureStrings.IDS_RENAME_COLLECTION);
											alert.SetMessage (EasyCaptureStrings.IDS_COLLECTION_NAME_ALREADY_IN_USE);
											alert.SetCancelable (false);
											alert.SetPositiveButton (Renmevik.Control.Presenter.Resources.PresenterCommonStrings.IDS_OK, (IDialogInterfaceOnClickListener)null);
											alert.Create ().Show ();
										}
									} else {
										// The name is stored as typed; only the duplicate check
										// uses the normalized form.
										piCollection.Name = editText2.Text;
										Renmevik.Library.Synchronization.SynchronizationScheduler.Instance.CollectionModified (piCollection);
									}
								}
							}
                        });
						// Only the builder is disposed at the end of its block; the created dialog
						// stays in use.
						dialog = dialogBuilder.Create ();
					}

					// Selects the whole name and keeps the soft keyboard open, so typing replaces
					// the old name at once.
					if (editText != null && dialog != null && dialog.Window != null) {
						editText.SetSelectAllOnFocus (true);
						editText.RequestFocus ();
						dialog.Window.SetSoftInputMode (SoftInput.StateAlwaysVisible);
					}

				}
			}

			// Shown after the using blocks end; the dialog keeps its own Java view even though the
			// managed wrappers are disposed.
			dialog.Show ();
		}

		private void SharePICollection(Renmevik.Model.Presenter.IPresenterItemCollection piCollection)
		{
            // Sharing is handed entirely to ShareItemHelper with the hosting activity.
            ShareItemHelper.ShareItem (Activity, piCollection);
		}

		private void OnSpinnerSortCriteriaItemClick (object o, Android.Widget.AdapterView.ItemSelectedEventArgs a)
		{
			// Any position outside 0–2 leaves the current order unchanged.
			switch (a.Position) {
			case 0:
				m_collectionListerViewModel.SortAlphaAZ ();
				break;
			case 1:
				m_collectionListerViewModel.SortAlphaZA ();
				break;
			case 2:
				m_collectionListerViewModel.SortMostContent ();
				break;
			}

			// The chosen index is also stored on the SortingContextAdapter, so the adapter knows
			// the active sort.
			if (a.View != null && a.View.Parent is Spinner) {
				Spinner spinner = a.View.Parent as Spinner;
				if (spinner != null && spinner.Adapter != null) {
					(spinner.Adapter as SortingContextAdapter).Selection = a.Position;
				}
			}
		}
		#endregion View Methods

		private void PresenterDataGlobalCache_PresenterItemMatchMovedTo (Renmevik.Model.Presenter.IPresenterItemMatch presenterItemMatch, Renmevik.Model.Presenter.IPresenterItemCollection fromCollection, Renmevik.Model.Presenter.IPresenterItemCollection toCollection)
		{
			// The move details are not used; the update is posted through ExtendedDispatcher and
			// redraws the whole list.
			ExtendedDispatcher.Dispatcher.BeginInvoke (new Action (() => DoUpdateCollectionList ()));
		}

		private void PresenterDataGlobalCache_PresenterItemMatchRemoved (Renmevik.Model.Presenter.IPresenterItemMatch presenterItemMatch, int index)
		{
			// As with moves, the removed item and index are ignored; any removal triggers a full
			// list update.
			ExtendedDispatcher.Dispatcher.BeginInvoke (new Action (() => DoUpdateCollectionList ()));
		}

		private void PresenterDataGlobalCache_PresenterItemMatchAdded (Renmevik.Model.Presenter.IPresenterItemMatch presenterItemMatch)
		{
			// Additions follow the same path: a posted full update of list and count.
			ExtendedDispatcher.Dispatcher.BeginInvoke (new Action (() =>
				DoUpdateCollectionList()
			));
		}

		/// <summary>
		/// The first call creates the adapter and attaches its click handlers; later calls pass the
		/// current lists to the existing adapter.
		/// </summary>
		private void DoUpdateCollectionList ()
		{
            // Refresh listview with colleciton
            if (View != null)
            {
                using (RecyclerView recyclerView = View.FindViewById(Resource.Id.recyclerCollectionsList) as RecyclerView)
                {
					if (recyclerView != null)
                    {
                        RecyclerView.Adapter adapter = recyclerView.GetAdapter();
                        if (adapter == null)
                        {
                            CollectionCollItemListRecyclerViewAdapter recyclerAdapter = new CollectionCollItemListRecyclerViewAdapter(m_collectionListerViewModel.PresenterItemCollectionList, m_collectionListerViewModel.LocalPresenterItemCollection);
							recyclerView.SetAdapter (recyclerAdapter);
							this.RegisterRecyclerViewHandler (true);
                        }
                        else
                        {
                            (adapter as CollectionCollItemListRecyclerViewAdapter).UpdateViewModelList(m_collectionListerViewModel.PresenterItemCollectionList, m_collectionListerViewModel.LocalPresenterItemCollection);
                        }
                    }
                }
            }

			// Display the number of collections
			if (View != null) {
				using (TextView itemCountTextView = View.FindViewById (Resource.Id.collectionCountLabel) as TextView) {
					if (itemCountTextView != null) {
						// The + 1 counts the local collection: ContentCount 0 gives 1 and the
						// singular text, 4 gives 5 and the plural text.
						var itemCount = m_collectionListerViewModel.ContentCount + 1;
						itemCountTextView.Text = itemCount <= 1 ? EasyCaptureStrings.IDS_1_COLLECTIONFormat (itemCount) : EasyCaptureStrings.IDS_N_COLLECTIONSFormat (itemCount);
					}
				}
			}
		}

		#region Utility Methods
		/// <summary>
		/// Static, so it uses only the view it is given; a null view or a missing spinner leaves
		/// the spinner without an adapter.
		/// </summary>
		static private void InitializeFillSortSpinnerView (View view, SortingContextAdapter adapter)
		{
			if (view != null) {
				using (Spinner spinnerSortCriteria = (Spinner)view.FindViewById (Resource.Id.sortCriteria)) {
					if (spinnerSortCriteria != null) {
						spinnerSortCriteria.Adapter = adapter;
					}
				}
			}
		}

		/// <summary>
		/// Returns a row view only while the position is on screen: with first visible 10, position
		/// 12 maps to child 2; otherwise returns null.
		/// </summary>
		public View GetViewByPosition (int position)
		{
			if (View == null) {
				return null;
			}
			using (var listView = View.FindViewById (Resource.Id.collectionsList) as Android.Widget.ListView) {
				if (listView == null) {
					return null;
				}
				int first = listView.FirstVisiblePosition;
				int last = listView.LastVisiblePosition;
				if (position < first || position > last) {
					return null;
				}

				return listView.GetChildAt (position - first);
			}
		}

		#endregion Utility Methods

	}
}
