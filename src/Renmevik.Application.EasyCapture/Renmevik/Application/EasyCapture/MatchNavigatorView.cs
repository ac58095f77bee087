using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Renmevik.Application.EasyCapture.Tagger.MatchNavigator;
using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture {
	/// <summary>
	/// Class representing the match navigator.
	/// </summary>
	public class MatchNavigatorView : FrameLayout {
		/// <summary>
		/// Match navigator view model.
		/// </summary>
		private IPresenterItemNavigatorViewModel m_matchNavigatorViewModel;

		/// <summary>
		/// Audio annotation player and recorder view model.
		/// </summary>
		private IAudioAnnotationPlayerAndRecorderViewModel m_audioAnnotationPlayerAndRecorderViewModel;

		/// <summary>
		/// Match navigator list adapter.
		/// </summary>
		private MatchNavigatorListAdapter m_matchNavigatorListAdapter;
		/// <summary>
		/// Toolbar.
		/// </summary>
		public MatchNavigatorToolbar Toolbar => m_toolbar;
		/// <summary>
		/// Top space view.
		/// </summary>
		private View			m_topSpaceView;
		/// <summary>
		/// Match navigator list view.
		/// </summary>
		private MatchNavigatorListView	m_listView;
		/// <summary>
		/// Busy indicator.
		/// </summary>
		private ProgressBar m_busyIndicator;
		/// <summary>
		/// Match navigator toolbar.
		/// </summary>
		private MatchNavigatorToolbar m_toolbar;

		/// <summary>
		/// Index of the last selected item.
		/// </summary>
		private int m_lastSelectedItemIndex = -1;
		/// <summary>
		/// Timer to delay the scroll into view of newly added items.
		/// </summary>
		private LastActionDispatcherTimer m_scrollNewItemsIntoViewTimer = new LastActionDispatcherTimer();

		#region Construction

		public MatchNavigatorView(Context context) : base(context){
			Initialize(context);
		}

		public MatchNavigatorView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs){
			Initialize(context);
		}

		public MatchNavigatorView(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle){
			Initialize(context);
		}

		protected MatchNavigatorView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer){
		}

		/// <summary>
		/// Inflates the layout into this frame; every constructor except the JNI one runs this, so
		/// the fields below are set only for views built from managed code.
		/// </summary>
		private void Initialize(Context context){
			View view = LayoutInflater.From(context).Inflate(Resource.Layout.MatchNavigatorView, null, false);
			AddView(view);

			m_toolbar = view.FindViewById<MatchNavigatorToolbar>(Resource.Id.matchNavigatorToolbar);
			m_listView = view.FindViewById<MatchNavigatorListView>(Resource.Id.matchNavigatorListView);
			m_topSpaceView = view.FindViewById<View>(Resource.Id.matchNavigatorTopSpacer);

			m_busyIndicator = view.FindViewById<ProgressBar>(Resource.Id.matchNavigatorBusyIndicator);
			// Starts hidden; only UpdateBusyIndicator shows it, and only while the view model
			// reports IsBusy.
			m_busyIndicator.Visibility = ViewStates.Gone;


			// create adapter
			m_matchNavigatorListAdapter = new MatchNavigatorListAdapter();
			m_listView.Adapter = m_matchNavigatorListAdapter;
		}

		#endregion

		#region MatchNavigatorViewModel property

		/// <summary>
		/// Match navigator view model property.
		/// </summary>
		public IPresenterItemNavigatorViewModel MatchNavigatorViewModel {
			get {
				return m_matchNavigatorViewModel;
			}
			set {
				// unregister from old view model
				if (m_matchNavigatorViewModel != null){
					// Handlers are detached from the old view model before the field is replaced,
					// so a swapped-out model can no longer drive this view or trigger growth.
					m_listView.OverScrolled	-= new OverScrolledHandler(ListView_OverScrolled);

					m_matchNavigatorViewModel.PropertyChanged               -= new System.ComponentModel.PropertyChangedEventHandler(MatchNavigatorViewModel_PropertyChanged);
					m_matchNavigatorViewModel.SectorAdded					-= new SectorAddedEventHandler(MatchNavigatorViewModel_SegmentAdded);
					m_matchNavigatorViewModel.SectorDeleted					-= new SectorDeletedEventHandler(MatchNavigatorViewModel_SegmentDeleted);
					m_matchNavigatorViewModel.PresenterItemContextChanged	-= new PresenterItemContextChangedEventHandler(MatchNavigatorViewModel_PresenterItemContextChanged);

					// SearchViewModel is dereferenced without a null check, so a view model passed
					// here must always expose one.
					m_matchNavigatorViewModel.SearchViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(SearchViewModel_PropertyChanged);
				}

				m_matchNavigatorViewModel = value;
				
				// register on new view model
				if (m_matchNavigatorViewModel != null){
					m_matchNavigatorViewModel.PropertyChanged				+= new System.ComponentModel.PropertyChangedEventHandler(MatchNavigatorViewModel_PropertyChanged);
					m_matchNavigatorViewModel.SectorAdded					+= new SectorAddedEventHandler(MatchNavigatorViewModel_SegmentAdded);
					m_matchNavigatorViewModel.SectorDeleted					+= new SectorDeletedEventHandler(MatchNavigatorViewModel_SegmentDeleted);
					m_matchNavigatorViewModel.PresenterItemContextChanged	+= new PresenterItemContextChangedEventHandler(MatchNavigatorViewModel_PresenterItemContextChanged);

					m_matchNavigatorViewModel.SearchViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SearchViewModel_PropertyChanged);
					
					// Over-scroll is only listened to while a view model is set, since growing
					// needs it.
					m_listView.OverScrolled	+= new OverScrolledHandler(ListView_OverScrolled);

					// Only IsEditable is pushed on assignment; the list itself fills on the next
					// list property change or UpdateView.
					UpdateIsEditable();
				}
			}
		}

		#endregion

		#region AudioAnnotationPlayerAndRecorderViewModel property

		/// <summary>
		/// Audio annotation player and recorder view model property.
		/// </summary>
		public IAudioAnnotationPlayerAndRecorderViewModel AudioAnnotationPlayerAndRecorderViewModel {
			get {
				return m_audioAnnotationPlayerAndRecorderViewModel;
			}
			set {
				m_audioAnnotationPlayerAndRecorderViewModel = value;
			}
		}

		#endregion

		#region TopSpaceView

		/// <summary>
		/// Top space view.
		/// </summary>
		public View TopSpaceView => m_topSpaceView;

		#endregion


		#region Event handling

		/// <summary>
		/// Register UI event handlers.
		/// </summary>
		/// <param name="register"></param>
		public void RegisterUIEventHandlers(bool register){
			// list
			if (m_listView != null){
				// Kept apart from the view model setter so the caller decides when taps are live;
				// calling it twice with true adds the handler twice.
				if (register){
					m_listView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(ListView_ItemClick);
				} else {
					m_listView.ItemClick -= new EventHandler<AdapterView.ItemClickEventArgs>(ListView_ItemClick);
				}
			}


			if (m_toolbar != null){
				m_toolbar.RegisterUIEventHandlers(register);
			}
		}

		#endregion
		#region View updates

		/// <summary>
		/// Update IsEditable.
		/// </summary>
		private void UpdateIsEditable(){
			if (m_matchNavigatorListAdapter != null){
				// Reads the view model without a null check, so callers must only run this while a
				// view model is set.
				m_matchNavigatorListAdapter.IsEditable = m_matchNavigatorViewModel.IsEditable;
			}
		}

		/// <summary>
		/// Update busy indicator.
		/// </summary>
		private void UpdateBusyIndicator(){
			bool busy = false;
			if (m_matchNavigatorViewModel != null){
				busy = m_matchNavigatorViewModel.IsBusy;
			}

			m_busyIndicator.Visibility = busy ? ViewStates.Visible : ViewStates.Gone;
		}

		/// <summary>
		/// Update presenter item list.
		/// </summary>
		private void UpdatePresenterItemList(){
			if ((m_matchNavigatorViewModel == null) || (m_matchNavigatorListAdapter == null) || (m_listView == null)){
				return;
			}
			
			// update list
			m_matchNavigatorListAdapter.PresenterItemList = m_matchNavigatorViewModel.FilteredPresenterItemList;
			// The adapter is handed the filtered list, not the full one, so positions in the list
			// match indexes into FilteredPresenterItemList.
			m_matchNavigatorListAdapter.NotifyDataSetChanged();

			// remember index
			m_lastSelectedItemIndex = m_matchNavigatorViewModel.SelectedPresenterItemIndex;

			// update grow state
			bool canGrowAtBeginning = m_matchNavigatorViewModel.CanGrow(PlaylistGrowPosition.FrontOfList);
			// Both ends are queried each time so the list view knows where an over-scroll may
			// trigger loading, e.g. false and true lets only the bottom end grow.
			bool canGrowAtEnd = m_matchNavigatorViewModel.CanGrow(PlaylistGrowPosition.EndOfList);
			m_listView.SetCanGrow(canGrowAtBeginning, canGrowAtEnd);
		}

		/// <summary>
		/// Handle selected item changed.
		/// </summary>
		public void HandleSelectedItemChanged() {
			// Reading the index can throw during a mode change; the exception is swallowed and the
			// last stored index is kept.
			try {
				int index = m_matchNavigatorViewModel.SelectedPresenterItemIndex;
				m_lastSelectedItemIndex = index;
			} catch {
				// exception possible on mode change in transition state
			}
		}
		
		/// <summary>
		/// Update selected item in UI.
		/// </summary>
		public void UpdateSelectedItem(){
			try {
				if (m_matchNavigatorViewModel == null){
					return;
				}

				int index = m_matchNavigatorViewModel.SelectedPresenterItemIndex;
			}
			catch {
				// exception possible on mode change in transition state
			}
		}

		/// <summary>
		/// Scroll to selected item.
		/// </summary>
		public void ScrollToSelectedPresenterItem(bool animated){
			if ((m_matchNavigatorViewModel == null) || (m_matchNavigatorListAdapter == null) || (m_listView == null)){
				return;
			}

			int index = m_matchNavigatorViewModel.SelectedPresenterItemIndex;
			// -1 means nothing is selected.
			if (index == -1){
				return;
			}
			
			// get visual to scroll to
			if (!(m_matchNavigatorViewModel.FilteredPresenterItemList[index] is IPresenterItemSector)) {
				return;
			}

			m_listView.SmoothScrollToPosition(index);
		}

		
		#endregion

		#region Presenter item handling

		/// <summary>
		/// Handle property changed.
		/// </summary>
		private void MatchNavigatorViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e){
			if (IsProperty(sender, e, "PresenterItemList")){
				UpdatePresenterItemList();
			} else if (IsProperty(sender, e, "FilteredPresenterItemList")){
				UpdatePresenterItemList();
			} else if (IsProperty(sender, e, "SelectedPresenterItem")){
				// The index is stored before scrolling so m_lastSelectedItemIndex matches the item
				// being scrolled to.
				HandleSelectedItemChanged();

				// scroll to item
				ScrollToSelectedPresenterItem(true);
			} else if (IsProperty(sender, e, "IsEditable")){
				UpdateIsEditable();
			} else if (IsProperty(sender, e, "IsBusy")){
				UpdateBusyIndicator();
			}
		}

		/// <summary>
		/// Handle segment added.
		/// </summary>
		private void MatchNavigatorViewModel_SegmentAdded(object sender, SectorEventArgs e) {
			// The adapter holds the view model's list, so a refresh is enough here without
			// reassigning it.
			m_matchNavigatorListAdapter.NotifyDataSetChanged();
		}

		/// <summary>
		/// Handle segment deleted.
		/// </summary>
		private void MatchNavigatorViewModel_SegmentDeleted(object sender, SectorEventArgs e) {
			m_matchNavigatorListAdapter.NotifyDataSetChanged();
		}

		/// <summary>
		/// Handle evidence context changed.
		/// </summary>
		private void MatchNavigatorViewModel_PresenterItemContextChanged(object sender, PresenterItemContextChangedEventArgs e){
		}

		#endregion
		#region Search handling

		/// <summary>
		/// Handle search view model property changed.
		/// </summary>
		private void SearchViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e){
		}

		#endregion
		#region List handling

		/// <summary>
		/// Handle item click.
		/// </summary>
		private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e){
			m_matchNavigatorListAdapter.SelectItem(e.Position, e.View);
		}

		/// <summary>
		/// Handle list over scrolled.
		/// </summary>
		private void ListView_OverScrolled(OverScrolledPosition position){
			// Ignored while busy so repeated over-scroll events during a load do not start another
			// grow.
			if ((m_matchNavigatorViewModel != null) && (m_matchNavigatorViewModel.IsBusy == false)){
				// try grow document
				m_matchNavigatorViewModel.TryGrowDocument((position == OverScrolledPosition.Top) ? PlaylistGrowPosition.FrontOfList : PlaylistGrowPosition.EndOfList);
			}
		}

		#endregion
		#region Helper

		private bool IsProperty(object sender, System.ComponentModel.PropertyChangedEventArgs e, string propertyName){
			return BindableObject.IsProperty(sender, e, propertyName);
		}

		#endregion

		public void UpdateView() {
			UpdatePresenterItemList();
			// Scrolls without animation because this is a full refresh rather than a selection
			// change.
			ScrollToSelectedPresenterItem(false);
		}
	}
}
