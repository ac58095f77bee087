/*
 * Pairs an Android Surface with an optional WaitHandle named for texture updates; the one-argument
 * constructor leaves that handle null.
 */
using Android.Views;
using System.Threading;

namespace Renmevik.Component.MonoDroidMedia
{
    public class SurfaceWrapper
    {
        public Surface Surface;
        public WaitHandle TextureUpdatedEvent;

        public SurfaceWrapper(Surface surface)
        {
            Surface = surface;
        }

        public SurfaceWrapper(Surface surface, WaitHandle textureUpdatedEvent)
        {
            Surface = surface;
            TextureUpdatedEvent = textureUpdatedEvent;
        }
    }
}
