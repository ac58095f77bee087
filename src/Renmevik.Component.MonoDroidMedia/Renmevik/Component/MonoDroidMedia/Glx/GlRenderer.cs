/*
 * Runs GL drawing on a dedicated render thread that owns the EGL context; StopWatch is a small
 * timing helper. StartRenderThread adds a SurfaceView to the composition container and starts the
 * loop. Surface callbacks, display frame requests, posted actions and StopRenderThread reach that
 * thread only as GlMessage entries in a concurrent queue, signalled through an auto-reset event.
 * The loop drops frame backlogs and turns throttling on or off depending on how often it drops
 * frames. It draws each frame to the display surface and, optionally, to a frame renderer. On
 * ExitLoop it releases its GL resources and then clears the thread reference, so that a later
 * start can proceed.
 */
using Android.App;
using Android.Graphics;
using Android.Opengl;
using Android.OS;
using Android.Util;
using Android.Views;
using Renmevik.Component.Media;
using Renmevik.Model.Drawing;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Object = Java.Lang.Object;

namespace Renmevik.Component.MonoDroidMedia.Glx
{

	/// <summary>
	/// One instance can start and stop its render thread repeatedly, but the basic character set is
	/// requested only on the first start.
	/// </summary>
	public class GlRenderer : Common.DisposableObject, IInternalSurfaceHolderCallback, IGlObjectManager, IOrientationProvider
	{
		/// <summary>
		/// The font manager's atlas thread is started here and runs for the renderer's whole
		/// lifetime, independently of the render thread; DisposeDerived stops it.
		/// </summary>
		public GlRenderer(GlDrawingDevice drawingDevice, ICompositionView compositionView, IGlFillBufferCallback fillBufferCallback, IFrameRendererProvider frameRendererProvider)
		{
			m_drawingDevice = drawingDevice;
			m_compositionView = compositionView;
			m_fillBufferCallback = fillBufferCallback;
			m_frameRendererProvider = frameRendererProvider;

			m_surfaceHolderCallback = new SurfaceHolderCallback(this);

			m_fontManager = new GlFontManager();

			m_fontManager.StartAtlasThread();
		}

		/// <summary>
		/// This does not stop the render thread. A loop that is still running keeps the drawing
		/// device and font manager it copied when it started, and because the fill callback is
		/// nulled here, its DoFrame returns before drawing.
		/// </summary>
		protected override void DisposeDerived()
		{

			m_fontManager.StopAtlasThread();
			m_fontManager.Dispose();
			m_fontManager = null;

			m_surfaceHolderCallback.Destroy();
			m_surfaceHolderCallback = null;
			m_fillBufferCallback = null;

			m_compositionView = null;
			m_drawingDevice = null;
		}

		public IPlayerClock PlayerClock
		{
			get
			{
				return m_playerClock;
			}
		}

		/// <summary>
		/// On the render thread the object is released at once and true is returned. From any other
		/// thread it is parked and false is returned; parked objects are released only when the
		/// render loop ends, in ReleasePendingGlObjects.
		/// </summary>
		public bool ReleaseGlObjects(IManagedGlObject visualObject)
		{
			if (Thread.CurrentThread == m_renderThread)
			{
				visualObject.ReleaseGlObjects();
				return true;
			}
			m_glObjectsToBeReleased.Add(visualObject);
			return false;
		}

		public void StartRenderThread()
		{
			// The previous loop clears m_renderThread as its very last step, so while that value
			// is still set a restart is retried every 10 ms through the dispatcher. The retry
			// count is only reset by StopRenderThread.
			if (m_renderThread != null)
			{
				Common.ExtendedDispatcher.Dispatcher.TimedInvoke(10, StartRenderThread);
				m_retryCount++;
				m_maxRetryCount = System.Math.Max(m_retryCount, m_maxRetryCount); ;
				return;
			}

			m_displaySurfaceCreated = false;

			// Discards any messages left over from a previous run, so an old ExitLoop or stale
			// surface event cannot reach the new loop.
			while (m_messageQueue.TryDequeue(out _)) { }

			CreateDisplaySurfaceView();

			m_renderThread = new Thread(DoRenderLoop);
			m_renderThread.Name = "Render";
			m_renderThread.Start();
		}

