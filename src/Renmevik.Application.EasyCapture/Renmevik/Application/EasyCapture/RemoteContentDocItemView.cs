/*
 * Builds and refreshes the rows of the remote document grid from presenter item view models.
 * CreateViewFromViewModelItem either inflates a row and caches its child views in a
 * RemoteContentDocItemViewHolder kept in the view's Tag, or recycles a given row after clearing
 * its thumbnail and border. It then sets the placeholder state and calls
 * UpdateViewWithViewModelData for a full refresh. UpdateViewWithViewModelData can also be called
 * with one property name to refresh just that part of a row already on screen. Thumbnails are
 * loaded through Picasso.
 */
using System.Globalization;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Renmevik.Common;
using Renmevik.Control.Presenter.Resources;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Square.Picasso;
using static Renmevik.Control.Presenter.Style;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Row of the remote document grid, built the way FavoritesItemView builds a favorites row; the
	/// placeholder row (items not loaded yet) shows only the loading progress.
	/// </summary>
	public static class RemoteContentDocItemView
	{
		/// <summary>
		/// When positionIsFake is set, the row shows only the progress bar and blank texts. The
		/// refresh still runs, but it returns early if mvm or its PresenterItem is null.
		/// </summary>
		public static View CreateViewFromViewModelItem(IPresenterItemViewModel mvm, ViewGroup parent, View optionalConvertView, bool positionIsFake)
		{
			View result = optionalConvertView;

			if (result == null)
			{
				result = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.remotecontent_list_item, null);
				// The holder is created once per inflated view, and recycled rows reuse it through
				// the Tag.
				result.Tag = CreateHolderFromView(result);
			}
			else
			{
				// A recycled row first drops the last thumbnail and border so they do not carry over.
				var holder = (RemoteContentDocItemViewHolder)result.Tag;
				using (var imgView = result.FindViewById(Resource.Id.idItemThumb) as ImageView)
				{
					if (imgView != null)
					{
						// The using blocks release only the C# wrappers fetched here; the old
						// bitmap is disposed explicitly, and the image is then cleared.
						using (var bitmapDrawable = imgView.Drawable as BitmapDrawable)
						{
							if (bitmapDrawable != null && bitmapDrawable.Bitmap != null)
								bitmapDrawable.Bitmap.Dispose();
						}
						imgView.SetImageBitmap(null);
					}
				}
				// This is the only place the border is hidden, because UpdateViewWithViewModelData
				// only ever makes it visible; a recycled row would otherwise keep the last item's
				// border.
				if (holder != null && holder.SelectionBorder != null)
					holder.SelectionBorder.Visibility = ViewStates.Invisible;
			}

			var currentHolder = (RemoteContentDocItemViewHolder)result.Tag;
			if (currentHolder != null)
			{
				if (currentHolder.LoadingProgress != null)
					currentHolder.LoadingProgress.Visibility = positionIsFake ? ViewStates.Visible : ViewStates.Gone;
				if (positionIsFake)
				{
					if (currentHolder.Name != null)
						currentHolder.Name.Text = "";
					if (currentHolder.CreatedDate != null)
						currentHolder.CreatedDate.Text = "";
					if (currentHolder.OverallVideoDuration != null)
						currentHolder.OverallVideoDuration.Text = "";
					if (currentHolder.SegmentOverlay != null)
						currentHolder.SegmentOverlay.Visibility = ViewStates.Invisible;
					if (currentHolder.SegmentTitle != null)
						currentHolder.SegmentTitle.Visibility = ViewStates.Invisible;
				}
			}

			// A null property name asks for a full refresh of every part of the row.
			UpdateViewWithViewModelData(result, mvm, null);
			return result;
		}

		/// <summary>
		/// Fills the row the way the doc hub fills its details: name and thumbnail from the item,
		/// the duration of the match or of the segment, and for a segment the event overlay in the
		/// segment's colour.
		/// </summary>
		public static void UpdateViewWithViewModelData(View view, IPresenterItemViewModel data, string optPropertyName)
		{
			// A row without data or without a holder is left as it is.
			if (view == null || data == null || data.PresenterItem == null)
				return;
			var currentHolder = view.Tag as RemoteContentDocItemViewHolder;
			if (currentHolder == null)
				return;

			var matchVM = data as IPresenterItemMatchViewModel;
			var segmentVM = data as IPresenterItemSegmentViewModel;

			// Each block runs on a full refresh or when optPropertyName names it; any other name
			// changes nothing.
			if (optPropertyName == null || optPropertyName == "Thumbnail")
			{
				ImageView docImageView = view.FindViewById(Resource.Id.idItemThumb) as ImageView;
				if (docImageView != null)
				{
					// With no thumbnail, any pending Picasso load for this ImageView is cancelled,
					// so an earlier item's image cannot land over the default image later.
					if (string.IsNullOrEmpty(data.PresenterItem.Thumbnail))
					{
						Picasso.With(docImageView.Context).CancelRequest(docImageView);
						docImageView.SetImageResource(Resource.Drawable.DefaultImage);
					}
					else
						Picasso.With(docImageView.Context).Load(data.PresenterItem.Thumbnail).Placeholder(Resource.Drawable.DefaultImage).Error(Resource.Drawable.BrokenFileImage).Into(docImageView);
				}
			}
			if ((optPropertyName == null || optPropertyName == "Name") && currentHolder.Name != null)
			{
				currentHolder.Name.Text = data.PresenterItem.Name != null ? data.PresenterItem.Name : "";
			}
			// Only a match item with a Match writes a created date.
			if ((optPropertyName == null || optPropertyName == "CreatedDate") && currentHolder.CreatedDate != null && matchVM != null && matchVM.Match != null)
			{
				currentHolder.CreatedDate.Text = DataFormatter.FormatDateTime(matchVM.Match.CreatedDate, DataFormatter.YEAR_DATE_ON_2_DIGIT_FORMATTER, CultureInfo.CurrentCulture);
			}
			if ((optPropertyName == null || optPropertyName == "OverallVideoDuration") && currentHolder.OverallVideoDuration != null)
			{
				// The duration starts at 0 and takes the match's overall duration; a segment's
				// duration wins if the item is both kinds. For an item that is neither kind, a
				// formatted 0 is shown.
				long duration = 0;
				if (matchVM != null && matchVM.Match != null) { duration = matchVM.Match.OverallVideoDuration; }
				if (segmentVM != null && segmentVM.Segment != null) { duration = segmentVM.Segment.Duration; }
				currentHolder.OverallVideoDuration.Text = DataFormatter.FormatReferenceTime(duration, DataFormatter.DEFAULT_DURATION_DECIMALS_FORMATTER);
			}
			// The segment overlay only changes on a full refresh.
			if (optPropertyName == null)
			{
				if (currentHolder.SegmentOverlay != null)
				{
					currentHolder.SegmentOverlay.Visibility = segmentVM != null ? ViewStates.Visible : ViewStates.Invisible;
					if (segmentVM != null)
					{
						// A segment with ColorUndefined gets a black overlay; any other tag is
						// mapped through the default style's standard colour.
						if (segmentVM.Segment.Color != ColorTag.ColorUndefined)
							currentHolder.SegmentOverlay.SetBackgroundColor(ColorConverter.ToColor(DefaultStyle.GetStyleStandardColor(segmentVM.Segment.Color)));
						else
							currentHolder.SegmentOverlay.SetBackgroundColor(Color.Black);
					}
				}
				if (currentHolder.SegmentTitle != null)
				{
					currentHolder.SegmentTitle.Visibility = segmentVM != null ? ViewStates.Visible : ViewStates.Invisible;
				}
			}
			// Selection uses the property name "DVM.IsSelected", and both the overlay and the mark
			// follow IsSelected.
			if (optPropertyName == null || optPropertyName == "DVM.IsSelected")
			{
				if (currentHolder.SelectionOverlay != null)
					currentHolder.SelectionOverlay.Visibility = data.IsSelected ? ViewStates.Visible : ViewStates.Invisible;
				if (currentHolder.SelectionMark != null)
					currentHolder.SelectionMark.Visibility = data.IsSelected ? ViewStates.Visible : ViewStates.Invisible;
			}
			// IsCurrent2 is the sync marker for the doc hub and the item list.
			if ((optPropertyName == null || optPropertyName == "IsCurrent2") && data.IsCurrent2 && currentHolder.SelectionBorder != null)
			{
				// The border is shown but never hidden here; hiding happens only when a row is
				// recycled.
				currentHolder.SelectionBorder.Visibility = ViewStates.Visible;
			}
		}

		/// <summary>
		/// Each child is looked up once, and a missing child leaves its field null, which the
		/// update code checks. The segment title text is set once, here.
		/// </summary>
		static RemoteContentDocItemViewHolder CreateHolderFromView(View view)
		{
			var holder = new RemoteContentDocItemViewHolder();
			holder.Name = view.FindViewById(Resource.Id.idItemName) as TextView;
			holder.CreatedDate = view.FindViewById(Resource.Id.idItemCreatedDate) as TextView;
			holder.OverallVideoDuration = view.FindViewById(Resource.Id.idItemTime) as TextView;
			holder.SelectionOverlay = view.FindViewById(Resource.Id.idItemOverlay);
			holder.SelectionMark = view.FindViewById(Resource.Id.idItemSelector) as ImageView;
			holder.StatusMark = view.FindViewById(Resource.Id.idItemPrivacy) as ImageView;
			holder.LoadingProgress = view.FindViewById(Resource.Id.idItemProgress) as ProgressBar;
			holder.SelectionBorder = view.FindViewById(Resource.Id.idItemBorder) as ImageView;
			holder.SegmentOverlay = view.FindViewById(Resource.Id.segmentOverlay) as FrameLayout;
			holder.SegmentTitle = view.FindViewById(Resource.Id.segmentTitle) as TextView;
			if (holder.SegmentTitle != null)
				holder.SegmentTitle.Text = PresenterCommonStrings.IDS_TxtEvent;
			return holder;
		}
	}
}
