using System.Globalization;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Square.Picasso;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Row of the remote document grid, filled from the item's view model the way FavoritesItemView
	/// fills a favorites row. A segment row shows its parent match with the segment overlay; the
	/// placeholder row (items not loaded yet) shows only the loading progress.
	/// </summary>
	public static class RemoteContentDocItemView
	{
		public static View CreateViewFromViewModelItem(IPresenterItemViewModel mvm, ViewGroup parent, View optionalConvertView, bool positionIsFake)
		{
			View result = optionalConvertView;

			if (result == null)
			{
				result = LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.favorites_list_item, null);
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
						using (var bitmapDrawable = imgView.Drawable as BitmapDrawable)
						{
							if (bitmapDrawable != null && bitmapDrawable.Bitmap != null)
								bitmapDrawable.Bitmap.Dispose();
						}
						imgView.SetImageBitmap(null);
					}
				}
				if (holder != null && holder.SelectionBorder != null)
					holder.SelectionBorder.Visibility = ViewStates.Invisible;
			}

			var currentHolder = (RemoteContentDocItemViewHolder)result.Tag;
			if (currentHolder != null)
			{
				if (currentHolder.LoadingProgress != null)
					currentHolder.LoadingProgress.Visibility = positionIsFake ? ViewStates.Visible : ViewStates.Gone;
				if (currentHolder.SegmentOverlay != null)
					currentHolder.SegmentOverlay.Visibility = mvm is IPresenterItemSegmentViewModel ? ViewStates.Visible : ViewStates.Gone;
				if (positionIsFake)
				{
					if (currentHolder.Name != null)
						currentHolder.Name.Text = "";
					if (currentHolder.CreatedDate != null)
						currentHolder.CreatedDate.Text = "";
					if (currentHolder.OverallVideoDuration != null)
						currentHolder.OverallVideoDuration.Text = "";
				}
			}

			UpdateViewWithViewModelData(result, mvm, null);
			return result;
		}

		public static void UpdateViewWithViewModelData(View view, IPresenterItemViewModel data, string optPropertyName)
		{
			if (view == null || data == null)
				return;
			var currentHolder = view.Tag as RemoteContentDocItemViewHolder;
			if (currentHolder == null)
				return;

			var svm = data as IPresenterItemSegmentViewModel;
			IPresenterItemMatch match = svm != null ? svm.GetParentMatch() : (data is IPresenterItemMatchViewModel ? ((IPresenterItemMatchViewModel)data).Match : null);
			if (match == null)
				return;

			if (optPropertyName == null || optPropertyName == "Thumbnail")
			{
				ImageView docImageView = view.FindViewById(Resource.Id.idItemThumb) as ImageView;
				if (docImageView != null)
				{
					if (string.IsNullOrEmpty(match.Thumbnail))
						docImageView.SetImageResource(Resource.Drawable.DefaultImage);
					else
						Picasso.With(docImageView.Context).Load(match.Thumbnail).Placeholder(Resource.Drawable.DefaultImage).Error(Resource.Drawable.BrokenFileImage).Into(docImageView);
				}
			}
			if ((optPropertyName == null || optPropertyName == "Name") && currentHolder.Name != null)
			{
				currentHolder.Name.Text = match.Name != null ? match.Name : "";
			}
			if ((optPropertyName == null || optPropertyName == "CreatedDate") && currentHolder.CreatedDate != null)
			{
				currentHolder.CreatedDate.Text = DataFormatter.FormatDateTime(match.CreatedDate, DataFormatter.YEAR_DATE_ON_2_DIGIT_FORMATTER, CultureInfo.CurrentCulture);
			}
			if ((optPropertyName == null || optPropertyName == "OverallVideoDuration") && currentHolder.OverallVideoDuration != null)
			{
				currentHolder.OverallVideoDuration.Text = DataFormatter.FormatReferenceTime(match.OverallVideoDuration, DataFormatter.DEFAULT_DURATION_DECIMALS_FORMATTER);
			}
			if (svm != null && svm.Segment != null && currentHolder.SegmentTitle != null)
			{
				currentHolder.SegmentTitle.Text = DataFormatter.FormatReferenceTime(svm.Segment.Duration, DataFormatter.DEFAULT_DURATION_DECIMALS_FORMATTER);
			}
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
				currentHolder.SelectionBorder.Visibility = ViewStates.Visible;
			}
		}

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
			return holder;
		}
	}
}
