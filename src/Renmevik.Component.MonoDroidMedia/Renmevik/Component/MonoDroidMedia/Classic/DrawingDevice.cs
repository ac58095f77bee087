/*
 * Implements the abstract drawing-device and visual-object-factory interfaces on top of Android
 * views. DrawingDevice keeps a tree of visual objects under a lazily created root group, creates
 * image, video and video-composition objects, and renders each frame onto a canvas locked from a
 * drawing view that it adds to the composition container. A frame runs BeginDrawing, then nested
 * PushTransform/PopTransform and PushClipping/PopClipping around Draw* calls, then EndDrawing. The
 * matrix, scale and clip stacks track accumulated transforms in container coordinates, because
 * video elements are separate views positioned from those values rather than drawn on the canvas.
 * GroupDrawable keeps child drawables with z-orders, and VideoDrawable turns visibility changes
 * into rectangle updates on a video element.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Android;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Android.Util;

using Renmevik.Common;
using Renmevik.Math;

using Renmevik.Model;
using Renmevik.Model.Drawing;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Matrix = Android.Graphics.Matrix;
using Color = Android.Graphics.Color;

namespace Renmevik.Component.MonoDroidMedia.Classic
{
	/// <summary>
	/// Frame state is shared between BeginDrawing and EndDrawing through m_canvas, m_drawingCanvas
	/// and the three stacks, so calls for one frame must stay on one sequence and be balanced.
	/// </summary>
	public class DrawingDevice : Renmevik.Common.DisposableObject, Renmevik.Component.MediaCore.IDrawingDevice, Renmevik.Component.MediaCore.IVisualObjectFactory
	{
		public DrawingDevice(
			ICompositionView compositionView, 
			VideoPlayerType videoPlayerType, 
			VideoSurfaceType videoSurfaceType)
		{
			m_compositionView = compositionView;
			m_videoPlayerType = videoPlayerType;
			m_videoSurfaceType = videoSurfaceType;

			// The basic player is forced onto a SurfaceView whatever surface type was requested;
			// this also decides which drawing view CreateDrawingView builds.
			if (m_videoPlayerType == VideoPlayerType.BasicVideoPlayer)
			{
				m_videoSurfaceType = VideoSurfaceType.SurfaceView;
			}

			m_matrixStack = new Stack<Matrix3>();
			m_scaleStack = new Stack<double>();
			m_clipStack = new Stack<Rect2>();
		}

		#region IDrawingDevice
		/// <summary>
		/// Created on first access and cleared by DestroyRootVisualObject, so the next access after
		/// removing the root yields a fresh group.
		/// </summary>
		public IGroupVisualObject RootVisualObject
		{
			get 
			{ 
				if (m_rootVisualObject == null)
				{
					m_rootVisualObject = new GroupVisualObject("RootVisualObject");
				}
				return m_rootVisualObject; 
			}
		}

		/// <summary>
		/// The parent must be a GroupVisualObject or an ArgumentException is thrown; children that
		/// are not IVisualObjectInternal are ignored. The child's parent link is set even when the
		/// parent has no GroupDrawable yet.
		/// </summary>
		public void AddVisualObjectToParent(IVisualObject visualObjectToAdd, IGroupVisualObject parent)
		{
			var parentVisualObject = parent as GroupVisualObject;
			if (parentVisualObject == null)
			{
				throw new ArgumentException("Invalid parent argument in DrawingDevice::AddVisualObjectToParent");
			}

			var visualObjectInternal = visualObjectToAdd as IVisualObjectInternal;
			if (visualObjectInternal == null)
			{
				return;
			}
			visualObjectInternal.ParentVisualObject = parentVisualObject;
			var groupDrawable = parentVisualObject.GroupDrawable;
			if (groupDrawable != null)
			{
				var drawable = visualObjectInternal.Drawable;
				if (drawable != null)
				{
					// GroupDrawable.AddDrawable ignores a drawable it already holds, so adding the
					// same child twice keeps its first z-order.
					groupDrawable.AddDrawable (drawable, visualObjectToAdd.ZOrder);
				}
			}
			else
			{
				try {
					throw new ArgumentException("Invalid parent argument in DrawingDevice::AddVisualObjectToParent");
				} catch (Exception) { }
			}

			// Video children are anchored to the container view. Dropping the drawing surface
			// makes the next BeginDrawing create and append a new one after the video view; while
			// a canvas is locked, the drop is deferred to EndDrawing.
			var videoVisualObjectInternal = visualObjectToAdd as IVideoVisualObjectInternal;
			if (videoVisualObjectInternal != null)
			{
				var videoElement = videoVisualObjectInternal.VideoElement;
				if (videoElement == null)
				{
					throw new ArgumentException("Invalid child argument in DrawingDevice::AddVisualObjectToParent. Video object is not initialized correctly");
				}
				videoElement.Anchor = CompositionContainer;
				DestroyDrawingSurface(); // avoid having movie behind drawing surface
			}
		}

		/// <summary>
		/// The parent is taken from the child's own link, not from the parent argument. Removing
		/// the root drops the root and the drawing surface. If the linked parent has no
		/// GroupDrawable, the link is left in place.
		/// </summary>
		public void RemoveVisualObjectFromParent(IVisualObject visualObjectToRemove, IGroupVisualObject parent)
		{
			if (visualObjectToRemove == null)
			{
				return;
			}
			if (visualObjectToRemove == m_rootVisualObject)
			{
				DestroyRootVisualObject();
				return;
			}

			IVisualObjectInternal internalObject = visualObjectToRemove as IVisualObjectInternal;
			if (internalObject == null)
			{
				return;
			}
			var parentVisualObject = internalObject.ParentVisualObject;
			if (parentVisualObject != null)
			{
				var groupDrawable = parentVisualObject.GroupDrawable;
				if (groupDrawable != null)
				{
					groupDrawable.RemoveDrawable(internalObject.Drawable);
					internalObject.ParentVisualObject = null;
					return;
				}
			}
			else
			{
				try {
					throw new Exception("Invalid parentVisualObject in DrawingDevice::RemoveVisualObjectFromParent");
				} catch (Exception) { }
			}
			return;
		}

		/// <summary>
		/// Membership is checked through the parent's GroupDrawable, matched by the child's
		/// drawable.
		/// </summary>
		public bool IsVisualObjectAddedToParent(IVisualObject visualObject, IGroupVisualObject parent)
		{
			if (visualObject == null || parent == null)
			{
				return false;
			}
			var visualObjectInternal = visualObject as IVisualObjectInternal;
			if (visualObjectInternal == null)
			{
				return true; // Warning: temp solution to have it work with video player opengl
			}
			var groupVisualObject = parent as GroupVisualObject;
			if (groupVisualObject == null)
			{
				return false;
			}
			var groupDrawable = groupVisualObject.GroupDrawable;
			if (groupDrawable == null)
			{
				return false;
			}
			return groupDrawable.ContainsDrawable(visualObjectInternal.Drawable);
		}

		/// <summary>
		/// Returns false only when there is no composition view or container. When view creation is
		/// postponed because the container has zero size, identity entries are pushed and true is
		/// returned without a canvas, so every Draw* call becomes a no-op for that frame.
		/// </summary>
		public bool BeginDrawing()
		{
			if (m_compositionView == null || m_compositionView.CompositionContainer == null)
			{
				return false;
			}

			if (m_drawingView == null)
			{
				CreateDrawingView();
			}

			if (m_compositionView == null || m_drawingView == null)
			{
				m_scaleStack.Clear();
				m_matrixStack.Clear();
				m_scaleStack.Push(1);
				m_matrixStack.Push(Matrix3.Identity());
				return true; 
			}

			// Stacks are rebuilt each frame, so an unbalanced previous frame cannot leak entries
			// into this one.
			m_scaleStack.Clear();
			m_matrixStack.Clear();

			m_drawingView.FixZOrder();

			if (m_canvas == null)
			{
				m_canvas = m_drawingView.LockCanvas();
			}
			m_drawingCanvas = new DrawingCanvas(m_canvas);

			if (m_canvas != null)
			{
				// Clearing with PorterDuff Clear erases the previous frame to full transparency;
				// the Save here is undone by the Restore in EndDrawing.
				m_canvas.DrawColor(new Color(0), PorterDuff.Mode.Clear);
				m_canvas.Save();
			}


			var viewBoxManager = m_compositionView.ViewBoxManager;
			if (viewBoxManager != null && m_rootVisualObject != null)
			{
				var viewBox = viewBoxManager.ViewBox;
				var viewPort = viewBoxManager.ViewPort;
				if (viewBox.IsValid && viewPort.IsValid &&
					viewBox.Width != 0 && viewBox.Height != 0)
				{
					// Maps the view box onto the viewport with row vectors, so the view-box origin
					// is subtracted first, then the scale applied, then the viewport origin added.
					// Example: viewBox (100,0)-(2020,1080), viewPort (10,20)-(970,560) gives scale
					// 0.5, and point (100,0) maps to (10,20). Only scaleX is pushed as the text
					// scale.
					var scaleX = viewPort.Width / viewBox.Width;
					var scaleY = viewPort.Height / viewBox.Height;

					var translateViewPortCenter = Matrix3.Translate(viewPort[0]);
					var scale = Matrix3.Scale(scaleX, scaleY);

					var m = Matrix3.Translate(-viewBox[0]) * scale * translateViewPortCenter;

					if (m_canvas != null)
					{
						var matrix = Matrix3ToMatrix(m);
						m_canvas.Concat(matrix);
					}
					m_scaleStack.Push(scaleX);

					m_matrixStack.Push(m);
					return true;
				}
			}

			m_scaleStack.Push(1);
			m_matrixStack.Push(Matrix3.Identity());

			return true;
		}

		/// <summary>
		/// When no canvas was locked, only the drawing canvas is released; the stacks are left for
		/// the next BeginDrawing to clear.
		/// </summary>
		public void EndDrawing()
		{
			if (m_compositionView == null || m_compositionView.CompositionContainer == null)
			{
				return;
			}

			if (m_canvas == null)
			{
				if (m_drawingCanvas != null) 
				{
					m_drawingCanvas.Destroy();
					m_drawingCanvas = null;
				}
				return;
			}
			m_canvas.Restore();
			if (m_drawingView != null)
			{
				m_drawingView.UnlockCanvasAndPost (m_canvas);
			}

			// Exactly the entry pushed by BeginDrawing must remain; any unmatched PushTransform
			// makes this throw.
			if (m_scaleStack.Count == 1)
			{
				m_scaleStack.Pop();
				m_matrixStack.Pop();
			}
			else
			{
				throw new Exception();
			}

			m_drawingCanvas.Destroy();
			m_drawingCanvas = null;

			m_canvas = null;
			// Performs a surface destruction requested while the canvas was locked.
			if (m_pendingDestroyDrawingSurface)
			{
				m_pendingDestroyDrawingSurface = false;
				DestroyDrawingSurface();
			}
		}

		/// <summary>
		/// The tracked matrix is the local transform times the parent's, since points are row
		/// vectors and the local transform must act first. The canvas gets only the local transform
		/// because it already holds the parent's. Scale uses just element [0,0]: with a parent
		/// scale of 0.5 and a local [0,0] of 2, the pushed scale is 1.0.
		/// </summary>
		public void PushTransform(IGroupVisualObject groupVisualObject, Matrix3 transform)
		{
			var isIdentity = (transform == Matrix3.Identity());
			double scaleX = transform[0, 0];

			double actualScaleX = scaleX;
			if (m_scaleStack.Count > 0)
			{
				actualScaleX = scaleX * m_scaleStack.Peek();
			}

			Matrix3 actualTransform;
			if (m_matrixStack.Count > 0)
			{
				var lastTransformPeeked = m_matrixStack.Peek();
				actualTransform = isIdentity ? lastTransformPeeked : transform * lastTransformPeeked;
			}
			else
			{
				actualTransform = transform;
			}

			m_scaleStack.Push(actualScaleX);
			m_matrixStack.Push(actualTransform);

			if (m_canvas != null)
			{
				m_canvas.Save();
				var matrix = Matrix3ToMatrix(transform);
				m_canvas.Concat(matrix);
			}
		}

		/// <summary>
		/// Must pair with PushTransform; Stack.Pop throws InvalidOperationException on an empty
		/// stack, and the canvas Restore undoes the matching Save.
		/// </summary>
		public void PopTransform(IGroupVisualObject groupVisualObject)
		{
			m_scaleStack.Pop();
			m_matrixStack.Pop();
			if (m_canvas != null)
			{
				m_canvas.Restore();
			}
		}

		/// <summary>
		/// The stored clip has its corners mapped through the current matrix into container
		/// coordinates for video views. The canvas clip uses the untransformed viewport because the
		/// canvas matrix already applies the transform. Clips must nest with transforms, as each
		/// pop restores the latest canvas save.
		/// </summary>
		public void PushClipping(IGroupVisualObject groupVisualObject, Rect2 clipViewPort, Rect2 clipViewBox)
		{
			Vector2 v0 = clipViewPort[0];
			Vector2 v1 = clipViewPort[1];
			var matrix = m_matrixStack.Peek();
			Vector2 actualP0 =  v0 * matrix;
			Vector2 actualP1 =  v1 * matrix;

			Rect2 clipping = new Rect2(actualP0, actualP1);
			m_clipStack.Push(clipping);

			if (m_canvas != null)
			{
				var rect = clipViewPort;

				m_canvas.Save(SaveFlags.Clip);
				m_canvas.ClipRect((float) rect.P00.X, (float) rect.P00.Y, (float) rect.P11.X, (float) rect.P11.Y);
			}
		}

		public void PopClipping(IGroupVisualObject groupVisualObject)
		{
			if (m_canvas != null)
			{
				m_canvas.Restore();
			}
			m_clipStack.Pop();
		}

		public void BeginDrawGroup(IGroupVisualObject groupVisualObject)
		{
		}

		public void EndDrawGroup(IGroupVisualObject groupVisualObject)
		{
		}

		/// <summary>
		/// Gives the composition its time range, the viewport and view box, and the accumulated
		/// matrix, so it can lay out its tracks in container coordinates; ViewBoxManager is used
		/// without a null check here.
		/// </summary>
		public void BeginDrawVideoComposition(
			IVideoCompositionVisualObject videoCompositionVisualObject, 
			long start, long end, Rect2 destRect)
		{
			var videoCompositionVisualObjectInternal = videoCompositionVisualObject as VideoCompositionVisualObject;
			ShowVisualObject(videoCompositionVisualObjectInternal, true);

			var viewBoxManager = m_compositionView.ViewBoxManager;
			var viewBox = viewBoxManager.ViewBox;
			var viewPort = viewBoxManager.ViewPort;

			var videoComposition = videoCompositionVisualObject.VideoElementComposition;
			if (videoComposition != null)
			{
				videoComposition.BeginFrame();
				videoComposition.SetCompositionRange(start, end);
				var matrix = m_matrixStack.Peek();
				videoComposition.SetCompositionRect(viewPort, viewBox, destRect, matrix);
			}
		}

		/// <summary>
		/// Closes the frame opened by BeginFrame in BeginDrawVideoComposition.
		/// </summary>
		public void EndDrawVideoComposition(IVideoCompositionVisualObject videoCompositionVisualObject)
		{
			var videoComposition = videoCompositionVisualObject.VideoElementComposition;
			if (videoComposition != null)
			{
				videoComposition.EndFrame();
			}
		}

		/// <summary>
		/// Requires an active canvas and a drawable. The drawable is re-added to its parent group
		/// if absent, then bounded to the destination rectangle with coordinates truncated to int
		/// in the canvas's current local space.
		/// </summary>
		public void DrawImage(
			IImageVisualObject imageVisualObject, Rect2 srcRect, Rect2 destRect)
		{
			var canvas = m_canvas;
			if (canvas == null)
			{
				return;
			}

			var imageVisualObjectInternal = imageVisualObject as IVisualObjectInternal;

			var drawable = imageVisualObjectInternal.Drawable;
			if (drawable == null)
			{
				return;
			}

			var parentVisualObject = imageVisualObjectInternal.ParentVisualObject;
			if (parentVisualObject != null)
			{
				var groupDrawable = parentVisualObject.GroupDrawable;
				if (groupDrawable != null)
				{
					if (!groupDrawable.ContainsDrawable(drawable))
					{
						groupDrawable.AddDrawable(drawable, imageVisualObject.ZOrder);
					}
				}
			}

			int borderThickness = 0;
			drawable.SetBounds(
				(int) destRect[0].X + borderThickness, 
				(int) destRect[0].Y + borderThickness,
				(int) destRect[1].X - borderThickness,
				(int) destRect[1].Y - borderThickness);
			drawable.SetVisible(true, false);
			drawable.Draw(canvas);
		}

		/// <summary>
		/// Track objects forward range, destination, current clip and matrix to their composition;
		/// every other object must be a VideoVisualObject or false is returned. Video views are not
		/// canvas content, so the destination corners go through the current matrix: with scale
		/// 0.5, (0,0)-(200,100) becomes (0,0)-(100,50). Without a clip, the view rectangle itself
		/// is the clip.
		/// </summary>
		public bool DrawVideo(
			IVideoVisualObject videoVisualObject, 
			long start, long end, long position, Rect2 srcRect, Rect2 destRect)
		{
			var videoTrackVisualObject = videoVisualObject as VideoTrackVisualObject;
			var videoVisualObjectInternal = videoVisualObject as VideoVisualObject;
			if (videoTrackVisualObject != null)
			{
				var videoComposition = videoTrackVisualObject.VideoElementComposition;

				if (videoComposition != null)
				{
					var trackMatrix = m_matrixStack.Peek();
					var clipping = new Rect2(false);
					if (m_clipStack.Count > 0)
					{
						clipping = m_clipStack.Peek();
					}
					videoComposition.SetTrackRange(videoVisualObject.Id, start, end);
					videoComposition.SetTrackRect(videoVisualObject.Id, destRect, clipping, trackMatrix);
				}
			}
			else if (videoVisualObjectInternal == null)
			{
				return false;
			}

			// add clipping info

			Vector2 p0 = destRect[0];
			Vector2 p1 = destRect[1];
			Matrix3 matrix = m_matrixStack.Peek();
			Vector2 actualP0 =  p0 * matrix;
			Vector2 actualP1 =  p1 * matrix;

			Rect2 viewRect = new Rect2(actualP0, actualP1);

			Rect2 clippingRect = viewRect;
			if (m_clipStack.Count > 0)
			{
				clippingRect = m_clipStack.Peek();
			}

			bool unloaded = false;

			var videoVisualObjectInternal2 = videoVisualObject as IVideoVisualObjectInternal;
			if (videoVisualObjectInternal2 != null && videoVisualObjectInternal2.VideoElement != null)
			{
				var videoElement = videoVisualObjectInternal2.VideoElement;
				videoElement.SetRect(viewRect, clippingRect);

				var view = videoElement.VideoView;
				if (view != null && videoVisualObjectInternal2.ParentVisualObject != null)
				{
					// The view sits at the parent's z-order minus 10 in Z translation; a parent
					// z-order of 1 gives -9.
					int visualObjectZOrder = videoVisualObjectInternal2.ParentVisualObject.ZOrder;
					float zChildZOrder = -10 + visualObjectZOrder;
					view.TranslationZ = zChildZOrder;
				}

				// The result reports the element's IsReady state; false when there is no element.
				unloaded = videoElement.IsReady;
			}
			return unloaded;
		}

		public void DrawLiveVideo(
			ILiveVideoVisualObject liveVideoVisualObject,
			Rect2 srcRect,
			Rect2 destRect,
			VideoOrientation orientation)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Shape drawing, like the methods below, goes to the per-frame DrawingCanvas and does
		/// nothing outside BeginDrawing/EndDrawing or when no canvas was locked.
		/// </summary>
		public void DrawLine(
			IShapeVisualObject shapeVisualObject,
			Vector2 p0,
			Vector2 p1,
			LineAttribute lineAttribute)
		{
			if (m_drawingCanvas == null)
			{
				return;
			}

			m_drawingCanvas.DrawLine(p0, p1, lineAttribute);
		}

		public void DrawRectangle(
			IShapeVisualObject shapeVisualObject,
			Rect2 rect,
			LineAttribute lineAttribute,
			FillAttribute fillAttribute)
		{
			if (m_drawingCanvas == null)
			{
				return;
			}

			m_drawingCanvas.DrawRectangle(rect, lineAttribute, fillAttribute);
		}

		public void DrawEllipse(
			IShapeVisualObject shapeVisualObject,
			Vector2 center,
			double radiusX,
			double radiusY,
			LineAttribute lineAttribute,
			FillAttribute fillAttribute)
		{
			if (m_drawingCanvas == null)
			{
				return;
			}

			m_drawingCanvas.DrawEllipse(center, radiusX, radiusY, lineAttribute, fillAttribute);
		}

		public void DrawArc(
			IShapeVisualObject shapeVisualObject,
			Vector2 center,
			double radius,
			double startAngle,
			double endAngle,
			LineAttribute lineAttribute,
			FillAttribute fillAttribute)
		{
			if (m_drawingCanvas == null)
			{
				return;
			}

			m_drawingCanvas.DrawArc(center, radius, startAngle, endAngle, lineAttribute, fillAttribute);
		}

		public void DrawPolyline(
			IShapeVisualObject shapeVisualObject,
			List<Vector2> points,
			LineAttribute lineAttribute,
			FillAttribute fillAttribute,
			bool close)
		{
			if (m_drawingCanvas == null)
			{
				return;
			}

			m_drawingCanvas.DrawPolyline(points, lineAttribute, fillAttribute, close);
		}

		/// <summary>
		/// Passes the accumulated horizontal scale from the top of the scale stack along with the
		/// text.
		/// </summary>
		public void DrawText(
			ITextVisualObject textVisualObject,
			string text,
			Vector2 p,
			Vector2 textBoxSize,
			double angle,
			TextAttribute textAttribute,
			bool editable)
		{
			if (m_drawingCanvas == null)
			{
				return;
			}

			double scale = m_scaleStack.Peek();
			m_drawingCanvas.DrawText(text, p, textBoxSize, angle, textAttribute, scale, editable);
		}

		/// <summary>
		/// Outside a frame a default-constructed descriptor is returned instead of a measurement.
		/// </summary>
		public TextRectDescriptor MeasureText(
			ITextVisualObject textVisualObject,
			string text,
			Vector2 p,
			Vector2 textBoxSize,
			double angle,
			TextAttribute textAttribute,
			bool editable)
		{
			if (m_drawingCanvas == null)
			{
				return invalidTextRectDescriptor;
			}

			double scale = m_scaleStack.Peek();
			return m_drawingCanvas.MeasureText(text, p, textBoxSize, angle, textAttribute, scale, editable);
		}
		
		/// <summary>
		/// SetVisible(false, true) on a GroupDrawable cascades to its children; on a VideoDrawable
		/// it moves the video element to the invisible rectangle.
		/// </summary>
		public void HideVisualObject(IVisualObject visualObject)
		{
			if (visualObject == null)
			{
				return;
			}
			var visualObjectInternal = visualObject as IVisualObjectInternal;
			if (visualObjectInternal == null)
			{
				return;
			}
			var drawable = visualObjectInternal.Drawable;
			if (drawable != null)
			{
				drawable.SetVisible(false, true);
			}
		}

		/// <summary>
		/// Each group gets a new GUID string as its id.
		/// </summary>
		public IGroupVisualObject CreateGroupVisualObject()
		{
			return new GroupVisualObject(RandomId());
		}

		public IShapeVisualObject CreateShapeVisualObject()
		{
			return null;
		}

		/// <summary>
		/// Null and empty paths both throw.
		/// </summary>
		public IImageVisualObject CreateImageVisualObject(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new MediaComponentException("DrawingDevice.CreateImageVisualObject: path == null");
			}

			return new ImageVisualObject(RandomId(), path);
		}

		/// <summary>
		/// The timeline object must also be an IGenericVideoTimelineObject or the cast throws
		/// InvalidCastException. After Init, each child's start and end are registered as track
		/// ranges. If Init or registration throws, the new object is disposed before the exception
		/// is rethrown.
		/// </summary>
		public IVideoCompositionVisualObject CreateVideoCompositionVisualObject(
			IVideoCompositionTimelineObject videoCompositionTimelineObject)
		{
			var genericVideoTimelineObject = 
				(IGenericVideoTimelineObject) videoCompositionTimelineObject;
			if (genericVideoTimelineObject.HasMedia)
			{
				var compositionVideoElement = new CompositionVideoElement(m_videoSurfaceType);
				var videoCompositionVisualObject = new VideoCompositionVisualObject(
					videoCompositionTimelineObject.Id,
					compositionVideoElement,
					videoCompositionTimelineObject);

				try
				{
					genericVideoTimelineObject.Init(
						compositionVideoElement,
						videoCompositionVisualObject);
					for (var i = 0; i < videoCompositionTimelineObject.ChildCount; i++)
					{
						var child = videoCompositionTimelineObject.GetChild(i);
						compositionVideoElement.SetTrackRange(child.Id, child.Start, child.End);
					}
				}
				catch (Exception)
				{
					videoCompositionVisualObject.Dispose();
					throw;
				}

				return videoCompositionVisualObject;
			}
			throw new MediaComponentException(
				"DrawingDevice.CreateVideoCompositionVisualObject: !genericVideoTimelineObject.HasMedia");
		}

		/// <summary>
		/// Track objects take their element from the parent composition's CompositionVideoElement,
		/// so that composition must already be initialised by CreateVideoCompositionVisualObject.
		/// Other objects get an element chosen by player type, or a medialess element when they
		/// have no media.
		/// </summary>
		public IVideoVisualObject CreateVideoVisualObject(IVideoTimelineObject videoTimelineObject)
		{
			if (videoTimelineObject is IVideoTrackTimelineObject)
			{
				var videoTrackTimelineObject = videoTimelineObject as IVideoTrackTimelineObject;
				var videoElementComposition = ((videoTrackTimelineObject.ParentVideoCompositionTimelineObject as IGenericVideoTimelineObject).VideoElement as CompositionVideoElement);
				var videoElement = videoElementComposition.CreateTrackVideoElement(videoTrackTimelineObject.Id);
				var videoTrackVisualObject = new VideoTrackVisualObject(
					videoTrackTimelineObject.Id, 
					videoTrackTimelineObject.ParentVideoCompositionTimelineObject.VideoCompositionVisualObject,
					videoElementComposition, 
					videoElement);

				videoTrackTimelineObject.Init(videoTrackVisualObject);
				return videoTrackVisualObject;
			}

			var genericVideoTimelineObject = (IGenericVideoTimelineObject) videoTimelineObject;
			if (genericVideoTimelineObject.HasMedia)
			{
				IVideoElement videoElement = null;
				if (m_videoPlayerType == VideoPlayerType.BasicVideoPlayer)
				{
					videoElement = new BasicVideoElement();
				}
				else if (m_videoPlayerType == VideoPlayerType.ExtractorVideoPlayer)
				{
					// SurfaceView or TextureView, the video implementation is responsible to build the right video view
					videoElement = new ExtractorVideoElement (m_videoSurfaceType);
				}
				else
				{
					throw new NotSupportedException();
				}
				var videoVisualObject = new VideoVisualObject(videoTimelineObject.Id, (IInternalVideoElement) videoElement);
				videoVisualObject.VideoOrientation = genericVideoTimelineObject.VideoOrientation;
				genericVideoTimelineObject.Init(videoElement, videoVisualObject);
	            return videoVisualObject;
			}

			{
				var medialessVideoElement = new MedialessVideoElement();
				var medialessVideoVisualObject = new MedialessVideoVisualObject(videoTimelineObject.Id);
				medialessVideoVisualObject.VideoOrientation = genericVideoTimelineObject.VideoOrientation;
				genericVideoTimelineObject.Init(medialessVideoElement, medialessVideoVisualObject);
				return medialessVideoVisualObject;
			}
		}

		public ILiveVideoVisualObject CreateLiveVideoVisualObject(string captureDevicePath, VideoOrientation orientation)
		{
			throw new NotSupportedException();
		}

		public ITextVisualObject CreateTextVisualObject()
		{
			return null;
		}
		#endregion IDrawingDevice

		#region Protected methods
		/// <summary>
		/// Drops the drawing surface (deferred if a canvas is locked) and releases the root and
		/// composition view.
		/// </summary>
		protected override void DisposeDerived()
		{
			DestroyDrawingSurface();
			m_rootVisualObject = null;
			m_compositionView = null;
		}
		#endregion Protected methods

		#region Private methods
		/// <summary>
		/// Null when the composition view, its container, or a ViewGroup container is missing.
		/// </summary>
		protected ViewGroup CompositionContainer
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

		private void DestroyRootVisualObject()
		{
			if (m_rootVisualObject == null)
			{
				return;
			}

			m_rootVisualObject = null;

			DestroyDrawingSurface();
		}

		/// <summary>
		/// Throws without a ViewGroup container. Returns without a view while the container has
		/// zero size, so BeginDrawing retries on each frame. Reading RootVisualObject creates the
		/// root if needed.
		/// </summary>
		private void CreateDrawingView()
		{
			if (CompositionContainer == null)
			{
				throw new MediaComponentException(
					"DrawingDevice.CreateDrawingSurface: compositionContainer is not a Android.Views.ViewGroup");
			}

			if (CompositionContainer.Width == 0 || CompositionContainer.Height == 0)
			{
				Android.Util.Log.Info("DrawingDevice", "Postpone creation of drawing surface: container is not initialized");
				Log1("Postpone creation of drawing surface: container is not initialized");

				return;
			}

			if (!(RootVisualObject is GroupVisualObject))
			{
				return;
			}

			if (m_videoSurfaceType == VideoSurfaceType.TextureView) 
			{
				m_drawingView = new DrawingTextureView (CompositionContainer.Context);
			} 
			else 
			{
				m_drawingView = new DrawingSurfaceView (CompositionContainer.Context);
			}

			var layoutParams = m_drawingView.View.LayoutParameters;
			if (layoutParams == null)
			{
				// -1 is MATCH_PARENT, so the drawing view fills the container.
				layoutParams = new ViewGroup.LayoutParams(-1, -1);
			}
			layoutParams.Width = -1;
			layoutParams.Height = -1;
			m_drawingView.View.LayoutParameters = layoutParams;

			Android.Util.Log.Warn("DrawingDevice", "Adding drawing surface");
			Log1("Adding drawing surface");

			CompositionContainer.AddView(m_drawingView.View);
		}

		/// <summary>
		/// A locked canvas cannot be torn down, so the request is recorded and completed by
		/// EndDrawing. Otherwise the view is removed from the container and destroyed.
		/// </summary>
		private void DestroyDrawingSurface()
		{
			if(m_canvas != null)
			{
				Android.Util.Log.Warn("DrawingDevice", "Cannot destroy drawing surface: currently locked");
				Log1("Cannot destroy drawing surface: currently locked");
				m_pendingDestroyDrawingSurface = true;
				return;
			}

			if(CompositionContainer != null && m_drawingView != null)
			{
				Android.Util.Log.Warn("DrawingDevice", "Destroying drawing surface");
				Log1("Destroying drawing surface");
				CompositionContainer.RemoveView(m_drawingView.View);
			}

			if (m_drawingView != null)
			{
				m_drawingView.Destroy();
			}
			m_drawingView = null;
		}


		internal static string RandomId()
		{
			return Guid.NewGuid().ToString();
		}

		private void ShowVisualObject(IVisualObject visualObject, bool isVisible)
		{
		}
		#endregion Private methods

		#region Helpers
		/// <summary>
		/// Copies the Matrix3 transposed into Android's row-major value array, so entries [2,0] and
		/// [2,1] land in Android's slots 2 and 5, its translation entries.
		/// </summary>
		internal static Matrix Matrix3ToMatrix(Matrix3 matrix3)
		{
			Matrix matrix = new Matrix();
			float [] mat =  
				{
					(float)matrix3[0,0], (float)matrix3[1,0], (float)matrix3[2,0], 
					(float)matrix3[0,1], (float)matrix3[1,1], (float)matrix3[2,1],
					(float)matrix3[0,2], (float)matrix3[1,2], (float)matrix3[2,2]
				};
			matrix.SetValues(mat);
			return matrix;
		}
		#endregion Helpers

		/// <summary>
		/// Writes the message to the console, prefixed with the managed thread id.
		/// </summary>
		private void Log1(string msg)
		{
			Console.WriteLine(String.Format("____(DD {0} {1}",
				Thread.CurrentThread.ManagedThreadId, msg));
		}

		private void Log(string format, params Object[] args)
		{
			var msg = String.Format(format, args);
			Log1(msg);
		}

		#region Member Data
		private ICompositionView m_compositionView;

		private IDrawingView m_drawingView;
		private GroupVisualObject m_rootVisualObject;
		/// <summary>
		/// Non-null only between a successful lock in BeginDrawing and EndDrawing;
		/// DestroyDrawingSurface treats it as the locked flag.
		/// </summary>
		private Canvas m_canvas;

		/// <summary>
		/// The top entry maps current local coordinates to container coordinates.
		/// </summary>
		private Stack<Matrix3> m_matrixStack;

		/// <summary>
		/// Runs parallel to m_matrixStack, one horizontal scale per matrix.
		/// </summary>
		private Stack<double> m_scaleStack;

		/// <summary>
		/// Clip rectangles already mapped to container coordinates.
		/// </summary>
		private Stack<Rect2> m_clipStack;
        
        private VideoPlayerType m_videoPlayerType;
	    private VideoSurfaceType m_videoSurfaceType;

		private TextRectDescriptor invalidTextRectDescriptor = new TextRectDescriptor();
		private DrawingCanvas m_drawingCanvas;
		private bool m_pendingDestroyDrawingSurface;
		#endregion Member Data
	}

	/// <summary>
	/// m_drawables and m_zOrders are parallel lists, kept aligned by index through every add and
	/// remove.
	/// </summary>
	public class GroupDrawable : Drawable
	{
		private List<Drawable> m_drawables = new List<Drawable>();
		private List<int> m_zOrders = new List<int>();

		public GroupDrawable()
		{
		}

		public bool ContainsDrawable(Drawable drawable)
		{
			if (m_drawables.Contains(drawable))
			{
				return true;
			}
			return false;
		}

		public void AddDrawable(Drawable drawable, int zOrder)
		{
			if (drawable == null)
			{
				return;
			}

			if (!m_drawables.Contains(drawable))
			{
				m_drawables.Add(drawable);
				m_zOrders.Add(zOrder);
			}
		}

		/// <summary>
		/// Updates the first matching entry and invalidates; unknown drawables are ignored.
		/// </summary>
		public void SetZOrder(Drawable drawable, int zOrder)
		{
			for (int i = 0; i < m_drawables.Count; i++)
			{
				var drawableInList = m_drawables[i];
				if (drawable == drawableInList)
				{
					m_zOrders[i] = zOrder;
					InvalidateSelf();
					return;
				}
			}
		}

		public void RemoveDrawable(Drawable drawable)
		{
			for (int i = 0; i < m_drawables.Count; i++)
			{
				var drawableInList = m_drawables[i];
				if (drawable == drawableInList)
				{
					m_drawables.RemoveAt(i);
					m_zOrders.RemoveAt(i);
					return;
				}
			}
		}

		/// <summary>
		/// Draws in two passes, z-order 0 then 1, each in insertion order; drawables with any other
		/// z-order are not drawn.
		/// </summary>
		public override void Draw(Canvas canvas)
		{
			try {
				throw new Exception();
			} catch (Exception) { }

			for (int order = 0; order <= 1; order++)
			{
				for (int i = 0; i < m_drawables.Count; i++)
				{
					var drawable = m_drawables[i];
					var zOrder = m_zOrders[i];
					if (zOrder == order)
					{
						drawable.Draw(canvas);
					}
				}
			}
		}

		public override int Opacity
		{
			get
			{
				return 0;
			}
		}

		public override void SetAlpha(int alpha)
		{
			foreach (Drawable drawable in m_drawables)
			{
				if (drawable != null)
				{
					drawable.SetAlpha(alpha);
				}
			}
		}

		public override void SetColorFilter(ColorFilter cf)
		{
			foreach (Drawable drawable in m_drawables)
			{
				if (drawable != null)
				{
					drawable.SetColorFilter(cf);
				}
			}
		}

		/// <summary>
		/// Visibility is forwarded to every child before the group's own state is updated.
		/// </summary>
		public override bool SetVisible(bool visible, bool restart)
		{
			foreach (Drawable drawable in m_drawables)
			{
				if (drawable != null)
				{
					drawable.SetVisible(visible, restart);
				}
			}
			return base.SetVisible(visible, restart);
		}
	}

	/// <summary>
	/// Draws nothing itself; showing sets the element's rectangles to Rect2.Invalid(), and hiding
	/// sets them to the provider's InvisibleRect.
	/// </summary>
	public class VideoDrawable : Drawable
	{
		private IInternalVideoElement m_videoElement;

		public VideoDrawable()
		{
		}
			
		public IInternalVideoElement VideoElement
		{
			get { return m_videoElement; }
			set { m_videoElement = value; }
		}

		public override void Draw(Canvas canvas)
		{
		}

		public override int Opacity
		{
			get
			{
				return 0;
			}
		}

		public override void SetAlpha(int alpha)
		{
		}

		public override void SetColorFilter(ColorFilter cf)
		{
		}

		public override bool SetVisible(bool visible, bool restart)
		{
			if (m_videoElement != null)
			{
				if (visible)
				{
					m_videoElement.SetRect(Rect2.Invalid(), Rect2.Invalid());
				}
				else
				{
					m_videoElement.SetRect(SingletonTextureViewProvider.InvisibleRect, SingletonTextureViewProvider.InvisibleRect);
				}
			}
			return base.SetVisible(visible, restart);
		}
	}
}
