/*
 * Shows each attachment's OriginalFilename as an underlined blue text link, and a tap opens
 * RemoteContentAttachmentActivity with that attachment's DirectUrl. The caller sets
 * AttachmentList, and the adapter reads it by position on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Renmevik.Library.Base;
using Java.Lang;
using Application = Android.App.Application;
using Toast = Android.Widget.Toast;
using Android.Graphics;
using Activity = Android.App.Activity;
using Fragment = AndroidX.Fragment.App.Fragment;


namespace Renmevik.Application.EasyCapture
{
    class RemoteContentDocHubAttachmentListAdapter : BaseAdapter
    {
        public IEnumerable<DownloadFileInfo> AttachmentList { get; set; }
      

        public override Java.Lang.Object GetItem(int position)
        {
            // The item is only the boxed position, not the attachment itself.
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new TextView is built on every call; convertView is never reused.
            var link = new TextView(parent.Context);
            // A width of -1 is MATCH_PARENT, so the whole row width responds to taps.
            link.SetWidth(-1);
            link.Text = AttachmentList.ElementAt(position).OriginalFilename;
            link.PaintFlags = link.PaintFlags | PaintFlags.UnderlineText;
            link.SetTextColor(UIHelper.GetColor(parent.Context, Resource.Color.df_blue));
            // The handler stays attached, so the link opens the attachment again on every tap.
            EventHandler linkClicked = null!;
            linkClicked = (sender, e) =>
            {
                var intent = new Intent(parent.Context, typeof(RemoteContentAttachmentActivity));
                // The closure captures the position, so the URL is looked up in AttachmentList at
                // tap time, not when the view was built.
                intent.PutExtra("AttachmentURL", AttachmentList.ElementAt(position).DirectUrl);
                parent.Context.StartActivity(intent);

            };
            link.Click += linkClicked;
            return link;

        }

        public override int Count
        {
            get
            {
                // A null list counts as zero rows. Count() on a sequence that is not a collection
                // walks the whole sequence on each call.
                if (AttachmentList != null)
                    return AttachmentList.Count();
                else
                    return 0;
            }
        }
    }
}
