/*
 * Builds and refreshes the grid cell of a local video. CreateViewFromViewModelItem inflates a cell
 * and stores a holder of its widgets in the view's Tag, or clears a recycled cell, and then fills
 * every widget through UpdateViewWithViewModelData; later calls that pass a property name refresh
 * only the widgets showing that property. Thumbnails load through Picasso, while selection, job
 * status and current-item state only switch widget visibility.
 */
using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using System.Globalization;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Organizer document item view: the grid cell of a local video, filled from its item view
	/// model by OrganizerDocItemListAdapter and refreshed per property by OrganizerDocListFragment.
	/// </summary>
	public static class OrganizerDocItemView
	{
		/// <summary>
		/// Creates the cell for a view model, reusing optionalConvertView when the grid recycles one.
		/// </summary>
		public static Android.Views.View CreateViewFromViewModelItem(IPresenterItemViewModel mvm, Android.Views.ViewGroup parent, Android.Views.View optionalConvertView)
		{
			Android.Views.View result = optionalConvertView;

			if (result == null)
			{
				// A holder is built only when a cell is inflated, so recycled cells reuse the
				// widget lookups saved in their Tag.
				result = Android.Views.LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.organizer_list_item, null);
				result.Tag = CreateHolderFromView(result);
			}
			else
			{
				// A recycled cell drops the last thumbnail and the viewed-video border first.
				var holder = (OrganizerDocItemViewHolder)result.Tag;
				using (var imgView = result.FindViewById(Resource.Id.LayoutOrganizerDocItemLarge_Image) as ImageView)
				{
					if (imgView != null)
					{
						using (var bitmapDrawable = imgView.Drawable as BitmapDrawable)
						{
							if (bitmapDrawable != null && bitmapDrawable.Bitmap != null)
							{
								// Releases the .NET handle of the previous bitmap before the image
								// is cleared and a new thumbnail is set.
								bitmapDrawable.Bitmap.Dispose();
							}
						}
						imgView.SetImageBitmap(null);
					}
				}

				if (holder != null && holder.SelectionBorder != null)
				{
					// The update only ever makes the border visible, so a recycled cell must hide
					// it here.
					holder.SelectionBorder.Visibility = ViewStates.Invisible;
				}
			}
			// A null property name fills every widget.
			UpdateViewWithViewModelData(result, mvm, null);
			return result;
		}

		/// <summary>
		/// Refreshes the widgets that show optPropertyName, or all of them when it is null.
		/// </summary>
		public static void UpdateViewWithViewModelData(Android.Views.View view, IPresenterItemViewModel data, string optPropertyName)
		{
			var mvm = data as IPresenterItemMatchViewModel;
			// A view model that is not a match, or has no Match, leaves the cell unchanged, so a
			// recycled cell keeps its cleared image and hidden border.
			if (mvm == null || mvm.Match == null || view == null)
			{
				return;
			}
			// Only cells inflated by CreateViewFromViewModelItem carry a holder; any other view is
			// skipped.
			var currentHolder = (OrganizerDocItemViewHolder)view.Tag;
			if (currentHolder == null)
			{
				return;
			}

			if (optPropertyName == null || optPropertyName == "Thumbnail")
			{
				ImageView docImageView = view.FindViewById(Resource.Id.LayoutOrganizerDocItemLarge_Image) as ImageView;
				if (docImageView != null)
				{
					if (string.IsNullOrEmpty(mvm.Match.Thumbnail))
					{
						// Cancels a pending load into this recycled view, so an older request does
						// not later replace the default image.
						Picasso.With(docImageView.Context).CancelRequest(docImageView);
						docImageView.SetImageResource(Resource.Drawable.DefaultImage);
					}
					else
					{
						// The default image shows while loading and the broken-file image if the
						// load fails.
						Picasso.With(docImageView.Context).Load(mvm.Match.Thumbnail).Placeholder(Resource.Drawable.DefaultImage).Error(Resource.Drawable.BrokenFileImage).Into(docImageView);
					}
				}
			}
			if (optPropertyName == null || optPropertyName == "Name")
			{
				if (currentHolder.Name != null)
				{
					// A null name writes an empty string, so a recycled cell does not keep the
					// previous video's name.
					currentHolder.Name.Text = mvm.Match.Name != null ? mvm.Match.Name : "";
				}
			}
			if (optPropertyName == null || optPropertyName == "CreatedDate")
			{
				if (currentHolder.CreatedDate != null)
				{
					currentHolder.CreatedDate.Text = DataFormatter.FormatDateTime(mvm.Match.CreatedDate, DataFormatter.YEAR_DATE_ON_2_DIGIT_FORMATTER, CultureInfo.CurrentCulture);
				}
			}
			if (optPropertyName == null || optPropertyName == "OverallVideoDuration")
			{
				if (currentHolder.OverallVideoDuration != null)
				{
					currentHolder.OverallVideoDuration.Text = DataFormatter.FormatReferenceTime(mvm.Match.OverallVideoDuration, DataFormatter.DEFAULT_DURATION_DECIMALS_FORMATTER);
				}
			}
			// The overlay and the mark always switch together.
			if (optPropertyName == null || optPropertyName == "DVM.IsSelected")
			{
				if (currentHolder.SelectionOverlay != null)
				{
					currentHolder.SelectionOverlay.Visibility = (mvm.IsSelected) ? ViewStates.Visible : ViewStates.Invisible;
				}
				if (currentHolder.SelectionMark != null)
				{
					currentHolder.SelectionMark.Visibility = (mvm.IsSelected) ? ViewStates.Visible : ViewStates.Invisible;
				}
			}
			// The status mark and the spinner show a synchronization job of the video: the mark
			// while it has one, the spinner while that job runs.
			if (optPropertyName == null || optPropertyName == "JobStatus" || optPropertyName == "JobStatus.State")
			{
				var jobStatus = mvm.Match.JobStatus;
				if (currentHolder.StatusMark != null)
				{
					currentHolder.StatusMark.Visibility = (jobStatus != null) ? ViewStates.Visible : ViewStates.Invisible;
				}
				if (currentHolder.SpinningSynchro != null)
				{
					currentHolder.SpinningSynchro.Visibility = (jobStatus != null && jobStatus.State == PresenterItemJobState.Running) ? ViewStates.Visible : ViewStates.Invisible;
				}
			}
			// Only ever shows the border; a recycled cell or MarkCurrentItem hides it.
			if (optPropertyName == null || optPropertyName == "IsCurrent2")
			{
				if (mvm.IsCurrent2 && currentHolder.SelectionBorder != null)
				{
					currentHolder.SelectionBorder.Visibility = ViewStates.Visible;
				}
			}
		}

		static OrganizerDocItemViewHolder CreateHolderFromView(Android.Views.View view)
		{
			OrganizerDocItemViewHolder holder = new OrganizerDocItemViewHolder();

			holder.Name = view.FindViewById(Resource.Id.idItemName) as TextView;
			holder.CreatedDate = view.FindViewById(Resource.Id.idItemCreatedDate) as TextView;
			holder.OverallVideoDuration = view.FindViewById(Resource.Id.idItemTime) as TextView;
			holder.SelectionOverlay = view.FindViewById(Resource.Id.idItemOverlay);
			holder.SelectionMark = view.FindViewById(Resource.Id.idItemSelector) as ImageView;
			if (holder.SelectionMark != null)
			{
				// Applied once per inflated cell: SrcAtop paints the overlayBackground colour only
				// over the mark's opaque pixels.
				holder.SelectionMark.SetColorFilter(new PorterDuffColorFilter(UIHelper.GetColor(view.Context, Resource.Color.overlayBackground), PorterDuff.Mode.SrcAtop));
			}
			holder.StatusMark = view.FindViewById(Resource.Id.idItemPrivacy) as ImageView;
			holder.SpinningSynchro = view.FindViewById(Resource.Id.idItemProgress) as ProgressBar;
			// Each as-cast leaves its field null when the layout lacks that widget, and every use
			// checks for null.
			holder.SelectionBorder = view.FindViewById(Resource.Id.LayoutOrganizerDocItem_ViewedVideoBounding) as ImageView;
			return holder;
		}
	}
}
