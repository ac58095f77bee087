/*
 * Renders a tree of drawing nodes through an IDrawingDevice by dispatching on node type. For each
 * node id it creates or reuses a DrawingObject in a caller-owned map that outlives the visitor,
 * and that object keeps the node's visual objects in a fixed per-type order. VisitDocument is the
 * entry point: it can prune map entries whose ids left the document, anchors the document at the
 * device's root visual object, walks the tree, then can dispose image objects not touched
 * recently. Groups and section nodes push time, clipping, transform and a reset flag around their
 * children. Leaves first hide themselves when invisible or out of time range, then evaluate their
 * animated properties at the current DataTime and draw.
 */
using System;
using System.Collections.Generic;

using Renmevik.Common;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Component.Media;
using I = Renmevik.Model.Drawing;

namespace Renmevik.Component.MediaCore
{
/// <summary>
/// One instance serves one drawing pass: it captures a single timestamp at construction and stamps
/// every DrawingObject it touches with it. The map it fills is shared with later passes.
/// </summary>
public class DrawingVisitor: Renmevik.Model.Drawing.TimeStackVisitorBase,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IGroup>,
    Renmevik.Model.Drawing.IVisitor,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IFrame>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.ISectionNode>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.ITransformableGroup>,

    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IVideoNode>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.ILiveVideoNode>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IImageNode>,

    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.ILine>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IMeasure>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IAngle>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.ITextNode>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IRectangle>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IEllipse>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IPolyline>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IDataGraph>,
    Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IProxyNode>
{
    /// <summary>
    /// time goes to the base time stack. A nodeTimeOverride of long.MinValue means no override, so
    /// PeekTime falls back to each DrawingObject's NodeTime. timelineObjects is searched by id when
    /// section and video nodes first get visual objects.
    /// </summary>
    public DrawingVisitor(IDrawingDevice drawingDevice, IVisualObjectFactory visualObjectFactory, List<ITimelineObject> timelineObjects, Dictionary<string, DrawingObject> drawingObjectMap,
        long time, long nodeTimeOverride, bool mayModifyDrawingNodes, bool mayDisposeUnreferencedDrawingObjects, bool mayDisposeOutdatedDrawingObjects, bool isPreviewImageEnabled)
        : base(time)
    {
        m_drawingDevice = drawingDevice;
        m_visualObjectFactory = visualObjectFactory;
        m_timelineObjects = timelineObjects;
        m_drawingObjectMap = drawingObjectMap;
        m_nodeTimeOverride = nodeTimeOverride;

        m_mayModifyDrawingNodes = mayModifyDrawingNodes;
        m_mayDisposeUnreferencedDrawingObjects = mayDisposeUnreferencedDrawingObjects;
        m_mayDisposeOutdatedDrawingObjects = mayDisposeOutdatedDrawingObjects;
        m_isPreviewImageEnabled = isPreviewImageEnabled;

        // Seeded with false so that top-level nodes are not forced to reset, and so Peek in
        // UpdateDrawingObject and in the group visits always finds a value.
        m_mustResetStack = new Stack<bool>();
        m_mustResetStack.Push(false);

        m_proxyNodeStack = new Stack<I.IProxyNode>();

        // Zero until a group flagged as Section is entered, so data graphs outside any section
        // measure their offset from absolute time zero.
        m_dataStart = 0;

        // Every DrawingObject updated in this pass receives this value through UpdateTime or
        // ResetTime. DisposeOutdatedDrawingObjects compares against it, so objects not touched in
        // this pass fall behind.
        DateTime now = System.DateTime.Now;
        m_timeStamp = now.Ticks;
    }

    //------------------------------------------------------------------------------------------------------------------

    public void VisitDocument(I.IDocument drawingDocument)
    {
        // Pruning runs before drawing and is skipped for template documents, so ids that vanished
        // from the document lose their visual objects before the walk begins.
        if (m_mayDisposeUnreferencedDrawingObjects && (drawingDocument.TempFlags & I.TempNodeFlags.Template) == 0)
            DisposeUnreferencedDrawingObjects(drawingDocument);

        DrawingObject drawingObject = null;
        // A hidden or out-of-range document returns here, which also skips outdated-object
        // disposal for this pass.
        if (GetDrawingObjectAndHideNodeIfRequired(drawingDocument, out drawingObject) == true)
            return;

        // The document's DrawingObject wraps the device's root visual object instead of a new one.
        // GetParentGroupVisualObject reads index 0 of a parent's entry, so top-level children
        // attach to the root.
        if (drawingObject == null)
        {
            drawingObject = new DrawingObject(drawingDocument);
            m_drawingObjectMap[drawingDocument.Id] = drawingObject;

            drawingObject.VisualObjects.Add(m_drawingDevice.RootVisualObject);
        }

        // Because the document's entry already exists in the map, the group path reuses
        // VisualObjects[0], which is the root, rather than creating a group visual object.
        Visit(drawingDocument);

        // Runs after the walk so every object drawn in this pass already carries the fresh
        // timestamp and is kept.
        if (m_mayDisposeOutdatedDrawingObjects)
            DisposeOutdatedDrawingObjects();
    }

    //------------------------------------------------------------------------------------------------------------------

    public void Visit(I.IFrame frame)
    {
        // Frames, transformable groups and plain groups all share VisitGroupPrivate after the hide
        // check. Frame clipping is picked up there by a type test.
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(frame, out drawingObject) == true)
            return;

        VisitGroupPrivate(frame, drawingObject);
    }

    //------------------------------------------------------------------------------------------------------------------

    public void Visit(I.ITransformableGroup transformableGroup)
    {
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(transformableGroup, out drawingObject) == true)
            return;

