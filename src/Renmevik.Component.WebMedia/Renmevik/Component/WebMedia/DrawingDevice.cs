/*
 * Renders a composition tree into WPF in two layers. Video visual objects are real
 * FrameworkElements placed as flat children of a root canvas. Shapes, texts and images are
 * recorded into one DrawingGroup, shown by a surface element whose Z index keeps it above every
 * video. A pass runs BeginDrawing, then nested Push/Pop of transforms and clips around the Draw
 * calls, then EndDrawing, which commits the recording. Two stacks shadow the drawing context, one
 * with transforms accumulated to the root and one with clips already in view coordinates, because
 * videos are positioned by hand rather than drawn through the context.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Renmevik.Common;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;

using Color = System.Windows.Media.Color;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;
using Matrix = System.Windows.Media.Matrix;
using FontWeight = Renmevik.Model.Drawing.FontWeight;
using HorizontalAlignment = Renmevik.Model.Drawing.HorizontalAlignment;
using VerticalAlignment = Renmevik.Model.Drawing.VerticalAlignment;

namespace Renmevik.Component.WebMedia
{
    /// <summary>
    /// Draws a composition into the composition container (a WPF panel): a canvas there holds the
    /// frame of each video, placed and clipped as the drawing tree says, and above them a surface
    /// on which shapes, texts and images are drawn anew on every pass.
    /// </summary>
    public class DrawingDevice : DisposableObject, IDrawingDevice, IVisualObjectFactory
    {
        /// <summary>
        /// The canvas and surface are made once and reused for every pass; BeginDrawing only moves
        /// the canvas into whichever container the view currently has.
        /// </summary>
        public DrawingDevice(ICompositionView compositionView)
        {
            m_compositionView = compositionView;
            m_matrixStack = new Stack<Matrix3>();
            m_clipStack = new Stack<Rect2>();

            m_rootCanvas = new Canvas();
            // Keeps video frames placed partly outside the container from spilling past the canvas
            // edges.
            m_rootCanvas.ClipToBounds = true;
            m_drawingSurface = new DrawingSurface();
            // int.MaxValue puts the surface above every video frame, whose Z index DrawVideo sets
            // from the object's ZOrder.
            Panel.SetZIndex(m_drawingSurface, int.MaxValue);
            m_rootCanvas.Children.Add(m_drawingSurface);
        }

        #region IDrawingDevice

        public IGroupVisualObject RootVisualObject
        {
            get
            {
                // Created lazily. Removing the root through RemoveVisualObjectFromParent clears
                // it, so the next read builds a new, empty group.
                if (m_rootVisualObject == null)
                {
                    m_rootVisualObject = new GroupVisualObject("RootVisualObject");
                }
                return m_rootVisualObject;
            }
        }

        /// <summary>
        /// Only videos stand in the canvas as elements; everything else is drawn on the surface.
        /// </summary>
        public void AddVisualObjectToParent(IVisualObject visualObjectToAdd, IGroupVisualObject parent)
        {
            var visualObjectInternal = visualObjectToAdd as IVisualObjectInternal;
            // The parent is ignored because every frame is a flat child of the root canvas, and
            // nesting is reproduced by the transforms in DrawVideo. The Contains check stops a
            // second add, which WPF refuses for an element that already has a parent.
            if (visualObjectInternal != null && !m_rootCanvas.Children.Contains(visualObjectInternal.FrameworkElement))
            {
                m_rootCanvas.Children.Add(visualObjectInternal.FrameworkElement);
            }
        }

        public void RemoveVisualObjectFromParent(IVisualObject visualObjectToRemove, IGroupVisualObject parent)
        {
            // The root has no frame of its own; forgetting it is all that removal means here.
            if (visualObjectToRemove == m_rootVisualObject)
            {
                m_rootVisualObject = null;
                return;
            }
            var visualObjectInternal = visualObjectToRemove as IVisualObjectInternal;
            if (visualObjectInternal != null)
            {
                m_rootCanvas.Children.Remove(visualObjectInternal.FrameworkElement);
            }
        }

        public bool IsVisualObjectAddedToParent(IVisualObject visualObject, IGroupVisualObject parent)
        {
            if (visualObject == null || parent == null)
            {
                return false;
            }
            var visualObjectInternal = visualObject as IVisualObjectInternal;
            // Objects without a frame of their own exist only as drawing calls, so they count as
            // added whenever both arguments are given.
            if (visualObjectInternal == null)
            {
                return true;
            }
            return m_rootCanvas.Children.Contains(visualObjectInternal.FrameworkElement);
        }

        /// <summary>
        /// Puts the canvas into the current composition container and starts a new drawing, mapped
        /// from the view box onto the view port.
        /// </summary>
        public bool BeginDrawing()
        {
            Panel container = (m_compositionView != null) ? m_compositionView.CompositionContainer as Panel : null;
            if (container == null)
            {
                return false;
            }
            // When the view's container changes, the canvas is detached from the old panel first,
            // because WPF allows an element only one parent.
            if (m_rootCanvas.Parent != container)
            {
                Panel oldContainer = m_rootCanvas.Parent as Panel;
                if (oldContainer != null)
                {
                    oldContainer.Children.Remove(m_rootCanvas);
                }
                container.Children.Add(m_rootCanvas);
            }

            // Both stacks restart from empty, so entries left by a pass that never reached
            // EndDrawing do not leak into this one.
            m_matrixStack.Clear();
            m_clipStack.Clear();
            // Open on a DrawingGroup replaces its old content, so the pass starts from a blank
            // drawing, and whatever is not drawn again disappears.
            m_drawingContext = m_drawingSurface.Drawing.Open();

            Matrix3 m = Matrix3.Identity();
            var viewBoxManager = m_compositionView.ViewBoxManager;
            if (viewBoxManager != null)
            {
                var viewBox = viewBoxManager.ViewBox;
                var viewPort = viewBoxManager.ViewPort;
                // An invalid or zero-sized view box leaves the identity. Example: view box
                // (0,0)-(1920,1080) and view port (10,10)-(970,550) give a scale of 0.5, so the
                // point (100,200) maps to (50,100) and then moves to (60,110).
                if (viewBox.IsValid && viewPort.IsValid && viewBox.Width != 0 && viewBox.Height != 0)
                {
                    // Shift the view box origin to zero, scale each axis, then move to the view
                    // port origin.
                    m = Matrix3.Translate(-viewBox[0]) * Matrix3.Scale(viewPort.Width / viewBox.Width, viewPort.Height / viewBox.Height) * Matrix3.Translate(viewPort[0]);
                }
            }
            // The same matrix is both the bottom of the stack and the context's outermost
            // transform, which EndDrawing pops.
            m_matrixStack.Push(m);
            m_drawingContext.PushTransform(new MatrixTransform(ToMatrix(m)));
            return true;
        }

        public void EndDrawing()
        {
            if (m_drawingContext == null)
            {
                return;
            }
            // Pops the view transform pushed in BeginDrawing. Close commits the recording into the
            // group the surface displays.
            m_drawingContext.Pop();
            m_drawingContext.Close();
            m_drawingContext = null;
            m_matrixStack.Clear();
            m_clipStack.Clear();
        }

        public void PushTransform(IGroupVisualObject groupVisualObject, Matrix3 transform)
        {
            // The stack holds the product down to the root, which clipping and videos need in
            // view coordinates; the drawing context takes the local transform only.
            m_matrixStack.Push(m_matrixStack.Count > 0 ? transform * m_matrixStack.Peek() : transform);
            m_drawingContext.PushTransform(new MatrixTransform(ToMatrix(transform)));
        }

        /// <summary>
        /// Both stacks pop together, so every PushTransform must be matched by exactly one
        /// PopTransform.
        /// </summary>
        public void PopTransform(IGroupVisualObject groupVisualObject)
        {
            m_matrixStack.Pop();
            m_drawingContext.Pop();
        }

        public void PushClipping(IGroupVisualObject groupVisualObject, Rect2 clipViewPort, Rect2 clipViewBox)
        {
            // The clip arrives in the group's local coordinates. The context clips locally because
            // its own transforms already apply, while the stored copy maps the two corners to view
            // coordinates for DrawVideo.
            var matrix = m_matrixStack.Peek();
            m_clipStack.Push(new Rect2(clipViewPort[0] * matrix, clipViewPort[1] * matrix));
            m_drawingContext.PushClip(new RectangleGeometry(ToRect(clipViewPort)));
        }

        public void PopClipping(IGroupVisualObject groupVisualObject)
        {
            // Mirrors PushClipping so that the context and the clip stack stay the same depth.
            m_drawingContext.Pop();
            m_clipStack.Pop();
        }

        public void BeginDrawGroup(IGroupVisualObject groupVisualObject)
        {
        }

        public void EndDrawGroup(IGroupVisualObject groupVisualObject)
        {
        }

        /// <summary>
        /// No composition is ever created here (see CreateVideoCompositionVisualObject).
        /// </summary>
        public void BeginDrawVideoComposition(IVideoCompositionVisualObject videoCompositionVisualObject, long start, long end, Rect2 destRect)
        {
        }

        public void EndDrawVideoComposition(IVideoCompositionVisualObject videoCompositionVisualObject)
        {
        }

        public void DrawImage(IImageVisualObject imageVisualObject, Rect2 srcRect, Rect2 destRect)
        {
            var image = imageVisualObject as ImageVisualObject;
            if (m_drawingContext == null || image == null)
            {
                return;
            }
            m_drawingContext.DrawImage(image.ImageSource, ToRect(destRect));
        }

        /// <summary>
        /// Places the video's frame on the destination rectangle in view coordinates, clipped to
        /// the clipping in force. Returns whether the video shows a picture, that is whether its
        /// media is open.
        /// </summary>
        public bool DrawVideo(IVideoVisualObject videoVisualObject, long start, long end, long position, Rect2 srcRect, Rect2 destRect)
        {
            var video = videoVisualObject as VideoVisualObject;
            if (video == null)
            {
                return false;
            }

            // Example: destRect (0,0)-(100,50) under a scale of 2 plus a shift of (10,10) gives
            // viewRect (10,10) with size 200×100. A clip (0,0)-(150,150) becomes (-10,-10) with
            // size 150×150, because Clip is measured from the frame's own top-left corner.
            Matrix3 matrix = m_matrixStack.Peek();
            Rect viewRect = ToRect(new Rect2(destRect[0] * matrix, destRect[1] * matrix));
            // Only the innermost clip is used, with no intersection against outer ones. Without
            // any clip the frame's own rectangle serves, so nothing is cut away.
            Rect clippingRect = (m_clipStack.Count > 0) ? ToRect(m_clipStack.Peek()) : viewRect;
            clippingRect.Offset(-viewRect.X, -viewRect.Y);

            FrameworkElement frame = video.FrameworkElement;
            Canvas.SetLeft(frame, viewRect.X);
            Canvas.SetTop(frame, viewRect.Y);
            frame.Width = viewRect.Width;
            frame.Height = viewRect.Height;
            frame.Clip = new RectangleGeometry(clippingRect);
            Panel.SetZIndex(frame, videoVisualObject.ZOrder);
            // Undoes a Collapsed set by HideVisualObject for any frame that is drawn again in this
            // pass.
            frame.Visibility = Visibility.Visible;

            TransportState transportState = video.VideoElement.TransportState;
            // Closed and Unknown both count as no picture; every other transport state counts as
            // showing one.
            return transportState != TransportState.Closed && transportState != TransportState.Unknown;
        }

        /// <summary>
        /// The web player has no capture devices.
        /// </summary>
        public void DrawLiveVideo(ILiveVideoVisualObject liveVideoVisualObject, Rect2 srcRect, Rect2 destRect, VideoOrientation orientation)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A brush of several colours (a dash brush) strokes the line once per colour, each dash
        /// pattern shifted by one dash so the colours alternate.
        /// </summary>
        public void DrawLine(IShapeVisualObject shapeVisualObject, Vector2 p0, Vector2 p1, LineAttribute lineAttribute)
        {
            if (m_drawingContext == null || !IsValid(lineAttribute))
            {
                return;
            }
            // Example: with thickness 2, dash = 5/2 = 2.5, because WPF measures dashes in pen
            // thicknesses, so each dash and gap is 5 units long. With two colours, the second pen
            // is offset by one dash and fills the gaps of the first.
            int colorSlotCount = ColorHelper.GetColorSlotCount(lineAttribute.Stroke);
            for (int i = 0; i < colorSlotCount; ++i)
            {
                // Colours are requested for DataTime.Zero, and a new pen is built for each colour
                // slot.
                Pen pen = new Pen(ToBrush(ColorHelper.GetColorByte(lineAttribute.Stroke, i, DataTime.Zero)), lineAttribute.StrokeThickness);
                if (lineAttribute.Stroke is DashColorBrush)
                {
                    double dash = DashLength / lineAttribute.StrokeThickness;
                    pen.DashStyle = new DashStyle(new double[] { dash, dash }, i * dash);
                }
                m_drawingContext.DrawLine(pen, ToPoint(p0), ToPoint(p1));
            }
        }

        public void DrawRectangle(IShapeVisualObject shapeVisualObject, Rect2 rect, LineAttribute lineAttribute, FillAttribute fillAttribute)
        {
            if (m_drawingContext == null)
            {
                return;
            }
            // GetBrush and GetPen return null for no fill or no outline, and WPF then skips that
            // part of the shape.
            m_drawingContext.DrawRectangle(GetBrush(fillAttribute), GetPen(lineAttribute), ToRect(rect));
        }

        public void DrawEllipse(IShapeVisualObject shapeVisualObject, Vector2 center, double radiusX, double radiusY, LineAttribute lineAttribute, FillAttribute fillAttribute)
        {
            if (m_drawingContext == null)
            {
                return;
            }
            m_drawingContext.DrawEllipse(GetBrush(fillAttribute), GetPen(lineAttribute), ToPoint(center), radiusX, radiusY);
        }

        /// <summary>
        /// Draws a pie wedge: from the center to the arc and back. Angles are in radians,
        /// counterclockwise on the screen (y grows downwards).
        /// </summary>
        public void DrawArc(IShapeVisualObject shapeVisualObject, Vector2 center, double radius, double startAngle, double endAngle, LineAttribute lineAttribute, FillAttribute fillAttribute)
        {
            if (m_drawingContext == null)
            {
                return;
            }
            Point c = ToPoint(center);
            // The sine is subtracted because screen y grows downwards. Example: a startAngle of 0
            // puts p0 right of the centre, and an endAngle of π/2 puts p1 one radius above it.
            Point p0 = new Point(c.X + radius * System.Math.Cos(startAngle), c.Y - radius * System.Math.Sin(startAngle));
            Point p1 = new Point(c.X + radius * System.Math.Cos(endAngle), c.Y - radius * System.Math.Sin(endAngle));
            double sweep = endAngle - startAngle;

            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                // The figure is filled and closed, so the pen also draws the edge from the arc end
                // back to the centre.
                context.BeginFigure(c, true, true);
                context.LineTo(p0, true, false);
                // A sweep larger than π needs the large-arc flag, or WPF would take the shorter of
                // the two arcs between p0 and p1. A positive sweep runs counterclockwise.
                context.ArcTo(p1, new Size(radius, radius), 0.0, System.Math.Abs(sweep) > System.Math.PI,
                    sweep > 0 ? SweepDirection.Counterclockwise : SweepDirection.Clockwise, true, false);
            }
            m_drawingContext.DrawGeometry(GetBrush(fillAttribute), GetPen(lineAttribute), geometry);
        }

        public void DrawPolyline(IShapeVisualObject shapeVisualObject, List<Vector2> points, LineAttribute lineAttribute, FillAttribute fillAttribute, bool close)
        {
            // An empty list draws nothing; a single point starts a figure with no segments.
            if (m_drawingContext == null || points.Count == 0)
            {
                return;
            }
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext context = geometry.Open())
            {
                // close joins the last point back to the first; the figure is always marked
                // filled, so a fill brush paints even an open polyline.
                context.BeginFigure(ToPoint(points[0]), true, close);
                for (int i = 1; i < points.Count; ++i)
                {
                    context.LineTo(ToPoint(points[i]), true, false);
                }
            }
            m_drawingContext.DrawGeometry(GetBrush(fillAttribute), GetPen(lineAttribute), geometry);
        }

        public void DrawText(ITextVisualObject textVisualObject, String text, Vector2 p, Vector2 textBoxSize, double angle, TextAttribute textAttribute, bool editable)
        {
            if (m_drawingContext == null)
            {
                return;
            }
            Rect2 box;
            FormattedText formattedText = FormatText(text, p, textBoxSize, textAttribute, out box);
            // box[0] is the top-left corner after alignment, and the formatted text is drawn from
            // there.
            m_drawingContext.DrawText(formattedText, ToPoint(box[0]));
        }

        /// <summary>
        /// The box the text takes: the given text box size, or the text's own size where the box
        /// size is 0 or invalid, placed on p as the text attribute's alignments say.
        /// </summary>
        public TextRectDescriptor MeasureText(ITextVisualObject textVisualObject, String text, Vector2 p, Vector2 textBoxSize, double angle, TextAttribute textAttribute, bool editable)
        {
            TextRectDescriptor result = new TextRectDescriptor();
            Rect2 box;
            // Measuring builds the same layout as drawing but keeps only the box, so both agree on
            // size and placement.
            FormatText(text, p, textBoxSize, textAttribute, out box);
            result.BoundingBox = box;
            return result;
        }

        /// <summary>
        /// Videos hide their frame; everything else is drawn anew on every pass, so what is not
        /// drawn is gone.
        /// </summary>
        public void HideVisualObject(IVisualObject visualObject)
        {
            // Objects without a frame are ignored, because leaving them out of the next pass
            // already removes them.
            var visualObjectInternal = visualObject as IVisualObjectInternal;
            if (visualObjectInternal != null)
            {
                visualObjectInternal.FrameworkElement.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region IVisualObjectFactory

        public IGroupVisualObject CreateGroupVisualObject()
        {
            return new GroupVisualObject(RandomId());
        }

        /// <summary>
        /// Shapes and texts are drawn straight on the surface and need no visual object.
        /// </summary>
        public IShapeVisualObject CreateShapeVisualObject()
        {
            // Returns null; the shape and text Draw methods here never use their visual object
            // argument.
            return null;
        }

        public ITextVisualObject CreateTextVisualObject()
        {
            return null;
        }

        public IImageVisualObject CreateImageVisualObject(string path)
        {
            // Null and empty paths are both rejected.
            if (string.IsNullOrEmpty(path))
            {
                throw new MediaComponentException("DrawingDevice.CreateImageVisualObject: path == null");
            }

            return new ImageVisualObject(RandomId(), path);
        }

        /// <summary>
        /// A video with media plays in a WebVideoElement; one without media gets the medialess
        /// element. The web player composes no multi-track videos.
        /// </summary>
        public IVideoVisualObject CreateVideoVisualObject(IVideoTimelineObject videoTimelineObject)
        {
            // Track objects are rejected first; any other type that is not
            // IGenericVideoTimelineObject makes the cast below throw.
            if (videoTimelineObject is IVideoTrackTimelineObject)
            {
                throw new NotSupportedException();
            }

            var genericVideoTimelineObject = (IGenericVideoTimelineObject)videoTimelineObject;
            if (genericVideoTimelineObject.HasMedia)
            {
                var videoElement = new WebVideoElement();
                var videoVisualObject = new VideoVisualObject(videoTimelineObject.Id, videoElement);
                videoVisualObject.VideoOrientation = genericVideoTimelineObject.VideoOrientation;
                // Init hands the element and its visual object to the timeline object, binding all
                // three.
                genericVideoTimelineObject.Init(videoElement, videoVisualObject);
                return videoVisualObject;
            }

            var medialessVideoElement = new MedialessVideoElement();
            var medialessVideoVisualObject = new MedialessVideoVisualObject(videoTimelineObject.Id);
            // The medialess branch copies the orientation in the same way, so both kinds start
            // with the timeline's orientation.
            medialessVideoVisualObject.VideoOrientation = genericVideoTimelineObject.VideoOrientation;
            genericVideoTimelineObject.Init(medialessVideoElement, medialessVideoVisualObject);
            return medialessVideoVisualObject;
        }

        public IVideoCompositionVisualObject CreateVideoCompositionVisualObject(IVideoCompositionTimelineObject videoCompositionTimelineObject)
        {
            throw new NotSupportedException();
        }

        public ILiveVideoVisualObject CreateLiveVideoVisualObject(string captureDevicePath, VideoOrientation orientation)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Protected methods

        protected override void DisposeDerived()
        {
            // Only detaches the canvas and drops references; video elements and their frames are
            // not disposed here.
            Panel container = m_rootCanvas.Parent as Panel;
            if (container != null)
            {
                container.Children.Remove(m_rootCanvas);
            }
            m_rootVisualObject = null;
            m_compositionView = null;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The surface on which a pass draws; the drawing group is rendered once and redrawn by
        /// opening it again.
        /// </summary>
        private class DrawingSurface : FrameworkElement
        {
            /// <summary>
            /// Rendered once by OnRender and never replaced; each pass reopens this group, and WPF
            /// redraws the changed content.
            /// </summary>
            public readonly DrawingGroup Drawing = new DrawingGroup();

            public DrawingSurface()
            {
                // The surface lies above all videos, so hit testing is turned off to let input
                // reach the elements beneath it.
                this.IsHitTestVisible = false;
            }

            protected override void OnRender(DrawingContext drawingContext)
            {
                drawingContext.DrawDrawing(this.Drawing);
            }
        }

        private static FormattedText FormatText(string text, Vector2 p, Vector2 textBoxSize, TextAttribute textAttribute, out Rect2 box)
        {
            // Any weight other than Bold or Light maps to Normal.
            Typeface typeface = new Typeface(
                new FontFamily(textAttribute.FontFamily),
                textAttribute.Italic ? FontStyles.Italic : FontStyles.Normal,
                textAttribute.FontWeight == FontWeight.Bold ? FontWeights.Bold : (textAttribute.FontWeight == FontWeight.Light ? FontWeights.Light : FontWeights.Normal),
                FontStretches.Normal);
            // A missing stroke falls back to black text.
            Brush brush = (textAttribute.Stroke != null) ? ToBrush(ColorHelper.GetColorByte(textAttribute.Stroke, DataTime.Zero)) : Brushes.Black;
            FormattedText formattedText = new FormattedText(text, CultureInfo.CurrentUICulture, FlowDirection.LeftToRight, typeface, textAttribute.Size, brush);
            if (textAttribute.Underline)
            {
                formattedText.SetTextDecorations(TextDecorations.Underline);
            }

            // A box dimension counts only when the vector is valid and that component is above
            // zero; otherwise the text's own measured size is used.
            bool hasBoxWidth = textBoxSize.IsValid && textBoxSize.X > 0;
            bool hasBoxHeight = textBoxSize.IsValid && textBoxSize.Y > 0;
            if (hasBoxWidth)
            {
                // A box width wraps the text at that width and aligns lines inside it; without
                // one, the text stays left-aligned and only the x shift below places it.
                formattedText.MaxTextWidth = textBoxSize.X;
                formattedText.TextAlignment = textAttribute.HorizontalAlignment == HorizontalAlignment.Center ? TextAlignment.Center :
                    (textAttribute.HorizontalAlignment == HorizontalAlignment.Right ? TextAlignment.Right : TextAlignment.Left);
            }
            double width = hasBoxWidth ? textBoxSize.X : formattedText.WidthIncludingTrailingWhitespace;
            double height = hasBoxHeight ? textBoxSize.Y : formattedText.Height;

            double x = p.X;
            if (textAttribute.HorizontalAlignment == HorizontalAlignment.Center)
            {
                // Example: p = (100,50), width 80 and height 20. Center gives x = 60, Right gives
                // x = 20, Bottom gives y = 30, and BaseLine lifts the text by its baseline offset.
                // Left and Top leave p unchanged.
                x -= width * 0.5;
            }
            else if (textAttribute.HorizontalAlignment == HorizontalAlignment.Right)
            {
                x -= width;
            }
            double y = p.Y;
            if (textAttribute.VerticalAlignment == VerticalAlignment.Center)
            {
                y -= height * 0.5;
            }
            else if (textAttribute.VerticalAlignment == VerticalAlignment.Bottom)
            {
                y -= height;
            }
            else if (textAttribute.VerticalAlignment == VerticalAlignment.BaseLine)
            {
                y -= formattedText.Baseline;
            }
            box = new Rect2(x, y, width, height);
            return formattedText;
        }

        private static bool IsValid(LineAttribute lineAttribute)
        {
            // A zero or negative thickness counts as no outline.
            return lineAttribute != null && lineAttribute.Stroke != null && lineAttribute.StrokeThickness > 0;
        }

        private static Pen GetPen(LineAttribute lineAttribute)
        {
            // A single pen uses the brush's colour for DataTime.Zero; the multicoloured dash
            // handling exists only in DrawLine.
            return IsValid(lineAttribute) ? new Pen(ToBrush(ColorHelper.GetColorByte(lineAttribute.Stroke, DataTime.Zero)), lineAttribute.StrokeThickness) : null;
        }

        /// <summary>
        /// A missing brush means no fill.
        /// </summary>
        private static Brush GetBrush(FillAttribute fillAttribute)
        {
            // A null attribute is treated the same as a null brush.
            return (fillAttribute != null && fillAttribute.FillBrush != null) ? ToBrush(ColorHelper.GetColorByte(fillAttribute.FillBrush, DataTime.Zero)) : null;
        }

        private static Brush ToBrush(ColorByte c)
        {
            return new SolidColorBrush(Color.FromArgb(c.A, c.R, c.G, c.B));
        }

        private static Point ToPoint(Vector2 v)
        {
            return new Point(v.X, v.Y);
        }

        private static Rect ToRect(Rect2 r)
        {
            // The rectangle is spanned by the two corners, so their order does not matter.
            return new Rect(ToPoint(r[0]), ToPoint(r[1]));
        }

        /// <summary>
        /// Both take row vectors, the translation in the last row.
        /// </summary>
        private static Matrix ToMatrix(Matrix3 m)
        {
            // WPF's Matrix takes M11, M12, M21, M22 and then OffsetX, OffsetY, matching the row
            // layout of Matrix3.
            return new Matrix(m[0, 0], m[0, 1], m[1, 0], m[1, 1], m[2, 0], m[2, 1]);
        }

        private static string RandomId()
        {
            // Each call gives a fresh GUID string, so groups and images never share an id.
            return Guid.NewGuid().ToString();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Length of a dash of a dash brush, in drawing units.
        /// </summary>
        private const double DashLength = 5.0;

        /// <summary>
        /// Cleared on dispose; BeginDrawing fails with false while the view or its container is
        /// missing.
        /// </summary>
        private ICompositionView m_compositionView;
        private GroupVisualObject m_rootVisualObject;
        private Canvas m_rootCanvas;
        private DrawingSurface m_drawingSurface;
        /// <summary>
        /// Set only between BeginDrawing and EndDrawing. The transform and clip methods use it
        /// without a null check, so they must run inside a pass.
        /// </summary>
        private DrawingContext m_drawingContext;
        /// <summary>
        /// The top always holds the full transform from the current group to view coordinates.
        /// </summary>
        private Stack<Matrix3> m_matrixStack;
        /// <summary>
        /// Each entry is an axis-aligned box in view coordinates, spanned by the two mapped
        /// corners.
        /// </summary>
        private Stack<Rect2> m_clipStack;

        #endregion
    }
}
