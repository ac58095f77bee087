/*
 * Shows a remote attachment inside a WebView by passing its address, taken from the
 * "AttachmentURL" intent extra, to the Google Docs embedded viewer. Any download the viewed page
 * starts goes to the system DownloadManager. OnCreate sets the page up once, and HandleDownload
 * runs each time the WebView raises its Download event.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using Android.Util;
using Android.Provider;
using Android.Graphics;
using Java.Util;
using System;
using Android.Webkit;
using Android.Views;
using Android.Widget;

namespace Renmevik.Application.EasyCapture
{
    [Activity(Label = "RemoteContentAttachmentActivity",
              Theme = "@style/RenmevikExpressTheme",
              ResizeableActivity = true)]
#pragma warning disable CA1711 // Identifiers should not have incorrect suffix
#pragma warning disable CA1001 // Types that own disposable fields should be disposable
    class RemoteContentAttachmentActivity : AppCompatActivity
#pragma warning restore CA1001 // Types that own disposable fields should be disposable
#pragma warning restore CA1711 // Identifiers should not have incorrect suffix
    {
        public RemoteContentAttachmentActivity()
        {
        }

        protected  RemoteContentAttachmentActivity(IntPtr javaReference, JniHandleOwnership transfer)
            :base(javaReference, transfer)
        {
        }


        /// <summary>
        /// If the extra is missing or empty, or the layout has no WebView with the expected id, the
        /// activity keeps its bare layout and loads nothing.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.remote_content_attachment_activity);
            var url = Intent.GetStringExtra("AttachmentURL");
            if (!string.IsNullOrEmpty(url))
            {
                var mWebView = FindViewById<WebView>(Resource.Id.remote_content_attachment_webview);
                if (mWebView != null)
                {
                    mWebView.Settings.JavaScriptEnabled = true; // enable javascript
                    // A plain WebViewClient keeps link navigation inside this WebView instead of
                    // handing it to an external browser.
                    mWebView.SetWebViewClient(new WebViewClient());
                    mWebView.Download += HandleDownload;
                    // The address is percent-escaped so that its own '?', '&' and '/' stay inside
                    // the viewer's url parameter. For example, "a b&c" becomes "a%20b%26c".
                    mWebView.LoadUrl("https://docs.google.com/viewer?embedded=true&url=" + Uri.EscapeDataString(url));
                }
            }
        }

        void HandleDownload(object sender, Android.Webkit.DownloadEventArgs e)
        {
            // If the download service cannot be obtained, the download is dropped without notice.
            var downloadManager = GetSystemService(Context.DownloadService) as DownloadManager;
            if (downloadManager != null)
            {
                // The request is built from the URL alone, so the DownloadManager's default
                // settings apply.
                var request = new DownloadManager.Request(Android.Net.Uri.Parse(e.Url));
                downloadManager.Enqueue(request);
            }

        }
    }
}