		public void StopRenderThread()
		{
			// Removing the surface view clears m_displaySurfaceCreated, so frame requests from
			// here on are dropped. ExitLoop then queues behind the existing messages, and the loop
			// handles those before it exits. This method does not wait for the thread to finish.
			DestroyDisplaySurfaceView();

			GlMessage msg = new GlMessage();
			msg.EventType = GlEventTypeEnum.ExitLoop;
			QueueMessage(msg);
			m_retryCount = 0;
		}

		public static StopWatch w10 = new StopWatch();
		public static StopWatch w11 = new StopWatch();

		public void QueueMessage(GlMessage message)
		{
			// DoFrame messages are discarded while no display surface exists; every other type is
			// always queued. The Set call wakes the loop, which then drains the whole queue.
			if ((message.EventType == GlEventTypeEnum.DoFrame) && !m_displaySurfaceCreated)
			{
				 return;
			}
			GlMessage msg2 = null;

			m_messageQueue.Enqueue(message);

			if (msg2 != null)
			{
                m_messageQueue.Enqueue(msg2);
			}

			m_messageEvent.Set();
		}

		public void QueuePostRenderAction(Action action)
		{
			// These actions are run and cleared by DoFrame on the render thread, after a frame has
			// been drawn.
			m_postRenderActions.Add(action);
		}

		string GetMessageQueueString()
		{
			string list = "";
			foreach (GlMessage msg in m_messageQueue)
			{
				if (msg.EventType == GlEventTypeEnum.Action)
				{
					list += "I";
				}
				else if (msg.EventType == GlEventTypeEnum.DoFrame)
				{
					list += "F";
				}
				else
				{
					list += "x";
				}
			}
			return list;
		}

		public int GetOrientation()
		{
			// Walks from the container up through each View ancestor and overwrites the result
			// every step, so only the outermost View counts: 0 when it is wider than tall,
			// otherwise 1. For example, a 1920x1080 container inside a 1080x1920 parent gives 1. A
			// null container also gives 0.
			int result = 0;
			Android.Views.View view = CompositionContainer;
			while (view != null)
			{
				int viewWidth = view.Width;
				int viewHeight = view.Height;
				if (viewWidth > viewHeight)
				{
					result = 0;
				}
				else
				{
					result = 1;
				}
				view = view.Parent as Android.Views.View;
			}
			return result;
		}

		public void DoFrameRequested(long frameTimeNanos)
		{
			// The display refresh rate is read once and given to the frame time filter, with 60
			// used when it reads as zero or no display is available. If the context is not an
			// Activity, the whole call returns early and is not counted, and the lookup is tried
			// again on the next call.
			if (m_refreshRate == 0.0)
			{
				double refreshRate = 0.0;
				Activity activity = m_drawingDevice.Context as Activity;
				if (activity == null)
				{
					return;
				}
				var wm = activity.WindowManager;
				if (wm != null && wm.DefaultDisplay != null)
				{
					Android.Util.DisplayMetrics outMetrics = new Android.Util.DisplayMetrics();
					wm.DefaultDisplay.GetMetrics(outMetrics);
					refreshRate = wm.DefaultDisplay.RefreshRate;
					Logger.LogInfo(string.Format("DefaultDisplay.RefreshRate={0:F5}", refreshRate));
					if (refreshRate == 0.0)
					{
						refreshRate = 60d;
					}
				}
				else
				{
					refreshRate = 60d;
				}
				m_refreshRate = refreshRate;
				m_frameTimeFilter.SetExternalInputFramerate(refreshRate);
			}

			var now = DateTime.Now;
			// The first request fixes the reference nanos, so each time passed to the filter is
			// relative to the first request; the first one is therefore 0.
			if (m_frameRequestedCount == 0)
			{
				m_firstTime = now;
				m_firstFrameNanos = frameTimeNanos;
			}

			var deltaX = (now - m_lastTime).TotalSeconds;
			m_lastTime = now;

			m_lastFrameNanos = frameTimeNanos;
			long timeSinceStart = frameTimeNanos - m_firstFrameNanos;

			// The filter calls back only for frame times it accepts, and each accepted time
			// becomes one queued DoFrame message.
			m_frameTimeFilter.AddFrameTime(timeSinceStart, delegate(long acceptedFrameTimeNs, string log)
			{
				GlMessage msg = new GlMessage();
				msg.EventType = GlEventTypeEnum.DoFrame;
				msg.FrameTimeNanoSecs = acceptedFrameTimeNs;
				QueueMessage(msg);

				var fpsIn = m_frameTimeFilter.GetInputFrameRate();
				var fpsOut = m_frameTimeFilter.GetComputedOutputFrameRate();
			});

			m_frameRequestedCount++;
		}

