// Stands in for Android.App.DownloadManager and its Request (Mono.Android): the enqueued requests are
// kept; nothing is downloaded here.
using System.Collections.Generic;

namespace Android.App
{
    public partial class DownloadManager : Java.Lang.Object
    {
        private readonly List<Request> m_requests = new List<Request>();

        public long Enqueue(Request request)
        {
            m_requests.Add(request);
            return m_requests.Count;
        }

        public partial class Request : Java.Lang.Object
        {
            public Request(Android.Net.Uri uri)
            {
                Uri = uri;
            }

            public Android.Net.Uri Uri { get; private set; }
        }
    }
}