        VisitGroupPrivate(transformableGroup, drawingObject);
    }

    //------------------------------------------------------------------------------------------------------------------

    public void Visit(I.IGroup group)
    {
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(group, out drawingObject) == true)
            return;

        VisitGroupPrivate(group, drawingObject);
    }

    //------------------------------------------------------------------------------------------------------------------

    void VisitGroupPrivate(I.IGroup group, DrawingObject drawingObject)
    {
        // PushTime here is matched by PopTime as the last step, and the reset stack is pushed and
        // popped in between. Children therefore see this group's time context and reset flag, and
        // siblings do not.
        PushTime(group);

        // Children must reset their timing when this group was not visible before (new entries
        // count as not visible), when the parent forced a reset, or when the node carries
        // ResetVisualObjects. Example: a group hidden last pass has IsVisible false, so every
        // child resets even though the parent did not.
        bool parentMustReset = m_mustResetStack.Peek();

        //could refine conditions below: only visit children if this node also covers some time in the drawing object
        bool isVisible = drawingObject != null ? drawingObject.IsVisible : false;
        bool mustReset = false;
        // The flag is consumed here, so it triggers one reset only. It is cleared before
        // UpdateDrawingObject checks the node's flag, so the group's own reset comes from the
        // stack value pushed just below.
        if ((group.TempFlags & I.TempNodeFlags.ResetVisualObjects) != 0)
        {
            mustReset = true;
            group.TempFlags &= ~I.TempNodeFlags.ResetVisualObjects;
        }
        // Pushed before UpdateDrawingObject runs for this group, so the group's own DrawingObject
        // reads this value as well as its children.
        bool childrenMustReset = (!isVisible || parentMustReset || mustReset) ? true : false;
        m_mustResetStack.Push(childrenMustReset);

        //time in sections
        long previousDataStart = m_dataStart;
        // Nested data graphs compute their time offset from the innermost Section group's
        // AbsoluteStart. The previous value is restored after the children.
        if ((group.TempFlags & I.TempNodeFlags.Section) != 0)
        {
            //push section time
            m_dataStart = group.AbsoluteStart;
        }

        //visual object
        IGroupVisualObject groupVisualObject = null;

        // New group: a group visual object is created under the parent's group visual object.
        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(group);
            // The entry is registered before the children are visited, because
            // GetParentGroupVisualObject looks up the parent id in the map and throws when it is
            // missing.
            m_drawingObjectMap[group.Id] = drawingObject;

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(group);
            groupVisualObject = m_visualObjectFactory.CreateGroupVisualObject();
            drawingObject.VisualObjects.Add(groupVisualObject);
            m_drawingDevice.AddVisualObjectToParent(groupVisualObject, parentGroupVisualObject);
        }
        else
            groupVisualObject = (IGroupVisualObject)drawingObject.VisualObjects[0];
        // Runs before PeekTime because it may reset the object's timing, which PeekTime then reads
        // through NodeTime.
        UpdateDrawingObject(drawingObject, group);

        DataTime time = PeekTime(drawingObject);

        //clipping
        Rect2 clipRect = Rect2.Invalid();
        // Both rectangles stay invalid unless this group is a frame with a ClipViewPort. An
        // invalid clipRect skips the clipping push and pop.
        Rect2 childRect = Rect2.Invalid();

        if (group as I.IFrame != null)
        {
            I.IFrame frame = group as I.IFrame;

            if (frame.ClipViewPort != null)
            {
                clipRect = frame.ClipViewPort.GetValue(time);

                Rect2 viewPort = frame.ViewPort.GetValue(time);
                Rect2 viewBox = frame.ViewBox.GetValue(time);
                // childRect is the clip rectangle mapped from the frame's viewport into its view
                // box, i.e. the same clip expressed in the children's coordinate space.
                childRect = clipRect.Transform(viewPort, viewBox);
            }
        }

        if (clipRect.IsValid == true)
            m_drawingDevice.PushClipping(groupVisualObject, clipRect, childRect);

        //transform matrix
        Matrix3 transformMatrix = group.GetTransformMatrix(time);

        // Transform and clipping are pushed only when valid and popped in reverse order after
        // EndDrawGroup, so device state is balanced for the next sibling.
        if (transformMatrix.IsValid == true)
            m_drawingDevice.PushTransform(groupVisualObject, transformMatrix);

        //draw group
        m_drawingDevice.BeginDrawGroup(groupVisualObject);

        // Children are visited in index order, and each applies its own hide check and drawing
        // object lookup.
        for (int i = 0; i < group.ChildCount; i++)
            group.Children[i].Accept(this);

        m_drawingDevice.EndDrawGroup(groupVisualObject);

        //transform matrix
        if (transformMatrix.IsValid == true)
            m_drawingDevice.PopTransform(groupVisualObject);

        //clipping
        if (clipRect.IsValid == true)
            m_drawingDevice.PopClipping(groupVisualObject);

        //time in sections
        m_dataStart = previousDataStart;

        // Popped before PopTime, mirroring the order in which they were pushed.
        m_mustResetStack.Pop();

        PopTime();
    }

    //------------------------------------------------------------------------------------------------------------------

    public void Visit(I.ILine line)
    {
        // A line owns three visual objects in fixed order: the line itself, the begin arrow head
        // and the end arrow head. Existing entries are read back by these indices, so creation
        // order must match.
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(line, out drawingObject) == true)
            return;

        //visual object
        IShapeVisualObject shapeVisualObject = null;
        IShapeVisualObject arrowHeadVisualObject0 = null;
        IShapeVisualObject arrowHeadVisualObject1 = null;

        // The arrow head visual objects are created for every line, even when neither end has a
        // filled arrow, so the index layout is the same for all lines.
        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(line);
            m_drawingObjectMap[line.Id] = drawingObject;

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(line);
            shapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(shapeVisualObject);
            m_drawingDevice.AddVisualObjectToParent(shapeVisualObject, parentGroupVisualObject);

            arrowHeadVisualObject0 = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(arrowHeadVisualObject0);
            m_drawingDevice.AddVisualObjectToParent(arrowHeadVisualObject0, parentGroupVisualObject);

            arrowHeadVisualObject1 = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(arrowHeadVisualObject1);
            m_drawingDevice.AddVisualObjectToParent(arrowHeadVisualObject1, parentGroupVisualObject);
        }
        else
        {
            shapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[0];
            arrowHeadVisualObject0 = (IShapeVisualObject)drawingObject.VisualObjects[1];
            arrowHeadVisualObject1 = (IShapeVisualObject)drawingObject.VisualObjects[2];
        }
        UpdateDrawingObject(drawingObject, line);

        //draw line
        DataTime time = PeekTime(drawingObject);

        Vector2 p0 = line.P0.GetValue(time);
        Vector2 p1 = line.P1.GetValue(time);

        // Points holds the endpoints from the previous pass, written at the end of this method.
        // Commit is called only when an endpoint moved since then.
        if (p0 != drawingObject.Points[0] || p1 != drawingObject.Points[1])
            line.Commit();

        I.LineAttribute lineAttribute = GetLineAttribute(line, time);

        // draw arrow head
        UpdateVisualObject(arrowHeadVisualObject0, line.UpdateId);
        // Arrow heads are drawn first because they return shortened endpoints. With a filled head,
        // the line stops inside the head rather than running through its tip.
        Vector2 p0Clipped = DrawArrowHead(p0, p0 - p1, line.BeginArrowAttribute, lineAttribute, arrowHeadVisualObject0);
        UpdateVisualObject(arrowHeadVisualObject1, line.UpdateId);
        Vector2 p1Clipped = DrawArrowHead(p1, p1 - p0, line.EndArrowAttribute, lineAttribute, arrowHeadVisualObject1);

        // draw line
        UpdateVisualObject(shapeVisualObject, line.UpdateId);
        m_drawingDevice.DrawLine(shapeVisualObject, p0Clipped, p1Clipped, lineAttribute);

        drawingObject.Points[0] = p0;
        drawingObject.Points[1] = p1;
    }

    //------------------------------------------------------------------------------------------------------------------

    public void Visit(I.IMeasure measure)
    {
        // A measure owns three visual objects: the line at index 0, the text background at 1 and
        // the text at 2.
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(measure, out drawingObject) == true)
            return;

        //visual object
        IShapeVisualObject shapeVisualObject = null;
        ITextVisualObject textVisualObject = null;
        IShapeVisualObject textBackgroundVisualObject = null;

        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(measure);
            m_drawingObjectMap[measure.Id] = drawingObject;

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(measure);
            shapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(shapeVisualObject);
            m_drawingDevice.AddVisualObjectToParent(shapeVisualObject, parentGroupVisualObject);

            textBackgroundVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(textBackgroundVisualObject);
            m_drawingDevice.AddVisualObjectToParent(textBackgroundVisualObject, parentGroupVisualObject);

            textVisualObject = m_visualObjectFactory.CreateTextVisualObject();
            drawingObject.VisualObjects.Add(textVisualObject);
            m_drawingDevice.AddVisualObjectToParent(textVisualObject, parentGroupVisualObject);
        }
        else
        {
            shapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[0];
            textBackgroundVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[1];
            textVisualObject = (ITextVisualObject)drawingObject.VisualObjects[2];
        }
        UpdateDrawingObject(drawingObject, measure);

        //draw line
        DataTime time = PeekTime(drawingObject);

        Vector2 p0 = measure.P0.GetValue(time);
        Vector2 p1 = measure.P1.GetValue(time);

        if (p0 != drawingObject.Points[0] || p1 != drawingObject.Points[1])
            measure.Commit();

        I.LineAttribute lineAttribute = GetLineAttribute(measure, time);
        // For a reference measure the attribute is cloned before changes, so the node's shared
        // attribute keeps its stroke. The stroke becomes a dash brush that alternates the stroke
        // color evaluated at this time with opaque white.
        if (measure.IsReference)
        {
            lineAttribute = lineAttribute.Clone();
            I.ColorDouble strokeColor = I.ColorHelper.GetColorDouble(lineAttribute.Stroke, time);
            lineAttribute.Stroke = new I.DashColorBrush(
                new I.Color(strokeColor.R, strokeColor.G, strokeColor.B, strokeColor.A), new I.Color(1, 1, 1, 1));
        }

        UpdateVisualObject(shapeVisualObject, measure.UpdateId);
        m_drawingDevice.DrawLine(shapeVisualObject, p0, p1, lineAttribute);

        //draw text annotation
        if (measure.TextAttribute != null)
        {
            string unitName = UnitHelper.GetShortLengthUnitName(measure.Unit);
            // Two decimals then the short unit name. Example: a Length of 12.345 with unit name u
            // gives "12.35 u".
            string text = String.Format("{0:0.00} {1}", measure.Length, unitName);

            Vector2 textCenter = (p0 + p1) * 0.5;

            // Cloned so that forcing center alignment around the midpoint of the two points does
            // not change the node's own text attribute.
            I.TextAttribute localTextAttribute = measure.TextAttribute.Clone();
            localTextAttribute.HorizontalAlignment = I.HorizontalAlignment.Center;
            localTextAttribute.VerticalAlignment = I.VerticalAlignment.Center;

            // The same box size, position and attribute go to MeasureText and DrawText, so the
            // measured box describes the text actually drawn.
            Vector2 textBoxSize = Vector2.Invalid();
            TextRectDescriptor desc = m_drawingDevice.MeasureText(textVisualObject, text, textCenter, textBoxSize, 0.0, localTextAttribute, false);
            if (desc.BoundingBox.IsValid == true)
            {
                Rect2 bbRect = desc.BoundingBox;

                // draw text background
                I.FillAttribute bkgFillAttribute = new I.FillAttribute();
                bkgFillAttribute.FillBrush = new I.SolidColorBrush(new I.Color(0, 0, 0, 0.3));

                UpdateVisualObject(textBackgroundVisualObject, measure.UpdateId);
                m_drawingDevice.DrawRectangle(textBackgroundVisualObject, bbRect, null, bkgFillAttribute);

                // The node's RenderedTextBoundingBox is written only when this pass may modify
                // nodes, and only when the value changed.
                if (m_mayModifyDrawingNodes == true)
                {
                    if (measure.RenderedTextBoundingBox != bbRect)
                        measure.RenderedTextBoundingBox = bbRect;
                }
            }

            m_drawingDevice.DrawText(textVisualObject, text, textCenter, textBoxSize, 0.0, localTextAttribute, false);
        }

        drawingObject.Points[0] = p0;
        drawingObject.Points[1] = p1;
    }

    //------------------------------------------------------------------------------------------------------------------

