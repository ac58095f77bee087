// Stands in for Square.Picasso (image download and caching into views) and Square.OkHttp (its HTTP
// client), called members only. No network or image decoding runs here: a load request completes with
// nothing put into the target.
using System;
using System.Collections.Generic;

namespace Square.Picasso
{
    public partial interface ITransformation
    {
        string Key { get; }
        Android.Graphics.Bitmap Transform(Android.Graphics.Bitmap source);
    }

    public partial interface ITarget
    {
        void OnBitmapFailed(Android.Graphics.Drawables.Drawable errorDrawable);
        void OnBitmapLoaded(Android.Graphics.Bitmap bitmap, Picasso.LoadedFrom from);
        void OnPrepareLoad(Android.Graphics.Drawables.Drawable placeHolderDrawable);
    }

    public partial class OkHttpDownloader : Java.Lang.Object
    {
        public OkHttpDownloader(Square.OkHttp.OkHttpClient client)
        {
        }
    }

    public partial class Picasso : Java.Lang.Object
    {
        public sealed partial class LoadedFrom : Java.Lang.Object
        {
            public static readonly LoadedFrom Memory = new LoadedFrom();
            public static readonly LoadedFrom Disk = new LoadedFrom();
            public static readonly LoadedFrom Network = new LoadedFrom();
        }

        /// <summary>
        /// Each call gives a new instance here, whereas Picasso.With returns one shared instance.
        /// </summary>
        public static Picasso With(Android.Content.Context context)
        {
            return new Picasso();
        }

        public RequestCreator Load(string path) { return new RequestCreator(); }
        public RequestCreator Load(int resourceId) { return new RequestCreator(); }
        public RequestCreator Load(Android.Net.Uri uri) { return new RequestCreator(); }

        public void CancelRequest(Android.Widget.ImageView view)
        {
        }

        public partial class Builder : Java.Lang.Object
        {
            public Builder(Android.Content.Context context)
            {
            }

            public Builder Downloader(OkHttpDownloader downloader) { return this; }
            public Picasso Build() { return new Picasso(); }
        }
    }

    public partial class RequestCreator : Java.Lang.Object
    {
        public RequestCreator Placeholder(int resourceId) { return this; }
        public RequestCreator Error(int resourceId) { return this; }
        public RequestCreator Transform(ITransformation transformation) { return this; }
        public RequestCreator CenterCrop() { return this; }
        public RequestCreator CenterInside() { return this; }
        public RequestCreator Fit() { return this; }
        public RequestCreator Resize(int targetWidth, int targetHeight) { return this; }
        /// <summary>
        /// The view is left unchanged, whereas Picasso shows the placeholder and then the loaded or
        /// error image.
        /// </summary>
        public void Into(Android.Widget.ImageView target) { }
        /// <summary>
        /// No target method is called here, whereas Picasso calls OnPrepareLoad and then
        /// OnBitmapLoaded or OnBitmapFailed.
        /// </summary>
        public void Into(ITarget target) { }
    }
}

namespace Square.OkHttp
{
    public sealed partial class Protocol : Java.Lang.Object
    {
        public static readonly Protocol Http10 = new Protocol();
        public static readonly Protocol Http11 = new Protocol();
    }

    public partial class OkHttpClient : Java.Lang.Object
    {
        public IList<Protocol> Protocols { get; private set; }

        public OkHttpClient SetProtocols(IList<Protocol> protocols)
        {
            Protocols = protocols;
            return this;
        }
    }
}
