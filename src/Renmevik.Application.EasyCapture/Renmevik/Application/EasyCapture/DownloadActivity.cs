using System;

using Android.App;
using Android.Runtime;
using AndroidX.AppCompat.App;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// The download screen. While it is the current activity, the application controller neither
    /// routes back to the organizer nor starts a sign-in on resume (ApplicationController).
    /// </summary>
    [Activity(Label = "@string/ApplicationName", Theme = "@style/RenmevikExpressTheme", Exported = false)]
    public class DownloadActivity : AppCompatActivity
    {
        public DownloadActivity()
        {
        }

        protected DownloadActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
