/*
 * BeginDrawing makes a fresh bitmap, a canvas on it and a CanvasDrawingDevice set up from the view
 * box manager's view port and view box. Until EndDrawing, the transform, clipping, image, shape
 * and text calls go to that device. Video is the exception: frames are extracted from the file and
 * painted on the canvas directly. EndDrawing drops the device and canvas but keeps the bitmap for
 * GetImage. The tree members keep no tree, and the factory builds only descriptor objects for
 * images and videos.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Component.MonoDroidMedia.Classic;
using Renmevik.Math;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Draws a drawing document into a bitmap of the view box manager's view port (the image
    /// composer's device): each pass draws with a CanvasDrawingDevice on a new bitmap, and video
    /// visual objects show the frame of their file at the drawn position. GetImage hands the
    /// bitmap over. Without a view box manager there is nothing to draw on: BeginDrawing gives
    /// false and GetImage null.
    /// </summary>
    public class ImageDrawingDevice : DisposableObject, IImageDrawingDevice
    {
        private Context m_context;
        /// <summary>
        /// Read anew at each BeginDrawing, so a manager set between passes takes effect on the next
        /// pass.
        /// </summary>
        private IViewBoxManager m_viewBoxManager;
        /// <summary>
        /// Owned here until GetImage takes it. The next BeginDrawing or dispose recycles it if it
        /// has not been taken.
        /// </summary>
        private Bitmap m_bitmap;
        private Canvas m_canvas;
        private CanvasDrawingDevice m_canvasDrawingDevice;

        public ImageDrawingDevice(Context context)
        {
            m_context = context;
        }

        /// <summary>
        /// The device that draws on the bitmap goes before the bitmap is recycled. After GetImage,
        /// m_bitmap is null, so the image handed out is not recycled here.
        /// </summary>
        protected override void DisposeDerived()
        {
            if (m_canvasDrawingDevice != null)
            {
                m_canvasDrawingDevice.Dispose();
                m_canvasDrawingDevice = null;
            }
            if (m_bitmap != null)
            {
                m_bitmap.Recycle();
                m_bitmap = null;
            }
            m_context = null;
        }

        public void SetViewBoxManager(IViewBoxManager viewBoxManager)
        {
            m_viewBoxManager = viewBoxManager;
        }

        /// <summary>
        /// Hands the bitmap over and forgets it. A second call without a new pass gives null.
        /// </summary>
        public IImage GetImage()
        {
            if (m_bitmap == null)
            {
                return null;
            }
            var image = new ImageWrapper(m_bitmap);
            m_bitmap = null;
            return image;
        }

        #region IDrawingDevice

        public IGroupVisualObject RootVisualObject
        {
            get { return null; }
        }

        public void AddVisualObjectToParent(IVisualObject visualObjectToAdd, IGroupVisualObject parent)
        {
        }

        public void RemoveVisualObjectFromParent(IVisualObject visualObjectToRemove, IGroupVisualObject parent)
        {
        }

        /// <summary>
        /// Every object counts as attached, in line with the empty add and remove: the device draws
        /// whatever it is handed during a pass.
        /// </summary>
        public bool IsVisualObjectAddedToParent(IVisualObject visualObject, IGroupVisualObject parent)
        {
            return true;
        }

        public bool BeginDrawing()
        {
            if (m_viewBoxManager == null)
            {
                return false;
            }

            Rect2 viewPort = m_viewBoxManager.ViewPort;
            // An image that GetImage never took is discarded here.
            if (m_bitmap != null)
            {
                m_bitmap.Recycle();
            }
            // The view port is rounded to whole pixels, so 1279.6 x 720.4 gives a 1280 x 720
            // bitmap. A side that rounds to 0 makes CreateBitmap throw.
            m_bitmap = Bitmap.CreateBitmap((int)System.Math.Round(viewPort.Width), (int)System.Math.Round(viewPort.Height), Bitmap.Config.Argb8888);
            m_canvas = new Canvas(m_bitmap);
            m_canvasDrawingDevice = new CanvasDrawingDevice(m_canvas, viewPort, m_viewBoxManager.ViewBox);
            // The pass stands or falls with the inner device's result.
            return m_canvasDrawingDevice.BeginDrawing();
        }

        /// <summary>
        /// Without a begun pass this does nothing. The bitmap outlives EndDrawing so GetImage can
        /// still take it.
        /// </summary>
        public void EndDrawing()
        {
            if (m_canvasDrawingDevice == null)
            {
                return;
            }
            m_canvasDrawingDevice.EndDrawing();
            m_canvasDrawingDevice.Dispose();
            m_canvasDrawingDevice = null;
            m_canvas = null;
        }

        /// <summary>
        /// This and the other forwarding calls dereference the device, so they may only run between
        /// a successful BeginDrawing and EndDrawing.
        /// </summary>
        public void PushTransform(IGroupVisualObject groupVisualObject, Matrix3 transform)
        {
            m_canvasDrawingDevice.PushTransform(groupVisualObject, transform);
        }

        public void PopTransform(IGroupVisualObject groupVisualObject)
        {
            m_canvasDrawingDevice.PopTransform(groupVisualObject);
        }

        public void PushClipping(IGroupVisualObject groupVisualObject, Rect2 clipViewPort, Rect2 clipViewBox)
        {
            m_canvasDrawingDevice.PushClipping(groupVisualObject, clipViewPort, clipViewBox);
        }

        public void PopClipping(IGroupVisualObject groupVisualObject)
        {
            m_canvasDrawingDevice.PopClipping(groupVisualObject);
        }

        /// <summary>
        /// Group and composition brackets draw nothing; grouping shows only through the transform
        /// and clipping calls.
        /// </summary>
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
            m_canvasDrawingDevice.DrawImage(imageVisualObject, srcRect, destRect);
        }

        /// <summary>
        /// Draws the frame of the video's file at position on destRect; a frame that cannot be
        /// extracted leaves the area empty.
        /// </summary>
        public bool DrawVideo(IVideoVisualObject videoVisualObject, long start, long end, long position, Rect2 srcRect, Rect2 destRect)
        {
            // Only VideoDescriptorVisualObject, the kind CreateVideoVisualObject makes, carries a
            // media descriptor; other objects are skipped. Every path returns true, including
            // those that draw nothing.
            var videoDescriptorVisualObject = videoVisualObject as VideoDescriptorVisualObject;
            if (videoDescriptorVisualObject == null || videoDescriptorVisualObject.MediaDescriptor == null)
            {
                return true;
            }
            IMediaDescriptor mediaDescriptor = videoDescriptorVisualObject.MediaDescriptor;
            // Only the high-quality path list is used, and of it only the first path.
            MediaPathList mediaPathList = mediaDescriptor.GetMediaPath(PreviewSource.HighQuality);
            if (mediaPathList == null || mediaPathList.MediaCount == 0)
            {
                return true;
            }

            Bitmap frame = null;
            try
            {
                // A new creator is made for each frame. Any exception is logged and treated like a
                // missing frame.
                var imageFromFileCreator = new ImageFromFileCreator(m_context);
                frame = imageFromFileCreator.CreateBitmap(mediaPathList.GetPath(0), position, 0, 0, 0, false, mediaDescriptor.VideoOrientation);
            }
            catch (Exception e)
            {
                Logger.LogError("ImageDrawingDevice.DrawVideo: no frame for " + mediaPathList.GetPath(0) + " " + e.Message);
            }
            if (frame == null)
            {
                return true;
            }

            // The whole frame is used as the source; srcRect is not read.
            var src = new Android.Graphics.Rect(0, 0, frame.Width, frame.Height);
            // P00 and P11 are taken as the top-left and bottom-right corners and truncated, so
            // (10.7, 20.2)-(330.9, 200.5) becomes (10, 20)-(330, 200). The frame is stretched to
            // that box whatever its aspect.
            var dest = new Android.Graphics.Rect((int)destRect.P00.X, (int)destRect.P00.Y, (int)destRect.P11.X, (int)destRect.P11.Y);
            // The frame is painted directly on m_canvas, not through m_canvasDrawingDevice.
            m_canvas.DrawBitmap(frame, src, dest, null);
            // Each call extracts a new bitmap, so it is freed as soon as it has been drawn.
            frame.Recycle();
            frame.Dispose();
            return true;
        }

        /// <summary>
        /// Live video and hiding have no effect on a still image.
        /// </summary>
        public void DrawLiveVideo(ILiveVideoVisualObject liveVideoVisualObject, Rect2 srcRect, Rect2 destRect, VideoOrientation orientation)
        {
        }

        public void DrawLine(IShapeVisualObject shapeVisualObject, Vector2 p0, Vector2 p1, LineAttribute lineAttribute)
        {
            m_canvasDrawingDevice.DrawLine(shapeVisualObject, p0, p1, lineAttribute);
        }

        public void DrawRectangle(IShapeVisualObject shapeVisualObject, Rect2 rect, LineAttribute lineAttribute, FillAttribute fillAttribute)
        {
            m_canvasDrawingDevice.DrawRectangle(shapeVisualObject, rect, lineAttribute, fillAttribute);
        }

        public void DrawEllipse(IShapeVisualObject shapeVisualObject, Vector2 center, double radiusX, double radiusY, LineAttribute lineAttribute, FillAttribute fillAttribute)
        {
            m_canvasDrawingDevice.DrawEllipse(shapeVisualObject, center, radiusX, radiusY, lineAttribute, fillAttribute);
        }

        public void DrawArc(IShapeVisualObject shapeVisualObject, Vector2 center, double radius, double startAngle, double endAngle, LineAttribute lineAttribute, FillAttribute fillAttribute)
        {
            m_canvasDrawingDevice.DrawArc(shapeVisualObject, center, radius, startAngle, endAngle, lineAttribute, fillAttribute);
        }

        public void DrawPolyline(IShapeVisualObject shapeVisualObject, List<Vector2> points, LineAttribute lineAttribute, FillAttribute fillAttribute, bool close)
        {
            m_canvasDrawingDevice.DrawPolyline(shapeVisualObject, points, lineAttribute, fillAttribute, close);
        }

        public void DrawText(ITextVisualObject textVisualObject, string text, Vector2 p, Vector2 textBoxSize, double angle, TextAttribute textAttribute, bool editable)
        {
            m_canvasDrawingDevice.DrawText(textVisualObject, text, p, textBoxSize, angle, textAttribute, editable);
        }

        /// <summary>
        /// Measuring goes through the same device, so it too needs an open pass.
        /// </summary>
        public TextRectDescriptor MeasureText(ITextVisualObject textVisualObject, string text, Vector2 p, Vector2 textBoxSize, double angle, TextAttribute textAttribute, bool editable)
        {
            return m_canvasDrawingDevice.MeasureText(textVisualObject, text, p, textBoxSize, angle, textAttribute, editable);
        }

        public void HideVisualObject(IVisualObject visualObject)
        {
        }

        #endregion

        #region IVisualObjectFactory

        /// <summary>
        /// Groups, shapes, text, compositions and live video return null from this factory. Only
        /// images and videos get objects, each with a fresh GUID id.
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
            return new ImageDescriptorVisualObject(Guid.NewGuid().ToString(), path);
        }

        public IVideoVisualObject CreateVideoVisualObject(IVideoTimelineObject videoTimelineObject)
        {
            // A null MediaDescriptor passes through here, and DrawVideo then skips the object.
            return new VideoDescriptorVisualObject(Guid.NewGuid().ToString(), videoTimelineObject.MediaDescriptor);
        }

        public IVideoCompositionVisualObject CreateVideoCompositionVisualObject(IVideoCompositionTimelineObject videoCompositionTimelineObject)
        {
            return null;
        }

        public ILiveVideoVisualObject CreateLiveVideoVisualObject(string captureDevicePath, VideoOrientation orientation)
        {
            return null;
        }

        #endregion
    }
}
