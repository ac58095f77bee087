// Stands in for Android.Webkit.WebView, WebSettings, WebViewClient and DownloadEventArgs (Mono.Android,
// android.webkit): the page asked for and the settings are kept as values; nothing is loaded or shown.
using System;
using Android.Content;
using Android.Util;

namespace Android.Webkit
{
    public partial class WebView : Android.Views.ViewGroup
    {
        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public WebView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();

        public WebViewClient WebViewClient { get; private set; }

        public string Url { get; private set; }

        public event EventHandler<DownloadEventArgs> Download;

        public void SetWebViewClient(WebViewClient client)
        {
            WebViewClient = client;
        }

        /// <summary>
        /// Only records the address: no page loads, so the WebViewClient gets no calls and Download
        /// is never raised, while Android loads the page and reports through both.
        /// </summary>
        public void LoadUrl(string url)
        {
            Url = url;
        }
    }

    public partial class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public partial class WebViewClient : Java.Lang.Object
    {
    }

    public partial class DownloadEventArgs : EventArgs
    {
        public DownloadEventArgs(string url, string userAgent, string contentDisposition, string mimetype, long contentLength)
        {
            Url = url;
            UserAgent = userAgent;
            ContentDisposition = contentDisposition;
            Mimetype = mimetype;
            ContentLength = contentLength;
        }

        public string Url { get; private set; }
        public string UserAgent { get; private set; }
        public string ContentDisposition { get; private set; }
        public string Mimetype { get; private set; }
        public long ContentLength { get; private set; }
    }
}