		public void LockDocument(IObjectBase obj)
		{
			// The object argument is ignored; all callers share one monitor. Because Monitor is
			// re-entrant per thread, UnlockDocument must run on the same thread as the matching
			// LockDocument.
			Monitor.Enter(m_documentLock);
		}

		public void UnlockDocument(IObjectBase obj)
		{
			Monitor.Exit(m_documentLock);
		}

		protected Android.Views.ViewGroup CompositionContainer
		{
			get
			{
				if (m_compositionView == null)
				{
					return null;
				}
				if (m_compositionView.CompositionContainer == null)
				{
					return null;
				}
				return m_compositionView.CompositionContainer as Android.Views.ViewGroup;
			}
		}

		void CreateDisplaySurfaceView()
		{
			// An existing view is left as it is. Otherwise the container must be non-null here.
			// Registering the holder callback is what later produces the SurfaceCreated,
			// SurfaceChanged and SurfaceDestroyed messages.
			if (m_displaySurfaceView != null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception)
				{
				}
				return;
			}

			var container = CompositionContainer;
			m_displaySurfaceView = new SurfaceView(container.Context);
			m_displaySurfaceView.Holder.AddCallback(m_surfaceHolderCallback);
			container.AddView(m_displaySurfaceView);
		}

		void DestroyDisplaySurfaceView()
		{
			if (m_displaySurfaceView == null)
			{
				try
				{
					throw new Exception();
				}
				catch (Exception)
				{
				}
				return;
			}
			// The callback is removed before the view, so removing the view triggers no further
			// surface messages into the queue.
			m_displaySurfaceView.Holder.RemoveCallback(m_surfaceHolderCallback);
			var container = CompositionContainer;
			if (container != null)
			{
				container.RemoveView(m_displaySurfaceView);
			}
			m_displaySurfaceView = null;

			m_displaySurfaceCreated = false;
		}

		public void SurfaceCreated(ISurfaceHolder holder)
		{
			// These holder callbacks run on the thread that owns the view. They only forward their
			// data as messages, so that every GL call happens on the render thread that holds the
			// EGL context.
			GlMessage msg = new GlMessage();
			msg.EventType = GlEventTypeEnum.SurfaceCreated;
			msg.Holder = holder;
			QueueMessage(msg);
		}

		public void SurfaceDestroyed(ISurfaceHolder holder)
		{
			GlMessage msg = new GlMessage();
			msg.EventType = GlEventTypeEnum.SurfaceDestroyed;
			msg.Holder = holder;
			QueueMessage(msg);
		}

		public void SurfaceChanged(ISurfaceHolder holder, global::Android.Graphics.Format format, int width, int height)
		{
			GlMessage msg = new GlMessage();
			msg.EventType = GlEventTypeEnum.SurfaceChanged;
			msg.Holder = holder;
			msg.Format = format;
			msg.Width = width;
			msg.Height = height;
			QueueMessage(msg);
		}

		void DoSurfaceCreated(Surface surface)
		{
			// The flag is set before the surface is made current. VideoReady is queued behind any
			// messages already waiting, so recording is enabled only after those have been
			// handled.
			m_displaySurfaceCreated = true;
			PrepareGl(surface);

			// The GL output can be drawn from now on, so the frame renderer may record it.
			GlMessage msg = new GlMessage();
			msg.EventType = GlEventTypeEnum.VideoReady;
			QueueMessage(msg);
		}

