using System;
using System.Collections.Generic;

using Android.Content;
using Android.Opengl;
using Android.Views;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Component.MonoDroidMedia.Classic;
using Renmevik.Model.Drawing;
using Renmevik.Math;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
    /// <summary>
    /// This is used to draw with OpenGL
    /// </summary>
    public class GlDrawingDevice : DisposableObject, IDrawingDevice, IVisualObjectFactory, IGlDrawingDevice
    {
        private double ConstCharSpace;

        public GlDrawingDevice(ICompositionView compositionView)
        {
            m_compositionView = compositionView;

            m_matrixStack = new Stack<Matrix3>();
            m_physMatrixStack = new Stack<Matrix3>();
            m_scaleStack = new Stack<double>();
            m_clipStack = new Stack<Rect2>();
        }

        protected override void DisposeDerived()
        {
        }

        public void SetGlObjectManager(IGlObjectManager glObjectManager)
        {
            m_glObjectManager = glObjectManager;
        }

        public void SetFontManager(GlFontManager fontManager)
        {
            m_fontManager = fontManager;
        }

        public void SetView(Rect2 surfaceViewPort, Rect2 viewBox)
        {
            m_surfaceViewPort = surfaceViewPort;
            m_viewBox = viewBox;
        }

        /// <summary>
        /// Must be called within a valid Open Gl device context
        /// </summary>
        public void ReleaseGlObjects()
        {
            if (m_flatShadedProgram != null)
            {
                m_flatShadedProgram.release();
                m_flatShadedProgram = null;
            }
            if (m_dashedLineProgram != null)
            {
                m_dashedLineProgram.release();
                m_dashedLineProgram = null;
            }
            if (m_texture2dMonoProgram != null)
            {
                m_texture2dMonoProgram.release();
                m_texture2dMonoProgram = null;
            }
            if (m_texture2dColorProgram != null)
            {
                m_texture2dColorProgram.release();
                m_texture2dColorProgram = null;
            }
        }

        #region Public Draw commands

        /// <summary>
        /// Gets the Android Context
        /// </summary>
        public Context Context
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

                var viewGroup = m_compositionView.CompositionContainer as ViewGroup;
                if (viewGroup == null)
                {
                    return null;
                }

                return viewGroup.Context;
            }
        }

        public float[] GlMatrix
        {
            get
            {
                return m_glMatrix;
            }
        }

        #region IDrawingDevice implementation

        /// <summary>
        /// Gets the root visual object.
        /// </summary>
        public IGroupVisualObject RootVisualObject
        {
            get
            {
                return m_rootVisualObject;
            }
        }

        /// <summary>
        /// Visual object hierarchy is not handled by this device; does nothing.
        /// </summary>
        /// <param name="visualObjectToAdd">Visual object to add</param>
        /// <param name="parent">Parent</param>
        public void AddVisualObjectToParent(IVisualObject visualObjectToAdd, IGroupVisualObject parent)
        {
        }

        /// <summary>
        /// Visual object hierarchy is not handled by this device; does nothing.
        /// </summary>
        /// <param name="visualObjectToRemove">Visual object to remove</param>
        /// <param name="parent">Parent</param>
        public void RemoveVisualObjectFromParent(IVisualObject visualObjectToRemove, IGroupVisualObject parent)
        {
        }

        /// <summary>
        /// Visual object hierarchy is not handled by this device.
        /// </summary>
        /// <param name="visualObject">Visual object to evaluate</param>
        /// <param name="parent">Parent</param>
        /// <returns>Always false.</returns>
        public bool IsVisualObjectAddedToParent(IVisualObject visualObject, IGroupVisualObject parent)
        {
            return false;
        }

        /// <summary>
        /// Called to signal the drawing device (potentially it's Graphics) that a new rendering pass starts.
        /// </summary>
        /// <returns>Returns true if the device is initialized.</returns>
        public bool BeginDrawing()
        {
            if (m_flatShadedProgram == null)
            {
                m_flatShadedProgram = new FlatShadedProgram();
            }
            if (m_dashedLineProgram == null)
            {
                m_dashedLineProgram = new DashedLineProgram();
            }
            if (m_texture2dMonoProgram == null)
            {
                m_texture2dMonoProgram = new Texture2dColorProgram(true);
            }
            if (m_texture2dColorProgram == null)
            {
                m_texture2dColorProgram = new Texture2dColorProgram(false);
            }


            m_scaleStack.Clear();
            m_matrixStack.Clear();
            m_physMatrixStack.Clear();
            m_clipStack.Clear();

            var viewBox = m_viewBox;
            var surfaceViewPort = m_surfaceViewPort;
            var glViewPort = OpenGlViewPort;

            // The GL path maps viewBox onto the fixed clip-space square (-1,-1,2,2) and flips Y so
            // viewBox y grows downward; e.g. a 1920x1080 viewBox gives sx = 2/1920 and sy =
            // 2/1080.
            if (viewBox.IsValid && glViewPort.IsValid && viewBox.Width != 0 && viewBox.Height != 0)
            {
                var sx = glViewPort.Width / viewBox.Width;
                var sy = glViewPort.Height / viewBox.Height;

                // Create a Flip
                var flip = Matrix3.Scale(1, -1);
                // Create a world translation to glViewPort
                var vp = Matrix3.Translate(glViewPort[0]);

                // Scale to fill the viewPort
                var scale = Matrix3.Scale(sx, sy);

                // Translate the world origin to the ViewPort's origin
                var vo = Matrix3.Translate(-viewBox[0]);

                // Compute the 'overall matrix'
                //  I.e. the matrix that represents the global (=from any object draw within this ViewPort) 
                //  transformation from the ViewBox to the physical OpenGL clip space.
                var matrix = vo * scale * vp * flip;


                // Compute the 'scaled' overall matrix
                //  I.e. the matrix that represents the global (=from any object draw within this ViewPort) 
                //  transformation from the ViewBox to the backing pixel coordinates.
                var scaleX = surfaceViewPort.Width/viewBox.Width;
                var scaleY = surfaceViewPort.Height/viewBox.Height;
                // The flip is taken about the surface centre, not the origin, so the physical
                // matrix mirrors y inside the surface rectangle and stays in pixel range.
                var centerFlip = Matrix3.Translate(-surfaceViewPort.Center)*Matrix3.Scale(1, -1)*Matrix3.Translate(surfaceViewPort.Center);
                var physVp = Matrix3.Translate(surfaceViewPort[0]);
                var physScale = Matrix3.Scale(scaleX, scaleY);
                // Row-vector convention: a point is multiplied as p * M, so vo is applied first,
                // then scale, then the viewport offset, then the flip.
                var physMatrix = vo*physScale*physVp*centerFlip;

                // Set the current context transformation as the global transformation.
                m_scaleStack.Push(sx);
                m_matrixStack.Push(matrix);
                m_physMatrixStack.Push(physMatrix);

                // Update the Open Gl transformation matrix
                FillGlMatrix(m_glMatrix, matrix);

                // Update the current clip region. 
                // Beware of the y mirror to account for the two different clip spaces of CPU Draw and GL Draw
                var clippingRect = surfaceViewPort.Scale(1, -1);
                m_clipStack.Push(clippingRect);

                return true;
            }

            // Set the current context transformation as the global transformation.
            m_scaleStack.Push(1);
            m_matrixStack.Push(Matrix3.Identity());
            m_physMatrixStack.Push(Matrix3.Identity());
            FillGlMatrix(m_glMatrix, Matrix3.Identity());
            // Update the current clip region. 
            m_clipStack.Push(new Rect2(0, 0, 1, 1));

            // Returns true in both branches; callers cannot tell whether the fallback was taken.
            return true;
        }

        /// <summary>
        /// Called to signal the drawing device (potentially it's Graphics) that the rendering pass ends.
        /// </summary>
        public void EndDrawing()
        {
            var textureList = new List<int>();
            // The font manager gets to refresh its atlas textures once per pass, after all text of
            // the pass has asked for glyphs.
            m_fontManager.UpdateTextures(textureList);

            // Only a balanced pass leaves exactly the BeginDrawing entry on the stack; otherwise
            // nothing is popped and the stacks keep their entries until the next BeginDrawing
            // clears them.
            if (m_scaleStack.Count == 1)
            {
                m_scaleStack.Pop();
                m_matrixStack.Pop();
                m_physMatrixStack.Pop();


                FillGlMatrix(m_glMatrix, Matrix3.Identity());
            }
            else
            {
                try
                {
                    throw new Exception();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Pushes transformation attached to the specifed group visual object on the transform stack.
        /// </summary>
        public void PushTransform(IGroupVisualObject groupVisualObject, Matrix3 transform)
        {
            // An identity transform reuses the parent matrices instead of multiplying, but an
            // entry is still pushed so PopTransform stays balanced.
            var identity = (transform == Matrix3.Identity());

            // Only the x scale of the transform feeds the accumulated scale; e.g. a transform with
            // [0,0] = 2 under a parent scale of 0.5 pushes 1.
            var previousScale = transform[0, 0];
            var scale = previousScale;
            if (m_scaleStack.Count > 0)
            {
                scale = previousScale*m_scaleStack.Peek();
            }

            Matrix3 matrix, physMatrix;
            if (m_matrixStack.Count > 0)
            {
                var prevMatrix = m_matrixStack.Peek();
                var physPrevMatrix = m_physMatrixStack.Peek();
                if (!identity)
                {
                    // The child transform comes first in the product, so with row vectors it is
                    // applied before the parent chain.
                    matrix = transform*prevMatrix;
                    physMatrix = transform*physPrevMatrix;
                }
                else
                {
                    matrix = prevMatrix;
                    physMatrix = physPrevMatrix;
                }
            }
            else
            {
                matrix = transform;
                physMatrix = transform;
            }

            // Set the current context transformation as the global transformation.
            m_scaleStack.Push(scale);
            m_matrixStack.Push(matrix);
            m_physMatrixStack.Push(physMatrix);

            FillGlMatrix(m_glMatrix, matrix);
        }

        /// <summary>
        /// Pops transformation attached to the specifed group visual object from the transform stack.
        /// </summary>
        public void PopTransform(IGroupVisualObject groupVisualObject)
        {
            m_scaleStack.Pop();
            m_matrixStack.Pop();
            m_physMatrixStack.Pop();

            // When the last entry is popped the GL matrix falls back to identity so later draws do
            // not use a stale matrix.
            if (m_matrixStack.Count == 0)
            {
                FillGlMatrix(m_glMatrix, Matrix3.Identity());
            }
            else
            {
                FillGlMatrix(m_glMatrix, m_matrixStack.Peek());
            }
        }

        /// <summary>
        /// Fills in the opengl) matrix (4x4 matrix) with the '3x3D-open gl homogenous' matrix.
        /// </summary>
        /// <param name="glMatrix">The open gl buffer (row-major organization) to be filled in</param>
        /// <param name="m">The source matrix</param>
        private void FillGlMatrix(float[] glMatrix, Matrix3 m)
        {
            glMatrix[0] = (float)m[0, 0];
            glMatrix[1] = (float)m[0, 1];
            glMatrix[2] = 0;
            glMatrix[3] = (float)m[0, 2];

            glMatrix[4] = (float)m[1, 0];
            glMatrix[5] = (float)m[1, 1];
            glMatrix[6] = 0;
            glMatrix[7] = (float)m[1, 2];

            glMatrix[8] = 0;
            glMatrix[9] = 0;
            glMatrix[10] = -1;
            glMatrix[11] = 0;

            glMatrix[12] = (float)m[2, 0];
            glMatrix[13] = (float)m[2, 1];
            glMatrix[14] = 0;
            glMatrix[15] = (float)m[2, 2];
        }

        /// <summary>
        /// Pushes a clipping region on the clipping stack.
        /// </summary>
        public void PushClipping(IGroupVisualObject groupVisualObject, Rect2 clipViewPort, Rect2 clipViewBox)
        {
            var p0 = clipViewPort[0];
            var p1 = clipViewPort[1];

            // The clip rectangle is transformed with the physical matrix, so it ends up in surface
            // pixel units as glScissor expects.
            var curTransform = m_physMatrixStack.Peek();

            var p0T = p0*curTransform;
            var p1T = p1*curTransform;

            var transformedClipViewPort = new Rect2(p0T, p1T);

            m_clipStack.Push(transformedClipViewPort);

            // UnMirror turns the mirrored rectangle back into the bottom-left-origin window
            // coordinates that glScissor uses.
            var gltransformedClipViewPort = transformedClipViewPort.UnMirror();

            GLES20.GlEnable(GLES20.GlScissorTest);
            // Coordinates are truncated to int, so sub-pixel clip edges are cut toward zero.
            GLES20.GlScissor((int)gltransformedClipViewPort.P00.X, (int)gltransformedClipViewPort.P00.Y, (int)gltransformedClipViewPort.Width, (int)gltransformedClipViewPort.Height);
        }

        /// <summary>
        /// Pops latest clipping region from the clipping stack.
        /// </summary>
        public void PopClipping(IGroupVisualObject groupVisualObject)
        {
            m_clipStack.Pop();
            // Peek after the pop needs the BeginDrawing entry to still be there; a pop for every
            // push keeps it present.
            var curTransformedClipViewPort = m_clipStack.Peek();
            var gltransformedClipViewPort = curTransformedClipViewPort.UnMirror();
            GLES20.GlScissor((int)gltransformedClipViewPort.P00.X, (int)gltransformedClipViewPort.P00.Y, (int)gltransformedClipViewPort.Width, (int)gltransformedClipViewPort.Height);

            // Scissor testing is turned off only when no pushed clip remains on the stack;
            // otherwise the outer clip's scissor box set just before stays in effect.
            if (m_clipStack.Count <= 1)
            {
                GLES20.GlDisable(GLES20.GlScissorTest);
            }
        }

        /// <summary>
        /// Called to notify the drawing engine that the group has to be drawn.
        /// </summary>
        public void BeginDrawGroup(IGroupVisualObject groupVisualObject)
        {
        }

        /// <summary>
        /// Called to notify the drawing engine that the group has ben drawn.
        /// </summary>
        public void EndDrawGroup(IGroupVisualObject groupVisualObject)
        {
        }

        /// <summary>
        /// Called to notify the drawing engine that the videoCompositionvisualObjecy has to be drawn.
        /// The drawing engine can then set the videoCompositionobject's properties.
        /// Must be followed by an EndDrawVideoComposition call.
        /// </summary>
        public void BeginDrawVideoComposition(IVideoCompositionVisualObject videoCompositionVisualObject, Int64 start, Int64 end, Rect2 destRect)
        {
            var viewBox = m_viewBox;
            var viewPort = OpenGlViewPort;
            {
                var videoElementComposition = videoCompositionVisualObject.VideoElementComposition;
                if (videoElementComposition != null)
                {
                    videoElementComposition.BeginFrame();

                    // Set composition time
                    videoElementComposition.SetCompositionRange(start, end);

                    // Set composition rect
                    var curTransform = m_matrixStack.Peek();    // Important, we do not use the 'physical transformation matrix' here because OpenGL requires normalized coordinates

                    videoElementComposition.SetCompositionRect(viewPort, viewBox, destRect, curTransform);
                }
            }
        }

        /// <summary>
        /// Called to notify the drawing engine that the videoCompositionVisualObject has been drawn.
        /// </summary>
        public void EndDrawVideoComposition(IVideoCompositionVisualObject videoCompositionVisualObject)
        {
            var videoElementComposition = videoCompositionVisualObject.VideoElementComposition;
            if (videoElementComposition != null)
            {
                videoElementComposition.EndFrame();
            }
        }


        public void DrawImage(IImageVisualObject imageVisualObject, Rect2 srcRect, Rect2 destRect)
        {
            var glImageVisualObject = imageVisualObject as GlImageVisualObject;
            // The quad is created or updated for destRect; null means nothing can be drawn yet and
            // the call is skipped.
            var quad = glImageVisualObject.CreateOrUpdateShape2d(destRect);
            if (quad == null)
            {
                return;
            }
            quad.Draw(m_texture2dColorProgram, m_glMatrix);
        }

        /// <summary>
        /// Called to notify the drawing engine that the video has to be drawn.
        /// The drawing engine can then set the video's properties.
        /// </summary>
        public bool DrawVideo(IVideoVisualObject videoVisualObject, Int64 start, Int64 end, Int64 position, Rect2 srcRect, Rect2 destRect)
        {
            var glVideoVisualObject = videoVisualObject as GlVideoVisualObject;
            var glVideoTrackVisualObject = videoVisualObject as GlVideoTrackVisualObject;
            // A track object only registers its range and rect with the parent composition here;
            // the composition draws it.
            if (glVideoTrackVisualObject != null)
            {
                var videoElementComposition = glVideoTrackVisualObject.VideoElementComposition;
                if (videoElementComposition != null)
                {
                    var curTransform = m_matrixStack.Peek();

                    // Rect2(false) stands in for the clip when the clip stack is empty.
                    Rect2 transformedClippingRect = new Rect2(false);
                    if (m_clipStack.Count > 0)
                    {
                        transformedClippingRect = m_clipStack.Peek();
                    }

                    videoElementComposition.SetTrackRange(videoVisualObject.Id, start, end);
                    videoElementComposition.SetTrackRect(videoVisualObject.Id, destRect, transformedClippingRect, curTransform);
                }
            }
            else if (glVideoVisualObject == null) 
                return false;

            var transformedClippingBox = m_clipStack.Count > 0 ? m_clipStack.Peek() : new Rect2(false);

            // Reached for track objects too; glVideoVisualObject is null there when the track type
            // does not derive from GlVideoVisualObject.
            glVideoVisualObject.Draw(destRect, m_glMatrix);

            return true;
        }

        public void DrawLiveVideo(ILiveVideoVisualObject liveVideoVisualObject, Rect2 srcRect, Rect2 destRect, VideoOrientation orientation)
        {
        }

        /// <summary>
        /// Called to notify the drawing engine that the line has to be drawn.
        /// The line is realized as a simple line connecting p0 and p1.
        /// </summary>
        /// <param name="shapeVisualObject">Container object for this 'drawing command'</param>
        /// <param name="p0">Start point</param>
        /// <param name="p1">End point</param>
        /// <param name="lineAttribute">Drawing attributes</param>
        public void DrawLine(IShapeVisualObject shapeVisualObject, Vector2 p0, Vector2 p1, LineAttribute lineAttribute)
        {
            var glShapeVisualObject = shapeVisualObject as GlShapeVisualObject;

            if (IsValid(lineAttribute))
            {
                if (glShapeVisualObject.Shape2d == null)
                {
                    glShapeVisualObject.Shape2d = new GlLine2d();
                }

                var glLine2d = glShapeVisualObject.Shape2d as GlLine2d;

                // SetLineAttribute returns the line type that picks the shader; types other than
                // CONTINUOUS and DASHED draw nothing.
                var lineType = glShapeVisualObject.SetLineAttribute(lineAttribute);

                glLine2d.SetLine(p0, p1);

                if (lineType == LineType.CONTINUOUS)
                {
                    glLine2d.Draw(m_flatShadedProgram, m_glMatrix);
                }
                else if (lineType == LineType.DASHED)
                {
                    glLine2d.Draw(m_dashedLineProgram, m_glMatrix);
                }
            }
        }

        /// <summary>
        /// Called to notify the drawing engine that the rectangle has to be drawn.
        /// </summary>
        /// <param name="shapeVisualObject">Container object for this 'drawing command'</param>
        /// <param name="rect">Rectangle to be drawn</param>
        /// <param name="lineAttribute">Drawing attributes for the outline</param>
        /// <param name="fillAttribute">Drawing attributes for the interior</param>
        public void DrawRectangle(IShapeVisualObject shapeVisualObject, Rect2 rect, LineAttribute lineAttribute, FillAttribute fillAttribute)
        {
            var glShapeVisualObject = shapeVisualObject as GlShapeVisualObject;

            // The fill is drawn before the outline so the outline stays on top.
            if (IsValid(fillAttribute))
            {
                if (glShapeVisualObject.FilledShape2d == null)
                {
                    glShapeVisualObject.FilledShape2d = new GlFilledRect2d();
                }

                var glFilledRect2d = glShapeVisualObject.FilledShape2d as GlFilledRect2d;

                glShapeVisualObject.SetFillAttribute(fillAttribute);

                glFilledRect2d.SetRect(rect);
                glFilledRect2d.Draw(m_flatShadedProgram, m_glMatrix);
            }

            if (IsValid(lineAttribute))
            {
                if (glShapeVisualObject.Shape2d == null)
                {
                    glShapeVisualObject.Shape2d = new GlRect2d();
                }

                var glRect2d = glShapeVisualObject.Shape2d as GlRect2d;

                glShapeVisualObject.SetLineAttribute(lineAttribute);

                glRect2d.SetRect(rect);
                glRect2d.Draw(m_flatShadedProgram, m_glMatrix);
            }
        }

        /// <summary>
        /// Called to notify the drawing engine that the ellipse has to be drawn.
        /// </summary>
        /// <param name="shapeVisualObject">Container object for this 'drawing command'</param>
        /// <param name="center">Ellipse center</param>
        /// <param name="radiusX">Ellipse axis to which the vector (1,0) is applied</param>
        /// <param name="radiusY">Ellipse axis to which the vector (0,1) is applied</param>
        /// <param name="lineAttribute">Drawing attributes for the outline</param>
        /// <param name="fillAttribute">Drawing attributes for the interior</param>
        public void DrawEllipse(IShapeVisualObject shapeVisualObject, Vector2 center, double radiusX, double radiusY, LineAttribute lineAttribute, FillAttribute fillAttribute)
        {
            var glShapeVisualObject = shapeVisualObject as GlShapeVisualObject;

            // Only the outline is drawn; fillAttribute is not used for ellipses.
            if (IsValid(lineAttribute))
            {
                if (glShapeVisualObject.Shape2d == null)
                {
                    glShapeVisualObject.Shape2d = new GlEllipse2d();
                }

                var glEllipse2d = glShapeVisualObject.Shape2d as GlEllipse2d;

                glShapeVisualObject.SetLineAttribute(lineAttribute);

                glEllipse2d.SetEllipse(center, radiusX, radiusY);
                glEllipse2d.Draw(m_flatShadedProgram, m_glMatrix);
            }
        }

        /// <summary>
        /// Called to notify the drawing engine that the arc has to be drawn.
        /// </summary>
        /// <param name="shapeVisualObject">Container object for this 'drawing command'</param>
        /// <param name="center">Ellipse center</param>
        /// <param name="radius">Arc radius</param>
        /// <param name="startAngle">Start angle of the arc in radiants</param>
        /// <param name="endAngle">End angle of the arc in radiants</param>
        /// <param name="lineAttribute">Drawing attributes for the outline</param>
        /// <param name="fillAttribute">Drawing attributes for the interior</param>
        public void DrawArc(IShapeVisualObject shapeVisualObject, Vector2 center, double radius, double startAngle, double endAngle, LineAttribute lineAttribute, FillAttribute fillAttribute)
        {
            var glShapeVisualObject = shapeVisualObject as GlShapeVisualObject;

            // Only the fill is drawn; lineAttribute is not used for arcs.
            if (IsValid(fillAttribute))
            {
                if (glShapeVisualObject.FilledShape2d == null)
                {
                    glShapeVisualObject.FilledShape2d = new GlFilledArc2d();
                }

                var glFilledArc2d = glShapeVisualObject.FilledShape2d as GlFilledArc2d;

                glShapeVisualObject.SetFillAttribute(fillAttribute);

                glFilledArc2d.SetArc(center, radius, startAngle, endAngle);
                glFilledArc2d.Draw(m_flatShadedProgram, m_glMatrix);
            }
        }

        /// <summary>
        /// Called to notify the drawing engine that the polygon has to be drawn.
        /// </summary>
        /// <param name="shapeVisualObject">Container object for this 'drawing command'</param>
        /// <param name="points">Polygon outline list of points</param>
        /// <param name="lineAttribute">Drawing attributes for the outline</param>
        /// <param name="fillAttribute">Drawing attributes for the interior</param>
        /// <param name="close">If true, the polygon will be closed by drawing a segment connecting the last point to the first one.</param>
        public void DrawPolyline(IShapeVisualObject shapeVisualObject, List<Vector2> points, LineAttribute lineAttribute, FillAttribute fillAttribute, bool close)
        {
            var glShapeVisualObject = shapeVisualObject as GlShapeVisualObject;


            if (IsValid(fillAttribute))
            {
                if (glShapeVisualObject.FilledShape2d == null)
                {
                    // The fill is built as a convex polygon, so points for a concave outline may
                    // not fill as their outline shows.
                    glShapeVisualObject.FilledShape2d = new GlConvexPolygon2d();
                }

                var glConvexPolygon2d = glShapeVisualObject.FilledShape2d as GlConvexPolygon2d;

                glShapeVisualObject.SetFillAttribute(fillAttribute);

                glConvexPolygon2d.SetPoints(points);
                glConvexPolygon2d.Draw(m_flatShadedProgram, m_glMatrix);
            }

            if (IsValid(lineAttribute))
            {
                if (glShapeVisualObject.Shape2d == null)
                {
                    glShapeVisualObject.Shape2d = new GlPolyline2d();
                }

                var glPolyline2d = glShapeVisualObject.Shape2d as GlPolyline2d;

                glShapeVisualObject.SetLineAttribute(lineAttribute);

                // A closed outline repeats the first point at the end.
                var outline = points;
                if (close && points.Count > 1)
                {
                    outline = new List<Vector2>(points);
                    outline.Add(points[0]);
                }
                glPolyline2d.SetPoints(outline);
                glPolyline2d.Draw(m_flatShadedProgram, m_glMatrix);
            }
        }

        /// <summary>
        /// Called to notify the drawing engine that the text has to be drawn.
        /// </summary>
        public void DrawText(ITextVisualObject textVisualObject, string text, Vector2 pos, Vector2 textBoxSize, double angle, TextAttribute textAttribute, bool editable)
        {
            var glTextVisualObject = textVisualObject as GlTextVisualObject;

            if (text == null)
            {
                return;
            }
            if (text.Length == 0)
            {
                return;
            }

            if (glTextVisualObject == null)
            {
                return;
            }
            // When text, position and attributes are unchanged, the cached quads are drawn again
            // without relayout; this assumes Shape2d was built by an earlier call.
            if (!glTextVisualObject.IsDirty(text, pos, textAttribute))
            {
                glTextVisualObject.Shape2d.Draw(m_texture2dMonoProgram, m_texture2dColorProgram, m_glMatrix);
                return;
            }


            List<CharDescriptor> charDescriptors = new List<CharDescriptor>();
            // Without glyph descriptors nothing is drawn and the cached state is left unchanged,
            // so the next call tries the layout again.
            if (!m_fontManager.RequestCharDescriptors(text, false, charDescriptors))
            {
                return;
            }

            if (glTextVisualObject.Shape2d == null)
            {
                glTextVisualObject.Shape2d = new GlMultiTextureQuadListMap();
            }

            // First update the position may be based on the text alignement property
            var firstCharPos = pos;
            DrawingCanvas.UpdatePositionAndTextBoxSize(text, ref firstCharPos, ref textBoxSize, textAttribute, false);



            var textBoundingBox = ComputeBoundingBox(charDescriptors, textAttribute);
            textBoundingBox = textBoundingBox.Shift(firstCharPos);

            // Take into account the horizontal alignment of the text in the evaluation of the first char position
            var shift = new Vector2(0, 0);
            if (textAttribute.HorizontalAlignment == Model.Drawing.HorizontalAlignment.Center)
            {
                shift.X = -textBoundingBox.Width*0.5;
            }
            else if (textAttribute.HorizontalAlignment == Model.Drawing.HorizontalAlignment.Right)
            {
                shift.X = -textBoundingBox.Width;
            }


            // Resize buffers if necessary


            // Vertex buffer object updates
            var glMultiTextureQuadListMap = glTextVisualObject.Shape2d;

            glMultiTextureQuadListMap.ResetCount();

            // The first pass only counts quads per atlas texture and per mono/colour kind, so
            // buffers can be sized once before they are filled.
            for (int i = 0; i < charDescriptors.Count; ++i)
            {
                var charDescriptor = charDescriptors[i];
                // These skip rules must match the second loop, or the counted and added quad
                // numbers differ.
                if (charDescriptor.IsNewline || !charDescriptor.IsPrintable || charDescriptor.HasZeroWidth)
                {
                    continue;
                }
                glMultiTextureQuadListMap.IncrementQuadCount(charDescriptor.AtlasType == FontAtlasType.Alpha8, charDescriptor.TextureId);
            }

            glMultiTextureQuadListMap.ResizeBuffers();

            var layoutRectUnion = Rect2.Invalid();

            // Alignment is applied once, to the whole text block, so every line shares the same
            // shift and lines are not aligned one by one.
            var charPos = firstCharPos + shift;
            var lineStartCharPos = charPos;

            var fontSize = textAttribute.Size;
            // ConstCharSpace is never assigned, so it stays 0 and charSpace is 0.
            var charSpace = fontSize * ConstCharSpace; // Between characters
            var rowHeight = fontSize * DrawingCanvas.RowHeightFactor;
            var rowHeightVector = new Vector2(0, rowHeight);

            // Texture buffer object updates
            for (int i = 0; i < charDescriptors.Count; ++i)
            {
                var charDescriptor = charDescriptors[i];
                if (charDescriptor.IsNewline)
                {
                    // A newline adds the end of the current line and the full height of the next
                    // row to the union, so empty lines still count toward the height.
                    layoutRectUnion.Expand(charPos);
                    charPos.Y += rowHeight;
                    lineStartCharPos = charPos;
                    layoutRectUnion.Expand(charPos + rowHeightVector);
                    continue;
                }
                if (!charDescriptor.IsPrintable || charDescriptor.HasZeroWidth)
                {
                    // This char does not require to be drawn
                    continue;
                }

                // Compute the char bitmap image and layout rects by using the current font size
                var bitmapRect = charDescriptor.GetBitmapRect(fontSize);
                var layoutRect = charDescriptor.GetLayoutRect(fontSize);

                // These rects are based on the top left corner of the text box
                // Shift the rects to get the positions from the beginning of the text
                bitmapRect = bitmapRect.Shift(lineStartCharPos);
                layoutRect = layoutRect.Shift(lineStartCharPos);

                var uvRect = charDescriptor.UVRect;

                // Draw the char
                glMultiTextureQuadListMap.AddRect(charDescriptor.AtlasType == FontAtlasType.Alpha8, charDescriptor.TextureId, bitmapRect, uvRect);

                // Grow the current text bounding box
                layoutRectUnion.Expand(layoutRect.P00);
                layoutRectUnion.Expand(layoutRect.P10);
                layoutRectUnion.Expand(layoutRect.P01);
                layoutRectUnion.Expand(layoutRect.P11);

                // Update the char pos
                lineStartCharPos.X += layoutRect.Width + charSpace;
            }


            // Save attributes
            glTextVisualObject.Text = text;
            glTextVisualObject.Pos = pos;
            glTextVisualObject.SetTextAttribute(textAttribute);

            glMultiTextureQuadListMap.UpdateBuffers();
            glMultiTextureQuadListMap.Draw(m_texture2dMonoProgram, m_texture2dColorProgram, m_glMatrix);
        }


        public TextRectDescriptor MeasureText(ITextVisualObject textVisualObject, string text, Vector2 pos, Vector2 textBoxSize, double angle, TextAttribute textAttribute, bool editable)
        {
            var glTextVisualObject = textVisualObject as GlTextVisualObject;

            if (glTextVisualObject == null)
            {
                return new TextRectDescriptor
                        {
                            BoundingBox = new Rect2(pos.X, pos.Y, textAttribute.Size*0.24, textAttribute.Size*DrawingCanvas.RowHeightFactor)
                        };
            }
            if (!glTextVisualObject.IsDirty(text, pos, textAttribute))
            {
                return glTextVisualObject.TextRectDescriptor;
            }


            var textRectDescriptor = new TextRectDescriptor();

            // Resize boundingbox
            //  Currently, size does not affect the bounding box

            var firstCharPos = pos;
            var boundingBox = Rect2.Invalid();
            // A nonzero textBox width is used as is; a zero width means the box is measured from
            // the glyphs.
            if (textBoxSize.X != 0)
            {
                boundingBox = new Rect2(firstCharPos, firstCharPos + textBoxSize);
            }
            else
            {
                //
                // Compute the text bounding box
                //
                List<CharDescriptor> charDescriptors = new List<CharDescriptor>();
                if (!m_fontManager.RequestCharDescriptors(text, false, charDescriptors))
                {
                    return textRectDescriptor;
                }

                boundingBox = ComputeBoundingBox(charDescriptors, textAttribute);
                boundingBox = boundingBox.Shift(firstCharPos);
                if (text.Length > 1)
                {
                    // DE21180
                    var shift = new Vector2(textAttribute.Size*0.5, 0);
                    boundingBox.Expand(boundingBox.P11 + shift);
                }
            }


            // Align with the horizontal alignment
            if (textAttribute.HorizontalAlignment != Model.Drawing.HorizontalAlignment.Left)
            {
                if (textAttribute.HorizontalAlignment == Model.Drawing.HorizontalAlignment.Center)
                {
                    boundingBox = boundingBox.Shift(new Vector2(-boundingBox.Width*0.5, 0));
                }
                else if (textAttribute.HorizontalAlignment == Model.Drawing.HorizontalAlignment.Right)
                {
                    boundingBox = boundingBox.Shift(new Vector2(-boundingBox.Width, 0));
                }
            }

            // Align with the vertical alignment
            if (textAttribute.VerticalAlignment != VerticalAlignment.Top)
            {
                if (textAttribute.VerticalAlignment == VerticalAlignment.Center)
                {
                    boundingBox = boundingBox.Shift(new Vector2(0, -boundingBox.Height*0.5));
                }
                else if (textAttribute.VerticalAlignment == VerticalAlignment.BaseLine)
                {
                    // Baseline alignment assumes the baseline lies at three quarters of the box
                    // height.
                    boundingBox = boundingBox.Shift(new Vector2(0, -boundingBox.Height*0.75));
                }
                else if (textAttribute.VerticalAlignment == VerticalAlignment.Bottom)
                {
                    boundingBox = boundingBox.Shift(new Vector2(0, -boundingBox.Height));
                }
            }


            textRectDescriptor.BoundingBox = boundingBox;

            // Save rect
            glTextVisualObject.TextRectDescriptor = textRectDescriptor;

            return textRectDescriptor;
        }

        private Rect2 ComputeBoundingBox(List<CharDescriptor> charDescriptors, TextAttribute textAttribute)
        {
            var layoutRectUnion = Rect2.Invalid();


            // Set the first char position
            var charPos = new Vector2(0, 0);
            var lineStartCharPos = charPos;


            var fontSize = textAttribute.Size;


            var rowHeight = textAttribute.Size * DrawingCanvas.RowHeightFactor;
            var charSpace = fontSize * ConstCharSpace;
            var rowHeightVector = new Vector2(0, rowHeight);
            
            // Empty input still gives a box one row high and zero wide at the origin.
            if (charDescriptors.Count == 0)
            {
                return new Rect2(charPos, charPos + rowHeightVector);
            }

            for (int i = 0; i < charDescriptors.Count; ++i)
            {
                var charDescriptor = charDescriptors[i];
                if (charDescriptor.IsNewline)
                {
                    layoutRectUnion.Expand(charPos);
                    charPos.Y += rowHeight;
                    lineStartCharPos = charPos;
                    layoutRectUnion.Expand(charPos + rowHeightVector);
                    continue;
                }
                if (!charDescriptor.IsPrintable || charDescriptor.HasZeroWidth)
                {
                    // This char does not require to be drawn
                    continue;
                }

                // Get the char layout rect - no scaling offset
                var layoutRect = charDescriptor.GetLayoutRect(fontSize);

                // These rects are based on the top left corner of the text box
                // Shift the rects to get the positions from the beginning of the text
                layoutRect = layoutRect.Shift(lineStartCharPos);


                // Grow the current text bounding box
                layoutRectUnion.Expand(layoutRect.P00);
                layoutRectUnion.Expand(layoutRect.P10);
                layoutRectUnion.Expand(layoutRect.P01);
                layoutRectUnion.Expand(layoutRect.P11);
                
                // Update the char pos
                lineStartCharPos.X += layoutRect.Width + charSpace;
            }


            // Can stay invalid if every character is unprintable or zero-width and there are no
            // newlines.
            return layoutRectUnion;
        }

        public void HideVisualObject(IVisualObject visualObject)
        {
        }

        #endregion

        #region IVisualObjectFactory implementation

        /// <summary>
        /// Group visual objects are not created by this device.
        /// </summary>
        /// <returns>Always null.</returns>
        public IGroupVisualObject CreateGroupVisualObject()
        {
            return null;
        }

        /// <summary>
        /// Creates a shape visual object.
        /// </summary>
        /// <returns>Returns a new shape visual object.</returns>
        public IShapeVisualObject CreateShapeVisualObject()
        {
            return new GlShapeVisualObject(GenerateId(), m_glObjectManager);
        }

        /// <summary>
        /// Creates a text visual object.
        /// </summary>
        /// <returns>Returns a new text visual object</returns>
        public ITextVisualObject CreateTextVisualObject()
        {
            return new GlTextVisualObject(GenerateId(), m_glObjectManager);
        }

        /// <summary>
        /// Creates a image visual object.
        /// </summary>
        /// <returns>Returns a ,image visual object</returns>
        public IImageVisualObject CreateImageVisualObject(string path)
        {
            return new GlImageVisualObject(GenerateId(), path, m_glObjectManager);
        }

        /// <summary>
        /// Creates a video visual object (for a location-video or a vanilla-video).
        /// </summary>
        /// <param name="videoTimelineObject"></param>
        /// <returns>Returns a new video visual object.</returns>
        public IVideoVisualObject CreateVideoVisualObject(IVideoTimelineObject videoTimelineObject)
        {
            // Visual object creation and Init run under the timeline object's lock so its state
            // does not change while it is being wired.
            lock (videoTimelineObject.LockObject)
            {
                if (videoTimelineObject is IVideoTrackTimelineObject)
                {
                    var videoTrackTimelineObject = videoTimelineObject as IVideoTrackTimelineObject;
                    // A track assumes its parent composition is a generic video timeline object
                    // whose VideoElement is a GlCompositionVideoElement; other types make the cast
                    // give null and the next call throw.
                    var glCompositionVideoElement = (videoTrackTimelineObject.ParentVideoCompositionTimelineObject as IGenericVideoTimelineObject).VideoElement as GlCompositionVideoElement;
                    var glVideoElement = glCompositionVideoElement.CreateTrackVideoElement(videoTrackTimelineObject.Id);
                    var videoTrackVisualObject = new GlVideoTrackVisualObject(
                        videoTrackTimelineObject.Id,
                        videoTrackTimelineObject.ParentVideoCompositionTimelineObject.VideoCompositionVisualObject,
                        glCompositionVideoElement,
                        glVideoElement,
                        m_glObjectManager
                    );
                    videoTrackTimelineObject.Init(videoTrackVisualObject);
                    return videoTrackVisualObject;
                }

                var genericVideoTimelineObject = (IGenericVideoTimelineObject)videoTimelineObject;

                if (genericVideoTimelineObject.HasMedia)
                {
                    // MPEG-4 video timeline object / vanilla timeline object
                    var glVideoElement = new GlVideoElement(Context, m_glObjectManager.PlayerClock);
                    var glVideoVisualObject = new GlVideoVisualObject(
                        videoTimelineObject.Id,
                        glVideoElement,
                        m_glObjectManager
                    );
                    glVideoVisualObject.VideoOrientation = genericVideoTimelineObject.VideoOrientation;
                    genericVideoTimelineObject.Init(
                        glVideoElement, // IVideoElement
                        glVideoVisualObject // IVisualObject
                    );
                    return glVideoVisualObject;
                }
                else
                {
                    // dummy video timeline object

                    // Create a IMedialessVideoElement instance in place of the usual  IVideoElement
                    var medialessVideoElement = new MedialessVideoElement();

                    var visualObject = new MedialessVideoVisualObject(
                        videoTimelineObject.Id
                        );
                    visualObject.VideoOrientation = genericVideoTimelineObject.VideoOrientation;
                    genericVideoTimelineObject.Init(
                        medialessVideoElement, // IVideoElement
                        visualObject // IVisualObject
                    );
                    return visualObject;
                }
            }
         }

        /// <summary>
        /// Creates a video composition visual object.
        /// </summary>
        /// <param name="videoCompositionTimelineObject"></param>
        /// <returns>Returns a new video visual object.</returns>
        public IVideoCompositionVisualObject CreateVideoCompositionVisualObject(IVideoCompositionTimelineObject videoCompositionTimelineObject)
        {
            lock (videoCompositionTimelineObject.LockObject)
            {
                var genericVideoTimelineObject = (IGenericVideoTimelineObject)videoCompositionTimelineObject;

                if (genericVideoTimelineObject.HasMedia)
                {
                    var glCompositionVideoElement = new GlCompositionVideoElement(Context, m_glObjectManager.PlayerClock);
                    var glVideoCompositionVisualObject = new GlVideoCompositionVisualObject(
                        videoCompositionTimelineObject.Id,
                        glCompositionVideoElement,
                        videoCompositionTimelineObject
                        );
                    try
                    {
                        genericVideoTimelineObject.Init(
                            glCompositionVideoElement,  // IVideoElement
                            glVideoCompositionVisualObject // IVisualObject
                            );
                        // Child track ranges are set only after Init, so the composition element
                        // gets them once it is wired to its timeline object.
                        for (int i = 0; i < videoCompositionTimelineObject.ChildCount; ++i)
                        {
                            var child = videoCompositionTimelineObject.GetChild(i);
                            glCompositionVideoElement.SetTrackRange(child.Id, child.Start, child.End);
                        }
                    }
                    catch (Exception)
                    {
                        glVideoCompositionVisualObject.Dispose();
                        throw;
                    }
                    return glVideoCompositionVisualObject;
                }

            }

            // For the moment, the video composition always needs to have a video underneath (by the time we use multiple videos we could change this)
            throw new Component.Media.MediaComponentException("DrawingDevice.CreateVideoCompositionVisualObject: !genericVideoTimelineObject.HasMedia");
        }

        /// <summary>
        /// Creates a live video visual object with the given path to a camera live video source.
        /// </summary>
        /// <param name="captureDevicePath"></param>
        /// <param name="orientation"></param>
        /// <returns>Returns a new live video visual object.</returns>
        public ILiveVideoVisualObject CreateLiveVideoVisualObject(string captureDevicePath, VideoOrientation orientation)
        {
            return null;
        }

        #region Private methods
        /// <summary>
        /// Check if the line attributes are valid
        /// </summary>
        /// <param name="lineAttribute">Check the color (currently)</param>
        /// <returns></returns>
        static internal bool IsValid(LineAttribute lineAttribute)
        {
            // A line needs a stroke and a positive thickness; zero or negative thickness skips the
            // outline.
            return lineAttribute != null && lineAttribute.Stroke != null && lineAttribute.StrokeThickness > 0;
        }

        /// <summary>
        /// Check if the fill attributes are valid
        /// </summary>
        /// <param name="fillAttribute">Check the color (currently)</param>
        /// <returns></returns>
        static internal bool IsValid(FillAttribute fillAttribute)
        {
            return fillAttribute != null && fillAttribute.FillBrush != null;
        }

        /// <summary>
        /// Generates a unique id for a new visual object
        /// </summary>
        private string GenerateId()
        {
            return Guid.NewGuid().ToString();
        }
        #endregion


        #endregion

        #endregion

        #region Member variables

        private float[] m_glMatrix = new float[16];

        private IGroupVisualObject m_rootVisualObject;

        private ICompositionView m_compositionView;


        private Rect2 m_surfaceViewPort;
        private Rect2 m_viewBox;
        private static Rect2 OpenGlViewPort = new Rect2(-1, -1, 2, 2);


        // State variables
        private Stack<Matrix3> m_matrixStack;
        private Stack<Matrix3> m_physMatrixStack;
        private Stack<double> m_scaleStack;
        private Stack<Rect2> m_clipStack;



        // Open gl objects
        private FlatShadedProgram m_flatShadedProgram;
        private DashedLineProgram m_dashedLineProgram;
        private Texture2dColorProgram m_texture2dMonoProgram;
        private Texture2dColorProgram m_texture2dColorProgram;


        private GlFontManager m_fontManager;

        private IGlObjectManager m_glObjectManager;

        #endregion
    }
}