public void Visit(I.IAngle angle)
	{
        // An angle owns six visual objects in this order: horizontal arm, diagonal arm, arc,
        // center marker, text background and text.
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(angle, out drawingObject) == true)
            return;

        //visual object
        IShapeVisualObject horizontalShapeVisualObject = null;
        IShapeVisualObject diagonalShapeVisualObject = null;
        IShapeVisualObject circleShapeVisualObject = null;
        IShapeVisualObject circleCenterVisualObject = null;
        ITextVisualObject textVisualObject = null;
        IShapeVisualObject textBackgroundVisualObject = null;

        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(angle);
            m_drawingObjectMap[angle.Id] = drawingObject;

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(angle);
            horizontalShapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(horizontalShapeVisualObject);
            m_drawingDevice.AddVisualObjectToParent(horizontalShapeVisualObject, parentGroupVisualObject);

            diagonalShapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(diagonalShapeVisualObject);
            m_drawingDevice.AddVisualObjectToParent(diagonalShapeVisualObject, parentGroupVisualObject);
                        
            circleShapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(circleShapeVisualObject);
            m_drawingDevice.AddVisualObjectToParent(circleShapeVisualObject, parentGroupVisualObject);

            circleCenterVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(circleCenterVisualObject);
            m_drawingDevice.AddVisualObjectToParent(circleCenterVisualObject, parentGroupVisualObject);

            textBackgroundVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(textBackgroundVisualObject);
            m_drawingDevice.AddVisualObjectToParent(textBackgroundVisualObject, parentGroupVisualObject);

            textVisualObject = m_visualObjectFactory.CreateTextVisualObject();
            drawingObject.VisualObjects.Add(textVisualObject);
            m_drawingDevice.AddVisualObjectToParent(textVisualObject, parentGroupVisualObject);
        }
        else
        {
            horizontalShapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[0];
            diagonalShapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[1];
            circleShapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[2];
            circleCenterVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[3];
            textBackgroundVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[4];
            textVisualObject = (ITextVisualObject)drawingObject.VisualObjects[5];
        }
        UpdateDrawingObject(drawingObject, angle);

        //draw line
        DataTime time = PeekTime(drawingObject);

        Vector2 p0 = angle.P0.GetValue(time);
        Vector2 p1 = angle.P1.GetValue(time);
        Vector2 p2 = angle.P2.GetValue(time);

        // Commit is called when any of the three points moved since the previous pass.
        if (p0 != drawingObject.Points[0] || p1 != drawingObject.Points[1] || p2 != drawingObject.Points[2])
            angle.Commit();

        I.LineAttribute lineAttribute = GetLineAttribute(angle, time);
        I.FillAttribute fillAttribute = GetFillAttribute(angle, time);

        UpdateVisualObject(horizontalShapeVisualObject, angle.UpdateId);
        UpdateVisualObject(diagonalShapeVisualObject, angle.UpdateId);
        m_drawingDevice.DrawLine(horizontalShapeVisualObject, p0, p1, lineAttribute);
        m_drawingDevice.DrawLine(diagonalShapeVisualObject, p0, p2, lineAttribute);

        double d0 = (p1 - p0).Length();
        double d2 = (p2 - p0).Length();
        // The arc radius is the shorter arm times RelativeArcRadius, capped by MaxArcRadius only
        // when that is non-negative. Example: arms 10 and 4 with RelativeArcRadius 0.5 give 2, and
        // a MaxArcRadius of 1.5 lowers it to 1.5.
        double radius = System.Math.Min(d0, d2) * angle.RelativeArcRadius;
        if (angle.MaxArcRadius >= 0 && radius > angle.MaxArcRadius)
            radius = angle.MaxArcRadius;

        double startAngle, endAngle;
        // GetAngle returns the swept angle and also yields the start and end angles passed to
        // DrawArc.
        double deltaAngle = angle.GetAngle(time, out startAngle, out endAngle);

        UpdateVisualObject(circleShapeVisualObject, angle.UpdateId);
        m_drawingDevice.DrawArc(circleShapeVisualObject, p0, radius, startAngle, endAngle, null, fillAttribute);

        // While selected, a 2 by 2 square centered on p2 is drawn with a translucent outline and
        // fill. Otherwise that visual object is hidden so a marker from an earlier selected pass
        // does not linger.
        if ((angle.TempFlags & I.TempNodeFlags.Selected) != 0)
        {
            UpdateVisualObject(circleCenterVisualObject, angle.UpdateId);

            Vector2 rectOffset = new Vector2(1, 1);
            Rect2 rect = new Rect2(p2 - rectOffset, p2 + rectOffset);

            I.LineAttribute circleLineAttribute = new I.LineAttribute();
            circleLineAttribute.Stroke = new I.SolidColorBrush(new I.Color(1, 1, 1, 0.7));
            circleLineAttribute.StrokeThickness = 0.1;

            I.FillAttribute circleFillAttribute = new I.FillAttribute();
            circleFillAttribute.FillBrush = new I.SolidColorBrush(new I.Color(0, 0, 0, 0.2));

            m_drawingDevice.DrawRectangle(circleCenterVisualObject, rect, circleLineAttribute, circleFillAttribute);
        }
        else
            m_drawingDevice.HideVisualObject(circleCenterVisualObject);

        //draw text annotation
        double textOffset = 0;
        // The text offset is scaled from MaxArcRadius: the full radius outward for Outside, 0.4 of
        // it back toward the opposite side for Inside, and zero for any other placement, which
        // leaves the text at p0.
        if (angle.AngleTextPlacement == I.AngleTextPlacementEnum.Outside)
        {
            textOffset = angle.MaxArcRadius * 1.0;
        }
        else if (angle.AngleTextPlacement == I.AngleTextPlacementEnum.Inside)
        {
            textOffset = -angle.MaxArcRadius * 0.4;
        }

        // The sum of the two unit arm directions points along the bisector of the angle.
        Vector2 dir0 = (p1 - p0).Normalized();
        Vector2 dir2 = (p2 - p0).Normalized();
        Vector2 dir = dir0 + dir2;

        // Opposite arms sum to zero length, and normalizing would fail, so straight up is used
        // instead.
        if (dir.LengthSquared() != 0)
            dir = dir.Normalized();
        else
            dir = new Vector2(0.0, 1.0);

        // Inside placement scales the offset by 1 + |cos| of the bisector's angle, between 1 and
        // 2. Example: a horizontal bisector (1,0) doubles the offset, while a vertical one (0,1)
        // leaves it unchanged.
        if (angle.AngleTextPlacement == I.AngleTextPlacementEnum.Inside)
        {
            double dirAngle = System.Math.Atan2(dir.Y, dir.X);
            double dirFactor = 1.0 + System.Math.Abs(System.Math.Cos(dirAngle));
            textOffset *= dirFactor;
        }

        // Example: Outside placement with MaxArcRadius 10 and bisector (0.6,0.8) places the text
        // center at p0 + (6,8).
        dir *= textOffset;
        Vector2 textCenter = p0 + dir;

        // One decimal with a leading space and a degree sign. Example: a Deg result of 45.26 gives
        // " 45.3°".
        double deg = Util.Deg(deltaAngle);

        string text = String.Format(" {0:0.0}°", deg);            

        if (angle.TextAttribute != null)
        {
            I.TextAttribute localTextAttribute = angle.TextAttribute.Clone();
            localTextAttribute.HorizontalAlignment = I.HorizontalAlignment.Center;
            localTextAttribute.VerticalAlignment = I.VerticalAlignment.Center;

            Vector2 textBoxSize = Vector2.Invalid();

            TextRectDescriptor desc = m_drawingDevice.MeasureText(textVisualObject, text, textCenter, textBoxSize, 0.0, localTextAttribute, false);
            if (desc.BoundingBox.IsValid == true)
            {
                Rect2 bbRect = desc.BoundingBox;

                // draw text background
                I.FillAttribute bkgFillAttribute = new I.FillAttribute();
                bkgFillAttribute.FillBrush = new I.SolidColorBrush(new I.Color(0, 0, 0, 0.3));

                UpdateVisualObject(textBackgroundVisualObject, angle.UpdateId);
                m_drawingDevice.DrawRectangle(textBackgroundVisualObject, bbRect, null, bkgFillAttribute);
            }

            m_drawingDevice.DrawText(textVisualObject, text, textCenter, textBoxSize, 0.0, localTextAttribute, false);
        }


        drawingObject.Points[0] = p0;
        drawingObject.Points[1] = p1;
        drawingObject.Points[2] = p2;
	}

    //------------------------------------------------------------------------------------------------------------------

public void Visit(I.ITextNode textNode)
	{
        // A text node owns a background shape at index 0 and a text visual object at index 1.
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(textNode, out drawingObject) == true)
            return;

        //visual object
        IShapeVisualObject backgroundVisualObject = null;
        ITextVisualObject textVisualObject = null;

        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(textNode);
            m_drawingObjectMap[textNode.Id] = drawingObject;

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(textNode);
            backgroundVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(backgroundVisualObject);
            m_drawingDevice.AddVisualObjectToParent(backgroundVisualObject, parentGroupVisualObject);
            
            textVisualObject = m_visualObjectFactory.CreateTextVisualObject();
            drawingObject.VisualObjects.Add(textVisualObject);
            m_drawingDevice.AddVisualObjectToParent(textVisualObject, parentGroupVisualObject);
        }
        else
        {
            backgroundVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[0];
            textVisualObject = (ITextVisualObject)drawingObject.VisualObjects[1];
        }
        UpdateDrawingObject(drawingObject, textNode);

        DataTime time = PeekTime(drawingObject);

        //prepare and draw text node
        I.TextAttribute textAttribute = GetTextAttribute(textNode, time).Clone();
        // The attribute is cloned, and its stroke is replaced by a solid brush of the color
        // evaluated at this time, so the device gets a fixed color and the node's attribute stays
        // unchanged.
        I.ColorDouble strokeColor = I.ColorHelper.GetColorDouble(textAttribute.Stroke, time);
        textAttribute.Stroke = I.ColorHelper.GetSolidColorBrush(strokeColor);

        string text = textNode.Text.GetValue(time);
        Vector2 pos = textNode.Position.GetValue(time);
        Vector2 textBoxSize = textNode.TextBoxSize.GetValue(time);

        // Used as the background box when measurement fails. It spans from the position to the
        // position plus the text box size.
        Rect2 boundingBoxRect = new Rect2(pos, pos + textBoxSize);

        bool renderedBoundingBoxChanged = false;
        TextRectDescriptor charSizeDesc = null;

        TextRectDescriptor desc = m_drawingDevice.MeasureText(textVisualObject, text, pos, textBoxSize, 0.0, textAttribute, textNode.IsEditing);
        if (desc.BoundingBox.IsValid == true)
        {
            boundingBoxRect = desc.BoundingBox;

            // adjust bbox so that an empty text node is clickable. inflate bounding box by a char width
            charSizeDesc = m_drawingDevice.MeasureText(null, "l", new Vector2(0.0, 0.0), new Vector2(0.0, 0.0), 0.0, textAttribute, false);
            // The box is widened on both sides by the width of "l", so even empty text keeps a
            // clickable area. Example: an empty box at x 10..10 with a char width of 3 becomes
            // 7..13.
            if (charSizeDesc.BoundingBox.IsValid == true)
            {
                Vector2 v = new Vector2(charSizeDesc.BoundingBox.Width, 0.0);
                boundingBoxRect[0] = boundingBoxRect[0] - v;
                boundingBoxRect[1] = boundingBoxRect[1] + v;
            }

            // Bounding box changes are written back only when this pass may modify nodes, and a
            // change triggers a single Commit further down.
            if (m_mayModifyDrawingNodes == true)
            {
                if (textNode.RenderedBoundingBox != boundingBoxRect)
                {
                    textNode.RenderedBoundingBox = boundingBoxRect;
                    renderedBoundingBoxChanged = true;
                }
            }
        }

        // Per-character boxes are written whenever modification is allowed, even when the overall
        // bounding box was invalid. The editing caret and selection read them.
        if (m_mayModifyDrawingNodes == true)
            textNode.CharBoundingBoxes = desc.CharBoundingBoxes;

        // Commit only when the rendered bounding box really changed, so steady text does not
        // commit every frame.
        if (renderedBoundingBoxChanged)
            textNode.Commit();

        //background
        double alpha = 1.0;
        if (textNode.Opacity != null)
            alpha = textNode.Opacity.GetValue(time);

        UpdateVisualObject(backgroundVisualObject, textNode.UpdateId);

        I.LineAttribute lineAttribute = GetLineAttribute(textNode, time);
        I.FillAttribute fillAttribute = GetFillAttribute(textNode, time).Clone();

        // The fill is dropped unless the node is being edited, its text is not constant data, or
        // it has the StrongBackground flag. Plain static text therefore draws only its outline.
        if (!textNode.IsEditing && textNode.Text is StringConstData && !textNode.IsFlagSet(I.NodeFlags.StrongBackground))
            fillAttribute.FillBrush = null;

        // A zero or negative opacity skips the draw calls, but the visual objects were still
        // updated.
        if (alpha > 0)
            m_drawingDevice.DrawRectangle(backgroundVisualObject, boundingBoxRect, lineAttribute, fillAttribute);

        //draw actual text
        UpdateVisualObject(textVisualObject, textNode.UpdateId);
        if (alpha > 0)
            m_drawingDevice.DrawText(textVisualObject, text, pos, textBoxSize, 0.0, textAttribute, textNode.IsEditing);

        // handle continuous editing
        IEditableTextVisualObject editableTextVisualObject = textVisualObject as IEditableTextVisualObject;
        // While editing, the node's text is replaced every pass by the visual object's edited
        // text. Once the visual object reports that editing ended, IsEditing is cleared and the
        // next pass takes the non-editing path.
        if (editableTextVisualObject != null)
        {
            if (textNode.IsEditing)
            {
                textNode.Text = new StringConstData(editableTextVisualObject.EditedText);
            }

            if (editableTextVisualObject.HasEditingEnded == true && textNode.IsEditing == true)
            {
                textNode.IsEditing = false;
            }
        }

        // draw selection
        if (textNode.IsEditing == true && desc.CharBoundingBoxes != null && desc.CharBoundingBoxes.Count > 0)
        {
            if (charSizeDesc == null)
            {
                Vector2 v = new Vector2(0.0, 0.0);
                charSizeDesc = m_drawingDevice.MeasureText(null, "l", v, v, 0.0, textAttribute, false);
            }

            // Selection length may be negative, so the range is normalized. Example: start 5 and
            // length -3 give iMin 2 and iMax 5, which highlights characters 2, 3 and 4.
            int iMin = System.Math.Min(textNode.SelectionStart, textNode.SelectionStart + textNode.SelectionLength);
            int iMax = System.Math.Max(textNode.SelectionStart, textNode.SelectionStart + textNode.SelectionLength);

            I.FillAttribute charSelectedFillAttribute = new I.FillAttribute();
            charSelectedFillAttribute.FillBrush = new I.SolidColorBrush(new I.Color(1, 1, 1, 0.4));

            for (int i = iMin; i < iMax; i++)
            {
                Rect2 charBoundingBoxRect = desc.CharBoundingBoxes[i];
                // Highlights and the caret are drawn with a null visual object, so they are not
                // tied to any visual object stored in the DrawingObject.
                m_drawingDevice.DrawRectangle(null, charBoundingBoxRect, null, charSelectedFillAttribute);
            }

            // The caret shows only while Time2, taken modulo SecondToReferenceTimeFactor, is below
            // this limit. Time2 is the node-relative part of the DataTime from PeekTime.
            int blinkLimitUs = 8000000;
            if ((time.Time2 % TimeConversion.SecondToReferenceTimeFactor) < blinkLimitUs)
            {
                // The caret sits at the selection end and is 0.2 of the width of "l" wide,
                // starting at the left edge of that character's box. CharBoundingBoxes needs an
                // entry at this index.
                int i = textNode.SelectionStart + textNode.SelectionLength;
                double width = charSizeDesc.BoundingBox.Width * 0.2;
                Rect2 charBoundingBoxRect = desc.CharBoundingBoxes[i];
                charBoundingBoxRect[1] = new Vector2(charBoundingBoxRect[0].X + width, charBoundingBoxRect[1].Y);

                I.FillAttribute cursorFillAttribute = new I.FillAttribute();
                cursorFillAttribute.FillBrush = new I.SolidColorBrush(new I.Color(1, 1, 1, 1));
                m_drawingDevice.DrawRectangle(null, charBoundingBoxRect, null, cursorFillAttribute);
            }
        }
	}

    //------------------------------------------------------------------------------------------------------------------