		void DoSurfaceChanged(Surface surface, Android.Graphics.Format format, int width, int height)
		{
			// This rect is what DoFrame passes to SetView and uses to restore the viewport after
			// the frame renderer has drawn.
			m_surfaceRect = new Renmevik.Math.Rect2(0.0, 0.0, width, height);
			GLES20.GlViewport(0, 0, width, height);
		}

		void DoSurfaceDestroyed(Surface surface)
		{
		}

		void DoRenderLoop()
		{
			// The EGL context is created on this thread and stays current here until ReleaseGl.
			// The frame renderer shares it, with recording off until a VideoReady message arrives.
			m_eglCore = new EglCore(null, EglCore.FLAG_RECORDABLE | EglCore.FLAG_TRY_GLES3);

			IFrameRenderer frameRenderer = m_frameRendererProvider.GetRenderer(0);
			if (frameRenderer != null)
			{
  				frameRenderer.SetEglCore(m_eglCore);
                                frameRenderer.EnableRecording(false);
                                frameRenderer.SetOrientationProvider(this);
			}

			// RENDERING STARTS HERE
			GlDrawingDevice drawingDevice = m_drawingDevice;

			GlFontManager fontManager = m_fontManager;


			if (!m_basicCharSetRequested)
			{
				RequestBasicCharset();
				m_basicCharSetRequested = true;
			}



			// Objects parked before this loop started are cleared without a ReleaseGlObjects call.
			m_glObjectsToBeReleased.Clear();

			drawingDevice.SetGlObjectManager(this);
			drawingDevice.SetFontManager(m_fontManager);

			m_textVisualObject = drawingDevice.CreateTextVisualObject() as GlTextVisualObject;

			m_textAttribute = new Renmevik.Model.Drawing.TextAttribute
			{
				FontFamily = "System",
				FontWeight = Renmevik.Model.Drawing.FontWeight.Bold,
				Italic = false,
				Underline = false,
				Size = 3.0,
				Stroke = new Renmevik.Model.Drawing.SolidColorBrush(new Renmevik.Model.Drawing.Color(1.0, 1.0, 1.0, 1.0)),
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Top
			};



			// Starting with the count at int.MinValue means no realistic number of drops can reach
			// 2. So throttling lasts at least five seconds and ends at the first check after that,
			// however many frames were dropped.
			m_isThrottling = true; 
			m_lastThrottlingTime = DateTime.Now;
			m_longQueueMessageRemovedCount = int.MinValue;

			int maxQueueLength = 0;
			int count = 0;
			bool exit = false;
			while (!exit)
			{

				m_messageEvent.WaitOne();

				GlMessage msg;
				// Each wake drains the queue until it is empty or ExitLoop is seen. Several
				// enqueues that share one Set are therefore never left waiting.
				while (!exit && m_messageQueue.TryDequeue(out msg))
				{
					var queueLength = m_messageQueue.Count;

					maxQueueLength = System.Math.Max(maxQueueLength, queueLength);
					m_maxQueueLength = maxQueueLength;
					// When more than 3 messages wait behind a DoFrame, consecutive DoFrames at the
					// head are skipped, and only the last one skipped is drawn, until 3 remain.
					// For example, with F1 F2 F3 F4 F5 A queued, F1 and F2 are skipped, F3 is
					// drawn, and F4 F5 A remain.
					if (queueLength > 3)
					{
						GetMessageQueueString();

						while (msg.EventType == GlEventTypeEnum.DoFrame && queueLength > 3)
						{
							GlMessage msgTmp;
							if (m_messageQueue.TryPeek(out msgTmp))
							{
								if (msgTmp.EventType != GlEventTypeEnum.DoFrame)
								{
									break;
								}
								if (m_messageQueue.TryDequeue(out msgTmp))
								{
									msg = msgTmp;
									queueLength = m_messageQueue.Count;
									m_longQueueMessageRemovedCount++;
								}
							}
						}
                        GetMessageQueueString();
                    }

					DateTime now = DateTime.Now;
					double throttlingDeltaMs = (now - m_lastThrottlingTime).TotalMilliseconds;
					// The hysteresis works like this. While throttling, a 5000 ms window with
					// fewer than 2 skipped frames ends it. Otherwise, a 1000 ms window with 2 or
					// more skipped frames starts it. Each check restarts the window and the count.
					if (m_isThrottling)
					{
						if (throttlingDeltaMs > 5000)
						{
							if (m_longQueueMessageRemovedCount < 2)
							{
								Logger.LogInfo(string.Format("*** End throttling *** m_longQueueMessageRemovedCount={0} in last 5000ms", m_longQueueMessageRemovedCount));
								m_isThrottling = false;
							}
							m_longQueueMessageRemovedCount = 0;
							m_lastThrottlingTime = now;
						}
					}
					else
					{
						if (throttlingDeltaMs > 1000)
						{
							if (m_longQueueMessageRemovedCount >= 2)
							{
								Logger.LogInfo(string.Format("*** Start throttling *** m_longQueueMessageRemovedCount={0} in last 1000ms", m_longQueueMessageRemovedCount));
								m_isThrottling = true;
							}
							m_longQueueMessageRemovedCount = 0;
							m_lastThrottlingTime = now;
						}
					}

					if (msg.EventType == GlEventTypeEnum.SurfaceCreated)
					{
						DoSurfaceCreated(msg.Holder.Surface);
					}
					else if (msg.EventType == GlEventTypeEnum.SurfaceChanged)
					{
						DoSurfaceChanged(msg.Holder.Surface, msg.Format, msg.Width, msg.Height);
					}
					else if (msg.EventType == GlEventTypeEnum.SurfaceDestroyed)
					{
						DoSurfaceDestroyed(msg.Holder.Surface);
					}
					else if (msg.EventType == GlEventTypeEnum.VideoReady)
					{
						if (frameRenderer != null)
						{
							Logger.LogInfo("*********** ENABLING RECORDING ***********");
							frameRenderer.EnableRecording(true);
						}
					}
					else if (msg.EventType == GlEventTypeEnum.Action)
					{
						msg.Action();
					}
					else if (msg.EventType == GlEventTypeEnum.DoFrame)
					{

						// The timing statistics are reset once every 61 drawn frames.
						if (count > 60)
						{
							count = 0;
							maxQueueLength = 0;
							w0.Reset();
							w1.Reset();
							w2.Reset();
							w10.Reset();
							w11.Reset();
							w20.Reset();
						}

						DoFrame(drawingDevice, msg.FrameTimeNanoSecs, frameRenderer);

						count++;
					}
					else if (msg.EventType == GlEventTypeEnum.ExitLoop)
					{
						exit = true;
					}
				}
			}


			// Teardown runs while the context is still current: GL objects are released first,
			// then the window surface and EGL core. Clearing m_renderThread comes last, which lets
			// a pending StartRenderThread retry go ahead.
			if (m_textVisualObject != null)
			{
				m_textVisualObject.Dispose();
			}
			drawingDevice.SetGlObjectManager(null);
			drawingDevice.SetFontManager(null);

			ReleasePendingGlObjects();
			drawingDevice.ReleaseGlObjects();
			fontManager.ReleaseGlObjects();

			if (frameRenderer != null)
			{
				frameRenderer.SetEglCore(null);
				frameRenderer.EnableRecording(false);
				frameRenderer.SetOrientationProvider(null);
				frameRenderer = null;
			}

			ReleaseGl();
			m_eglCore.release();
			m_eglCore = null;
			m_renderThread = null;
		}

