/*
 * A DrawingView subclass whose three constructors mirror the base constructors and each call
 * Initialize, which is currently empty. The Dispose override only forwards to the base class, so
 * the view adds no state or behaviour of its own beyond DrawingView.
 */
using Android.Content;
using Android.Util;

namespace Renmevik.Application.EasyCapture
{
    public class PlaybackView : DrawingView
    {
        #region Constructors

        public PlaybackView(Context context)
            : base(context)
        {
            // Every public constructor ends here, so setup placed in Initialize runs however the
            // view is created.
            Initialize();
        }

        public PlaybackView(Context context, IAttributeSet attrs)
                : base(context, attrs)
        {
            Initialize();
        }

        public PlaybackView(Context context, IAttributeSet attrs, int defStyle)
                : base(context, attrs, defStyle) 
        {
            Initialize();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion

        #region Methods

        void Initialize()
        {
        }
        #endregion
    }
}
