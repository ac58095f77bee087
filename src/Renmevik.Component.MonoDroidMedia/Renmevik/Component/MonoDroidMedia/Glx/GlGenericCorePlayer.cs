/*
 * Drives media playback on Android through OpenGL. The constructor wraps the composition view in a
 * GlDrawingDevice, passes it to the base Init, and builds a GlRenderer that calls back into this
 * player. StartEngine starts a choreographer observer that feeds frame times to the renderer, the
 * renderer's thread, and a timer that calls Update. StopEngine and StopEngine2 each undo part of
 * that, under separate flags.
 */
using Android.Runtime;
using Android.Views;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Java.Lang;
using Java.Util;
using Exception = System.Exception;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
    using Renmevik.Model.Drawing;
    using Debug = System.Diagnostics.Debug;

/// <summary>
/// The Android openGl core player
/// </summary>
public class GlGenericCorePlayer : GenericCorePlayerBase, IGlFillBufferCallback, ILifecycleCallback, IChoreographerCallback {
    bool m_isEngineRunning, m_isRendererRunning;

    ICompositionView m_compositionView;
    GlRenderer m_renderer;
    LifecycleObserver m_lifecycleObserver;
    ChoreographerObserver m_choreographerObserver;

    public GlGenericCorePlayer(ITimelineObjectFactory timelineObjectFactory, ICompositionView compositionView, IPlatformVideoCapabilities platformVideoCapabilities, IFrameRendererProvider frameRendererProvider)
    {
        var drawingDevice = new GlDrawingDevice(compositionView);
        // The same drawing device object fills both device parameters of Init.
        Init(timelineObjectFactory, drawingDevice, drawingDevice, platformVideoCapabilities);

        m_compositionView = compositionView;
        m_lifecycleObserver = new LifecycleObserver(this);

        m_renderer = new GlRenderer(drawingDevice, m_compositionView, this, frameRendererProvider);
    }

    protected override void DisposeDerived()
    {
        m_lifecycleObserver.Destroy();
        m_renderer.Dispose();
        m_compositionView = null;

        base.DisposeDerived();
    }

    public override bool HasTimedRenderLoop
    {
        get
        {
            return true;
        }
    }

    public override bool IsEngineRunning
    {
        get { return m_isEngineRunning; }
    }

    public override void StartEngine()
    {
        if (m_isEngineRunning)
            return;

        m_isEngineRunning = true;
        // Both flags are set together, but StopEngine clears only the engine flag and StopEngine2
        // only the renderer flag, so each stop runs at most once per start.
        m_isRendererRunning = true;

        // This first Update runs before the timer exists; Timer_Tick skips its work while m_timer
        // is null.
        Update();
        
        m_choreographerObserver = new ChoreographerObserver(this);
        m_choreographerObserver.Resume();

        m_renderer.StartRenderThread();

        m_timer = new IntervalDispatcherTimer(40, Timer_Tick);
    }

    public override void StopEngine()
    {
        if (!m_isEngineRunning)
            return;

        m_isEngineRunning = false;

        if (m_timer != null)
        {
            m_timer.Cancel();
            m_timer = null;
        }

        // The render thread keeps running after this; only StopEngine2 stops it.
        m_choreographerObserver.Destroy();
        m_choreographerObserver = null;
    }

    public override void StopEngine2()
    {
        if (!m_isRendererRunning)
            return;

        m_isRendererRunning = false;
        m_renderer.StopRenderThread();
    }

    public override void LockDocument(IObjectBase obj)
    {
        m_renderer.LockDocument(obj);
    }

    public override void UnlockDocument(IObjectBase obj)
    {
        m_renderer.UnlockDocument(obj);
    }

    public void GlFillBuffer()
    {
        try
        {
            // Any exception from FillBuffer is caught and dropped, so none reaches the renderer
            // that calls this.
            FillBuffer();
        }
        catch (Exception)
        {
        }
    }

    public void OnResume()
    {
    }

    public void OnPause()
    {
    }

    public void DoFrame(long frameTimeNanos)
    {
        m_renderer.DoFrameRequested(frameTimeNanos);
    }

    int m_ticks;
    IntervalDispatcherTimer m_timer;

    void Timer_Tick()
    {
        // A tick that fires after StopEngine has nulled the timer does nothing.
        if (m_timer == null)
            return;

        try
        {
            Update();
        }
        catch (Exception)
        {
        }
        // The count rises even when Update threw.
        m_ticks += 1;
    }
}
}
