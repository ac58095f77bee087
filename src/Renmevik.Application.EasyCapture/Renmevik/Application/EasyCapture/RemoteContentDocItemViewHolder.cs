/*
 * Holds the widgets of one document row: name, date and duration texts, selection overlay, mark
 * and border, loading progress, status mark, and a segment overlay with its title. Deriving from
 * Java.Lang.Object lets an instance be stored as an Android view's tag.
 */
using System;

namespace Renmevik.Application.EasyCapture
{
	public class RemoteContentDocItemViewHolder : Java.Lang.Object
	{
		public RemoteContentDocItemViewHolder () : base ()
		{
		}
		/// <summary>
		/// The runtime uses this constructor when it wraps an existing Java peer.
		/// </summary>
		protected RemoteContentDocItemViewHolder (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public Android.Widget.TextView Name { get; set; }
		public Android.Widget.TextView CreatedDate { get; set; }
		public Android.Widget.TextView OverallVideoDuration { get; set; }
		public Android.Views.View SelectionOverlay { get; set; }
		public Android.Widget.ImageView SelectionMark { get; set; }
		public Android.Widget.ProgressBar LoadingProgress { get; set; }
		public Android.Widget.ImageView StatusMark { get; set; }
		public Android.Widget.ImageView SelectionBorder { get; set; }
		public Android.Widget.FrameLayout SegmentOverlay { get; set; }
		public Android.Widget.TextView SegmentTitle { get; set; }
	}
}
