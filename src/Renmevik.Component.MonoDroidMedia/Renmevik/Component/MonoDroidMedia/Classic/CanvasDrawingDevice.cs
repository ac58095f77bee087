/*
 * Renders onto an Android Canvas by mapping a viewBox in content coordinates onto a viewPort in
 * canvas coordinates, and hands shape and text drawing to a DrawingCanvas wrapper. BeginDrawing
 * resets two parallel stacks, concatenates the viewBox-to-viewPort matrix onto the canvas and
 * pushes it as the base entry. PushTransform and PopTransform then keep the stacks and the canvas
 * save/restore levels in step, and EndDrawing pops the base entry and disposes the canvas. The
 * matrix stack holds the accumulated transform and the scale stack the accumulated horizontal
 * scale, which text drawing and measuring read. Of the visual-object factory methods, only the
 * image and video ones build objects, and group, clipping and composition handling is left empty.
 */
using Android.Graphics;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Math;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renmevik.Component.MonoDroidMedia.Classic
{
	public class CanvasDrawingDevice : DisposableObject, IDrawingDevice
	{
		private Canvas m_canvas;
		private DrawingCanvas m_drawingCanvas;
		private Rect2 m_viewPort;
		private Rect2 m_viewBox;
		/// <summary>
		/// Parallel stacks: each push adds one entry to both, so their counts stay equal. The top
		/// of m_matrixStack is the full content-to-canvas transform, and the top of m_scaleStack is
		/// only its accumulated X factor; for example, a base scale of 2 times a pushed 0.5 gives
		/// 1.
		/// </summary>
		private Stack<Matrix3> m_matrixStack;
		private Stack<double> m_scaleStack;

		/// <summary>
		/// Only stores the canvas and rectangles; nothing is drawn or transformed until
		/// BeginDrawing.
		/// </summary>
		public CanvasDrawingDevice(Canvas canvas, Rect2 viewPort, Rect2 viewBox)
		{
			m_canvas = canvas;
			m_viewPort = viewPort;
			m_viewBox = viewBox;

			m_matrixStack = new Stack<Matrix3>();
			m_scaleStack = new Stack<double>();
		}

		protected override void DisposeDerived()
		{
		}

		#region IDrawingDevice implementation


		/// <summary>
		/// This device keeps no retained tree, so the root is null, the parent/child methods below
		/// do nothing, and IsVisualObjectAddedToParent reports true for any pair.
		/// </summary>
		public IGroupVisualObject RootVisualObject
		{
			get
			{
				return null;
			}
		}

		public void AddVisualObjectToParent(IVisualObject visualObjectToAdd, IGroupVisualObject parent)
		{
            
		}

		public void RemoveVisualObjectFromParent(IVisualObject visualObjectToRemove, IGroupVisualObject parent)
		{
            
		}

		public bool IsVisualObjectAddedToParent(IVisualObject visualObject, IGroupVisualObject parent)
		{
			return true;


		}

		/// <summary>
		/// Clearing both stacks first makes each pass start from the single base entry, whatever
		/// pushes were left over. The method either returns true or throws MediaComponentException;
		/// it never returns false.
		/// </summary>
		public bool BeginDrawing()
		{
			m_scaleStack.Clear();
			m_matrixStack.Clear();


			Rect2 rcBox = m_viewBox;
			Rect2 rcDest = m_viewPort;

			var dstWidth = (int)System.Math.Round(rcDest.Width);
			var dstHeight = (int)System.Math.Round(rcDest.Height);

			m_drawingCanvas = new DrawingCanvas(m_canvas);

			// Both rectangles must be valid, and the viewBox must have non-zero width and height
			// because they are the divisors below.
			if (rcBox.IsValid && rcDest.IsValid && rcBox.Width != 0 && rcBox.Height != 0)
			{
				// X and Y factors are independent: a 400x200 viewPort over a 200x50 viewBox gives
				// scale 2 and scaleY 4, so the content can be stretched unevenly.
				double scale = rcDest.Width / rcBox.Width;
				double scaleY = rcDest.Height / rcBox.Height;

				var m1 = Matrix3.Translate(rcDest[0]);
				var m2 = Matrix3.Scale(scale, scaleY);
				var m3 = Matrix3.Translate(-rcBox[0]);
				// The product is read left to right: the viewBox origin is moved to zero, then
				// scaled, then moved to the viewPort origin. PushTransform uses the same order
				// when it puts a new transform left of the stack top.
				var m = m3 * m2 * m1;

				var matrix = DrawingDevice.Matrix3ToMatrix(m);

				m_canvas.Concat(matrix);



				// Only the X factor is recorded; scaleY never reaches text drawing.
				m_scaleStack.Push(scale);
				m_matrixStack.Push(m);
				return true;
			}
			else
			{
				throw new MediaComponentException("ImageDrawingDevice: invalid viewBox or viewPort");
			}
		}

		/// <summary>
		/// Pops the base entries from BeginDrawing, so every PushTransform must already be matched
		/// by a PopTransform. The Android canvas is disposed and the field nulled, so one device
		/// serves one drawing pass, and later Push/PopTransform calls skip the canvas.
		/// </summary>
		public void EndDrawing()
		{
			m_scaleStack.Pop();
			m_matrixStack.Pop();
			m_drawingCanvas.Destroy();
			m_drawingCanvas = null;
			m_canvas.Dispose();
			m_canvas = null;
		}

		public void PushTransform(IGroupVisualObject groupVisualObject, Matrix3 transform)
		{
            // With an identity transform, the current top is pushed again unchanged instead of
            // being multiplied.
            var identity = (transform == Matrix3.Identity());

			// The pushed scale uses only element [0,0] of the transform: [0,0] = 0.5 under a base
			// scale of 2 pushes 1. Rotation or shear terms do not enter this value.
			var m = transform[0, 0];

			double scale = m;
			if (m_scaleStack.Count > 0)
			{
				scale = m * m_scaleStack.Peek();
			}
			Matrix3 matrix;
			if (m_matrixStack.Count > 0)
			{
				var top = m_matrixStack.Peek();

                if (!identity)
				{
					matrix = transform * top;
				}
				else
				{
					matrix = top;
				}
			}
			else
			{
				// With an empty stack, as when called before BeginDrawing, the transform itself
				// becomes the top.
				matrix = transform;
			}

			m_scaleStack.Push(scale);
			m_matrixStack.Push(matrix);

			if (m_canvas != null)
			{
				// The canvas already holds the parent transform, so only the new transform is
				// concatenated, after a Save. PopTransform's Restore then undoes exactly this
				// push.
				m_canvas.Save();
				var matrix2 = DrawingDevice.Matrix3ToMatrix(transform);
				m_canvas.Concat(matrix2);

			}
		}

		/// <summary>
		/// Must mirror PushTransform; popping an empty Stack throws InvalidOperationException.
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
		/// Group drawing, clipping and video composition are no-ops on this device.
		/// </summary>
		public void DrawGroup(IGroupVisualObject groupVisualObject)
		{

		}

		public void PushClipping(IGroupVisualObject groupVisualObject, Rect2 clipViewPort, Rect2 clipViewBox)
		{

		}

		public void PopClipping(IGroupVisualObject groupVisualObject)
		{
		}


		public void BeginDrawGroup(IGroupVisualObject groupVisualObject)
		{

		}

		public void EndDrawGroup(IGroupVisualObject groupVisualObject)
		{
		}

		public void BeginDrawVideoComposition(IVideoCompositionVisualObject videoCompositionVisualObject, long start, long end, Rect2 destRect)
		{
		}

		public void EndDrawVideoComposition(IVideoCompositionVisualObject videoCompositionVisualObject)
		{

		}

		public void DrawImage(IImageVisualObject imageVisualObject, Rect2 srcRect, Rect2 destRect)
		{
			// The image is decoded again from the path stored by CreateImageVisualObject on every
			// call; a null or empty path draws nothing.
			var path = (imageVisualObject as ImageDescriptorVisualObject).Path;
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			Bitmap bitmap = null;

			// A decode failure, whether thrown or returned as null, is swallowed and the image is
			// skipped.
			try
			{
				// choose some options that preserve a lot of color, even when the pixel format
				// of the original image is less deep. We choose ARGB because we will need
				// most likely translucency at some point
				BitmapFactory.Options options = new BitmapFactory.Options();
				options.InPreferredConfig = Bitmap.Config.Argb8888;
				bitmap = BitmapFactory.DecodeFile(path, options);
			}
			catch (Exception)
			{

			}

			if (bitmap == null)
			{
				return;
			}

			// The whole bitmap is the source; srcRect is not used.
			Android.Graphics.Rect src = new Android.Graphics.Rect(0, 0, bitmap.Width, bitmap.Height);

			// Destination corners are truncated toward zero, not rounded: P00 (10.7, 5.2) and P11
			// (110.9, 55.0) give Rect(10, 5, 110, 55). The canvas matrix then maps these content
			// coordinates.
			Android.Graphics.Rect dest = new Android.Graphics.Rect((int)destRect.P00.X, (int)destRect.P00.Y, (int)destRect.P11.X, (int)destRect.P11.Y);



			// no color filtering
			Paint paint = null;

			m_canvas.DrawBitmap(bitmap, src, dest, paint);

			// The bitmap is freed right after drawing, since each call decodes a new one.
			bitmap.Recycle();
			bitmap.Dispose();
			bitmap = null;
		}

        /// <summary>
        /// Returns true without drawing anything.
        /// </summary>
        public bool DrawVideo(IVideoVisualObject videoVisualObject, long start, long end, long position, Rect2 srcRect, Rect2 destRect)
        {
            return true;

        }

		public void DrawLiveVideo(ILiveVideoVisualObject liveVideoVisualObject, Rect2 srcRect, Rect2 destRect, Component.Media.VideoOrientation orientation)
		{
		}        

		/// <summary>
		/// Shape calls pass straight to the DrawingCanvas built in BeginDrawing, in the coordinates
		/// set by the canvas matrix; the visual object argument is unused.
		/// </summary>
		public void DrawLine(IShapeVisualObject shapeVisualObject, Vector2 p0, Vector2 p1, Model.Drawing.LineAttribute lineAttribute)
		{
			m_drawingCanvas.DrawLine(p0, p1, lineAttribute);
		}

		public void DrawRectangle(IShapeVisualObject shapeVisualObject, Rect2 rect, Model.Drawing.LineAttribute lineAttribute, Model.Drawing.FillAttribute fillAttribute)
		{
			m_drawingCanvas.DrawRectangle(rect, lineAttribute, fillAttribute);
		}

		public void DrawEllipse(IShapeVisualObject shapeVisualObject, Vector2 center, double radiusX, double radiusY, Model.Drawing.LineAttribute lineAttribute, Model.Drawing.FillAttribute fillAttribute)
		{
			m_drawingCanvas.DrawEllipse(center, radiusX, radiusY, lineAttribute, fillAttribute);
		}

		public void DrawArc(IShapeVisualObject shapeVisualObject, Vector2 center, double radius, double startAngle, double endAngle, Model.Drawing.LineAttribute lineAttribute, Model.Drawing.FillAttribute fillAttribute)
		{
			m_drawingCanvas.DrawArc(center, radius, startAngle, endAngle, lineAttribute, fillAttribute);
		}

		public void DrawPolyline(IShapeVisualObject shapeVisualObject, List<Vector2> points, Model.Drawing.LineAttribute lineAttribute, Model.Drawing.FillAttribute fillAttribute, bool close)
		{
			m_drawingCanvas.DrawPolyline(points, lineAttribute, fillAttribute, close);
		}

		public void DrawText(ITextVisualObject textVisualObject, string text, Vector2 p, Vector2 textBoxSize, double angle, Model.Drawing.TextAttribute textAttribute, bool editable)
		{
			// Peek needs at least the base entry from BeginDrawing. The accumulated X scale is
			// passed to DrawingCanvas along with the text attributes.
			var scale = m_scaleStack.Peek();
			m_drawingCanvas.DrawText(text, p, textBoxSize, angle, textAttribute, scale, editable);
		}

		public TextRectDescriptor MeasureText(ITextVisualObject textVisualObject, string text, Vector2 p, Vector2 textBoxSize, double angle, Model.Drawing.TextAttribute textAttribute, bool editable)
		{
			// Measuring passes the same scale that DrawText uses.
			var scale = m_scaleStack.Peek();
			return m_drawingCanvas.MeasureText(text, p, textBoxSize, angle, textAttribute, scale, editable);
		}

		public void HideVisualObject(IVisualObject visualObject)
		{
		}
		#endregion // IDrawingDevice implementation


		#region IVisualObjectFactory implementation

		/// <summary>
		/// Only image and video objects are created; the other factory methods return null.
		/// </summary>
		public IGroupVisualObject CreateGroupVisualObject()
		{
			return null;
		}

		public IShapeVisualObject CreateShapeVisualObject()
		{
			return null;
		}

		public ITextVisualObject CreateTextVisualObject()
		{
			return null;
		}

		public IImageVisualObject CreateImageVisualObject(string path)
		{
            // GenerateId gives every created object a new GUID string as its id.
            return new ImageDescriptorVisualObject(GenerateId(), path);
		}

        public IVideoVisualObject CreateVideoVisualObject(IVideoTimelineObject videoTimelineObject)
        {
            // Only the timeline object's MediaDescriptor is kept.
            return new VideoDescriptorVisualObject(GenerateId(), videoTimelineObject.MediaDescriptor) ;
        }

        public IVideoCompositionVisualObject CreateVideoCompositionVisualObject(IVideoCompositionTimelineObject videoCompositionTimelineObject)
		{
			return null;
		}

		public ILiveVideoVisualObject CreateLiveVideoVisualObject(string captureDevicePath, Component.Media.VideoOrientation orientation)
		{
			return null;
		}

		string GenerateId()
		{
			return Guid.NewGuid().ToString();
		}

		#endregion //IVisualObjectFactory implementation
	}
}
