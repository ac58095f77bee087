/*
 * Lets several provider instances share one TextureView and its Surface, all held in a single
 * SingletonTextureViewProviderData with its m_lock. Each constructor adds a reference and Destroy
 * removes one. The first Connect creates the view inside the anchor ViewGroup, later Connects
 * attach that instance's own listeners to the same view, and the last Destroy removes the view and
 * releases the Surface. Texture events reach the On* methods, which create or release the shared
 * Surface and raise SurfaceCreated, SurfaceChanged or SurfaceDestroyed on each listening instance.
 * SetRect stores where the video should appear and its visible clip, and ResizeTextureView lays
 * the view out over the clip and transforms its content to fill the rect, with InvisibleRect
 * marking a hidden view.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Math;
using System;

namespace Renmevik.Component.MonoDroidMedia
{
		public class SingletonTextureViewProvider : IVideoViewProvider
    {

            public event SurfaceCreatedHandler SurfaceCreated;
            public event SurfaceChangedHandler SurfaceChanged;
            public event SurfaceDestroyedHandler SurfaceDestroyed;

			#region intialization 
			/// <summary>
			/// Every instance built with the same data object shares this state: reference count,
			/// anchor, view, Surface, SurfaceTexture, rects, visibility and the last applied
			/// surface size.
			/// </summary>
			private SingletonTextureViewProviderData m_data;

			/// <summary>
			/// A sequence number taken from g_nextId, printed in this class's log lines to tell
			/// instances apart.
			/// </summary>
			public int AAID;
			private static int g_nextId = 0;
            
			public SingletonTextureViewProvider(SingletonTextureViewProviderData data)
			{
                AAID = g_nextId++;
				m_data = data;

				// A negative count means Destroy ran more often than instances were built;
				// construction refuses to continue in that case.
				lock (m_data.m_lock)
				{
					if (m_data.m_refCount < 0)
					{
						
						throw new MediaComponentException("SingletonSurfaceViewProvider.ctr: m_refCount = " + m_data.m_refCount);
					}
					m_data.m_refCount++;
					
				}
			}
			#endregion initialization

			#region operations (public)
			/// <summary>
			/// Each instance unsubscribes its own handlers from the shared view. Only the last
			/// reference (count 1) removes the view from the anchor, releases the Surface and
			/// clears anchor and view, so a later Connect starts fresh. Calling Destroy more times
			/// than instances were built throws.
			/// </summary>
			public void Destroy()
			{
				lock (m_data.m_lock)
				{
					if (m_data.m_refCount <= 0)
					{
						throw new MediaComponentException("SingletonSurfaceViewProvider.Destroy: m_refCount = " + m_data.m_refCount);
					}
					if (m_data.m_textureView != null)
					{
						m_data.m_textureView.SurfaceTextureAvailable -= m_textureView_SurfaceTextureAvailable;
						m_data.m_textureView.SurfaceTextureUpdated -= m_textureView_SurfaceTextureUpdated;
						m_data.m_textureView.SurfaceTextureDestroyed -= m_textureView_SurfaceTextureDestroyed;
						m_data.m_textureView.SurfaceTextureSizeChanged -= m_textureView_SurfaceTextureSizeChanged;
					}
					if (m_data.m_refCount == 1)
					{
						// IndexOfChild keeps RemoveView from running on a view that is no longer a
						// child of the anchor.
						if (m_data.m_anchor != null && m_data.m_anchor.IndexOfChild(m_data.m_textureView) >= 0)
						{
							m_data.m_anchor.RemoveView(m_data.m_textureView);
						}
						if (m_data.m_surface != null)
						{
							m_data.m_surface.Release();
							m_data.m_surface = null;
						}

						m_data.m_textureView = null;
						m_data.m_anchor = null;


					}
					m_data.m_refCount--;
				}
			}

			/// <summary>
			/// While an anchor is set, every instance must pass that same anchor; a different one
			/// throws MediaComponentException.
			/// </summary>
			public void Connect(ViewGroup anchor)
			{

                bool callback = false;
				lock (m_data.m_lock)
				{
                    LogInfo("===================== ");
                    LogInfo("===================== SingletonTextureViewProvider.Connect ID={0}", AAID);
                    LogInfo("===================== ");

					if (m_data.m_anchor != null && anchor != m_data.m_anchor)
					{
						throw new MediaComponentException("SingletonSurfaceViewProvider: anchor must always be the same");
					}
					// On the first connect, the rects start invalid so the first SetRect is never
					// skipped as unchanged, and the view starts visible.
					if (m_data.m_anchor == null)
					{
						m_data.m_anchor = anchor;
                        m_data.m_rect = Rect2.Invalid();
                        m_data.m_clipRect = Rect2.Invalid();
                        m_data.m_isVisible = true;
                        
                        m_data.m_textureView = new TextureView(m_data.m_anchor.Context);

                        m_data.m_textureView.SurfaceTextureAvailable += m_textureView_SurfaceTextureAvailable;
                        m_data.m_textureView.SurfaceTextureUpdated += m_textureView_SurfaceTextureUpdated;
                        m_data.m_textureView.SurfaceTextureDestroyed += m_textureView_SurfaceTextureDestroyed;
                        m_data.m_textureView.SurfaceTextureSizeChanged += m_textureView_SurfaceTextureSizeChanged;

                        // An initial 500x300 layout gives the view a size before SetRect positions
                        // it; ResizeTextureView replaces it.
                        m_data.m_textureView.Layout(0, 0, 500, 300);

                        m_data.m_anchor.AddView(m_data.m_textureView);
                    }
					else
					{
                        // Every instance listens to the shared view itself; removing first keeps
                        // a repeated Connect of the same instance from listening twice.
                        m_data.m_textureView.SurfaceTextureAvailable -= m_textureView_SurfaceTextureAvailable;
                        m_data.m_textureView.SurfaceTextureUpdated -= m_textureView_SurfaceTextureUpdated;
                        m_data.m_textureView.SurfaceTextureDestroyed -= m_textureView_SurfaceTextureDestroyed;
                        m_data.m_textureView.SurfaceTextureSizeChanged -= m_textureView_SurfaceTextureSizeChanged;
                        m_data.m_textureView.SurfaceTextureAvailable += m_textureView_SurfaceTextureAvailable;
                        m_data.m_textureView.SurfaceTextureUpdated += m_textureView_SurfaceTextureUpdated;
                        m_data.m_textureView.SurfaceTextureDestroyed += m_textureView_SurfaceTextureDestroyed;
                        m_data.m_textureView.SurfaceTextureSizeChanged += m_textureView_SurfaceTextureSizeChanged;
                        // A Surface already exists, so its availability event happened before this
                        // instance listened. SurfaceCreated is raised for this instance through
                        // the dispatcher, after the lock is released.
                        if (m_data.m_surface != null)
                        {
                            callback = true;
                        }
					}
				}
                
                if (callback)
                {
                    ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
                    {
                        if (SurfaceCreated != null)
                        {
                            SurfaceCreated(this);
                        }
                    });
                }
			}

            /// <summary>
            /// The four view handlers forward to the public On* methods, so events from the view
            /// and direct calls take one path.
            /// </summary>
            void m_textureView_SurfaceTextureSizeChanged(object sender, TextureView.SurfaceTextureSizeChangedEventArgs e)
            {
                OnSurfaceTextureSizeChanged(e.Surface, e.Width, e.Height);
            }

            void m_textureView_SurfaceTextureDestroyed(object sender, TextureView.SurfaceTextureDestroyedEventArgs e)
            {
                OnSurfaceTextureDestroyed(e.Surface);

            }

            void m_textureView_SurfaceTextureUpdated(object sender, TextureView.SurfaceTextureUpdatedEventArgs e)
            {
                 OnSurfaceTextureUpdated(e.Surface);
            }

            void m_textureView_SurfaceTextureAvailable(object sender, TextureView.SurfaceTextureAvailableEventArgs e)
            {
                OnSurfaceTextureAvailable(e.Surface , e.Width , e.Height) ;

            }

			/// <summary>
			/// Only logs and raises SurfaceDestroyed synchronously; the shared state and this
			/// instance's view subscriptions stay until Destroy.
			/// </summary>
			public void Disconnect()
			{
                lock (m_data.m_lock)
                {
                    LogInfo("===================== ");
                    LogInfo("===================== SingletonTextureViewProvider.Disconnect ID={0}", AAID);
                    LogInfo("===================== ");
                }
                if(SurfaceDestroyed != null)
                {
                    SurfaceDestroyed(this);
                }			
			}

			/// <summary>
			/// Reports true whatever Connect or Disconnect did.
			/// </summary>
			public bool IsConnected
			{
				get
				{
					return true;
				}
			}

			public ViewGroup Anchor
			{
				get
				{
                    return m_data.m_anchor;
				}
			}

			public View View
			{
				get
				{
                    return m_data.m_textureView;
				}
			}

			public Surface Surface
			{
				get
				{
                    return m_data.m_surface;
				}
			}
		#endregion operations (public)

			#region properties
			/// <summary>
			/// A 1x1 rect at the origin means hidden. SetRect clears m_isVisible when given exactly
			/// this rect, and OnSurfaceTextureSizeChanged reapplies it when a hidden view reports
			/// any other size.
			/// </summary>
			public static Rect2 InvisibleRect = new Rect2(0, 0, 1, 1);
			#endregion properties

			#region operations (public)

			/// <summary>
			/// This holds the size last reported to this instance by OnSurfaceTextureAvailable or
			/// OnSurfaceTextureSizeChanged. SetRect compares it with the shared size, so a surface
			/// resize forces a new layout even when the rects are unchanged.
			/// </summary>
			public int m_surfaceWidth = 0;
			public int m_surfaceHeight = 0;

            /// <summary>
            /// Skips the call when rect, clip and this instance's reported size all equal the
            /// shared values, as when the same rect is set twice with no resize in between. Invalid
            /// or zero-area rects are ignored and keep the previous layout.
            /// </summary>
            public void SetRect(Rect2 rect , Rect2 clipRect)
            {
                var old = m_data.m_rect.Size;


                bool c1 = rect == m_data.m_rect;
                bool c2 = clipRect == m_data.m_clipRect;
                bool c3 = m_surfaceWidth == m_data.m_surfaceWidth;
                bool c4 = m_surfaceHeight == m_data.m_surfaceHeight;

                if (c1 && c2 && c3 && c4)
                {
                    return;
                }

                if (!rect.IsValid || rect.HasZeroArea)
                {
                    return;
                }

                bool wasVisible = m_data.m_isVisible;

                if (rect == InvisibleRect)
                {
                    m_data.m_isVisible = false;
                }
                else
                {
                    m_data.m_isVisible = true;
                }

                LogInfo("===================== ");
                LogInfo("===================== ID={0} IsVisible={1} SetRect  old={2} new={3}", AAID, m_data.m_isVisible, m_data.m_rect, rect);
                LogInfo("===================== ID={0} IsVisible={1} clipRect old={2} new={3}", AAID, m_data.m_isVisible, m_data.m_clipRect, clipRect);
                LogInfo("===================== ID={0} IsVisible={1} size     old={2}/{3} new={4}/{5} wasVisible={6}", AAID, m_data.m_isVisible, m_data.m_surfaceWidth, m_data.m_surfaceHeight, m_surfaceWidth, m_surfaceHeight, wasVisible);
                LogInfo("===================== ok1={0} ok2={1} ok3={2} ok4={3}", c1, c2, c3, c4);
                LogInfo("===================== ");


                // A summary carried into each resize call for its log line.
                string ss = string.Format(" ID={0} wasVisible={6} IsVisible={1} old={2}/{3} new={4}/{5} RECT={7}", AAID, m_data.m_isVisible, m_data.m_surfaceWidth, m_data.m_surfaceHeight, m_surfaceWidth, m_surfaceHeight, wasVisible , rect);


                lock (m_data.m_lock)
                {
                    
                    m_data.m_rect = rect;
                    m_data.m_clipRect = clipRect;

                    m_data.m_surfaceWidth = m_surfaceWidth;
                    m_data.m_surfaceHeight = m_surfaceHeight;
                }


                // Resizes at once, then again after 250 ms and 1000 ms. The delayed passes re-read
                // the shared rects when they run, so they apply whatever was stored last.
                ResizeTextureView("D-0" + ss);

                m_surfaceViewMediumResizeTimer.TimedInvoke(250, () =>
                {
                    ResizeTextureView("D-250" + ss);
                });

                m_surfaceViewSlowResizeTimer.TimedInvoke(1000, () =>
                {
                    ResizeTextureView("D-1000" + ss);
                });
  
            }
            LastActionDispatcherTimer m_surfaceViewMediumResizeTimer = new LastActionDispatcherTimer();
            LastActionDispatcherTimer m_surfaceViewSlowResizeTimer = new LastActionDispatcherTimer();
            /// <summary>
            /// Lays the view out over the clip rect in the anchor and sets its content transform.
            /// The content is scaled by rect size over clip size, then shifted by rect origin minus
            /// clip origin. Example: rect at (0,0) with size 800x600 and clip at (100,50) with size
            /// 400x300 give scale 2x2, shift (-100,-50) and layout (100,50)-(500,350). Content
            /// point (0,0) lands at view position (-100,-50), which is anchor position (0,0), the
            /// rect's corner.
            /// </summary>
            void ResizeTextureView(string infoForDebugging)
            {
                lock (m_data.m_lock)
                {
                    if (m_data.m_textureView != null)
                    {
                        var r = m_data.m_rect;
                    
                        var cr = m_data.m_clipRect;

                        var w = (int)cr.Width;
                        var h = (int)cr.Height;

                        var x = (int)cr.P00.X;
                        var y = (int)cr.P00.Y;


                        Vector2 p = cr.P00;
                        Vector2 r2 = r.P00;
                    
                        Android.Graphics.Matrix mt = new Android.Graphics.Matrix();
                        mt.SetTranslate((float)(r2.X - p.X) / 1f, (float)(r2.Y - p.Y) / 1f);

                        Android.Graphics.Matrix ms = new Android.Graphics.Matrix();
                        float sx = (float)(r.Width / cr.Width);
                        float sy = (float)(r.Height / cr.Height);
                        ms.SetScale((float)(r.Width / cr.Width), (float)(r.Height / cr.Height));

                        Android.Graphics.Matrix m = new Android.Graphics.Matrix();
                        // PostConcat in this order applies the scale first and the translation
                        // second.
                        m.PostConcat(ms);
                        m.PostConcat(mt);

                        LogInfo("===================== RESIZE: ID={4} {0}x{1}  s=({2},{3}) caller={5}", w, h, sx, sy, AAID, infoForDebugging);
                        m_data.m_textureView.SetTransform(m);
                        m_data.m_textureView.Layout(x, y, x + w, y + h);



                        // Invalidate is called directly on the dispatcher's thread, and
                        // PostInvalidate from any other thread.
                        if (ExtendedDispatcher.Dispatcher.CheckAccess())
                        {
                            m_data.m_textureView.Invalidate();
                        }
                        else
                        {
                            m_data.m_textureView.PostInvalidate();
                        }
                    }
                }
            }

            /// <summary>
            /// Walks up n parents and returns null as soon as a parent is not a View.
            /// </summary>
            View GetParent(View view, int n)
            {
                View c = view;
                for (int i = 0; i < n; i++)
                {
                    c = c.Parent as View;
                    if (c == null)
                    {
                        break;
                    }
                }

                return c;
            }
            /// <summary>
            /// Logs the view tree recursively, indenting three spaces per level.
            /// </summary>
            void DumpTree(View view, int level)
            {
                string pad = "";
                for (int i = 0; i < level; i++)
                    pad += "   ";
                LogInfo(pad + view.ToString());

                if (view is ViewGroup)
                {
                    var g = view as ViewGroup;
                    for (var i = 0; i < g.ChildCount; i++)
                    {
                        View v = g.GetChildAt(i);
                        DumpTree(v, level + 1);
                    }
                }
            }
			#endregion operations (public)

			#region IDisposable implementation
			/// <summary>
			/// Empty: the shared view and Surface are released by Destroy.
			/// </summary>
			public void Dispose()
            {
            }
			#endregion // IDisposable implementation

            #region implementation (public)
            /// <summary>
            /// Stores width and height as this instance's reported size for SetRect's change check.
            /// </summary>
            public void OnSurfaceTextureAvailable(Android.Graphics.SurfaceTexture surfaceTexture, int width, int height)
            {
                LogInfo("===================== ");
                LogInfo("===================== ID={0} IsVisible={1} ID=OnSurfaceTextureAvailable new={2}  {3}x{4}", AAID, m_data.m_isVisible, surfaceTexture, width, height);
                LogInfo("===================== ");
                m_surfaceWidth = width;
                m_surfaceHeight = height;

                // A Surface is built only when the texture instance changes, so the instances
                // listening to the shared view get the one Surface, and each raises SurfaceCreated.
                if (surfaceTexture != m_data.m_surfaceTexture)
                {
                    m_data.m_surfaceTexture = surfaceTexture;
                    m_data.m_surface = new Surface(m_data.m_surfaceTexture);
                }

                if (SurfaceCreated != null)
                {
                    SurfaceCreated(this);
                }
            }

            /// <summary>
            /// Handlers run while the Surface is still unreleased. Afterwards the stored texture is
            /// cleared, so the next available texture always counts as new. The true result is
            /// discarded by the view handler.
            /// </summary>
            public bool OnSurfaceTextureDestroyed(Android.Graphics.SurfaceTexture surfaceTexture)
            {
                LogInfo("===================== ");
                LogInfo("===================== ID={0} IsVisible={1} OnSurfaceTextureDestroyed new={2}", AAID, m_data.m_isVisible, surfaceTexture);
                LogInfo("===================== ");
                if (SurfaceDestroyed != null)
                {
                    SurfaceDestroyed(this);
                }
                lock (m_data.m_lock)
                {
                    if (m_data.m_surface != null)
                    {
                        m_data.m_surface.Release();
                        m_data.m_surface = null;
                    }
                    m_data.m_surfaceTexture = null;
                }
                return true;
            }


            public void OnSurfaceTextureSizeChanged(SurfaceTexture surfaceTexture, int width, int height)
            {
                LogInfo("===================== ");
                LogInfo("===================== ID={3} IsVisible={4} OnSurfaceTextureSizeChanged new={0}  {1}x{2}", surfaceTexture, width, height , AAID , m_data.m_isVisible);
                LogInfo("===================== ");

                m_surfaceWidth = width;
                m_surfaceHeight = height;


                // A hidden view is kept at 1x1. If another size arrives, a dispatched check resets
                // the shared rects and sizes, unless the view was shown again in the meantime, and
                // then reapplies InvisibleRect.
                if(!m_data.m_isVisible)
                {
                    if(width != 1 || height != 1)
                    {
                        LogInfo("========WRONG SIZE FOR INVISIBLE TEXTURE DETECTED ID={3} IsVisible={4} OnSurfaceTextureSizeChanged new={0}  {1}x{2}", surfaceTexture, width, height, AAID, m_data.m_isVisible);
                        ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
                        {
                            lock (m_data.m_lock)
                            {
                                if (m_data.m_isVisible)
                                {
                                    LogInfo("========RESTORING SIZE NOT REQUIRED ID={3} IsVisible={4} OnSurfaceTextureSizeChanged new={0}  {1}x{2}", surfaceTexture, width, height, AAID, m_data.m_isVisible);
                                    return;
                                }
                                LogInfo("========RESTORING SIZE FOR INVISIBLE TEXTURE ID={3} IsVisible={4} OnSurfaceTextureSizeChanged new={0}  {1}x{2}", surfaceTexture, width, height, AAID, m_data.m_isVisible);
                                // Invalid rects and zero sizes make SetRect's equality check fail,
                                // so it cannot skip the re-layout.
                                m_data.m_rect = Rect2.Invalid();
                                m_data.m_clipRect = Rect2.Invalid();
                                m_data.m_surfaceWidth = 0;
                                m_data.m_surfaceHeight = 0;
                            }
                            SetRect(InvisibleRect, InvisibleRect);
                        });
                    }
                }

               
                if (SurfaceChanged != null)
                {
                    SurfaceChanged(this);
                }
            }

            /// <summary>
            /// Raises SurfaceChanged only when the updated texture differs from the stored one;
            /// ordinary frame updates on the known texture raise nothing.
            /// </summary>
            public void OnSurfaceTextureUpdated(Android.Graphics.SurfaceTexture surfaceTexture)
            {
                if (surfaceTexture != m_data.m_surfaceTexture)
                {
                    LogInfo("===================== ");

                    LogInfo("===================== ID={0} IsVisible={1} OnSurfaceTextureUpdated new={2} old={3}", AAID, m_data.m_isVisible, surfaceTexture, m_data.m_surfaceTexture);
                    LogInfo("===================== ");
                    if (SurfaceChanged != null)
                    {
                        SurfaceChanged(this);
                    }
                }
            }
            #endregion implementation (public)

            /// <summary>
            /// Formats with string.Format before passing the text to Logger.LogInfo.
            /// </summary>
            private void LogInfo(string format, params object[] args)
            {
                Logger.LogInfo(string.Format(format, args));
            }
        }
}
