using System;
using System.Collections.Generic;
using AndroidX.ViewPager.Widget;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EasyCaptureStrings = Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings;

namespace Renmevik.Application.EasyCapture
{
	//
	// Summary:
	//     Adapter which provides page views.
	public class PromoPagerAdapter : PagerAdapter
	{
		private List<int> m_items;
		private Context m_context;

		public PromoPagerAdapter(List<int> items, Context context) : base()
		{
			m_items = items;
			m_context = context;
		}

		protected PromoPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		#region PagerAdapter

		/// <summary>
		/// Create the page for the given position.  The adapter is responsible
		/// for adding the view to the container given here, although it only must ensure this is done by the time it returns from AndroidX.ViewPager.Widget.PagerAdapter.FinishUpdate(AndroidX.ViewPager.Widget.ViewGroup).
		/// </summary>
		//
		// Parameters:
		//   container:
		//     The contain instance in which the page will be show.
		// 
		//   position:
		//     The page position to be instantiated.
		//
		// Returns:
		//     Returns an Java.Lang.Object representing the new page.
		// 
		public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
		{
			using (LayoutInflater inflater = (LayoutInflater)container.Context.GetSystemService(Context.LayoutInflaterService))
			{
				// The page layout depends on screen size class; both layouts need the same view
				// ids.
				int resource = (Renmevik.MonoX.ScreenLayout.IsSmallOrNormal(m_context.Resources)) ? Resource.Layout.promointroviewpage1_smallnormalresolution : Resource.Layout.promointroviewpage1_bigresolution;
				var root = inflater.Inflate(resource, container, false);

				using (var versionTextView = root.FindViewById<TextView>(Resource.Id.promointroviewpage1_version))
				{
					if (versionTextView != null)
					{
						// Shows the item value (1 to 6), not the zero-based position.
						versionTextView.Text = m_items[position].ToString();
					}
				}

				using (var icon = root.FindViewById<ImageView>(Resource.Id.promointroviewpage1_icon))
				using (var title = root.FindViewById<TextView>(Resource.Id.promointroviewpage1_title))
				using (var description = root.FindViewById<TextView>(Resource.Id.promointroviewpage1_description))
				{
					if ((icon != null) && (title != null) && (description != null))
					{
						// Content is chosen by position, not item value; any position above 5 or
						// below 1 shows the first page's content.
						if (position == 5)
						{
							icon.SetImageResource(Resource.Drawable.promointroviewpage1_icon_version6_members);
							title.Text = EasyCaptureStrings.IDS_NEWINTRO_TITLE6;
							// Turns the literal two characters backslash and n in the resource
							// text into real line breaks.
							description.Text = EasyCaptureStrings.IDS_NEWINTRO_TEXT6.Replace("\\n", Environment.NewLine);
						}
						else if (position == 4)
						{
							icon.SetImageResource(Resource.Drawable.promointroviewpage1_icon_version5_pdf);
							title.Text = EasyCaptureStrings.IDS_NEWINTRO_TITLE5;
							description.Text = EasyCaptureStrings.IDS_NEWINTRO_TEXT5.Replace("\\n", Environment.NewLine);
						}
						else if (position == 3)
						{
							icon.SetImageResource(Resource.Drawable.promointroviewpage1_icon_version4_userinterface);
							title.Text = EasyCaptureStrings.IDS_NEWINTRO_TITLE4;
							description.Text = EasyCaptureStrings.IDS_NEWINTRO_TEXT4.Replace("\\n", Environment.NewLine);
						}
						else if (position == 2)
						{
							icon.SetImageResource(Resource.Drawable.promointroviewpage1_icon_version3_camerasupport);
							title.Text = EasyCaptureStrings.IDS_NEWINTRO_TITLE3;
							description.Text = EasyCaptureStrings.IDS_NEWINTRO_TEXT3.Replace("\\n", Environment.NewLine);
						}
						else if (position == 1)
						{
							icon.SetImageResource(Resource.Drawable.promointroviewpage1_icon_version2_camerasv1);
							title.Text = EasyCaptureStrings.IDS_NEWINTRO_TITLE2;
							description.Text = EasyCaptureStrings.IDS_NEWINTRO_TEXT2.Replace("\\n", Environment.NewLine);
						}
						else
						{
							icon.SetImageResource(Resource.Drawable.promointroviewpage1_icon_version1_overlays);
							title.Text = EasyCaptureStrings.IDS_NEWINTRO_TITLE1;
							description.Text = EasyCaptureStrings.IDS_NEWINTRO_TEXT1.Replace("\\n", Environment.NewLine);
						}
					}
				}

				// The page is added to the container here, and the same view is returned as the
				// key for IsViewFromObject and DestroyItem.
				container.AddView(root);
				return root;
			}
		}

		//
		// Summary:
		//     Return the number of views available.
		// 
		//
		// Returns:
		//     The number of page views.
		public override int Count
		{
			get
			{
				return m_items.Count;
			}
		}

		//
		// Summary:
		//     Determines whether a page View is associated with a specific key object as returned
		//     by AndroidX.ViewPager.Widget.PagerAdapter.InstantiateItem(AndroidX.ViewPager.Widget.ViewGroup,System.Int32).
		//     This method is required for a PagerAdapter to function properly.
		//
		// Parameters:
		//   view:
		//     Page View to check for association with object.
		//
		//   objectValue:
		//     Object to check for association with view.
		//
		// Returns:
		//     Returns true if view is associated with the key object object.
		public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
		{
			var nativeObjectValue = objectValue as View;
			// The page key is the page view itself, so identity is compared.
			return (nativeObjectValue != null) && (view == nativeObjectValue);
		}

		//
		// Summary:
		//     Remove a page for the given position. The adapter is responsible for removing
		//     the view from its container, although it only must ensure this is done by the
		//     time it returns from AndroidX.ViewPager.Widget.PagerAdapter.FinishUpdate(AndroidX.ViewPager.Widget.ViewGroup).
		//
		// Parameters:
		//   container:
		//     The containing View from which the page will be removed.
		//
		//   position:
		//     The page position to be removed.
		//
		//   objectValue:
		//     The same object that was returned by AndroidX.ViewPager.Widget.PagerAdapter.InstantiateItem(AndroidX.ViewPager.Widget.ViewGroup,System.Int32).
		public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
		{
			var nativeObjectValue = objectValue as View;
			if (nativeObjectValue != null)
			{
				container.RemoveView(nativeObjectValue);
			}
		}

		#endregion
	}
}
