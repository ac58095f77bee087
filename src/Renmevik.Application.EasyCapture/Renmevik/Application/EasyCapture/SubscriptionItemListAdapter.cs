/*
 * Feeds an Android ExpandableListView, with each subscription group as a group row and that
 * group's subscribed contents as its child rows. The adapter reads one list reference;
 * ChangeSubscriptionList swaps it and asks the list to redraw. Group rows show only the group
 * name. Child rows keep a view holder in the view's Tag, so a recycled row is rebound instead of
 * searched again. Setting content on the holder redraws the row: it frees the old bitmap, loads
 * the logo through a shared Picasso instance, and updates the name, expired label and ellipsis
 * button. An ellipsis tap goes from the holder through OnEllipsisClicked to the adapter's
 * EllipsisClick event, which carries the holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using Square.OkHttp;
using Java.Lang;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Application.EasyCapture
{
	public class SubscriptionItemListAdapter : BaseExpandableListAdapter
	{
		/// <summary>
		/// A null list counts as empty: GroupCount and GetChildrenCount return 0, and both view
		/// getters return null.
		/// </summary>
		private IReadOnlyList<ISubscriptionGroup> m_itemList = null;
		/// <summary>
		/// Multiplier that packs a group and child position into one child id; ids stay distinct
		/// while every group has fewer than this many children.
		/// </summary>
		private const int ARBITRARY_MAX_NBR_OF_COLLECTIONS = 40000;

		/// <summary>
		/// Raised with the holder whose ellipsis was tapped, so a handler can read both its current
		/// SubscribedContent and the button to anchor a popup to.
		/// </summary>
		public event EventHandler<SubscriptionItemViewHolder> EllipsisClick;

		public class SubscriptionItemViewHolder : Java.Lang.Object
		{
			public TextView Name;
			public ImageView LogoImage;
			public View ExpiredLabel;
			public ImageView EllipsisButton;
			
			ISubscribedContent m_subscribedContent;

			/// <summary>
			/// Static, so every holder in the process shares it; it is built lazily on the first
			/// logo that needs loading.
			/// </summary>
			static Picasso s_picasso;

			/// <summary>
			/// Views are found once per inflated row; any that are missing stay null, and later
			/// steps check for that.
			/// </summary>
			public SubscriptionItemViewHolder(View view, Action<SubscriptionItemViewHolder> EllipsisClicked)
			{
				LogoImage = view.FindViewById(Resource.Id.sub_item_logo) as ImageView;
				Name = view.FindViewById(Resource.Id.subscriptionName) as TextView;
				ExpiredLabel = view.FindViewById(Resource.Id.expiredLabel);

				EllipsisButton = view.FindViewById(Resource.Id.buttonEllipsis) as ImageView;
				if (EllipsisButton != null)
				{
					// SrcAtop tints only the icon's opaque pixels with the accent colour.
					EllipsisButton.SetColorFilter(new PorterDuffColorFilter(UIHelper.GetColor(EllipsisButton.Context, Resource.Color.EasyCaptureAccentCapture), PorterDuff.Mode.SrcAtop));
					EllipsisButton.Click += (sender, e) =>
					{
						// Passes the holder, not the content, so the receiver sees whatever
						// content the recycled row holds at tap time.
						EllipsisClicked(this);
					};
				}
			}

            public ISubscribedContent SubscribedContent
            {
				get { return m_subscribedContent; }
				set
				{
					// Interface == compares references, so binding the same object again skips the
					// redraw.
					if (m_subscribedContent == value)
					{ return; }

					m_subscribedContent = value;
					ViewModelToView();
				}
            }

			// ViewModelToView
			void ViewModelToView()
			{
				// Image Clean-Up
				if (LogoImage != null)
				{
					
					// Release the bitmap if one has been previously set
					try
					{
						// After the bitmap is disposed, the using block also disposes the drawable
						// wrapper; the empty catch lets a failed cleanup go without stopping the
						// rebind.
						using (BitmapDrawable b = LogoImage.Drawable as BitmapDrawable)
						{
							if (b != null && b.Bitmap != null)
							{
								b.Bitmap.Dispose();
							}
						}

						// Clears the image so a recycled row never shows the previous item's logo.
						LogoImage.SetImageBitmap(null);
						
					}
					catch (System.Exception)
					{
					}

				}

				// Null content stops here with the image cleared; name, label and button keep
				// their earlier state.
				if (SubscribedContent == null)
				{
					return;
				}

				// Set Logo				
				if (!string.IsNullOrEmpty(SubscribedContent.Logo))
				{
					// The placeholder appears at once; Picasso later swaps in the downloaded logo,
					// or the error drawable if loading fails.
					LogoImage.SetImageResource(Resource.Drawable.subscriptions_placeholder);
					if (s_picasso == null)
					{
						var client = new OkHttpClient();
						// Limits the client to HTTP/1.1.
						client.SetProtocols(new System.Collections.Generic.List<Protocol> { Protocol.Http11 });
						// One Picasso instance and HTTP client are shared by all binds.
						s_picasso = new Picasso.Builder(LogoImage.Context.ApplicationContext)
							.Downloader(new OkHttpDownloader(client))
							.Build();
					}
					s_picasso
						.Load(SubscribedContent.Logo)
						.Placeholder(Resource.Drawable.subscriptions_placeholder)
						.Error(Resource.Drawable.subscriptions_errordownload)
						.Into(LogoImage);
				}

				// Set Name
				if (Name != null)
				{
					Name.Text = SubscribedContent.Name;
				}

				// Set Expired Label
				if (ExpiredLabel != null)
				{
					// Gone removes the label's space from the layout, unlike Invisible.
					ExpiredLabel.Visibility = SubscribedContent.HasExpired ? ViewStates.Visible : ViewStates.Gone;
				}

				// EllipsisMenu
				if (EllipsisButton != null)
				{
					// The ellipsis appears only for collection items, the same type the fragment's
					// share action accepts.
					EllipsisButton.Visibility = SubscribedContent.PresenterItem is IPresenterItemCollection
						? ViewStates.Visible
						: ViewStates.Gone;
				}



			}
		}

		public SubscriptionItemListAdapter(IReadOnlyList<ISubscriptionGroup> subList)
		{
			m_itemList = subList;
		}

		protected SubscriptionItemListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}


		// CHANGE SUBSCRIPTIONLIST
		public void ChangeSubscriptionList(IReadOnlyList<ISubscriptionGroup> newList)
		{
			// Keeps the reference without copying it; NotifyDataSetChanged makes the list query
			// counts and views again.
			m_itemList = newList;
			this.NotifyDataSetChanged();
		}

		/// <summary>
		/// Returns null for a null list or any out-of-range index, e.g. (0, 3) when group 0 has 3
		/// subscriptions.
		/// </summary>
		public ISubscribedContent GetSubscriptionItemAt(int subscriptionPosition, int subscribedIndex)
		{
			if ((m_itemList == null)
				|| (subscriptionPosition < 0)
				|| (subscriptionPosition >= m_itemList.Count)
				|| (subscribedIndex < 0)
				|| (subscribedIndex >= m_itemList[subscriptionPosition].Subscriptions.Length))
			{
				return null;
			}

			return m_itemList[subscriptionPosition].Subscriptions[subscribedIndex];
		}

		public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
		{
			return null;
		}

		// GETS THE LONG ID OF THE CHILD GIVEN ITS POSITION
		//ID MUST BE CALCULATED AS SUM IS APPLIED TO HEADER INVISIBLE VIEW WHICH MUST HAVE OWN UNIQUE ID
		public override long GetChildId(int groupPosition, int childPosition)
		{
			// Example: group 2, child 5 gives 2 × 40000 + 5 = 80005.
			return (groupPosition * ARBITRARY_MAX_NBR_OF_COLLECTIONS + childPosition);
		}
		
		public override int GetChildrenCount(int groupPosition)
		{
			// Returns 0 for a null list, an out-of-range group, or a group whose Subscriptions is
			// null.
			int count = 0;
			if (m_itemList == null)
			{
				return count;
			}
			if (groupPosition < 0 || groupPosition >= m_itemList.Count)
			{
				return count;
			}
			if (m_itemList[groupPosition].Subscriptions != null)
			{
				count = m_itemList[groupPosition].Subscriptions.Length;
			}
			

			return count;
		}

		// GETS A CHILD VIEW GIVEN ITS POSITION
		public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
		{
			if (m_itemList == null)
			{
				return null;
			}
			View view = convertView;
			SubscriptionItemViewHolder holder;

			// convertView is null only when the list has no row to recycle.
			if (view == null)
			{
				view = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.subscriptions_item_view, null);
				holder = new SubscriptionItemViewHolder(view, OnEllipsisClicked);
				view.Tag = holder;
			}
			else
			{
				holder = (view.Tag as SubscriptionItemViewHolder);
			}
			// Setting the property triggers the redraw; the indexes are not range-checked here and
			// come from the counts reported above.
			holder.SubscribedContent = m_itemList[groupPosition].Subscriptions[childPosition];
			return view;
		}

		public override Java.Lang.Object GetGroup(int groupPosition)
		{
			return (
				null
			);
		}

		public override long GetGroupId(int groupPosition)
		{
			// The position doubles as the stable id that HasStableIds promises.
			return (groupPosition);
		}

		// GetGroupView is the parent view. We will just display Name
		public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
		{
			if (m_itemList == null)
			{
				return null;
			}
			
			View view = convertView;
			
			if (view == null)
			{
				view = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.subscriptions_group_view, null);
			}

			// The using disposes only the managed wrapper; the Android view stays in the row.
			using (TextView textView = view.FindViewById(Resource.Id.subscriptionGroupName) as TextView)
			{
				if (textView != null)
				{
					textView.Text = m_itemList[groupPosition].Name;
				}
			}

			return view;
		}

		/// <summary>
		/// Children must be selectable for the list's ChildClick event to fire.
		/// </summary>
		public override bool IsChildSelectable(int groupPosition, int childPosition)
		{
			return (
				true
			);
		}

		public override int GroupCount
		{
			get{
				if (m_itemList != null)
				{
					return m_itemList.Count;
				}
				else
				{
					return 0;
				}
			}
		}
		public override bool HasStableIds
		{
			get{
				return (
						true
				);
			}
		}









		private void OnEllipsisClicked(SubscriptionItemViewHolder holder)
		{
			// Does nothing when no handler is attached.
			EllipsisClick?.Invoke(this, holder);
		}
	}
}
