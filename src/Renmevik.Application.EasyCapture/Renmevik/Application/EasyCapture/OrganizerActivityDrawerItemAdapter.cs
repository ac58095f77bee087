/*
 * Supplies the organizer drawer with a fixed two-entry list, each entry an icon resource id and a
 * label, drawn in Android's built-in activity list item layout.
 */
using Android.OS;
using Android.App;
using Android.Widget;
using System;
using Android.Content;
using Android.Views;
using Android.Content.Res;
using System.Collections.Generic;
using Android.Graphics.Drawables;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Tagger;


namespace Renmevik.Application.EasyCapture
{
    public class OrganizerActivityDrawerItemAdapter : BaseAdapter<Tuple<int, string>>
    {

		Activity m_activity;
		List<Tuple<int, string>> m_rawItemDesc;

		public OrganizerActivityDrawerItemAdapter(Activity activity)
		{
			m_activity = activity;
			m_rawItemDesc = new List<Tuple<int, string>>();
			// Both entries share the same icon, and the order here is the position order the
			// drawer sees.
			m_rawItemDesc.Add(new Tuple<int, string>(Resource.Drawable.document_small, "Documents"));
			m_rawItemDesc.Add(new Tuple<int, string>(Resource.Drawable.document_small, "Collections"));
		}

		/// <summary>
		/// Ids equal positions, which stay stable because the list never changes after
		/// construction.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override int Count
		{
			get { return m_rawItemDesc.Count; }
		}

		public override Tuple<int, string> this[int index]
		{
			// Out-of-range indexes throw from the underlying list.
			get { return m_rawItemDesc[index]; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			Tuple<int, string> item = m_rawItemDesc[position];

			// A recycled view is reused as it is, with only its text and icon replaced.
			View view = convertView ?? (m_activity.LayoutInflater.Inflate(Android.Resource.Layout.ActivityListItem, null));
			view.FindViewById<TextView>(Android.Resource.Id.Text1).Text = item.Item2;
			view.FindViewById<ImageView>(Android.Resource.Id.Icon).SetImageResource(item.Item1);
			return view;
		}
    }
}