		private void DoFrame(IGlDrawingDevice drawingDevice, long frameTimeNanoSecs, IFrameRenderer frameRenderer)
		{
			double framerate = 0.0;
			// A frame renderer's own framerate takes precedence. When it reports 0, the input rate
			// is divided by 2, 3, 4 and so on until it falls below the cap, which is halved while
			// throttling. For example, an input of 120 gives 60 with the cap at 76, and 120/2,
			// then 120/3, then 30 with the cap at 38.
			if (frameRenderer != null)
			{
				var bfr = m_frameTimeFilter.GetInputFrameRate();
				frameRenderer.SetBaseFramerate(bfr);
				framerate = frameRenderer.GetFramerate();
			}

			if (framerate == 0.0)
			{
				var bfr = m_frameTimeFilter.GetInputFrameRate();
				var ratio = 2.0;
				framerate = bfr;
				

				var maxframerate = m_maxRenderingFramerate;
				if (m_isThrottling)
				{
					maxframerate /= 2.0;
				}

				while (framerate >= maxframerate)
				{
					framerate = bfr / ratio;

					ratio = ratio + 1.0;
				}
			}
			m_frameTimeFilter.SetOutputFramerate(framerate);

			// While m_zeroFrameTime is 0, the current frame becomes time zero and the player clock
			// is reset to 0.
			if (m_zeroFrameTime == 0)
			{
				m_zeroFrameTime = frameTimeNanoSecs;
				swFrame.Start();
				m_time0 = DateTime.Now;
				m_playerClock.Reset(0);
			}
			long relativeTimeNs = (frameTimeNanoSecs) - m_zeroFrameTime;
			long computedTimeNs = relativeTimeNs - m_lastFrameTime;
			long durationNs = computedTimeNs - m_lastFrameDuration;
			var dd = System.Math.Abs(durationNs);
			var a = relativeTimeNs / 1e9;
			if (m_frameCount > 0)
			{
				m_computedFramerate = a / m_frameCount;
			}
			m_frameCount++;

			// The clock is set one frame interval ahead. For example, at 33.3 ms with the last
			// frame at 16.7 ms, it is set to 33.3 + 16.6 = 49.9 ms.
			m_playerClock.SetCompositionTimeNs(relativeTimeNs + computedTimeNs);

			var time = DateTime.Now;

			w20.Stop();
			w20.Start();



			m_lastFrameTime = relativeTimeNs;
			m_lastFrameDuration = computedTimeNs;





















			// Each dependency is checked before drawing. If any is missing, or there is no
			// surface, the frame draws nothing.
			IGlFillBufferCallback fillBufferCallback = m_fillBufferCallback;

			if (fillBufferCallback == null)
			{
				return;
			}

			ICompositionView compositionView = m_compositionView;
			if (m_compositionView == null || drawingDevice == null)
			{
				return;
			}

			IViewBoxManager viewBoxManager = compositionView.ViewBoxManager;

			if (viewBoxManager == null)
			{
				return;
			}

			if (!m_displaySurfaceCreated)
			{
				return;
			}

			var viewPort = viewBoxManager.ViewPort;
			var viewBox = viewBoxManager.ViewBox;

			var displaySurfaceRect = m_surfaceRect;
			// Maps the view box onto the whole display surface before clearing and filling it;
			// swapBuffers then presents the result.
			drawingDevice.SetView(displaySurfaceRect, viewBox);

			w0.Start();
			GLES20.GlClear(GLES20.GlColorBufferBit);
			m_fillBufferCallback.GlFillBuffer();

			w0.Stop();

			m_displayWindowSurface.swapBuffers();

			if (frameRenderer != null)
			{
				// The frame renderer gets its own viewport. A view box manager is cloned once from
				// the display's manager and reused, and it is zoomed with the same factor around
				// the display view box center, so the rendered frame shows the same region.
				var frameViewPort = frameRenderer.GetViewPort();
				if (frameViewPort.IsValid)
				{
					if (m_frameRendererViewBoxManager == null)
					{
						m_frameRendererViewBoxManager = (IViewBoxManager)viewBoxManager.Clone();
					}
					m_frameRendererViewBoxManager.ViewPort = frameViewPort;
					m_frameRendererViewBoxManager.SetZoom(viewBox.Center, viewBoxManager.ZoomFactor, true);
					Renmevik.Math.Rect2 frameViewBox = m_frameRendererViewBoxManager.ViewBox;

					w1.Start();
					var skip = frameRenderer.DrawFrame(drawingDevice, fillBufferCallback, frameViewBox, frameTimeNanoSecs);

					w1.Stop();

					// When DrawFrame returns true, the display viewport and window surface are
					// made current again before the next GL call.
					if (skip)
					{
						GLES20.GlViewport(0, 0, (int)displaySurfaceRect.Width, (int)displaySurfaceRect.Height);
                        m_displayWindowSurface.makeCurrent();
					}
				}
			}

			// Post-render actions run after every drawn frame, with or without a frame renderer; a
			// frame that returns early draws nothing and leaves them for the next drawn frame.
			foreach (var f in m_postRenderActions)
			{
				f.Invoke();
			}
			m_postRenderActions.Clear();
		}

