// Stands in for Android.Views.SurfaceView, ISurfaceHolder and ISurfaceHolderCallback (Mono.Android,
// android.view): a view with its own drawing surface. No window shows it here, so its surface is
// never created: the callbacks are kept and never called, and LockCanvas gives null (Android's
// answer while no surface exists).
using System.Collections.Generic;
using Android.Graphics;

namespace Android.Views
{
    public partial interface ISurfaceHolder
    {
        Surface Surface { get; }

        void AddCallback(ISurfaceHolderCallback callback);

        void RemoveCallback(ISurfaceHolderCallback callback);

        void SetFormat(Format format);

        Canvas LockCanvas();

        void UnlockCanvasAndPost(Canvas canvas);
    }

    public partial interface ISurfaceHolderCallback
    {
        void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);

        void SurfaceCreated(ISurfaceHolder holder);

        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public partial class SurfaceView : View
    {
        private readonly SurfaceHolder m_holder = new SurfaceHolder();

        public SurfaceView(Android.Content.Context context)
            : base(context)
        {
        }

        public ISurfaceHolder Holder
        {
            get { return m_holder; }
        }

        public void SetZOrderMediaOverlay(bool isMediaOverlay)
        {
        }

        public void SetZOrderOnTop(bool onTop)
        {
        }

        private class SurfaceHolder : ISurfaceHolder
        {
            private readonly List<ISurfaceHolderCallback> m_callbacks = new List<ISurfaceHolderCallback>();

            public Surface Surface
            {
                get { return null; }
            }

            public void AddCallback(ISurfaceHolderCallback callback)
            {
                if (!m_callbacks.Contains(callback))
                    m_callbacks.Add(callback);
            }

            public void RemoveCallback(ISurfaceHolderCallback callback)
            {
                m_callbacks.Remove(callback);
            }

            public void SetFormat(Format format)
            {
            }

            public Canvas LockCanvas()
            {
                return null;
            }

            public void UnlockCanvasAndPost(Canvas canvas)
            {
            }
        }
    }
}
