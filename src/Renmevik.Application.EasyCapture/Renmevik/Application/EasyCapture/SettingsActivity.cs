/*
 * Shows the settings screen. It sets the layout, makes the toolbar the action bar with a title and
 * an up arrow, and adds a SettingsFragment to the placeholder frame unless one is already there.
 * Each resume logs a Settings page view, and the up arrow closes the activity.
 */
using Android.OS;
using Square.Picasso;
using Android.OS;
using AndroidX.AppCompat.App;

namespace Renmevik.Application.EasyCapture
{
	using System;
	
	using Android.OS;
	
	using Android.Views;
	
	using Android.Content;
    using AndroidX.AppCompat.App;
    using AndroidX.AppCompat.Widget;
    using AndroidX.Core.Content;
    using AndroidX.Fragment.App;

    using Renmevik.Common.Statistics;

    using Renmevik.Application.EasyCaptureBase.Resources;

    [Android.App.Activity(Label = "@string/ApplicationName",
	                      ResizeableActivity = true, Theme = "@style/RenmevikExpressTheme")]
	public class SettingsActivity : AndroidX.AppCompat.App.AppCompatActivity
	{
		public SettingsActivity()
		{
		}
		
		/// <summary>
		/// This constructor is used by the Xamarin.Android runtime when it wraps an existing Java
		/// instance.
		/// </summary>
		protected SettingsActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
			: base(javaReference, transfer)
		{
		}
		
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			SetContentView(Resource.Layout.ActivitySettings);

            AndroidX.AppCompat.Widget.Toolbar toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            // The title colour is set on the toolbar before it becomes the action bar.
            toolbar.SetTitleTextColor(ContextCompat.GetColor(this, Resource.Color.TextAndActionBarTitlesColor));
            SetSupportActionBar(toolbar);
            // SupportActionBar is non-null only after SetSupportActionBar, so the title and up
            // arrow must come after that call.
            SupportActionBar.Title = EasyCaptureStrings.IDS_SETTINGS;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            // The fragment is added only when the layout in use contains the placeholder frame.
            if (FindViewById(Resource.Id.placeholder_child_frame) != null)
            {
                AndroidX.Fragment.App.Fragment childFragment = SupportFragmentManager.FindFragmentById(Resource.Id.placeholder_child_frame);
                // After recreation the fragment manager restores the existing fragment, so this
                // check keeps a second SettingsFragment from being added.
                if (childFragment == null)
                {
                    childFragment = new SettingsFragment();
                    FragmentTransaction transaction = SupportFragmentManager.BeginTransaction() ;
                    transaction.Add(Resource.Id.placeholder_child_frame, childFragment);
                    transaction.Commit();
                }
            }
		}
		
		protected override void OnResume()
		{
			// The page view is sent on every resume, so coming back to this screen from elsewhere
			// counts again.
			base.OnResume();
			((RenmevikExpressApplication)this.Application).SendGoogleAnalyticsPageView(StatisticsTrackingEventPage.Settings.ToString());
		}


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Handle item selection
            switch (item.ItemId)
            {
                // The toolbar's up arrow reports Android.Resource.Id.Home, and Finish returns to
                // the previous activity.
                case Android.Resource.Id.Home:
                    Finish();
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }
	}
}