public void Visit(I.IRectangle rectangle)
	{
        // A rectangle owns one shape visual object. Its two corners are cached in Points to decide
        // whether to Commit.
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(rectangle, out drawingObject) == true)
            return;

        //visual object
        IShapeVisualObject shapeVisualObject = null;
        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(rectangle);
            m_drawingObjectMap[rectangle.Id] = drawingObject;

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(rectangle);
            shapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(shapeVisualObject);
            m_drawingDevice.AddVisualObjectToParent(shapeVisualObject, parentGroupVisualObject);
        }
        else
            shapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[0];
        UpdateDrawingObject(drawingObject, rectangle);

        //draw rectangle
        DataTime time = PeekTime(drawingObject);

        Vector2 p0 = rectangle.P0.GetValue(time);
        Vector2 p1 = rectangle.P1.GetValue(time);
        Rect2 rect = new Rect2(p0, p1);

        if (p0 != drawingObject.Points[0] || p1 != drawingObject.Points[1])
            rectangle.Commit();

        // Opacity only gates drawing here: a value of zero or below skips DrawRectangle, and any
        // other value draws with the attributes unchanged.
        double alpha = 1.0;
        if (rectangle.Opacity != null)
            alpha = rectangle.Opacity.GetValue(time);

        UpdateVisualObject(shapeVisualObject, rectangle.UpdateId);
        I.LineAttribute lineAttribute = GetLineAttribute(rectangle, time);
        I.FillAttribute fillAttribute = GetFillAttribute(rectangle, time);
        if (alpha > 0)
            m_drawingDevice.DrawRectangle(shapeVisualObject, rect, lineAttribute, fillAttribute);

        drawingObject.Points[0] = p0;
        drawingObject.Points[1] = p1;
	}

    //------------------------------------------------------------------------------------------------------------------

public void Visit(I.IEllipse ellipse)
	{
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(ellipse, out drawingObject) == true)
            return;
        
        //visual object
        IShapeVisualObject shapeVisualObject = null;

        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(ellipse);
            m_drawingObjectMap[ellipse.Id] = drawingObject;

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(ellipse);
            shapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(shapeVisualObject);
            m_drawingDevice.AddVisualObjectToParent(shapeVisualObject, parentGroupVisualObject);
        }
        else
            shapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[0];
        UpdateDrawingObject(drawingObject, ellipse);

        //draw ellipse
        DataTime time = PeekTime(drawingObject);

        // Points caches the center and the radius vector, whose X and Y become the two radii
        // passed to DrawEllipse.
        Vector2 c = ellipse.Center.GetValue(time);
        Vector2 r = ellipse.Radius.GetValue(time);

        if (c != drawingObject.Points[0] || r != drawingObject.Points[1])
            ellipse.Commit();

        UpdateVisualObject(shapeVisualObject, ellipse.UpdateId);
        I.LineAttribute lineAttribute = GetLineAttribute(ellipse, time);
        I.FillAttribute fillAttribute = GetFillAttribute(ellipse, time);
        m_drawingDevice.DrawEllipse(shapeVisualObject, c, r.X, r.Y, lineAttribute, fillAttribute);

        drawingObject.Points[0] = c;
        drawingObject.Points[1] = r;
	}

    //------------------------------------------------------------------------------------------------------------------

