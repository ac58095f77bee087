using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Renmevik.ViewModel.Organizer;
using Android.Graphics.Drawables;
using Android.Graphics;

using Square.Picasso;
using Renmevik.Control.Presenter.Resources;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Application.EasyCaptureBase;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Object responsible for ViewHolder pattern creation and detaining
    /// </summary>
    public class NavigationGroupItemViewHolder : Java.Lang.Object
    {
        public NavigationGroupItemViewHolder()
        {
        }

        protected NavigationGroupItemViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TextView Label { get; set; }
        public TextView VideoCount { get; set; }
        public TextView TopLabel { get; set; }
    }

    /// <summary>
    /// Object responsible for view creation and view model to view model data mapping.
    /// </summary>
    public static class NavigationGroupItemView
    {
        private const int BITMAP_RESIZE_WIDTH = 320;

        /// <summary>
        /// Reuses the convert view when given, otherwise inflates a new one and tags it with its
        /// holder; a reused view must carry a holder created here.
        /// </summary>
        public static View CreateViewFromViewModelItem(BrandedNavigationController refToViewModel, INavigationGroupViewModel mvm, ViewGroup parent, View optionalConvertView, bool specialForAllVideos, bool specialForPaging)
        {
            // If a convert view is provided, we use this one. Otherwise create a new one from the layout resource
            View mcluster = optionalConvertView;

            NavigationGroupItemViewHolder mcachedView = null;
            if (mcluster == null) {
				mcluster = Android.Views.LayoutInflater.FromContext (parent.Context).Inflate (Resource.Layout.NavigationGroupItemView, null);
                mcachedView = CreateHolderFromView(mcluster);
                mcluster.Tag = mcachedView;
            }
			else { 
                // A recycled view may still hold the previous row's bitmap, so it is released
                // before rebinding.
                CleanUpImageThumbnailInConvertedView(mcluster); 
                mcachedView = mcluster.Tag as NavigationGroupItemViewHolder;
			}

			//for new all videos view, make appropriate things visible.
			if (mcachedView.TopLabel != null) {
				// Invisible rather than Gone keeps the row height the same for every item. The text
				// is set on every bind, so a recycled view gets the text for its current row.
				mcachedView.TopLabel.Visibility = (specialForAllVideos == true) ? ViewStates.Visible : ViewStates.Invisible;
				mcachedView.TopLabel.Text = (specialForPaging) ? String.Empty : EasyCaptureStrings.IDS_ALL_VIDEOS_OF;
			}

			if (mcachedView.Label != null) {
				// The all-videos item shows the top label, so its name gets one line fewer than
				// other rows.
				if (specialForAllVideos) {
					mcachedView.Label.SetLines (2);
					mcachedView.Label.SetMaxLines (2);
				} else {
					mcachedView.Label.SetLines (3);
					mcachedView.Label.SetMaxLines (3);
				}
			}

            //do full rebind
            UpdateViewWithViewModelData(mcluster, refToViewModel, mvm, null, specialForAllVideos, specialForPaging);

            return mcluster;
        }

		/// <summary>
		/// Method available to update the view from changes made to its data without having to reset the whole View / ViewHolder pattern
		/// </summary>
		/// <param name="view">Navigation Group Item Cluster View (Tagged with ViewHolder)</param>
		/// <param name="data">Navigation Group Item View Model</param>
		/// <param name="optPropertyName">Optional string representing the property from the view model which changed</param>
		public static void UpdateViewWithViewModelData(View view,  BrandedNavigationController refToViewModel, INavigationGroupViewModel data, string optPropertyName, bool specialForAllVideos, bool specialForPaging)
		{
			if (view == null)
				return;

			var mcachedView = view.Tag as NavigationGroupItemViewHolder;
			if (mcachedView == null) 
				return;

			// Image (we do it before group name so the 'all videos' thumbnail can be overriden for the 'Paging' item)
			if(optPropertyName == null /*update once*/ || optPropertyName == "Thumbnail") {
				using(var imageView = view.FindViewById (Resource.Id.imgThumb) as ImageView) {
                    // Any pending Picasso load is cancelled first so a late download cannot
                    // overwrite the paging image on a recycled view.
                    if(specialForPaging) {
                        //'use paging thumbnail' resource
                        Picasso.With (imageView.Context).CancelRequest(imageView);
                        imageView.SetImageResource(Resource.Drawable.paging_thumbnail);
                    } else if (!data.IsGroupRoot && imageView != null && !String.IsNullOrEmpty(data.Thumbnail))
                      Picasso.With (imageView.Context).Load (data.Thumbnail)
                             .Fit ()
                             .CenterCrop ()
							.Placeholder (Resource.Drawable.empty_placeholder)
							.Error (Resource.Drawable.empty_error)
                             .Into (imageView);
                } 
            }
			
            // GroupName
            if(optPropertyName == null /*update once*/ || optPropertyName == "GroupName") { 
				if(mcachedView.Label != null) {
					if(specialForPaging) {
						//'paging' item - nothing to put here
						mcachedView.Label.Text = String.Empty;
					}
					else if(specialForAllVideos && refToViewModel.NavigationViewModel.NavigationContext.NavigationPath != null && refToViewModel.NavigationViewModel.NavigationContext.NavigationPath.Count == 0) {
						//nav controller is at the 'root' - all videos means current channel
						mcachedView.Label.Text = (refToViewModel.CurrentChannelInfo == null) ? String.Empty : refToViewModel.CurrentChannelInfo.Name;
					}
					else if(data.GroupName == null) {
						mcachedView.Label.Text = String.Empty;
					} else {
						// Splits on the two-character sequence backslash-n, not a newline, and
						// shows the last piece, e.g. "Season\nTeam A" shows "Team A".
						string[] tokens = data.GroupName.Split(WORD_SEP, StringSplitOptions.RemoveEmptyEntries); // Raw string default will be wrapped if width of group name exceed
						if(tokens != null && tokens.Length > 0)
							mcachedView.Label.Text = tokens[tokens.Length - 1]; // Display the lowest sub-level string only
						else
							mcachedView.Label.Text = String.Empty;
					}

				}
            }
			
			// VideoCount text
			if(optPropertyName == null /*update once*/  || optPropertyName == "VideoCount") { 
				if(mcachedView.VideoCount != null) {
					//'paging' item - nothing to put here
					mcachedView.VideoCount.Text = (specialForPaging) ? String.Empty : FormatVideoCountString(data.VideoCount,data.ContentType);
				}
			}
        }
        
        /// <summary>
        /// Returns null for a null view; missing child views leave the matching holder property
        /// null.
        /// </summary>
        private static NavigationGroupItemViewHolder CreateHolderFromView(View view)
        {
            if (view == null)
                return null;

            return new NavigationGroupItemViewHolder () {
				Label = view.FindViewById (Resource.Id.label) as TextView,
				VideoCount = view.FindViewById (Resource.Id.videoCount) as TextView,
				TopLabel = view.FindViewById (Resource.Id.topLabel) as TextView,
			};
        }

        /// <summary>
        /// In order to keep memory clean, we have to dispose of the bitmap in the convertview if it exists.  Otherwise the GC will clean it up...
        /// but it can take many collections and some extra memory in order to get to a full release
        /// </summary>
        /// <param name='convertView'>
        /// Convert view.
        /// </param>
        private static void CleanUpImageThumbnailInConvertedView(View view) {
            // Setting a null bitmap afterwards stops the image view from drawing the disposed
            // bitmap.
            using(var imgV = view.FindViewById (Resource.Id.imgThumb) as ImageView) {
                //clean up image bitmap if we have one - this is very important to free memory
                if(imgV != null) {
					using(BitmapDrawable drawableFromImage = imgV.Drawable as BitmapDrawable) {
	                    if(drawableFromImage != null && drawableFromImage.Bitmap != null)
	                        drawableFromImage.Bitmap.Dispose();  
					}

                    imgV.SetImageBitmap(null);
                }
            }
        }

        /// <summary>
        /// Format the string to display next to the video count icon
        /// </summary>
        /// <param name="count">The number of video</param>
        /// <param name="contentType"></param>
        /// <returns>The formatted string</returns>
        private static string FormatVideoCountString(int count, NavigationGroupContentType contentType)
        {
            if (count == 0)
            {
                return EasyCaptureStrings.IDS_NO_VIDEOS;
            }

            if (count == 1)
            {
                if(contentType == NavigationGroupContentType.Segment) {
                    return PresenterCommonStrings.IDS_TxtSegmentFormat(count);
                } else {
                    return EasyCaptureStrings.IDS_1_VIDEOFormat(count);
				}
            }

            if(contentType == NavigationGroupContentType.Segment) {
                return PresenterCommonStrings.IDS_TxtSegmentsFormat(count);
            } else {
                return EasyCaptureStrings.IDS_X_VIDEOSFormat(count);
            }
        }

        private static readonly string[] WORD_SEP = { "\\n" };

    } // class NavigationGroupItemView
} // Namespace
