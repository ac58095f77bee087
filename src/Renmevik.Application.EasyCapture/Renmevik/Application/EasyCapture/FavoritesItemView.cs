using AndroidX.Core.Content;
using Renmevik.Common;
using Renmevik.ViewModel.Presenter;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using System.Globalization;
using Android.Graphics;
using Android.Graphics.Drawables;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Favorites item view.
	/// This will gets called by Favorites adapter to be included in the list.
	/// The design idea is to widgets data prepared on favorites item ViewModel
	/// into relevant widget of the list item layout.
	/// </summary>
	public static class FavoritesItemView
	{
		/// <summary>
		/// Creates the view for particular item from view model. The view will be used by adapter.
		/// This function will be called when adapters getview on list is called. So slightest
		/// additional calculation will take approx. 0.15 sec extra time in list load.
		/// 
		/// </summary>
		/// <returns>The view from view model item.</returns>
		/// <param name="mvm">The ViewModel..</param>
		/// <param name="parent">Parent.</param>
		/// <param name="optionalConvertView">Optional convert view.</param>
		public static Android.Views.View CreateViewFromViewModelItem(IPresenterItemViewModel mvm, Android.Views.ViewGroup parent, Android.Views.View optionalConvertView)
		{
			Android.Views.View result = optionalConvertView;
							
			if(result == null)
			{
				// Inflated with no parent, so layout parameters from the root of the row layout
				// are not applied from a parent.
				result = Android.Views.LayoutInflater.FromContext(parent.Context).Inflate(Resource.Layout.favorites_list_item, null);
				FavoritesItemViewHolder holder = CreateHolderFromView(result);
				result.Tag = holder;
			}
			else
			{
				// If converting a view, first clear the image (to prevent carry-over of last thumb)
				FavoritesItemViewHolder holder = (FavoritesItemViewHolder)result.Tag;
				using(var imgView = result.FindViewById(Resource.Id.idItemThumb) as ImageView)
				{
					if(imgView != null)
					{
						using(var bitmapDrawable = imgView.Drawable as BitmapDrawable)
						{
							if(bitmapDrawable != null && bitmapDrawable.Bitmap != null)
							{
								bitmapDrawable.Bitmap.Dispose();
							}
						}
						imgView.SetImageBitmap(null);
					}
				}

				// Clear the border and progress
				if(holder != null && holder.SelectionBorder != null)
				{
					// The border is only ever set visible in UpdateViewWithViewModelData, so it
					// must be hidden here or recycled rows would keep it.
					holder.SelectionBorder.Visibility = ViewStates.Invisible;
				}
			}
			UpdateViewWithViewModelData(result, mvm, null);
			return result;
		}
		
		/// <summary>
		/// This function gets called from Adapter's view-model data-set interface function.
		/// This will show the updated view to adapter which will take very less widget property update.
		/// 
		/// </summary>
		/// <param name="view">View.</param>
		/// <param name="data">Data.</param>
		/// <param name="optPropertyName">Opt property name.</param>
		public static void UpdateViewWithViewModelData(Android.Views.View view, IPresenterItemViewModel data, string optPropertyName)
		{
			var mvm = data as IPresenterItemMatchViewModel;
			if(mvm == null || mvm.Match == null)
			{
				return;
			}
			if(view == null)
			{
				return;
			}
			var currentHolder = (FavoritesItemViewHolder)view.Tag;
			
			if(currentHolder == null)
			{
				return;
			}
			
			if(optPropertyName == null || optPropertyName == "Thumbnail")
			{
				ImageView docImageView = view.FindViewById(Resource.Id.idItemThumb) as ImageView;
				if (docImageView != null)
				{
					if (string.IsNullOrEmpty(mvm.Match.Thumbnail))
					{
						Picasso.With(docImageView.Context).CancelRequest(docImageView);
						docImageView.SetImageResource(Resource.Drawable.DefaultImage);
					}
					else
					{
						//update the thumbnail, if any more resource is pending to be downloaded.
						Picasso.With(docImageView.Context).Load(mvm.Match.Thumbnail).Placeholder(Resource.Drawable.DefaultImage).Error(Resource.Drawable.BrokenFileImage).Into(docImageView);
					}
				}
			}
			if(optPropertyName == null || optPropertyName == "Name")
			{
				if(currentHolder.Name != null)
				{
					currentHolder.Name.Text = mvm.Match.Name != null ? mvm.Match.Name : "";
				}
			}
			if(optPropertyName == null || optPropertyName == "CreatedDate")
			{
				if(currentHolder.CreatedDate != null)
				{
					currentHolder.CreatedDate.Text = DataFormatter.FormatDateTime(mvm.Match.CreatedDate, DataFormatter.YEAR_DATE_ON_2_DIGIT_FORMATTER, CultureInfo.CurrentCulture);
				}
			}
			if(optPropertyName == null || optPropertyName == "OverallVideoDuration")
			{
				if(currentHolder.OverallVideoDuration != null)
				{
					currentHolder.OverallVideoDuration.Text = DataFormatter.FormatReferenceTime(mvm.Match.OverallVideoDuration, DataFormatter.DEFAULT_DURATION_DECIMALS_FORMATTER);
				}
			}
			if(optPropertyName == null || optPropertyName == "DVM.IsSelected")
			{
				if(currentHolder.SelectionOverlay != null)
				{
					currentHolder.SelectionOverlay.Visibility = (mvm.IsSelected) ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible;
				}
				if(currentHolder.SelectionMark != null)
				{
					currentHolder.SelectionMark.Visibility = (mvm.IsSelected) ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Invisible;								
				}
			}
			// Only ever shows the border; it is hidden elsewhere, when a recycled row is reset or
			// the row is unmarked through the list fragment.
			if(optPropertyName == null || optPropertyName == "IsCurrent2")
			{
				// IsCurrent2 is the sync marker for the doc hub and the item list
				if(mvm.IsCurrent2 && currentHolder.SelectionBorder != null)
				{
					currentHolder.SelectionBorder.Visibility = ViewStates.Visible;
				}
			}
		}

		static FavoritesItemViewHolder CreateHolderFromView(Android.Views.View view)
		{
			if(view == null)
			{
				return null;
			}
			
			FavoritesItemViewHolder holder = new FavoritesItemViewHolder();
			
			holder.Name = view.FindViewById(Resource.Id.idItemName) as TextView;
			holder.CreatedDate = view.FindViewById(Resource.Id.idItemCreatedDate) as TextView;
			holder.OverallVideoDuration = view.FindViewById(Resource.Id.idItemTime) as TextView;			
			holder.SelectionOverlay = view.FindViewById(Resource.Id.idItemOverlay);
			holder.SelectionMark = view.FindViewById(Resource.Id.idItemSelector) as ImageView;
			if (holder.SelectionMark != null)
			{
				// Tints the selection mark with the overlay background color once per created row,
				// not on each bind.
				holder.SelectionMark.SetColorFilter(new PorterDuffColorFilter(UIHelper.GetColor(view.Context, Resource.Color.overlayBackground), PorterDuff.Mode.SrcAtop));
			}
			holder.StatusMark = view.FindViewById(Resource.Id.idItemPrivacy) as ImageView;
			holder.LoadingProgress = view.FindViewById(Resource.Id.idItemProgress) as ProgressBar;
			holder.SelectionBorder = view.FindViewById(Resource.Id.idItemBorder) as ImageView;
			return holder;
		}
	}
}