public void Visit(I.IPolyline polyline)
	{
        // A polyline owns one shape visual object. It neither commits nor caches points.
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(polyline, out drawingObject) == true)
            return;

        //visual object
        IShapeVisualObject shapeVisualObject = null;

        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(polyline);
            m_drawingObjectMap[polyline.Id] = drawingObject;

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(polyline);
            shapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(shapeVisualObject);
            m_drawingDevice.AddVisualObjectToParent(shapeVisualObject, parentGroupVisualObject);
        }
        else
            shapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[0];
        UpdateDrawingObject(drawingObject, polyline);

        //draw polyline
        DataTime time = PeekTime(drawingObject);

        // The list comes from the static pool and is cleared before it is released, so the next
        // requester starts from an empty list.
        List<Vector2> points = g_vector2ListPool.RequestObject();

        // Points are read under a lock on the node, so code that changes the point list under the
        // same lock cannot interleave with this read.
        lock(polyline)
        {
            for (int i = 0; i < polyline.Points.Count; i++)
            {
                Vector2 point = polyline.Points[i].GetValue(time);
                points.Add(point);
            }
        }        

        UpdateVisualObject(shapeVisualObject, polyline.UpdateId);
        I.LineAttribute lineAttribute = GetLineAttribute(polyline, time);
        I.FillAttribute fillAttribute = GetFillAttribute(polyline, time);
        m_drawingDevice.DrawPolyline(shapeVisualObject, points, lineAttribute, fillAttribute, false);

        points.Clear();
        g_vector2ListPool.ReleaseObject(points);
	}

    //------------------------------------------------------------------------------------------------------------------

    public void Visit(I.ISectionNode sectionNode)
    {
        // Section nodes repeat the group reset logic but do not change m_dataStart. Only groups
        // flagged Section do that.
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(sectionNode, out drawingObject) == true)
            return;

        // Balanced by PopTime as the last step, after the reset stack is popped.
        PushTime(sectionNode);

        bool parentMustReset = m_mustResetStack.Peek();

        //could refine conditions below: only visit children if this node also covers some time in the drawing object
        bool isVisible = drawingObject != null ? drawingObject.IsVisible : false;
        bool mustReset = false;
        if ((sectionNode.TempFlags & I.TempNodeFlags.ResetVisualObjects) != 0)
        {
            mustReset = true;
            sectionNode.TempFlags &= ~I.TempNodeFlags.ResetVisualObjects;
        }
        // Same rule as for groups: a section that was hidden, new, flagged, or under a resetting
        // parent makes its children reset their timing.
        bool childrenMustReset = (!isVisible || parentMustReset || mustReset) ? true : false;
        m_mustResetStack.Push(childrenMustReset);

        //visual object
        IVideoCompositionVisualObject videoCompositionVisualObject = null;

        // A new section gets a video composition visual object built from the timeline object with
        // the same id. When no id matches, null goes to the factory.
        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(sectionNode);
            m_drawingObjectMap[sectionNode.Id] = drawingObject;

            //find video composition object          
            IVideoCompositionTimelineObject videoCompositionTimelineObject = null;
            foreach (ITimelineObject timelineObject in m_timelineObjects)
            {
                if (timelineObject.Id == sectionNode.Id)
                {
                    videoCompositionTimelineObject = (IVideoCompositionTimelineObject)timelineObject;
                    break;
                }
            }

            videoCompositionVisualObject = m_visualObjectFactory.CreateVideoCompositionVisualObject(videoCompositionTimelineObject);
            drawingObject.VisualObjects.Add(videoCompositionVisualObject);
            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(sectionNode);
            m_drawingDevice.AddVisualObjectToParent(videoCompositionVisualObject, parentGroupVisualObject);
        }
        else
            videoCompositionVisualObject = (IVideoCompositionVisualObject)drawingObject.VisualObjects[0];
        UpdateDrawingObject(drawingObject, sectionNode);

        DataTime time = PeekTime(drawingObject);

        //transform matrix
        Matrix3 transformMatrix = sectionNode.GetTransformMatrix(time);

        if (transformMatrix.IsValid == true)
            m_drawingDevice.PushTransform(videoCompositionVisualObject, transformMatrix);

        //draw group      
        m_hiddenVideoNodes = new List<I.IVideoNode>();
        // Before drawing, every video node under this section is collected. Visit(IVideoNode)
        // removes each node it draws, so after the children the list holds only the nodes that
        // were skipped as hidden or out of range.
        FindVideoNodesVisitor findVideoNodesVisitor = new FindVideoNodesVisitor(m_hiddenVideoNodes);
        sectionNode.Accept(findVideoNodesVisitor);

        Rect2 viewBox = sectionNode.ViewBox.GetValue(time);

        // The composition gets the section's absolute start and end and its view box at this time,
        // before any child video is drawn into it.
        m_drawingDevice.BeginDrawVideoComposition(videoCompositionVisualObject, sectionNode.AbsoluteStart, sectionNode.AbsoluteEnd, viewBox);

        for (int i = 0; i < sectionNode.ChildCount; i++)
            sectionNode.Children[i].Accept(this);

        // For each skipped video node that already has a video track visual object with a
        // composition, the track range is still set to the node's absolute start and end, so the
        // composition keeps its timing.
        for (int i = 0; i < m_hiddenVideoNodes.Count; i++)
        {
            I.IVideoNode videoNode = m_hiddenVideoNodes[i];
            DrawingObject videoNodeDrawingObject = null;
            m_drawingObjectMap.TryGetValue(videoNode.Id, out videoNodeDrawingObject);
            if (videoNodeDrawingObject != null &&
                videoNodeDrawingObject.VisualObjects != null && videoNodeDrawingObject.VisualObjects.Count > 0)
            {
                IVideoTrackVisualObject videoTrackVisualObject = videoNodeDrawingObject.VisualObjects[0] as IVideoTrackVisualObject;
                if (videoTrackVisualObject != null && videoTrackVisualObject.VideoElementComposition != null)
                {
                    long inTime = videoNode.AbsoluteStart;
                    long outTime = videoNode.AbsoluteEnd;
                    
                    videoTrackVisualObject.VideoElementComposition.SetTrackRange(videoTrackVisualObject.Id, inTime, outTime);
                }
            }
        }
        // Reset to null so that video nodes drawn outside a section skip the removal step.
        m_hiddenVideoNodes = null;

        m_drawingDevice.EndDrawVideoComposition(videoCompositionVisualObject);

        //transform matrix
        if (transformMatrix.IsValid == true)
            m_drawingDevice.PopTransform(videoCompositionVisualObject);

        m_mustResetStack.Pop();

        PopTime();
    }

    //------------------------------------------------------------------------------------------------------------------

    public void Visit(I.IVideoNode videoNode)
    {
        // A video node owns its video visual object at index 0 and, when a preview image was
        // enabled at creation, an image visual object at index 1.
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(videoNode, out drawingObject) == true)
            return;

        // Marks this node as drawn for the enclosing section's skipped-node handling. Nodes hidden
        // by the check above stay in the list.
        if (m_hiddenVideoNodes != null)
            m_hiddenVideoNodes.Remove(videoNode);

        // A preview image is used only when enabled for this visitor and the node has a non-empty
        // preview image path.
        bool doesShowPreviewImage = m_isPreviewImageEnabled && !string.IsNullOrEmpty(videoNode.PreviewImagePath);

        //visual object(s)
        IVideoVisualObject videoVisualObject = null;
        IImageVisualObject imageVisualObject = null;

        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(videoNode);
            m_drawingObjectMap[videoNode.Id] = drawingObject;

            //find video timeline object
            IVideoTimelineObject videoTimelineObject = null;
            foreach (ITimelineObject timelineObject in m_timelineObjects)
            {
                if (timelineObject.Id == videoNode.Id)
                {
                    videoTimelineObject = (IVideoTimelineObject)timelineObject;
                    break;
                }
            }
            // Unlike sections, a video node requires a matching timeline object and throws when
            // none has its id.
            if (videoTimelineObject == null)
                throw new MediaComponentException("DrawingVisitor.Video: videoTimelineObject == null");

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(videoNode);
            videoVisualObject = m_visualObjectFactory.CreateVideoVisualObject(videoTimelineObject);
            drawingObject.VisualObjects.Add(videoVisualObject);
            m_drawingDevice.AddVisualObjectToParent(videoVisualObject, parentGroupVisualObject);

            if (doesShowPreviewImage)
            {
                imageVisualObject = m_visualObjectFactory.CreateImageVisualObject(videoNode.PreviewImagePath);
                drawingObject.VisualObjects.Add(imageVisualObject);
                m_drawingDevice.AddVisualObjectToParent(imageVisualObject, parentGroupVisualObject);
            }
        }
        else
        {
            // Index 1 is read only when the preview is shown in this pass.
            videoVisualObject = (IVideoVisualObject)drawingObject.VisualObjects[0];
            if (doesShowPreviewImage)
                imageVisualObject = (IImageVisualObject)drawingObject.VisualObjects[1];

            // video objects are added to sequence SectionNodes; re-add if they got detached
            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(videoNode);
            // Existing video visual objects are checked every pass and re-added when detached from
            // the parent, which the shape nodes never do.
            if (!m_drawingDevice.IsVisualObjectAddedToParent(videoVisualObject, parentGroupVisualObject))
                m_drawingDevice.AddVisualObjectToParent(videoVisualObject, parentGroupVisualObject);            
        }
        UpdateDrawingObject(drawingObject, videoNode);

        //draw videoNode
        DataTime time = PeekTime(drawingObject);

        // Source and destination default to new Rect2(false) when the node has no rectangle data.
        var sourceRect = new Rect2(false);
        if (videoNode.SourceRect != null)
            sourceRect = videoNode.SourceRect.GetValue(time);

        var destRect = new Rect2(false);
        if (videoNode.DestRect != null)
            destRect = videoNode.DestRect.GetValue(time);

        // Commit when the destination corners moved. Points caches P00 and P11 for the next pass.
        if (destRect.P00 != drawingObject.Points[0] || destRect.P11 != drawingObject.Points[1])
            videoNode.Commit();

        UpdateVisualObject(videoVisualObject, videoNode.UpdateId);

        long absoluteStart = videoNode.AbsoluteStart;
        long absoluteEnd = videoNode.AbsoluteEnd;
        // Position inside the media: time since the node's absolute start plus CueIn. Example:
        // Time0 5000, start 2000 and CueIn 100 give 3100.
        long relativeTime = Time0 - absoluteStart + videoNode.CueIn;

        // DrawVideo reports whether a frame was drawn, which decides between the preview image and
        // hiding it.
        bool wasDrawn = m_drawingDevice.DrawVideo(videoVisualObject, absoluteStart, absoluteEnd, relativeTime, sourceRect, destRect);

        // The preview image is drawn only when no video frame was drawn and the relative time is
        // exactly zero. Once video draws, the image is hidden. In other cases it is left
        // unchanged.
        if (doesShowPreviewImage)
        {
            if (!wasDrawn)
            {
                if (relativeTime == 0)
                {
                    //draw image
                    UpdateVisualObject(imageVisualObject, videoNode.UpdateId);
                    m_drawingDevice.DrawImage(imageVisualObject, sourceRect, destRect);
                }
            }
            else
                m_drawingDevice.HideVisualObject(imageVisualObject);
        }

        drawingObject.Points[0] = destRect.P00;
        drawingObject.Points[1] = destRect.P11;
    }

    //------------------------------------------------------------------------------------------------------------------

    public void Visit(I.ILiveVideoNode liveVideoNode)
    {
        // Live video skips the hide check and UpdateDrawingObject, so its entry is neither stamped
        // nor marked visible here. It is looked up directly in the map.
        DrawingObject drawingObject = null;
        //don't hide nodes here, because the camera is always active        

        //visual object(s)
        ILiveVideoVisualObject liveVideoVisualObject = null;

        // The orientation is wrapped once and used both to create the live visual object and for
        // every DrawLiveVideo call.
        VideoOrientation videoOrientation = new VideoOrientation(liveVideoNode.VideoOrientation);

        // A new entry creates a live video visual object for the node's capture device path under
        // the parent group.
        if (m_drawingObjectMap.ContainsKey(liveVideoNode.Id) == false)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(liveVideoNode);
            m_drawingObjectMap[liveVideoNode.Id] = drawingObject;

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(liveVideoNode);
            liveVideoVisualObject = m_visualObjectFactory.CreateLiveVideoVisualObject(liveVideoNode.CaptureDevicePath, videoOrientation);
            drawingObject.VisualObjects.Add(liveVideoVisualObject);
            m_drawingDevice.AddVisualObjectToParent(liveVideoVisualObject, parentGroupVisualObject);
        }
        else
        {
            drawingObject = m_drawingObjectMap[liveVideoNode.Id];
            liveVideoVisualObject = (ILiveVideoVisualObject)drawingObject.VisualObjects[0];
        }

        // Z order needs to be set here, since DrawLiveVideo() may not be called
        if (liveVideoNode != null)
            liveVideoVisualObject.ZOrder = liveVideoNode.ZOrder;

        // draw videoNode
        DataTime time = PeekTime(drawingObject);

        // The source rectangle is always invalid for live video, and only the destination comes
        // from the node.
        var sourceRect = Rect2.Invalid();

        var destRect = Rect2.Invalid();
        if (liveVideoNode.DestRect != null)
            destRect = liveVideoNode.DestRect.GetValue(time);

        m_drawingDevice.DrawLiveVideo(liveVideoVisualObject, sourceRect, destRect, videoOrientation);
    }

    //------------------------------------------------------------------------------------------------------------------

    public void Visit(I.IImageNode imageNode)
    {
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(imageNode, out drawingObject) == true)
            return;

        // A null or empty path returns after the hide check without creating, updating or drawing
        // anything, so an existing image visual object keeps its last state.
        string path = imageNode.Path;
        if (path == null)
            return;
        if (path == string.Empty)
            return;

        //visual object
        IImageVisualObject imageVisualObject = null;

        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(imageNode);
            m_drawingObjectMap[imageNode.Id] = drawingObject;

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(imageNode);
            imageVisualObject = m_visualObjectFactory.CreateImageVisualObject(path);
            drawingObject.VisualObjects.Add(imageVisualObject);
            m_drawingDevice.AddVisualObjectToParent(imageVisualObject, parentGroupVisualObject);
        }
        else
            imageVisualObject = (IImageVisualObject)drawingObject.VisualObjects[0];
        UpdateDrawingObject(drawingObject, imageNode);

        // draw imageNode
        DataTime time = PeekTime(drawingObject);

        var sourceRect = new Rect2(false);
        if (imageNode.SourceRect != null)
            sourceRect = imageNode.SourceRect.GetValue(time);

        var destRect = new Rect2(false);
        if (imageNode.DestRect != null)
            destRect = imageNode.DestRect.GetValue(time);

        // Commit when the destination corners moved, as for video nodes. Points caches P00 and
        // P11.
        if (destRect.P00 != drawingObject.Points[0] || destRect.P11 != drawingObject.Points[1])
            imageNode.Commit();

        UpdateVisualObject(imageVisualObject, imageNode.UpdateId);
        m_drawingDevice.DrawImage(imageVisualObject, sourceRect, destRect);

        drawingObject.Points[0] = destRect.P00;
        drawingObject.Points[1] = destRect.P11;
    }

    //------------------------------------------------------------------------------------------------------------------

