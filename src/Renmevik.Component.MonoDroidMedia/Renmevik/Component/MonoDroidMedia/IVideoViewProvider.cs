using System;
using Android.Views;
using Renmevik.Math;

namespace Renmevik.Component.MonoDroidMedia
{
    public delegate void SurfaceCreatedHandler(IVideoViewProvider sender);

    public delegate void SurfaceChangedHandler(IVideoViewProvider sender);

    public delegate void SurfaceDestroyedHandler(IVideoViewProvider sender);

    /// <summary>
    /// Provides the view a video is decoded into and its Surface: connected to an anchor view
    /// group, placed by SetRect, and reporting when its surface is created, changed or destroyed.
    /// </summary>
    public interface IVideoViewProvider : IDisposable
    {
        event SurfaceCreatedHandler SurfaceCreated;
        event SurfaceChangedHandler SurfaceChanged;
        event SurfaceDestroyedHandler SurfaceDestroyed;

        ViewGroup Anchor { get; }

        View View { get; }

        Surface Surface { get; }

        bool IsConnected { get; }

        void Connect(ViewGroup anchor);

        void Disconnect();

        void SetRect(Rect2 rect, Rect2 clipRect);

        void Destroy();
    }
}
