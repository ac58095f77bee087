/*
 * Walks a drawing tree like the read-only PropertyVisitor, but assigns back to each visited
 * property the value returned by a typed VisitData overload. Subclasses implement four overloads,
 * for double, string, Vector2 and Rect2 data, and the overload is picked by each property's
 * declared type at compile time. Frames and transformable groups update their children through
 * GroupVisitor before their own properties. Line, fill and text attribute data are not updated.
 */
using System;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// Every Visit except Visit(IMeasure) is virtual, so a subclass can change how one node type is
    /// updated.
    /// </summary>
    public abstract class PropertyUpdateVisitor : GroupVisitor,
        IVisitor<IGroup>,
        IVisitor<IFrame>, IVisitor<ISectionNode>, IVisitor<ITransformableGroup>, IVisitor<IVideoNode>, IVisitor<ILiveVideoNode>, IVisitor<IImageNode>,
        IVisitor<ILine>, IVisitor<IMeasure>, IVisitor<IAngle>, IVisitor<ITextNode>, IVisitor<IRectangle>, IVisitor<IEllipse>, IVisitor<IPolyline>, IVisitor<IAudioAnnotationNode>
    {
        #region Property updates

        /// <summary>
        /// Whatever an override returns is written straight back, null included, and no property is
        /// null-checked first, so overrides receive null inputs; returning the argument unchanged
        /// leaves the property as it was.
        /// </summary>
        protected abstract IData<double> VisitData(IData<double> data);
        protected abstract IData<string> VisitData(IData<string> data);
        protected abstract IData<Vector2> VisitData(IData<Vector2> data);
        protected abstract IData<Rect2> VisitData(IData<Rect2> data);

        #endregion


        #region Frame properties

        /// <summary>
        /// same as base but visit data properties defined in the frame
        /// </summary>
        public virtual void Visit(IFrame frame)
        {
            // Children are updated first, then the frame's ViewBox, ViewPort and ClipViewPort are
            // reassigned.
            base.Visit(frame);
            frame.ViewBox = VisitData(frame.ViewBox);
            frame.ViewPort = VisitData(frame.ViewPort);
            frame.ClipViewPort = VisitData(frame.ClipViewPort);
        }

        public virtual void Visit(ISectionNode section)
        {
            // Sections reuse the frame logic; because Visit(IFrame) is virtual, an override of it
            // also changes how sections are handled.
            this.Visit((IFrame)section);
        }

        public virtual void Visit(ITransformableGroup transformable)
        {
            base.Visit(transformable);
            transformable.Scale = VisitData(transformable.Scale);
            transformable.Translation = VisitData(transformable.Translation);
            transformable.Rotation = VisitData(transformable.Rotation);
        }
        /// <summary>
        /// Video, live video and image nodes update only their rectangles; their opacity is not
        /// passed to VisitData.
        /// </summary>
        public virtual void Visit(IVideoNode video)
        {
            video.SourceRect = VisitData(video.SourceRect);
            video.DestRect = VisitData(video.DestRect);
        }
        public virtual void Visit(ILiveVideoNode livevideo)
        {
            livevideo.DestRect = VisitData(livevideo.DestRect);
        }
        public virtual void Visit(IImageNode image)
        {
            image.SourceRect = VisitData(image.SourceRect);
            image.DestRect = VisitData(image.DestRect);
        }

        #endregion


        #region Shape properties

        public virtual void Visit(ILine line)
        {
            VisitShape(line);
            line.P0 = VisitData(line.P0);
            line.P1 = VisitData(line.P1);
        }

        /// <summary>
        /// Not virtual: measures always get the line update, which does dispatch to any
        /// Visit(ILine) override, followed by the text attribute color.
        /// </summary>
        public void Visit(IMeasure measure)
        {
            Visit((ILine)measure);
            VisitTextAttribute(measure.TextAttribute);
        }

        public virtual void Visit(IAngle angle)
        {
            VisitShape(angle);
            VisitTextAttribute(angle.TextAttribute);
            angle.P0 = VisitData(angle.P0);
            angle.P1 = VisitData(angle.P1);
            angle.P2 = VisitData(angle.P2);
        }

        public virtual void Visit(ITextNode textNode)
        {
            VisitShape(textNode);
            VisitTextAttribute(textNode.TextAttribute);
            // TextAttributeData is not passed to VisitData and keeps its current value; the
            // exception is thrown and caught right here, so nothing reaches the caller.
            if (textNode.TextAttributeData != null)
            {
                try
                {
                    throw new Exception();
                }
                catch (Exception)
                {
                    // not implemented
                }
            }
            textNode.Text = VisitData(textNode.Text);
            textNode.Position = VisitData(textNode.Position);
            textNode.TextBoxSize = VisitData(textNode.TextBoxSize);
            textNode.Orientation = VisitData(textNode.Orientation);
        }

        public virtual void Visit(IPolyline polyline)
        {
            VisitShape(polyline);
            VisitPointList(polyline.Points);
        }

        public virtual void Visit(IRectangle rectangle)
        {
            VisitShape(rectangle);
            rectangle.P0 = VisitData(rectangle.P0);
            rectangle.P1 = VisitData(rectangle.P1);
        }

        public virtual void Visit(IEllipse ellipse)
        {
            VisitShape(ellipse);
            ellipse.Center = VisitData(ellipse.Center);
            ellipse.Radius = VisitData(ellipse.Radius);
        }

        public virtual void Visit(IAudioAnnotationNode audioAnnotation)
        {
            VisitShape(audioAnnotation);
            audioAnnotation.Position = VisitData(audioAnnotation.Position);
            audioAnnotation.Size = VisitData(audioAnnotation.Size);
        }


        #endregion


        #region common properties

        protected void VisitNode(INode node)
        {
            if (node == null)
            {
                return;
            }
            // Opacity is updated only for shapes, since VisitNode is called only from VisitShape.
            node.Opacity = VisitData(node.Opacity);
        }

        protected void VisitShape(IShape shape)
        {
            if (shape == null)
            {
                return;
            }
            VisitNode(shape);
            if (shape.LineAttribute != null)
            {
                if (shape.LineAttribute.Stroke != null)
                {
                    // Only solid-color strokes and fills have their channels updated; other
                    // brushes are left alone.
                    SolidColorBrush brush = shape.LineAttribute.Stroke as SolidColorBrush;
                    if (brush != null)
                    {
                        Color color = brush.Color;
                        VisitColor(color);
                    }
                }
            }
            if (shape.FillAttribute != null)
            {
                if (shape.FillAttribute.FillBrush != null)
                {
                    SolidColorBrush brush = shape.FillAttribute.FillBrush as SolidColorBrush;
                    if (brush != null)
                    {
                        Color color = brush.Color;
                        VisitColor(color);
                    }
                }
            }
            // Unlike DataPropertyVisitorBase, LineAttributeData and FillAttributeData are never
            // passed to VisitData and stay unchanged.
            if (shape.LineAttributeData != null)
            {
                try
                {
                    throw new Exception();
                }
                catch (Exception)
                {
                    // not implemented
                } 
            }
            if (shape.FillAttributeData != null)
            {
                try
                {
                    throw new Exception();
                }
                catch (Exception)
                {
                    // not implemented
                }
            }

        }
        protected void VisitTextAttribute(TextAttribute attribute)
        {
            if (attribute == null)
            {
                return;
            }
            if (attribute.Stroke != null)
            {
                SolidColorBrush brush = attribute.Stroke as SolidColorBrush;
                if (brush != null)
                {
                    Color color = brush.Color;
                    VisitColor(color);
                }
            }
        }
        /// <summary>
        /// Channels are visited in R, G, B, A order, and each channel of the given Color is
        /// assigned the returned data.
        /// </summary>
        protected void VisitColor(Color color)
        {
            color.R = VisitData(color.R);
            color.G = VisitData(color.G);
            color.B = VisitData(color.B);
            color.A = VisitData(color.A);
        }
        /// <summary>
        /// An index loop lets each point be replaced in place, which a foreach over the list could
        /// not do; point count and order never change, only entries are swapped.
        /// </summary>
        protected void VisitPointList(PointList pointList)
        {
            for (int i = 0; i < pointList.Count; i++)
            {
                IData<Vector2> pt = pointList[i];
                pointList[i] = VisitData(pt);
            }
        }
        #endregion
    }
}
