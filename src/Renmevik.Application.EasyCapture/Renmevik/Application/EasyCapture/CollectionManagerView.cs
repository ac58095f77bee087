/*
 * Shows a spinner of the collections offered by the current destination channel and keeps it in
 * step with an upload destination view model in both directions. SetViewModel binds the
 * destination. A change of its channel rebinds the channel's collection lister, and a change of
 * the lister's list rebuilds the adapter. Each rebuild ends in UpdateSelectedCollection, which
 * maps the destination's collection to a spinner index and stores its Id as the default collection
 * in the login settings. Picking an item in the spinner writes the chosen collection back to the
 * destination, and CollectionAdapter draws the check mark only in drop-down rows, at its Selection
 * index.
 */
namespace Renmevik.Application.EasyCapture
{
	using Android.Content;
	using Android.Graphics;
	using Android.OS;
	using Android.Util;
	using Android.Views;
	using Android.Widget;
	using Renmevik.Application.EasyCaptureBase.Resources;
	using Renmevik.Common;
	using Renmevik.Common.Statistics;
	using Renmevik.ViewModel;
	using Renmevik.ViewModel.Publisher;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

	// A wrapper for the collection view model used in the collection selection spinner
	class CollectionViewModel
	{
		private IUploadableCollectionViewModel vm_;
		public CollectionViewModel(IUploadableCollectionViewModel vm)
		{
			vm_ = vm;
		}
		public IUploadableCollectionViewModel VM
		{
			get
			{
				return vm_;
			}
		}
		/// <summary>
		/// ArrayAdapter writes this string into the content TextView, so the collection's Name
		/// becomes the row label in the closed spinner.
		/// </summary>
		public override string ToString()
		{
			return vm_.Name;
		}
	}


	// The array adapter displaying the list of collections that are available when the user wants to publish.
	// Each item of the drop-down list is displayed with a check mark indicating the selected item.
	class CollectionAdapter : ArrayAdapter<CollectionViewModel>
	{
		/// <summary>
		/// Rows use the list_item_checked layout with their text in the content view; selection is
		/// the drop-down index that gets the check mark, and -1 marks none.
		/// </summary>
		public CollectionAdapter(global::Android.Content.Context context, List<CollectionViewModel> entries, int selection) : base(context, Resource.Layout.list_item_checked, Resource.Id.content, entries)
		{
			Selection = selection;
		}

		protected CollectionAdapter(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Any value outside 0..Count-1, such as -1, leaves every drop-down row unchecked.
		/// </summary>
		public int Selection { get; set; }
		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = base.GetView(position, convertView, parent);

			if (view != null)
			{
				var check = view.FindViewById<ImageView>(Resource.Id.check_mark);
				if (check != null)
				{
					check.Visibility = ViewStates.Gone; // Do not show the check mark in the spinner, only in the drop-down list
				}
			}

			return view;
		}


		/// <summary>
		/// Reuses convertView when one is given, otherwise inflates a new row without a parent;
		/// unselected rows hide the mark as Invisible rather than Gone, so every row keeps the same
		/// layout.
		/// </summary>
		public override View GetDropDownView(int position, View convertView, ViewGroup parent)
		{
			var view = convertView;
			if (view == null)
			{
				view = LayoutInflater.From(Context).Inflate(Resource.Layout.list_item_checked, null);
			}

			var label = view.FindViewById<TextView>(Resource.Id.content);
			if (label != null)
			{
				// GetItem returns the wrapper, whose ToString gives the collection's Name.
				label.Text = GetItem(position).ToString();
			}

			var check = view.FindViewById<ImageView>(Resource.Id.check_mark);
			if (check != null)
			{
				check.Visibility = (position == Selection) ? ViewStates.Visible : ViewStates.Invisible;
				// The mark is tinted with the accent colour each time a row is bound.
				check.SetColorFilter(new PorterDuffColorFilter(UIHelper.GetColor(view.Context, Resource.Color.colorAccent), PorterDuff.Mode.SrcAtop));
			}
			return view;
		}
	}

