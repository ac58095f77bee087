/*
 * An Android activity that plugs the easy-capture variants into the shared document hub base
 * class. The base asks it for the fragment to show and for the lister view model. It answers with
 * a RemoteContentDocHubFragment and with the remote organizer's item lister, taken from the
 * running application.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Content.PM;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// AdjustResize makes the window shrink when the soft keyboard opens.
    /// </summary>
    [Activity(Label = "@string/ApplicationName", Theme = "@style/RenmevikExpressTheme",
              WindowSoftInputMode = SoftInput.AdjustResize)]
    public class RemoteContentDocHubActivity : RemoteContentDocHubActivityBase
    {
        public RemoteContentDocHubActivity() { }
        /// <summary>
        /// The runtime calls this when it wraps a Java instance that already exists.
        /// </summary>
        public RemoteContentDocHubActivity(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// A new fragment is returned on each call, so the base decides when to create it.
        /// </summary>
        protected override RemoteContentDocHubFragmentBase CreateDocHubFragment()
        {
            return new RemoteContentDocHubFragment();
        }
        protected override Renmevik.ViewModel.Organizer.IPresenterItemListerViewModel ListerViewModel
        {
            get
            {
                // Reads the lister from the remote organizer, so this screen lists documents from
                // the remote library; it throws if the application is not
                // RenmevikExpressApplication.
                return (base.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel;
            }
        }
    }
}