		void PrepareGl(Surface surface)
		{
			// Blending uses source alpha against one minus source alpha, so partially transparent
			// textures are composited over the black clear color; depth testing stays off.
			m_displayWindowSurface = new WindowSurface(m_eglCore, surface, false);
			m_displayWindowSurface.makeCurrent();

			GlUtil.GetMaxTextureSize();

			GLES20.GlClearColor(0f, 0f, 0f, 1f);
			GLES20.GlDisable(GLES20.GlDepthTest);
			GLES20.GlEnable(GLES20.GlBlend);
			GLES20.GlBlendFunc(GLES20.GlSrcAlpha, GLES20.GlOneMinusSrcAlpha);

			int[] sampleBuffers = new int[1];
			GLES20.GlGetIntegerv(GLES20.GlSampleBuffers, sampleBuffers, 0);
			GlUtil.checkGlError("glFramebufferTexture2D");

			int[] samples = new int[1];
			GLES20.GlGetIntegerv(GLES20.GlSamples, samples, 0);
			GlUtil.checkGlError("glFramebufferTexture2D");
		}

		void ReleaseGl()
		{
			// The window surface is released before the context is detached, so the EglCore can
			// then be released by the loop.
			GlUtil.checkGlError("releaseGl start");

			if (m_displayWindowSurface != null)
			{
				m_displayWindowSurface.release();
				m_displayWindowSurface = null;
			}

			GlUtil.checkGlError("releaseGl done");
			m_eglCore.makeNothingCurrent();
		}