	public class CollectionManagerView : RelativeLayout
	{
		private Spinner m_spinner_collectionList;
		private CollectionAdapter m_collectionAdapter;
		private TextView m_collectionLabel;

		/// <summary>
		/// Replaced only through SetCollectionLister, which moves the PropertyChanged subscription
		/// from the old lister to the new one.
		/// </summary>
		private IUploadableCollectionListerViewModel m_collectionLister;
		private IUploadDestinationViewModel m_uploadDestinationViewModel;

		public CollectionManagerView(Context context, IAttributeSet attrs)
												: base(context, attrs)
		{
			Initialize();
		}

		public CollectionManagerView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
			Initialize();
		}

		/// <summary>
		/// This constructor skips Initialize, so the spinner and adapter fields stay null on this
		/// path.
		/// </summary>
		protected CollectionManagerView(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Inflates the collectionmanager layout into this view, hooks the selection handler and
		/// installs an empty adapter with selection -1, so the spinner stays empty until a view
		/// model supplies a lister.
		/// </summary>
		private void Initialize()
		{
			var layoutInflater = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
			var view = layoutInflater.Inflate(Resource.Layout.collectionmanager, this);

			m_spinner_collectionList = view.FindViewById<Spinner>(Resource.Id.collectionListSpinner);
			m_spinner_collectionList.ItemSelected += m_spinner_collectionList_ItemSelected;
			m_spinner_collectionList.Prompt = EasyCaptureStrings.IDS_CHANGE_COLLECTION;

			var stringList = new List<CollectionViewModel>();

			m_collectionAdapter = new CollectionAdapter(Context, stringList, -1);
			m_spinner_collectionList.Adapter = m_collectionAdapter;

			m_collectionLabel = view.FindViewById<TextView>(Resource.Id.textview_collection_label);
			m_collectionLabel.Text = EasyCaptureStrings.IDS_STORE_COLLECTION.ToUpper();
		}

		protected override void OnDetachedFromWindow()
		{
			if (m_spinner_collectionList != null)
			{
				m_spinner_collectionList.ItemSelected -= m_spinner_collectionList_ItemSelected;
			}

			base.OnDetachedFromWindow();
		}

		/// <summary>
		/// Moves the PropertyChanged subscription from the old destination to the new one, then
		/// rebinds the lister; passing null leaves no lister bound and empties the list.
		/// </summary>
		public void SetViewModel(IUploadDestinationViewModel uploadDestinationViewModel)
		{
			if (m_uploadDestinationViewModel != null)
			{
				m_uploadDestinationViewModel.PropertyChanged -= m_uploadDestinationViewModel_PropertyChanged;
			}

			m_uploadDestinationViewModel = uploadDestinationViewModel;

			if (m_uploadDestinationViewModel != null)
			{
				m_uploadDestinationViewModel.PropertyChanged += m_uploadDestinationViewModel_PropertyChanged;
			}

			UpdateCollectionLister();
		}

		/// <summary>
		/// A channel change rebinds the lister, which rebuilds the list and then the selection; a
		/// collection change only moves the selection.
		/// </summary>
		private void m_uploadDestinationViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, nameof(m_uploadDestinationViewModel.DestinationChannel)))
			{
				UpdateCollectionLister();
			}
			else if (BindableObject.IsProperty(sender, e, nameof(m_uploadDestinationViewModel.DestinationCollection)))
			{
				UpdateSelectedCollection();
			}
		}

		private void m_spinner_collectionList_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{

			if (m_collectionAdapter != null)
			{
				// Writing DestinationCollection raises its change, which calls
				// UpdateSelectedCollection and SetSelection again. That loop ends once the index
				// is unchanged.
				m_collectionAdapter.Selection = e.Position;
				var collectionViewModel = m_collectionAdapter.GetItem(e.Position);
				if (collectionViewModel != null)
				{
					// m_uploadDestinationViewModel is not null-checked here. This relies on the
					// adapter having items only while a lister is bound.
					m_uploadDestinationViewModel.DestinationCollection = collectionViewModel.VM;
				}
			}
		}



		#region CollectionLister management

		/// <summary>
		/// Updates the CollectionLister binding.
		/// </summary>
		private void UpdateCollectionLister()
		{
			// Stays null when there is no destination or no channel, which makes
			// SetCollectionLister unbind the lister and empty the list.
			IUploadableCollectionListerViewModel collectionLister = null;

			if (m_uploadDestinationViewModel != null && m_uploadDestinationViewModel.DestinationChannel != null)
			{
				collectionLister = m_uploadDestinationViewModel.DestinationChannel.UploadableCollectionListViewModel;
			}

			SetCollectionLister(collectionLister);
		}

		/// <summary>
		/// Sets the collection lister.
		/// </summary>
		/// <param name="collectionLister">Collection lister.</param>
		private void SetCollectionLister(IUploadableCollectionListerViewModel collectionLister)
		{
			// Passing the same lister does nothing, so a channel event that yields the same lister
			// neither rebuilds the list nor moves the selection.
			if (m_collectionLister != collectionLister)
			{
				if (m_collectionLister != null)
				{
					m_collectionLister.PropertyChanged -= m_collectionListerViewModel_PropertyChanged;
				}

				m_collectionLister = collectionLister;

				if (m_collectionLister != null)
				{
					m_collectionLister.PropertyChanged += m_collectionListerViewModel_PropertyChanged;
				}

				UpdateCollectionList();
			}
		}

		private void m_collectionListerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, nameof(m_collectionLister.CollectionList)))
			{
				UpdateCollectionList();
			}
		}

		/// <summary>
		/// Updates the selected collection.
		/// </summary>
		private void UpdateSelectedCollection()
		{
			// selIndex stays -1 when no lister is bound, and in that case the login settings are
			// left untouched.
			int selIndex = -1;
			if (m_collectionLister != null)
			{
				var sel = m_uploadDestinationViewModel.DestinationCollection;
				// Casts Context to PublishActivity and its Application to
				// RenmevikExpressApplication; the selected collection's Id, or -1 when none is
				// selected, becomes the default collection.
				var loginSettings = ((Context as PublishActivity).Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel.LoginViewModel.LoginSettings;
				selIndex = m_collectionLister.CollectionList.IndexOf(sel);
				if (sel != null)
				{
					loginSettings.DefaultCollection = sel.Id;
				}
				else
				{
					loginSettings.DefaultCollection = -1;
				}
			}

			if (m_spinner_collectionList != null)
			{
				// The spinner and the adapter receive the same index, so the closed spinner and
				// the drop-down check mark agree.
				m_spinner_collectionList.SetSelection(selIndex);
			}

			m_collectionAdapter.Selection = selIndex;
		}

		/// <summary>
		/// Updates the collection list.
		/// </summary>
		private void UpdateCollectionList()
		{
			var collectionAdapter = m_collectionAdapter;

			if (collectionAdapter != null)
			{
				// The selection is reset before the rows are cleared, so no old index can point
				// into the new list.
				collectionAdapter.Selection = -1;
				collectionAdapter.Clear();

				bool any = false;

				if (m_collectionLister != null)
				{
					// All wrappers are built first and then added in one AddAll call, in the
					// lister's order.
					var entries = new List<CollectionViewModel>();
					foreach (var coll in m_collectionLister.CollectionList)
					{
						entries.Add(new CollectionViewModel(coll));
					}

					collectionAdapter.AddAll(entries);
					any = entries.Count > 0;
				}

				if (m_spinner_collectionList != null)
				{
					// The spinner is enabled only when at least one collection was added; a lister
					// with an empty list, or no lister, leaves it disabled.
					m_spinner_collectionList.Enabled = any;
				}
			}

			// Runs after every rebuild, so the selection is recomputed against the new list.
			UpdateSelectedCollection();
		}

		#endregion
	}
}