public void Visit(I.IDataGraph dataGraph)
	{
        // A data graph owns five fixed visual objects in this order: frame, shift indicator, sync
        // line, sync text and sync background. One polyline per channel follows.
        DrawingObject drawingObject = null;
        if (GetDrawingObjectAndHideNodeIfRequired(dataGraph, out drawingObject) == true)
            return;

        // The channel count read here sizes the polyline array and the loops below, and the
        // existing-entry path indexes VisualObjects and DataBuffers with it.
        int channelCount = dataGraph.ChannelCount;

        //visual object
        int iVO = 0;
        IShapeVisualObject frameShapeVisualObject = null;
        IShapeVisualObject shiftIndicatorShapeVisualObject = null;
        IShapeVisualObject syncButtonShapeVisualObject = null;
        ITextVisualObject syncButtonTextVisualObject = null;
        IShapeVisualObject syncButtonBackgroundVisualObject = null;
        IShapeVisualObject[] polylineShapeVisualObjects = new IShapeVisualObject[channelCount];

        // New entries also create one data buffer per channel. DataBuffers is indexed in parallel
        // with Channels.
        if (drawingObject == null)
        {
            //no existing drawing object found, create new one
            drawingObject = new DrawingObject(dataGraph);
            m_drawingObjectMap[dataGraph.Id] = drawingObject;

            IGroupVisualObject parentGroupVisualObject = GetParentGroupVisualObject(dataGraph);
            frameShapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(frameShapeVisualObject);
            m_drawingDevice.AddVisualObjectToParent(frameShapeVisualObject, parentGroupVisualObject);
            iVO++;

            shiftIndicatorShapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(shiftIndicatorShapeVisualObject);
            m_drawingDevice.AddVisualObjectToParent(shiftIndicatorShapeVisualObject, parentGroupVisualObject);
            iVO++;
            
            syncButtonShapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(syncButtonShapeVisualObject);
            m_drawingDevice.AddVisualObjectToParent(syncButtonShapeVisualObject, parentGroupVisualObject);
            iVO++;

            syncButtonTextVisualObject = m_visualObjectFactory.CreateTextVisualObject();
            drawingObject.VisualObjects.Add(syncButtonTextVisualObject);
            m_drawingDevice.AddVisualObjectToParent(syncButtonTextVisualObject, parentGroupVisualObject);
            iVO++;

            syncButtonBackgroundVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
            drawingObject.VisualObjects.Add(syncButtonBackgroundVisualObject);
            m_drawingDevice.AddVisualObjectToParent(syncButtonBackgroundVisualObject, parentGroupVisualObject);
            iVO++;

            if (iVO != drawingObject.VisualObjects.Count)
                throw new System.Exception("must update polylineBaseIndex");       // meaning: otherwise the Ids will not be in line when: !(drawingObject == null)

            for (int i = 0; i < channelCount; i++)
            {
                IShapeVisualObject polylineShapeVisualObject = m_visualObjectFactory.CreateShapeVisualObject();
                drawingObject.VisualObjects.Add(polylineShapeVisualObject);
                m_drawingDevice.AddVisualObjectToParent(polylineShapeVisualObject, parentGroupVisualObject);
                polylineShapeVisualObjects[i] = polylineShapeVisualObject;

                //prepare fixed buffer
                I.DataGraphChannel channel = dataGraph.Channels[i];
                // Each buffer is seeded with the channel's data once, when the entry is created.
                IDataBuffer<double> buffer = new TempDataBuffer<double>();
                buffer.SetData(channel.Data);
                drawingObject.DataBuffers.Add(buffer);
            }
        }
        else
        {
            // iVO ends at 5 after the five reads, so the channel polylines are read from index 5
            // onward, matching the creation order.
            frameShapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[iVO++];
            shiftIndicatorShapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[iVO++];
            syncButtonShapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[iVO++];
            syncButtonTextVisualObject = (ITextVisualObject)drawingObject.VisualObjects[iVO++];
            syncButtonBackgroundVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[iVO++];

            for (int i = 0; i < channelCount; i++)
            {
                IShapeVisualObject polylineShapeVisualObject = (IShapeVisualObject)drawingObject.VisualObjects[iVO + i];
                polylineShapeVisualObjects[i] = polylineShapeVisualObject;
            }
        }

        UpdateDrawingObject(drawingObject, dataGraph);

        //draw graph
        DataTime time = PeekTime(drawingObject);

        // The offset is the current time relative to the innermost Section start. The visible
        // window runs from offset minus PastDuration to offset plus FutureDuration.
        long offset = Time0 - m_dataStart;

        long dataStart = offset - dataGraph.PastDuration;
        long dataEnd = offset + dataGraph.FutureDuration;
        double dataLen = dataGraph.PastDuration + dataGraph.FutureDuration;
        
        // A zero-length window is replaced by SecondToReferenceTimeFactor so that the x mapping
        // below never divides by zero. Example: Time0 10000, section start 4000, past 1000 and
        // future 500 give window 5000..6500 and a length of 1500.
        if (dataLen == 0)
            dataLen = TimeConversion.SecondToReferenceTimeFactor;

        Vector2 p0 = dataGraph.P0.GetValue(time);
        Vector2 p1 = dataGraph.P1.GetValue(time);
        Rect2 renderRect = new Rect2(p0, p1);
        Rect2 dataRect = new Rect2(0, 0, 1, 1);

        // Unlike the other shapes, a data graph commits on every pass, not only when its corners
        // move.
        dataGraph.Commit();

        UpdateVisualObject(frameShapeVisualObject, dataGraph.UpdateId);
        I.LineAttribute dataGraphFrameLineAttribute = GetLineAttribute(dataGraph, time);
        I.FillAttribute dataGraphFrameFillAttribute = GetFillAttribute(dataGraph, time);
        m_drawingDevice.DrawRectangle(frameShapeVisualObject, renderRect, dataGraphFrameLineAttribute, dataGraphFrameFillAttribute);

        drawingObject.Points[0] = p0;
        drawingObject.Points[1] = p1;

        //update data samples in buffers
        double minValue = Double.MaxValue;
        // These start at the extreme doubles and are overwritten on each channel pass, so after
        // the loop they hold the last channel's range.
        double maxValue = Double.MinValue;

        for (int i = 0; i < channelCount; i++)
        {
            I.DataGraphChannel channel = dataGraph.Channels[i];
            IDataBuffer<double> buffer = drawingObject.DataBuffers[i];

            // ResetCache is consumed here: the buffer is emptied once and the flag is cleared.
            if ((channel.TempFlags & I.DataGraphChannelTempFlags.ResetCache) != 0)
            {
                //clear cache, because dataGraph has been invalidated meanwhile
                buffer.Clear();
                channel.TempFlags &= ~I.DataGraphChannelTempFlags.ResetCache;
            }

            // Setting the range before iterating limits Samples to the visible window.
            buffer.SetTimeRange(dataStart, dataEnd);

            List<Vector2> points = g_vector2ListPool.RequestObject();
            points.Clear();

            double runMinValue;
            double runMaxValue;
            // Each channel's own value range sets the vertical scale of its polyline.
            channel.GetDataRange(out runMinValue, out runMaxValue);

            foreach (var pair in buffer.Samples)
            {
                long dataTime = pair.Key;
                double dataValue = pair.Value;

                // Samples map into the unit rectangle, with x as the fraction of the window and y
                // inverted so larger values sit nearer 0, then into renderRect. Example: time 5750
                // in window 5000..6500 gives x 0.5, and value 2 in range 0..8 gives y 0.75.
                Vector2 pp = Rect2.Transform(new Vector2((double)(dataTime - dataStart) / dataLen, 1.0 - (dataValue - runMinValue) / (runMaxValue - runMinValue)), dataRect, renderRect);
                points.Add(pp);                
            }

            IShapeVisualObject polylineShapeVisualObject = polylineShapeVisualObjects[i];
            UpdateVisualObject(polylineShapeVisualObject, dataGraph.UpdateId);
            I.LineAttribute channelLineAttribute = channel.LineAttribute;
            m_drawingDevice.DrawPolyline(polylineShapeVisualObject, points, channelLineAttribute, null, false);

            points.Clear();
            g_vector2ListPool.ReleaseObject(points);

            // Overwritten rather than accumulated, so the zero line below follows the last
            // channel's range.
            minValue = runMinValue;
            maxValue = runMaxValue;
        }

        //draw vertical bar intercept y-axis
        UpdateVisualObject(shiftIndicatorShapeVisualObject, dataGraph.UpdateId);

        I.LineAttribute dataGraphShiftIndicatorLineAttribute = GetLineAttribute(dataGraph, time);
        Vector2 verticalBarIntercept0 = p0;
        Vector2 verticalBarIntercept1 = p1;
        // Places a horizontal line at value zero using the same inverted fraction as the polyline
        // mapping. Example: range -2..6 gives 0.25, so Y is p1.Y + (p0.Y - p1.Y) * 0.25.
        double verticalBarInterceptInterpolant = (0 - minValue) / (maxValue - minValue);

        verticalBarIntercept0.Y = p1.Y + (p0.Y - p1.Y) * verticalBarInterceptInterpolant;
        verticalBarIntercept1.Y = verticalBarIntercept0.Y;

        m_drawingDevice.DrawLine(shiftIndicatorShapeVisualObject, verticalBarIntercept0, verticalBarIntercept1, dataGraphShiftIndicatorLineAttribute);
                
        //draw sync button
        UpdateVisualObject(syncButtonShapeVisualObject, dataGraph.UpdateId);

        I.LineAttribute syncButtonLineAttribute = new I.LineAttribute();
        // The sync line color is the inverted fill color, made opaque. Example: fill (0.2, 0.4,
        // 1.0) gives (0.8, 0.6, 0.0).
        I.ColorDouble syncButtonLightColor = I.ColorHelper.GetColorDouble(GetFillAttribute(dataGraph, time).FillBrush, time);
        syncButtonLightColor.R = 1 - syncButtonLightColor.R;
        syncButtonLightColor.G = 1 - syncButtonLightColor.G;
        syncButtonLightColor.B = 1 - syncButtonLightColor.B;
        syncButtonLightColor.A = 1;
        syncButtonLineAttribute.Stroke = I.ColorHelper.GetSolidColorBrush(syncButtonLightColor);
        syncButtonLineAttribute.StrokeThickness = dataGraphShiftIndicatorLineAttribute.StrokeThickness;
                
        Vector2 syncIndicatorP0 = p0;
        Vector2 syncIndicatorP1 = p1;
        // A vertical line marks the current time at past / (past + future) across the width.
        // Example: past 1000 and future 500 place it two thirds of the way from p0.X to p1.X.
        double syncIndicatorInterpolant = (double)dataGraph.PastDuration / (dataGraph.PastDuration + dataGraph.FutureDuration);

        syncIndicatorP0.X = p0.X + (p1.X - p0.X) * syncIndicatorInterpolant;
        syncIndicatorP1.X = syncIndicatorP0.X;

        m_drawingDevice.DrawLine(syncButtonShapeVisualObject, syncIndicatorP0, syncIndicatorP1, syncButtonLineAttribute);

        //draw sync button text label
        UpdateVisualObject(syncButtonBackgroundVisualObject, dataGraph.UpdateId);

        I.LineAttribute syncButtonBackgroundLineAttribute = GetLineAttribute(dataGraph, time);
        I.FillAttribute syncButtonBackgroundFillAttribute = new I.FillAttribute();
        syncButtonBackgroundFillAttribute.FillBrush = new I.SolidColorBrush(new I.Color(0, 0, 0, 0.3));

        bool syncButtonWasDrawn = false;
        // The sync button is drawn only while the graph is selected and both its text and text
        // attribute are set.
        if (dataGraph.IsSelected && dataGraph.SyncButtonText != null && dataGraph.SyncButtonTextAttribute != null)
        {
            I.TextAttribute syncButtonTextAttribute = dataGraph.SyncButtonTextAttribute.Clone();

            Vector2 syncButtonP0 = Vector2.Invalid();
            Vector2 syncButtonP1 = p1;
            string syncButtonText = dataGraph.SyncButtonText;

            TextRectDescriptor desc = m_drawingDevice.MeasureText(syncButtonTextVisualObject, syncButtonText, syncButtonP1, syncButtonP0, 0.0, syncButtonTextAttribute, false);
            if (desc.BoundingBox.IsValid == true)
            {
                Rect2 bbRect = desc.BoundingBox;

                // grow by a factor
                bbRect = bbRect.Scale(bbRect.P11, 1.2, 1.2);
                    
                // After scaling the box by 1.2 about its P11 corner, offs is half the growth with
                // Y flipped, and the text is anchored at the grown box's P01 plus that offset.
                Vector2 offs = (bbRect.Size - desc.BoundingBox.Size) * 0.5;
                offs.Y = -offs.Y;

                m_drawingDevice.DrawRectangle(syncButtonBackgroundVisualObject, bbRect, syncButtonBackgroundLineAttribute, syncButtonBackgroundFillAttribute);
                // The button's clickable area is published as the grown box.
                dataGraph.RenderedSyncButtonBoundingBox = bbRect;
   
                syncButtonP1 = bbRect.P01 + offs;
            }

            m_drawingDevice.DrawText(syncButtonTextVisualObject, syncButtonText, syncButtonP1, syncButtonP0, 0.0, syncButtonTextAttribute, false);

            syncButtonWasDrawn = true;
        }

        // Without a button, the rendered box is reset to invalid, the background is drawn as a
        // zero-size rectangle at the render corner, and both the text and the background are
        // hidden.
        if (!syncButtonWasDrawn)
        {
            dataGraph.RenderedSyncButtonBoundingBox = Rect2.Invalid();

            Rect2 bbRect = new Rect2(renderRect.P11, renderRect.P11);
            m_drawingDevice.DrawRectangle(syncButtonBackgroundVisualObject, bbRect, syncButtonBackgroundLineAttribute, syncButtonBackgroundFillAttribute);

            m_drawingDevice.HideVisualObject(syncButtonTextVisualObject);
            m_drawingDevice.HideVisualObject(syncButtonBackgroundVisualObject);
        }
	}

    //------------------------------------------------------------------------------------------------------------------

    public void Visit(I.IProxyNode proxyNode)
    {
        // A proxy takes its visibility from its target node, and a proxy with no target draws
        // nothing.
        if (proxyNode.Node != null)
        {
            if (HideNodeIfRequired(proxyNode.Node) == true)
                return;

            // The proxy's time is pushed so the target draws in the proxy's time context. The
            // target keeps the same DrawingObject keyed by its own id.
            PushTime(proxyNode);
            // A target with no Parent finds its parent group through the proxy on top of this
            // stack.
            m_proxyNodeStack.Push(proxyNode);
            proxyNode.Node.Accept(this);
            m_proxyNodeStack.Pop();
            PopTime();
        }
    }

    //------------------------------------------------------------------------------------------------------------------
    // helper functions
    //------------------------------------------------------------------------------------------------------------------

    IGroupVisualObject GetParentGroupVisualObject(I.INode node)
    {
        // Resolves the parent group in this order: the node's own parent, then the parent of the
        // innermost proxy.
        I.IGroup parent = node.Parent;
        if (parent == null)
        {
            //maybe in proxy node context
            if (m_proxyNodeStack.Count > 0)
                parent = m_proxyNodeStack.Peek().Parent;
        }
        
        // The parent must already have an entry in the map, so parents must be visited before
        // their children. Its visual object at index 0 must be a group visual object.
        if (parent != null && m_drawingObjectMap.ContainsKey(parent.Id) == true)
            return (IGroupVisualObject)m_drawingObjectMap[parent.Id].VisualObjects[0];
        else
            throw new MediaComponentException("GetParentGroupVisualObject: no parent group found");        
    }

    //------------------------------------------------------------------------------------------------------------------

    void HideNode(I.INode node, DrawingObject drawingObject)
    {
        // has not been drawn yet, no action
        if (drawingObject != null)
        {
            // Hides each visual object without removing it, so the entry and its visual objects
            // can be shown again later.
            for (int i = 0; i < drawingObject.VisualObjects.Count; i++)
            {
                IVisualObject visualObject = drawingObject.VisualObjects[i];
                m_drawingDevice.HideVisualObject(visualObject);
            }
            // IsVisible false makes the next UpdateDrawingObject reset the object's timing and
            // makes a group reset its children.
            drawingObject.IsVisible = false;
        }
    }

    //------------------------------------------------------------------------------------------------------------------

    void DisposeDrawingObject(I.INode node, DrawingObject drawingObject)
    {
        // Each visual object is detached with a null parent argument before the DrawingObject
        // itself is disposed.
        for (int i = 0; i < drawingObject.VisualObjects.Count; i++)
        {
            IVisualObject visualObject = drawingObject.VisualObjects[i];
            m_drawingDevice.RemoveVisualObjectFromParent(visualObject, null);
        }

        drawingObject.Dispose();
    }

    //------------------------------------------------------------------------------------------------------------------

    void UpdateDrawingObject(DrawingObject drawingObject, I.INode node)
    {
        // Timing is reset instead of advanced when the node carries ResetVisualObjects, when the
        // enclosing group forces a reset, or when the object was hidden. The flag is consumed
        // here.
        bool mustResetVisualObjects = false;
        if (drawingObject.DrawingNode != null && (drawingObject.DrawingNode.TempFlags & I.TempNodeFlags.ResetVisualObjects) != 0)
        {
            mustResetVisualObjects = true;
            drawingObject.DrawingNode.TempFlags &= ~I.TempNodeFlags.ResetVisualObjects;
        }
        // The stack top is the reset value pushed by the enclosing group or section, or the seeded
        // false at top level.
        bool mayResetTime = m_mustResetStack.Peek();

        // Both branches stamp the object with this pass's timestamp, which keeps it out of
        // outdated-object disposal.
        if (drawingObject.IsVisible == true && mayResetTime == false && mustResetVisualObjects == false)
            drawingObject.UpdateTime(m_timeStamp);
        else
        {
            drawingObject.IsVisible = true;
            drawingObject.ResetTime(m_timeStamp);
        }

        // Every visual object of the entry takes the node's ZOrder, skipping null entries.
        for (int i = 0; i < drawingObject.VisualObjects.Count; i++)
        {
            IVisualObject visualObject = drawingObject.VisualObjects[i];
            if (visualObject != null)
                visualObject.ZOrder = node.ZOrder;
        }
    }

    //------------------------------------------------------------------------------------------------------------------

    bool HideNodeIfRequired(I.INode node)
    {
        // Both overloads always pass true, so the throwing branch in the three-argument overload
        // is not reached from them.
        DrawingObject drawingObject;
        return GetDrawingObjectAndHideNodeIfRequired(node, out drawingObject, true);
    }

    /// <summary>
    /// Returns true when the caller must stop. The out parameter is null when the node has no entry
    /// yet.
    /// </summary>
    bool GetDrawingObjectAndHideNodeIfRequired(I.INode node, out DrawingObject drawingObject)
    {
        return GetDrawingObjectAndHideNodeIfRequired(node, out drawingObject, true);
    }

    // node is hidden if:
    // - node is set to invisible
    // - timestamp is out of valid range for node
    // - node is not part of any DrawingObject => no UpdateTime()
    // This helper functions hides nodes from visual object and returns:
    // - TRUE, in this case no further action should be done with node
    // - FALSE, node may be processed further
    bool GetDrawingObjectAndHideNodeIfRequired(I.INode node, out DrawingObject drawingObject, bool tryGet)
    {
        // TryGetValue sets the out parameter to null when the id is absent.
        if (tryGet == true)
            m_drawingObjectMap.TryGetValue(node.Id, out drawingObject);
        else
            throw new MediaComponentException("DrawingVisitor.GetDrawingObjectAndHideNodeIfRequired: tryGet == false");

        // node not set to visible?
        if (!node.IsVisible)
        {
            HideNode(node, drawingObject);
            return true;
        }

        // check for drawingDuration
        long presenceLimit = 0;

        // Only the absolute Time of the top time stack entry is used for the range test.
        DataTime time = PeekTimeWithUndefinedTime2();
        long startx = time.Time - presenceLimit;
        long endx = time.Time + presenceLimit;

        // With presenceLimit 0 a node is present when Start <= time < End. Example: Start 100 and
        // End 200 show it at 100 and hide it at 200.
        if (startx >= node.End || endx < node.Start)
        {
            HideNode(node, drawingObject);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the keys of the passed map are used, and the values stay null.
    /// </summary>
    void CollectNodeIds(I.INode node, Dictionary<string, DrawingObject> drawingObjectMap)
    {
        // A proxy contributes its target's ids but never its own, so a DrawingObject keyed by a
        // proxy id would be pruned.
        if (node is I.IProxyNode)
        {
            I.IProxyNode proxyNode = node as I.IProxyNode;
            if (proxyNode.Node != null)
                CollectNodeIds(proxyNode.Node, drawingObjectMap);
        }
        else
        {
            // note: no time processing here since no drawing is done, we are just collecting Ids of all existing Nodes
            drawingObjectMap[node.Id] = null;

            // Groups recurse into every child, whether visible or in time range, so hidden nodes
            // keep their entries.
            if (node is I.IGroup)
            {
                I.IGroup group = node as I.IGroup;

                //visit children
                for (int i = 0; i < group.ChildCount; i++)
                {
                    I.INode child = group.Children[i];
                    CollectNodeIds(child, drawingObjectMap);
                }
            }
        }
    }

    //------------------------------------------------------------------------------------------------------------------

    void DisposeUnreferencedDrawingObjects(I.IDocument drawingDocument)
    {
        // Collects the ids currently reachable from the document, then removes every map entry
        // whose id is not among them.
        Dictionary<string, DrawingObject> drawingObjectMap = new Dictionary<string, DrawingObject>();

        CollectNodeIds(drawingDocument, drawingObjectMap);

        List<string> toBeRemoved = new List<string>();

        // Removal is deferred to a second loop because a Dictionary cannot be modified while it is
        // being enumerated.
        foreach (var pair in m_drawingObjectMap)
        {
            DrawingObject drawingObject = pair.Value;
            string drawingObjectId = pair.Key;

            if (!drawingObjectMap.ContainsKey(drawingObjectId))
            {
                for (int i = 0; i < drawingObject.VisualObjects.Count; i++)
                {
                    IVisualObject visualObject = drawingObject.VisualObjects[i];
                    m_drawingDevice.RemoveVisualObjectFromParent(visualObject, null);
                }
                drawingObject.Dispose();

                toBeRemoved.Add(drawingObjectId);
            }
        }

        // Removes the keys gathered above after their visual objects were detached and disposed.
        foreach (string drawingObjectId in toBeRemoved)
        {
            m_drawingObjectMap.Remove(drawingObjectId);
        }
    }

    //------------------------------------------------------------------------------------------------------------------

    void DisposeOutdatedDrawingObjects()
	{
        // Entries are disposed only when their timestamp is older than this pass's timestamp minus
        // SecondsToReferenceTime(0.2) and IsDrawingObjectDisposable accepts their node.
        List<string> toBeRemoved = new List<string>();

        // clean up drawingObjects after a timespan of 200 ms before 'now'
        long timeStampLimit = m_timeStamp - TimeConversion.SecondsToReferenceTime(0.2);

		// Same two-phase approach as the unreferenced pruning: dispose while enumerating, remove
		// keys afterwards.
		foreach (var pair in m_drawingObjectMap)
		{
			DrawingObject drawingObject = pair.Value;
			string drawingObjectId = pair.Key;

			// The timestamp was last set by UpdateTime or ResetTime. An object skipped by the hide
			// check keeps its older value.
			long timeStamp = drawingObject.TimeStamp;
			I.INode node = drawingObject.DrawingNode;

			// first condition quickly sweeps out drawingObjects that are no longer used
			// second condition filters out sections of nodes (video, composition, background)
			if (timeStamp < timeStampLimit && IsDrawingObjectDisposable(node))
			{
				for (int i = 0; i < drawingObject.VisualObjects.Count; i++)
				{
					IVisualObject visualObject = drawingObject.VisualObjects[i];
					m_drawingDevice.RemoveVisualObjectFromParent(visualObject, null);
				}
				drawingObject.Dispose();

				toBeRemoved.Add(drawingObjectId);
			}
		}

		foreach (string drawingObjectId in toBeRemoved)
			m_drawingObjectMap.Remove(drawingObjectId);
	}

    //------------------------------------------------------------------------------------------------------------------

    bool IsDrawingObjectDisposable(I.INode node)
    {
        // Only image nodes qualify. A null node fails the type test and is kept.
        if (node is I.IImageNode)
            return true;
        return false;
    }

    //------------------------------------------------------------------------------------------------------------------

    void UpdateVisualObject(IVisualObject visualObject, int updateId)
    {
        // Tolerates null visual objects.
        if (visualObject != null)
            visualObject.Update(updateId);
    }

    //------------------------------------------------------------------------------------------------------------------

    Vector2 DrawArrowHead(Vector2 p, Vector2 dir, I.ArrowAttribute arrowAttribute, I.LineAttribute lineAttribute, IShapeVisualObject arrowHeadVO)
    {
        // Only Filled arrows are drawn. Every other type hides the head and leaves the endpoint
        // unchanged.
        if (arrowAttribute.ArrowType == I.ArrowTypeEnum.Filled)
        {
            List<Vector2> points = g_vector2ListPool.RequestObject();

            // forward is the unit direction away from the other endpoint, because callers pass p0
            // - p1 or p1 - p0. right is forward rotated by 90 degrees.
            Vector2 forward = dir.Normalized();
            Vector2 right = new Vector2(-forward.Y, forward.X);

            // RelativeHeadPosition splits Size.X between the tip ahead of p and the base behind
            // it. Size.Y is the full base width.
            Vector2 end = p + forward * arrowAttribute.RelativeHeadPosition * arrowAttribute.Size.X;
            Vector2 p0 = p - forward * (1.0 - arrowAttribute.RelativeHeadPosition) * arrowAttribute.Size.X;
            Vector2 p1 = p0 + right * (arrowAttribute.Size.Y * 0.5);
            Vector2 p2 = p0 - right * (arrowAttribute.Size.Y * 0.5);
            
            points.Add(p0);
            points.Add(p2);
            points.Add(end);
            points.Add(p1);
            points.Add(p0);

            I.FillAttribute fillAttribute = I.FillAttribute.CreateFromLineAttribute(lineAttribute);
            m_drawingDevice.DrawPolyline(arrowHeadVO, points, null, fillAttribute, false);
            points.Clear();
            g_vector2ListPool.ReleaseObject(points);

            // Returns a point 20% of the way from the base center toward the tip. Example: p
            // (10,0), dir (1,0), RelativeHeadPosition 0.5 and Size (4,2) give tip (12,0), base
            // (8,0), corners (8,1) and (8,-1), and a return value of (8.4,0).
            return p0 + (end - p0) * 0.2;
        }
        else
        {
            // Hiding here also clears a head left from a pass when this end was still filled.
            m_drawingDevice.HideVisualObject(arrowHeadVO);
            return p;
        }
    }

    //------------------------------------------------------------------------------------------------------------------

    I.LineAttribute GetLineAttribute(I.IShape shape, DataTime time)
    {
        // Animated data at this time takes priority, and the static attribute is the fallback.
        // When both are null the method returns null.
        I.LineAttribute lineAttribute = null;
        if (shape.LineAttributeData != null)
            lineAttribute = shape.LineAttributeData.GetValue(time);

        if (lineAttribute == null)
            lineAttribute = shape.LineAttribute;

        if (lineAttribute == null)
            return null;

        // Walks up while nodes are locked, stopping at the first unlocked node or at the root. The
        // selection state of that node decides the highlight.
        I.INode node = shape;
        while (node != null)
        {
            if (!node.IsFlagSet(I.NodeFlags.Locked))
                break;

            if (node.Parent == null)
                break;

            node = node.Parent;
        }

        // A selected owner shows a half-transparent white outline on a clone, with a thickness of
        // 0.05 when the attribute had none. A locked text node gets no outline at all.
        if (node.IsSelected)
        {
            // The null return applies only when the shape itself is locked, not just one of its
            // ancestors.
            if (shape.IsFlagSet(I.NodeFlags.Locked))
                if (shape is I.ITextNode)
                    return null;

            // Cloned so the highlight never changes the node's own attribute.
            lineAttribute = lineAttribute.Clone();
            lineAttribute.Stroke = new I.SolidColorBrush(new I.Color(1, 1, 1, 0.5));
            if (lineAttribute.StrokeThickness == 0)
                lineAttribute.StrokeThickness = 0.05;
        }
        else if (I.ColorHelper.IsDynamicSolidColorBrush(lineAttribute.Stroke))
        {
            // A dynamic solid brush is evaluated into a fixed color at this time. Only the stroke
            // and its thickness carry over into the new attribute.
            I.LineAttribute sourceLineAttribute = lineAttribute;
            I.ColorDouble c = I.ColorHelper.GetColorDouble(sourceLineAttribute.Stroke, time);
            lineAttribute = new I.LineAttribute();
            lineAttribute.Stroke = new I.SolidColorBrush(new I.Color(c.R, c.G, c.B, c.A));
            lineAttribute.StrokeThickness = sourceLineAttribute.StrokeThickness;
        }

        return lineAttribute;
    }

    //------------------------------------------------------------------------------------------------------------------

    I.FillAttribute GetFillAttribute(I.IShape shape, DataTime time)
    {
        // Animated fill data takes priority over the static attribute. The result may be null.
        I.FillAttribute fillAttribute = null;
        if (shape.FillAttributeData != null)
            fillAttribute = shape.FillAttributeData.GetValue(time);

        if (fillAttribute == null)
            fillAttribute = shape.FillAttribute;

        return fillAttribute;
    }

    //------------------------------------------------------------------------------------------------------------------

    I.TextAttribute GetTextAttribute(I.ITextNode shape, DataTime time)
    {
        // Animated text data takes priority over the static attribute. The result may be null.
        I.TextAttribute textAttribute = null;
        if (shape.TextAttributeData != null)
            textAttribute = shape.TextAttributeData.GetValue(time);

        if (textAttribute == null)
            textAttribute = shape.TextAttribute;

        return textAttribute;
    }

    //------------------------------------------------------------------------------------------------------------------

    DataTime PeekTime(DrawingObject drawingObject)
    {
        // The absolute time is the top of the base time stack, as pushed by the enclosing group,
        // section or proxy.
        long absoluteTime = m_timeStack.Peek();

        long relativeTime = long.MinValue;

        // The visitor-wide override, when set, replaces every node's own time. Without an override
        // or a DrawingObject, the relative part stays long.MinValue.
        if (m_nodeTimeOverride != long.MinValue)
        {
            relativeTime = m_nodeTimeOverride;
        }
        else if (drawingObject != null)
        {
            relativeTime = drawingObject.NodeTime;
        }

        var dataTime = new DataTime(absoluteTime, relativeTime);
        return dataTime;
    }

    //------------------------------------------------------------------------------------------------------------------
    // member data
    //------------------------------------------------------------------------------------------------------------------

    IDrawingDevice m_drawingDevice;
    IVisualObjectFactory m_visualObjectFactory;
    List<ITimelineObject> m_timelineObjects;
    /// <summary>
    /// Keyed by node id and owned by the caller, so it carries DrawingObjects from one pass to the
    /// next. The visitor adds entries, and the prune steps remove them.
    /// </summary>
    Dictionary<string, DrawingObject> m_drawingObjectMap;
    /// <summary>
    /// This pass's DateTime ticks, stamped onto every DrawingObject touched.
    /// </summary>
    long m_timeStamp;
    bool m_mayModifyDrawingNodes;
    bool m_mayDisposeUnreferencedDrawingObjects;
    bool m_mayDisposeOutdatedDrawingObjects;
    /// <summary>
    /// long.MinValue means no override.
    /// </summary>
    long m_nodeTimeOverride;
    bool m_isPreviewImageEnabled;

    /// <summary>
    /// One entry per open group or section, telling its descendants whether to reset their timing.
    /// </summary>
    Stack<bool> m_mustResetStack;
    /// <summary>
    /// Innermost proxy on top, so targets without a Parent can find a parent group.
    /// </summary>
    Stack<I.IProxyNode> m_proxyNodeStack;
    /// <summary>
    /// Non-null only while a section node's children are visited.
    /// </summary>
    List<I.IVideoNode> m_hiddenVideoNodes;
    /// <summary>
    /// Absolute start of the innermost Section group, used as the origin for data graph offsets.
    /// </summary>
    long m_dataStart;

    /// <summary>
    /// Static, so every visitor instance shares it. Each list is requested and released within a
    /// single method call.
    /// </summary>
    static ObjectPool<List<Vector2>> g_vector2ListPool = new ObjectPool<List<Vector2>>();
}

}