		void ReleasePendingGlObjects()
		{
			// This runs only on the render thread at the end of the loop, with the context still
			// current.
			for (int i = 0; i < m_glObjectsToBeReleased.Count; i++)
			{
				m_glObjectsToBeReleased[i].ReleaseGlObjects();
			}
			m_glObjectsToBeReleased.Clear();
		}

		public void LogX(string format, params object[] args)
		{
		}

		/// <summary>
		/// Calls to Log and Log2 are removed from the build unless DEBUGx is defined.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUGx")]
		void Log(string format, params object[] args)
		{
			Logger.LogInfo(string.Format(format, args));
		}

		[System.Diagnostics.Conditional("DEBUGx")]
		private void Log2(string format, params object[] args)
		{
			Logger.LogInfo(string.Format(format, args));
		}
		private GlDrawingDevice m_drawingDevice;
		private ICompositionView m_compositionView;
		private IGlFillBufferCallback m_fillBufferCallback;
		private SurfaceView m_displaySurfaceView;
		private SurfaceHolderCallback m_surfaceHolderCallback;
		/// <summary>
		/// Written by both the render thread and the view thread, and read by any caller of
		/// QueueMessage.
		/// </summary>
		private volatile bool m_displaySurfaceCreated;
		private Renmevik.Math.Rect2 m_surfaceRect;
		private double m_refreshRate;
		private EglCore m_eglCore;
		private WindowSurface m_displayWindowSurface;
		private IFrameRendererProvider m_frameRendererProvider;
		private Thread m_renderThread;
		private GlPlayerClock m_playerClock = new GlPlayerClock();
		private GlFontManager m_fontManager;
		private bool m_basicCharSetRequested = false;
		private ConcurrentQueue<GlMessage> m_messageQueue = new ConcurrentQueue<GlMessage>();
		/// <summary>
		/// One Set wakes the waiting loop once; signals that arrive while the loop is draining
		/// simply cause one more pass.
		/// </summary>
		private AutoResetEvent m_messageEvent = new AutoResetEvent(false);
		private object m_documentLock = new object();
		private int m_maxRetryCount;
		private int m_retryCount;
		private int m_frameRequestedCount = 0;
		private DateTime m_firstTime;
		private DateTime m_lastTime;
		private long m_lastFrameNanos;
		private long m_firstFrameNanos;
		private List<IManagedGlObject> m_glObjectsToBeReleased = new List<IManagedGlObject>();



