/*
 * Shows a two-column grid of local presenter item matches in a dialog and reports the user's
 * choice, or null on cancel, through a shared static proxy event. OnCreate builds the lister view
 * model and moves the presenter location to the root, remembering the current collection.
 * OnDestroy puts that location back. OnResume subscribes to the lister and refreshes it. When the
 * PresenterItemList property changes, the selection is cleared and the adapter created in OnStart
 * gets the new list. A grid click marks the match as selected, raises MatchSelected and dismisses
 * the dialog.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.ViewModel.Organizer;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.Common;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Holds the MatchSelected event so that listeners can subscribe without a reference to a
    /// particular dialog instance.
    /// </summary>
    public class OrganizerDocListSelectionDialogProxy
    {
        public event MatchSelectedHandler MatchSelected;

        /// <summary>
        /// Raises MatchSelected with the activity and the chosen match. The match is null when the
        /// user cancels.
        /// </summary>
        public void DoMatchSelected(AndroidX.Fragment.App.FragmentActivity activity, IPresenterItemMatch result)
        {
            if (MatchSelected != null)
                MatchSelected(activity, result);
        }
    }

	public class OrganizerDocListSelectionDialog : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        /// <summary>
        /// Static, so every dialog instance and every subscriber share this one proxy and its
        /// event.
        /// </summary>
        public static OrganizerDocListSelectionDialogProxy g_proxy = new OrganizerDocListSelectionDialogProxy();

        private GridView m_gridview;

        private ApplicationViewModel m_appViewModel;

        private LocalPresenterItemListerViewModel m_piMatchListerVM;

        /// <summary>
        /// The collection that was current before OnCreate moved the location to the root. It stays
        /// null if there was none, and then ReapplyLocationContext does nothing.
        /// </summary>
        private IPresenterItemCollection m_oldPICollection;
        /// <summary>
        /// Factory method to create a new instance of Aggregator
        /// </summary>
        /// <returns>INSTANCE ORGANIZER DOC LIST SELECTION DIALOG</returns>
        public static OrganizerDocListSelectionDialog CreateDialog() {
            return new OrganizerDocListSelectionDialog ();
        }

        protected OrganizerDocListSelectionDialog(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public OrganizerDocListSelectionDialog()
        {
        }
        
        /// <summary>
        /// Reports a null match so the caller knows no selection was made.
        /// </summary>
        private void Dialog_CancelButtonClicked(object sender, DialogClickEventArgs e) {
            // If Cancel is clicked then no match will be as a result
            Proxy.DoMatchSelected(Activity, null);
        }

		public OrganizerDocListSelectionDialogProxy Proxy
        {
            get {
                return g_proxy;
            }
        }
        
        /// <summary>
        /// Inflates the document-list layout, hides its paging controls and separator, and wraps it
        /// in an alert dialog with a title and a Cancel button.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState) 
        {

            Dialog result = null;

            // The using block disposes only the managed wrapper of the inflated view. The dialog
            // keeps the native view through SetView.
            using (var aggregatorView = Activity.LayoutInflater.Inflate(Resource.Layout.DocList, null)) {
                // Grid View
			    m_gridview = aggregatorView.FindViewById<GridView>(Resource.Id.gridview);
                if (m_gridview != null) {
                    // Long clicks are turned off. Only ItemClick, wired in OnResume, leads to a
                    // selection.
                    m_gridview.LongClickable = false;

                    // Handle number of column on grid
                    m_gridview.NumColumns = 2;
                }

                // Page number
                using (var pageNumber = aggregatorView.FindViewById<TextView>(Resource.Id.pageNumber)) {
                    if (pageNumber != null)
                        pageNumber.Visibility = ViewStates.Invisible;
                }

                // Page list - for pagination
                using (var pagelist = (Spinner)aggregatorView.FindViewById(Resource.Id.pagelist)) {
                    if (pagelist != null)
                        pagelist.Visibility = ViewStates.Gone;
                }

                // Separator
                using (var separator = aggregatorView.FindViewById(Resource.Id.separator)) {
                    if (separator != null)
                        separator.Visibility = ViewStates.Gone;
                }

                using (var builder = new AlertDialog.Builder(Activity, Resource.Style.AlertDialogStyle_EasyCapture)) {

                    builder.SetView(aggregatorView);
					builder.SetTitle(EasyCaptureStrings.IDS_VIDEOS);
					// The dialog is cancellable, so Back or an outside tap goes through OnCancel,
					// which also reports a null match.
					builder.SetCancelable(true);  
					builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, delegate(object sender, DialogClickEventArgs e) {
						Dialog_CancelButtonClicked(sender, e);
					});

                    result = builder.Create();
                }
            }
            return result;
        }

        public override void OnCancel(IDialogInterface dialog) {
            base.OnCancel(dialog);
            // A cancelled dialog reports no selection, just like the Cancel button.
            Proxy.DoMatchSelected(Activity, null);
        }
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Save state in the singleton
            if (m_appViewModel == null)
                m_appViewModel = (Context.ApplicationContext as RenmevikExpressApplication).ApplicationController.ApplicationViewModel;

            // This must come after m_appViewModel is set, because the match strategy is only
            // applied when PresenterContext is available.
            CreatePILister();
            // Saves the current collection and moves the location to the root.
            // ReapplyLocationContext in OnDestroy undoes this.
            ResetLocationContext();
        }

        public override void OnSaveInstanceState(Bundle outState) {
            base.OnSaveInstanceState(outState);
        }
        

        public override void OnDismiss(IDialogInterface dialog) {
            base.OnDismiss(dialog);

            // Dismiss the status bar
            UIHelper.HideStatusBar(this.Context);
        }

        public override void OnStart() {
            base.OnStart();

            // Builds the adapter on the list as it is at this point. Later PresenterItemList
            // changes reach it through ChangeOrganizerDocItemViewModelList.
            m_gridview.Adapter = new OrganizerDocItemListAdapter(m_piMatchListerVM.PresenterItemList);
        }
        
        public override void OnResume() {
            base.OnResume();

            // Subscribing before Refresh lets the PropertyChanged handler see the list update that
            // the refresh may raise.
            RegisterViewModel();
            RegisterUIHandlers(true);
            ViewModelToView();            
        }
        
        public override void OnPause() {
            base.OnPause();

            // Unsubscribes so that a paused dialog does not react to lister changes or grid
            // clicks.
            UnregisterViewModel();
            RegisterUIHandlers(false);
        }

        public override void OnStop() {
            base.OnStop();
        }
        
        public override void OnDestroy() {
            DeletePILister();
            // Restores the location that was current before the dialog opened. This runs after the
            // lister reference has been dropped.
            ReapplyLocationContext();

            base.OnDestroy();
        }

		public override void OnDestroyView ()
		{
            // Releases the grid wrapper along with the view hierarchy. RegisterUIHandlers and
            // PIMatchLister_PropertyChanged check for null afterwards.
            if(m_gridview != null) {
				m_gridview.Dispose ();
                m_gridview = null;
            }

			base.OnDestroyView ();
		}

        private void CreatePILister()
        {
            // Builds the lister with paging and sorting helpers. The strategy that supplies
            // matches is attached below, but only when a presenter context exists.
            m_piMatchListerVM = new LocalPresenterItemListerViewModel();
            m_piMatchListerVM.PagingViewModel = new PagingViewModel(m_piMatchListerVM, int.MaxValue);
            m_piMatchListerVM.SortingViewModel = new SortingViewModel(m_piMatchListerVM.QueryManager);

            if (m_appViewModel != null && m_appViewModel.PresenterContext != null)
                m_piMatchListerVM.ApplyStrategy(new LocalPresenterItemListerMatchStrategy(m_piMatchListerVM, m_appViewModel.PresenterContext));    
        }

        private void DeletePILister()
        {
            if (m_piMatchListerVM != null)
                m_piMatchListerVM = null;
        }

        private void RegisterViewModel()
        {
            if (m_piMatchListerVM != null)
                m_piMatchListerVM.PropertyChanged += PIMatchLister_PropertyChanged;
        }

        private void ViewModelToView()
        {
            if (m_piMatchListerVM != null)
                m_piMatchListerVM.Refresh();
        }

        private void UnregisterViewModel()
        {
            if (m_piMatchListerVM != null)
                m_piMatchListerVM.PropertyChanged -= PIMatchLister_PropertyChanged;
        }

        private void ResetLocationContext()
        {
            // Does nothing unless the application view model, its presenter context and its
            // location manager are all present.
            if (m_appViewModel != null && m_appViewModel.PresenterContext != null && m_appViewModel.PresenterContext.LocationManager != null)
            {
                // Save the id of the current collection
                var currentPI = m_appViewModel.PresenterContext.LocationManager.GetCurrentCollection();
                if (currentPI != null)
                {
                    // Only a non-null collection is remembered. If there is none, the location is
                    // not reset.
                    m_oldPICollection = currentPI;

                    // Root Location
                    m_appViewModel.PresenterContext.LocationManager.Init(new LocationContext(0, 0));   
                }
            }
        }

        private void ReapplyLocationContext()
        {
            if (m_oldPICollection != null && m_appViewModel != null && m_appViewModel.PresenterContext != null && m_appViewModel.PresenterContext.LocationManager != null)
            {
                // Rebuilds the location from the saved collection's parent id and its own id.
                m_appViewModel.PresenterContext.LocationManager.Init(new LocationContext(m_oldPICollection.Parent.Id, m_oldPICollection.Id));
            }
        }

        private void RegisterUIHandlers(bool register)
        {
            // Clicking an item on subgroup
            if (m_gridview != null)
            {
                // The same handler is added in OnResume and removed in OnPause, so there is at
                // most one subscription at a time.
                if (register)
                    m_gridview.ItemClick += OnGridViewItemClick;  
                else
                    m_gridview.ItemClick -= OnGridViewItemClick;
            }
        }
       
        /// <summary>
        /// Handle the click event on an item of the GridView
        /// </summary>
        /// <param name="sender">GridView</param>
        /// <param name="e">Click event arguments holding the item position</param>
        private void OnGridViewItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            int itemIndex = e.Position;
            // Positions at or beyond TotalItemCount are ignored.
            if (!InRange(itemIndex))
                return;

            // The selection is reported before Dismiss, so subscribers get the match while the
            // dialog still exists.
            SelectPresenterItemMatch(itemIndex);

			// Close dialog, return match object to calling activity
			this.Dismiss();
        }

        private void SelectPresenterItemMatch(int itemIndex)
        {
            // Notify the ViewModel that an item is selected
            var currentPIMatch = m_piMatchListerVM.PresenterItemList[itemIndex] as IPresenterItemMatch;
            (currentPIMatch.Extension as IPresenterItemMatchViewModel).IsSelected = true;

            Proxy.DoMatchSelected(Activity, currentPIMatch);
        }

        private void ResetPreviousSelection()
        {
            // Free Selection List
            m_piMatchListerVM.DeselectAll();
        }
        
        private bool InRange(int itemIndex)
        {
            // For example, with 10 items, index 10 or higher returns false and the click is
            // ignored.
            if (itemIndex >= m_piMatchListerVM.TotalItemCount)
                return false;

            return true;
        }

        // React to ViewModel changes
        private void PIMatchLister_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			// Only a PresenterItemList change rebinds the grid. Other property changes are
			// ignored.
			if (e.PropertyName == "PresenterItemList") {
                ResetPreviousSelection();
                if(m_gridview != null) {
                    (m_gridview.Adapter as OrganizerDocItemListAdapter).ChangeOrganizerDocItemViewModelList(m_piMatchListerVM.PresenterItemList);
                }
            }
        }
    } // Class
} // NameSpace
