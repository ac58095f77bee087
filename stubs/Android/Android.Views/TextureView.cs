// Stands in for Android.Views.TextureView (Mono.Android, android.view.TextureView): a view showing
// a SurfaceTexture. No window shows it here, so its SurfaceTexture never becomes available: the
// events are kept and never raised, and LockCanvas gives null.
using System;
using Android.Graphics;

namespace Android.Views
{
    public partial class TextureView : View
    {
        public TextureView(Android.Content.Context context)
            : base(context)
        {
        }

        public event EventHandler<SurfaceTextureAvailableEventArgs> SurfaceTextureAvailable;

        public event EventHandler<SurfaceTextureDestroyedEventArgs> SurfaceTextureDestroyed;

        public event EventHandler<SurfaceTextureSizeChangedEventArgs> SurfaceTextureSizeChanged;

        public event EventHandler<SurfaceTextureUpdatedEventArgs> SurfaceTextureUpdated;

        public SurfaceTexture SurfaceTexture
        {
            get { return null; }
        }

        /// <summary>
        /// SetOpaque and SetTransform keep nothing here, while Android uses both when it composites
        /// the texture; SetTransform just hands its argument back unchanged.
        /// </summary>
        public void SetOpaque(bool opaque)
        {
        }

        public Matrix SetTransform(Matrix transform)
        {
            return transform;
        }

        public Canvas LockCanvas()
        {
            return null;
        }

        public void UnlockCanvasAndPost(Canvas canvas)
        {
        }

        public partial class SurfaceTextureAvailableEventArgs : EventArgs
        {
            public SurfaceTexture Surface { get; set; }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public partial class SurfaceTextureDestroyedEventArgs : EventArgs
        {
            public SurfaceTexture Surface { get; set; }

            public bool Handled { get; set; }
        }

        public partial class SurfaceTextureSizeChangedEventArgs : EventArgs
        {
            public SurfaceTexture Surface { get; set; }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public partial class SurfaceTextureUpdatedEventArgs : EventArgs
        {
            public SurfaceTexture Surface { get; set; }
        }
    }
}
