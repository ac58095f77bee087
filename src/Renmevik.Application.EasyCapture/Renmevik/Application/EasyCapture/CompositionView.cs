/*
 * An Android frame view that links a video player view model to a composition container child. It
 * hands that container to the view model and keeps the view model's view-box viewport equal to
 * pixel sizes. It passes zoom and pan gestures to the view-box manager and tracks whether the
 * current scene is portrait or landscape. InitializeLate must run before VideoPlayerViewModel is
 * assigned and before RegisterUIEventHandlers, because both use the container it looks up. The
 * viewport is set from two places: this view's own size when a view model is attached, and the
 * container's size on each layout change.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using Renmevik.Component.Media;
using Renmevik.Math;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Media;
using Renmevik.Common;
using Renmevik.Library.Base;

namespace Renmevik.Application.EasyCapture
{
	public class CompositionView : FrameLayout
	{
		public CompositionView(Context context) : base(context)
		{
			Initialize();
		}

		public CompositionView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public CompositionView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		/// <summary>
		/// Runtime constructor used when wrapping an existing Java object; it skips Initialize,
		/// unlike the other three.
		/// </summary>
		protected CompositionView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void Initialize()
		{
		}

		/// <summary>
		/// Looks the children up by id in this view's hierarchy, so it can only run once they
		/// exist. Either field stays null if no view with that id is found.
		/// </summary>
		public void InitializeLate(int compositionContainerId, int drawingViewId)
		{
			m_compositionContainer = FindViewById<CompositionContainer>(compositionContainerId);
			m_drawingView = FindViewById<DrawingView>(drawingViewId);
		}

		public IVideoPlayerViewModel VideoPlayerViewModel
		{
			private get
			{
				return m_videoPlayerViewModel;
			}
			set
			{
				// Detaching the old model first unsubscribes it and clears its container, so the
				// previous model no longer holds this view's container.
				if (m_videoPlayerViewModel != null)
				{
					m_videoPlayerViewModel.PropertyChanged -= VideoPlayerViewModel_PropertyChanged;

					m_videoPlayerViewModel.CompositionContainer = null;
				}

				m_videoPlayerViewModel = value;

				if (m_videoPlayerViewModel != null)
				{
					m_videoPlayerViewModel.PropertyChanged += VideoPlayerViewModel_PropertyChanged;

					// The container is handed over before the viewport push. If this view has not
					// been laid out yet, UpdateViewPort does nothing, and the layout-change
					// handler supplies the size later.
					m_videoPlayerViewModel.CompositionContainer = m_compositionContainer;
					UpdateViewPort();
				}
			}
		}

		public Renmevik.Component.Media.StretchMode? StretchMode
		{
			get
			{
				return m_stretchMode;
			}
			set
			{
				m_stretchMode = value;
				UpdateAspectRatio();
			}
		}

		/// <summary>
		/// Calls must come in matching true/false pairs, because .NET events accept the same
		/// handler twice. Does nothing if InitializeLate found no container.
		/// </summary>
		public void RegisterUIEventHandlers(bool register)
		{
			if (m_compositionContainer != null)
			{
				if (register)
				{
					m_compositionContainer.LayoutChange += CompositionContainer_LayoutChange;
				}
				else
				{
					m_compositionContainer.LayoutChange -= CompositionContainer_LayoutChange;
				}
			}
		}

		public void UpdateViewPort()
		{
			if (m_videoPlayerViewModel == null)
			{
				return;
			}

			// Before the first layout both sizes are 0, and an empty viewport is never pushed. A
			// 1080x607 view yields Rect2(0, 0, 1080, 607).
			if (Width == 0 || Height == 0)
			{
				return;
			}

			m_videoPlayerViewModel.ViewBoxManager.ViewPort = new Rect2(0, 0, Width, Height);
		}

		public void BeginZoom()
		{
			if (m_videoPlayerViewModel == null)
			{
				return;
			}

			m_videoPlayerViewModel.ViewBoxManager.BeginViewBoxConstraintMode(ViewBoxConstraintMode.Zoom);
		}

		public void EndZoom()
		{
			if (m_videoPlayerViewModel == null)
			{
				return;
			}

			m_videoPlayerViewModel.ViewBoxManager.EndViewBoxConstraintMode(ViewBoxConstraintMode.Zoom);
		}

		public void BeginShift()
		{
			if (m_videoPlayerViewModel == null)
			{
				return;
			}

			m_videoPlayerViewModel.ViewBoxManager.BeginViewBoxConstraintMode(ViewBoxConstraintMode.Zoom);
		}

		public void EndShift()
		{
			if (m_videoPlayerViewModel == null)
			{
				return;
			}

			m_videoPlayerViewModel.ViewBoxManager.EndViewBoxConstraintMode(ViewBoxConstraintMode.Zoom);
		}

		public void Zoom(Vector2 centerInViewSpace, double relativeZoomFactor)
		{
			if (m_videoPlayerViewModel == null)
			{
				return;
			}

			m_videoPlayerViewModel.ViewBoxManager.Zoom(centerInViewSpace, relativeZoomFactor, false);
		}

		public void Shift(Vector2 deltaInViewSpace)
		{
			if (m_videoPlayerViewModel == null)
			{
				return;
			}

			// The drag delta is scaled by the negated zoom factor before shifting. For example,
			// (10, 0) at ZoomFactor 2 becomes (-20, 0).
			deltaInViewSpace *= m_videoPlayerViewModel.ViewBoxManager.ZoomFactor * -1;
			m_videoPlayerViewModel.ViewBoxManager.Shift(deltaInViewSpace, false);
		}

		public void ToggleZoom100And200(Vector2 centerInViewSpace)
		{
			if (m_videoPlayerViewModel == null)
			{
				return;
			}

			// At or below factor 1 it zooms to 2 around the touched point. Otherwise it returns to
			// 1, centred on ViewBox0's centre rather than on the touch.
			if (m_videoPlayerViewModel.ViewBoxManager.ZoomFactor <= 1)
			{
				m_videoPlayerViewModel.ViewBoxManager.SetZoom(centerInViewSpace, 2, false);
			}
			else
			{
				m_videoPlayerViewModel.ViewBoxManager.SetZoom(m_videoPlayerViewModel.ViewBoxManager.ViewBox0.Center, 1, true);
			}
		}

		private void UpdateVideoOrientation()
		{
			if (m_videoPlayerViewModel == null)
			{
				return;
			}

			// If the current section is not a scene item, the stored orientation is left as it
			// was.
			var sceneItem = m_videoPlayerViewModel.CurrentSection as IPresenterItemScene;
			if (sceneItem == null)
			{
				return;
			}
			MediaProperties mediaProperties = sceneItem.MediaProperties;
			// Magnitudes are compared, so a sign on either size does not matter. 1920x1080 gives
			// Landscape; a square 1080x1080 gives Portrait.
			if (global::System.Math.Abs(mediaProperties.Width) <= global::System.Math.Abs(mediaProperties.Height))
			{
				m_videoOrientation = VideoOrientationEnum.Portrait;
			}
			else
			{
				m_videoOrientation = VideoOrientationEnum.Landscape;
			}

			UpdateAspectRatio();
		}

		private void UpdateAspectRatio()
		{
		}

		#region UI event handlers

		private void VideoPlayerViewModel_PropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only a "Document" change re-derives the orientation. Other properties are ignored
			// here.
			if (BindableObject.IsProperty(sender, e, "Document"))
			{
				UpdateVideoOrientation();
			}
		}

		private void CompositionContainer_LayoutChange(object sender, LayoutChangeEventArgs e)
		{
			// Unlike UpdateViewPort, this uses the container's size, not this view's, and it also
			// guards against a missing view-box manager.
			if (m_videoPlayerViewModel == null || m_videoPlayerViewModel.ViewBoxManager == null || m_compositionContainer == null)
			{
				return;
			}

			if (m_compositionContainer.Width == 0 || m_compositionContainer.Height == 0)
			{
				return;
			}

			m_videoPlayerViewModel.ViewBoxManager.ViewPort = new Rect2(0, 0, m_compositionContainer.Width, m_compositionContainer.Height);
		}

		#endregion UI event handlers

		#region Fields

		private IVideoPlayerViewModel m_videoPlayerViewModel;

		CompositionContainer m_compositionContainer;
		DrawingView m_drawingView;

		StretchMode? m_stretchMode;
		/// <summary>
		/// Stays Portrait until a scene item with wider-than-tall media is seen.
		/// </summary>
		VideoOrientationEnum m_videoOrientation = VideoOrientationEnum.Portrait;
		#endregion
	}
}
