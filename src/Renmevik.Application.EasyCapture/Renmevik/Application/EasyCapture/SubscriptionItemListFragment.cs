/*
 * Hosts the subscriptions tab. It inflates an expandable list, gives it an adapter with no data,
 * and fills that adapter when ChangeOrganizerDocItemViewModelList receives new groups. List click
 * handlers and the adapter's ellipsis handler are attached in OnStart and detached in OnStop, so
 * they act only between those calls. An ellipsis tap opens a popup with a single Share entry,
 * which shares the row's presenter item when it is a collection. After each update, every group is
 * expanded and a label shows how many groups there are.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common.Statistics;

namespace Renmevik.Application.EasyCapture
{
	public partial class SubscriptionItemListFragment : AndroidX.Fragment.App.Fragment
	{

		/// <summary>
		/// Set in OnCreateView and cleared in OnDestroyView; updates check it to tell whether a
		/// view exists, then look the list up again.
		/// </summary>
		private ExpandableListView m_listView;
		private const int DELETE_MENU_ID = 21;
		private static readonly MenuBuilder.MenuDesc[] TOOL_BAR_MENU = new MenuBuilder.MenuDesc[]
		{
			new MenuBuilder.MenuDesc (DELETE_MENU_ID, EasyCaptureStrings.IDS_ACTION_DELETE, Resource.Drawable.actionbar_delete, ShowAsAction.Always)
		};

		private static readonly string[] SORT_SPINNER_LIST =
		{
			EasyCaptureStrings.IDS_SORT_AZ,
			EasyCaptureStrings.IDS_SORT_ZA,
			EasyCaptureStrings.IDS_SORT_MOSTCONTENT
		};

		public SubscriptionItemListFragment()
		{
		}

		protected SubscriptionItemListFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Inflated without a parent; the fragment manager attaches the returned view.
			View view = inflater.Inflate(Resource.Layout.subscriptions_tab_layout, null);
			m_listView = view.FindViewById(Resource.Id.expandableList) as ExpandableListView;

			return view;
		}

		public override void OnStart()
		{
			base.OnStart();

			ExpandableListView listView = View.FindViewById(Resource.Id.expandableList) as ExpandableListView;
			// The adapter is created only once per view, so a stop/start cycle keeps the same
			// adapter and its data.
			if (listView.ExpandableListAdapter == null)
			{
				listView.SetAdapter(new SubscriptionItemListAdapter(null));
			}

			// Must run after the adapter is set so the ellipsis handler has an adapter to attach
			// to.
			RegisterUIHandlers(true);
			RegisterViewModelHandlers(true);
			((RenmevikExpressApplication)Activity.Application).SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.Subscriptions.ToString());
		}

		public override void OnStop()
		{
			base.OnStop();
			// The adapter is the same instance as in OnStart, so each -= removes the matching +=.
			RegisterUIHandlers(false);
			RegisterViewModelHandlers(false);
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			if (m_listView != null)
			{
				// Disposes the managed wrapper that was held from OnCreateView.
				m_listView.Dispose();
				m_listView = null;
			}
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			return base.OnOptionsItemSelected(item);
		}

		public void FreezeUIInputForForeignActionMode(bool freeze)
		{	
		}

		public void ChangeOrganizerDocItemViewModelList(IReadOnlyList<Renmevik.ViewModel.Organizer.ISubscriptionGroup> newList, bool isRefreshing)
		{
			// Calls that arrive before OnCreateView or after OnDestroyView are dropped.
			if (View != null && m_listView != null)
			{
				using (ExpandableListView listView = View.FindViewById(Resource.Id.expandableList) as ExpandableListView)
				{
					SubscriptionItemListAdapter adapter = listView.ExpandableListAdapter as SubscriptionItemListAdapter;
					if (adapter != null)
					{
						adapter.ChangeSubscriptionList(newList);
					}
					
					// A null list gives a count of 0, so no group is expanded.
					for (int index = 0; index < (newList?.Count ?? 0); index++)
					{
						listView.ExpandGroup(index);
					}
				}
				// The count is the number of groups, not of the subscriptions inside them.
				SetSubscriptionCountInUI((newList?.Count ?? 0));
			}
		}

		// UIHANDLERS
		private void RegisterUIHandlers(bool register)
		{
			// Looks the list up each time; the using disposes only the managed wrapper.
			using (ExpandableListView listView = View.FindViewById(Resource.Id.expandableList) as ExpandableListView)
			{
				if (listView != null)
				{
					if (register)
					{
						listView.ChildClick += OnListViewChildClicked;
						listView.GroupClick += OnListViewGroupClicked;

						SubscriptionItemListAdapter adapter = listView.ExpandableListAdapter as SubscriptionItemListAdapter;
						if (adapter != null)
						{
							adapter.EllipsisClick += OnItemEllipsisClick;
						}
					}
					else
					{
						listView.ChildClick -= OnListViewChildClicked;
						listView.GroupClick -= OnListViewGroupClicked;

						SubscriptionItemListAdapter adapter = listView.ExpandableListAdapter as SubscriptionItemListAdapter;
						if (adapter != null)
						{
							adapter.EllipsisClick -= OnItemEllipsisClick;
						}
					}
				}
			}
		}

		// VIEWMODELHANDLERS
		private void RegisterViewModelHandlers(bool register)
		{

		}

		private void OnListViewGroupClicked(object sender, ExpandableListView.GroupClickEventArgs e)
		{
			// Don't do anything yet
		}

		private void OnItemEllipsisClick(object sender, SubscriptionItemListAdapter.SubscriptionItemViewHolder e)
		{
			// The popup is anchored to the tapped row's ellipsis button.
			AndroidX.AppCompat.Widget.PopupMenu p = new AndroidX.AppCompat.Widget.PopupMenu(this.Context, e.EllipsisButton);
			
			var shareItem = p.Menu.Add(EasyCaptureStrings.IDS_ACTION_SHARE);
			
			
			p.MenuItemClick += (sender2, e2) =>
			{
				// Compares by reference against the menu item that Add returned.
				if (e2.Item == shareItem)
				{
					// Reads the holder's content when the menu item is picked, not when the popup
					// opened.
					this.ShareSubscriptionCollection(e.SubscribedContent);

				}
			};
			p.Show();
		}

		private void ShareSubscriptionCollection(Renmevik.ViewModel.Organizer.ISubscribedContent content)
		{
			// Repeats the adapter's collection test, so a null or non-collection item shares
			// nothing.
			if (content == null || content.PresenterItem == null || !(content.PresenterItem is Renmevik.Model.Presenter.IPresenterItemCollection))
			{
				return;
			}
			ShareItemHelper.ShareItem(this.Activity, content.PresenterItem);
            
		}

		private void SetSubscriptionCountInUI(int count)
		{
			if (View != null)
			{
				using (TextView textView = View.FindViewById(Resource.Id.countText) as TextView)
				{
					if (textView != null)
					{
						if (count == 0)
						{
							// Invisible hides the label but keeps its space in the layout.
							textView.Visibility = ViewStates.Invisible;
							return;
						}
						textView.Visibility = ViewStates.Visible;
						// A count of 1 uses the singular string; for example, 3 uses the formatted
						// plural with 3.
						textView.Text = ((count <= 1) ? EasyCaptureStrings.IDS_1_SUBSCRIPTION : EasyCaptureStrings.IDS_N_SUBSCRIPTIONSFormat(count));
					}
				}
			}
		}

    }
}