		private long m_zeroFrameTime = 0;
		private long m_lastFrameTime = 0;
		private long m_lastFrameDuration = 0;
		private double m_computedFramerate = 0.0;
		int m_frameCount = 0;
		/// <summary>
		/// The upper bound used when the frame renderer gives no framerate, halved while
		/// throttling.
		/// </summary>
		double m_maxRenderingFramerate = 76.0;
		private TextAttribute m_textAttribute;
		private GlTextVisualObject m_textVisualObject;
		private int m_maxQueueLength = 0;
		private DateTime m_time0;

		private List<Action> m_postRenderActions = new List<Action>();
		private IViewBoxManager m_frameRendererViewBoxManager;

		/// <summary>
		/// Requests descriptors for the 96 characters 0x20 through 0x7F, so their glyphs are
		/// prepared before text is drawn; the result table is not used afterwards.
		/// </summary>
		void RequestBasicCharset()
		{
			string s = string.Empty;
			for (int c = 0x20; c < 0x80; c++)
			{
				char cc = (char)c;
				s = s + cc;
			}
			List<CharDescriptor> table = new List<CharDescriptor>();
			m_fontManager.RequestCharDescriptors(s, false, table);
		}

		private FrameTimeFilter m_frameTimeFilter = new FrameTimeFilter();
		private bool m_isThrottling;
		private int m_longQueueMessageRemovedCount;

		private StopWatch w0 = new StopWatch();
		private StopWatch w1 = new StopWatch();
		private StopWatch w2 = new StopWatch();
		private StopWatch w20 = new StopWatch();

		private StopWatch swFrame = new StopWatch();

		private DateTime m_lastThrottlingTime = DateTime.Now;
	}

	/// <summary>
	/// Start marks a time and Stop records the elapsed seconds since then into the last, sum, min
	/// and max values; Elapsed only reads the time and records nothing.
	/// </summary>
	public class StopWatch
	{
		public DateTime Time0 = DateTime.UtcNow;
		public double Delta = 0.0;
		/// <summary>
		/// This starting value is replaced by any first measurement shorter than it.
		/// </summary>
		public double MinDelta = 9.9999;
		public double MaxDelta = 0.0;
		public double SumDelta = 0.0;
		public int Count = 0;
		public void Reset()
		{
			Time0 = DateTime.UtcNow;
			Delta = 0.0;
			MinDelta = 9.9999;
			MaxDelta = 0.0;
			SumDelta = 0.0;
			Count = 0;
		}
		public void Start()
		{
			Time0 = DateTime.UtcNow;
		}
		public void Stop()
		{
			var t1 = DateTime.UtcNow;
			Delta = (t1 - Time0).TotalSeconds;
			SumDelta += Delta;
			MinDelta = System.Math.Min(Delta, MinDelta);
			MaxDelta = System.Math.Max(Delta, MaxDelta);
			Count++;
		}
		public double Elapsed()
		{
			var t1 = DateTime.UtcNow;
			return (t1 - Time0).TotalSeconds;
		}
		public override string ToString()
		{
			// With Count at 0, the mean is 0/0 and prints as NaN.
			return string.Format("min={0:F4} max={1:F4} mean={2:F4}", MinDelta, MaxDelta, SumDelta / Count);
		}
	}

}
