using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Favorites item view holder.
	/// This is a holder class which hold all the widget id.
	/// </summary>
	public class FavoritesItemViewHolder : Java.Lang.Object
	{
		public FavoritesItemViewHolder()
		{
		}

		protected FavoritesItemViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		#region property - start
		public TextView Name { get; set; }
		public TextView CreatedDate { get; set; }
		public TextView OverallVideoDuration { get; set; }

		public View SelectionOverlay { get; set; }
		public ImageView SelectionMark { get; set; }
		public ProgressBar LoadingProgress { get; set; }

		public ImageView StatusMark { get; set; }

		public ImageView SelectionBorder { get; set; }
		#endregion - end props
	}
}
