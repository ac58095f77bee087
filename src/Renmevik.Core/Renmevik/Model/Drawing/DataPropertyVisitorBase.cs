/*
 * Walks a drawing tree and hands each data property it knows about to a single hook,
 * VisitDataProtected, which subclasses implement to act on each value. Group recursion comes from
 * GroupVisitor: frames and transformable groups first walk their children through base.Visit, then
 * visit their own properties. Shapes go through VisitShape for opacity, solid stroke and fill
 * colors and attribute data, then their geometry. Each value passes through VisitData, which skips
 * nulls and recurses into a value's input data before the value itself, so the hook is never given
 * null.
 */
using System;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public abstract class DataPropertyVisitorBase : GroupVisitor,
        IVisitor<IGroup>,
        IVisitor<IFrame>, IVisitor<ISectionNode>, IVisitor<ITransformableGroup>, IVisitor<IVideoNode>, IVisitor<ILiveVideoNode>, IVisitor<IImageNode>,
        IVisitor<ILine>, IVisitor<IMeasure>, IVisitor<IAngle>, IVisitor<ITextNode>, IVisitor<IRectangle>, IVisitor<IEllipse>, IVisitor<IPolyline>, IVisitor<IDataGraph>, IVisitor<IAudioAnnotationNode>
    {

        /// <summary>
        /// Called once for each non-null value reached, after all of that value's inputs have been
        /// passed to it; a value referenced by several properties or inputs is passed once per
        /// reference.
        /// </summary>
        protected abstract void VisitDataProtected(IData data);

        #region Frame properties

        /// <summary>
        /// same as base but visit data properties defined in the frame
        /// </summary>
        public void Visit(IFrame frame)
        {
            // Children are visited before the frame's own ViewBox, ViewPort and ClipViewPort;
            // base.Visit is GroupVisitor's child walk.
            base.Visit(frame);
            VisitData(frame.ViewBox);
            VisitData(frame.ViewPort);
            VisitData(frame.ClipViewPort);
        }

        public void Visit(ISectionNode section)
        {
            // A section is handled exactly like a frame; the cast picks the IFrame overload.
            this.Visit((IFrame)section);
        }

        public void Visit(ITransformableGroup transformable)
        {
            base.Visit(transformable);
            VisitData(transformable.Scale);
            VisitData(transformable.Translation);
            VisitData(transformable.Rotation);
        }
        /// <summary>
        /// Video, live video and image nodes visit only their rectangles, not their opacity.
        /// </summary>
        public void Visit(IVideoNode video)
        {
            VisitData(video.SourceRect);
            VisitData(video.DestRect);
        }
        public void Visit(ILiveVideoNode livevideo)
        {
            VisitData(livevideo.DestRect);
        }
        public void Visit(IImageNode image)
        {
            VisitData(image.SourceRect);
            VisitData(image.DestRect);
        }

        #endregion


        #region Shape properties

        public void Visit(ILine line)
        {
            VisitShape(line);
            VisitData(line.P0);
            VisitData(line.P1);
        }

        public void Visit(IMeasure measure)
        {
            // A measure is handled as a line (shape, P0, P1) and then its text attribute's stroke
            // color.
            Visit((ILine)measure);
            VisitTextAttribute(measure.TextAttribute);
        }

        public void Visit(IAngle angle)
        {
            VisitShape(angle);
            VisitTextAttribute(angle.TextAttribute);
            VisitData(angle.P0);
            VisitData(angle.P1);
            VisitData(angle.P2);
        }

        public void Visit(ITextNode text)
        {
            VisitShape(text);
            // The text attribute's stroke color is visited before TextAttributeData and the text's
            // own values.
            VisitTextAttribute(text.TextAttribute);
            VisitData(text.TextAttributeData);
            VisitData(text.Text);
            VisitData(text.Position);
            VisitData(text.Orientation);
            VisitData(text.TextBoxSize);
        }

        public void Visit(IPolyline polyline)
        {
            VisitShape(polyline);
            VisitPointList(polyline.Points);
        }

        public void Visit(IDataGraph dataGraph)
        {
            VisitShape(dataGraph);
            VisitData(dataGraph.P0);
            VisitData(dataGraph.P1);
            // Channels are read by index up to ChannelCount, and each channel's Data goes through
            // VisitData.
            for (int i = 0; i < dataGraph.ChannelCount; i++)
            {
                DataGraphChannel channel = dataGraph.Channels[i];
                VisitData(channel.Data);
            }
        }

        public void Visit(IRectangle rectangle)
        {
            VisitShape(rectangle);
            VisitData(rectangle.P0);
            VisitData(rectangle.P1);
        }

        public void Visit(IEllipse ellipse)
        {
            VisitShape(ellipse);
            VisitData(ellipse.Radius);
            VisitData(ellipse.Center);
        }

        public void Visit(IAudioAnnotationNode audioAnnotation)
        {
            VisitShape(audioAnnotation);
            VisitData(audioAnnotation.Position);
            VisitData(audioAnnotation.Size);
        }

        #endregion


        #region common properties

        /// <summary>
        /// Opacity is reached only through VisitShape, so frames and groups do not have their
        /// opacity visited.
        /// </summary>
        protected void VisitNode(INode node)
        {
            if (node == null)
            {
                return;
            }
            VisitData(node.Opacity);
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
                    // Only SolidColorBrush strokes expose color channels here; other brush types
                    // contribute nothing.
                    SolidColorBrush brush = shape.LineAttribute.Stroke as SolidColorBrush;
                    if (brush != null)
                    {
                        Color color = brush.Color;
                        // Channels are visited in A, B, G, R order, unlike PropertyVisitor's R, G,
                        // B, A.
                        VisitData(color.A);
                        VisitData(color.B);
                        VisitData(color.G);
                        VisitData(color.R);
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
                        VisitData(color.A);
                        VisitData(color.B);
                        VisitData(color.G);
                        VisitData(color.R);
                    }
                }
            }
            // The attribute data objects are visited after the colors, even when LineAttribute or
            // FillAttribute itself is null.
            VisitData(shape.LineAttributeData);
            VisitData(shape.FillAttributeData);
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
                    VisitData(color.A);
                    VisitData(color.B);
                    VisitData(color.G);
                    VisitData(color.R);
                }
            }
        }
		protected void VisitPointList(PointList pointList)
		{
			foreach (IData<Math.Vector2> data in pointList)
			{
				VisitData(data);
			}
		}
        /// <summary>
        /// Depth-first, inputs before the value: for D with inputs [A, B] and A with inputs [C],
        /// the hook sees C, A, B, D. A null InputDatas array and null entries in it are skipped.
        /// </summary>
        protected void VisitData(IData data)
        {
            if (data == null)
            {
                return;
            }
            IInputDataEnumerator inputDataEnumerator = data as IInputDataEnumerator;
            if (inputDataEnumerator != null)
            {
                IData[] inputDatas = inputDataEnumerator.InputDatas;
                if (inputDatas != null)
                {
                    for (int i = 0; i < inputDatas.Length; i++)
                    {
                        VisitData(inputDatas[i]);
                    }
                }
            }
            VisitDataProtected(data);
        }
        #endregion
    }
}
