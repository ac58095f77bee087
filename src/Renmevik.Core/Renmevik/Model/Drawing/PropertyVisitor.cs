/*
 * Read-only walk of a drawing tree that passes each data property to one of four abstract
 * VisitData overloads, chosen by the property's declared type: double, string, Vector2 or Rect2.
 * Frames and transformable groups visit their children through GroupVisitor before their own
 * properties, and shapes go through VisitShape for opacity and solid stroke and fill colors. Line,
 * fill and text attribute data are skipped. The traversal matches PropertyUpdateVisitor's, but
 * nothing is assigned back and the Visit methods are not virtual.
 */
using System;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	public abstract class PropertyVisitor : GroupVisitor,
        IVisitor<IGroup>,
		IVisitor<IFrame>, IVisitor<ISectionNode>, IVisitor<ITransformableGroup>, IVisitor<IVideoNode>, IVisitor<ILiveVideoNode>, IVisitor<IImageNode>,
		IVisitor<ILine>, IVisitor<IMeasure>, IVisitor<IAngle>, IVisitor<ITextNode>, IVisitor<IRectangle>, IVisitor<IEllipse>, IVisitor<IPolyline>, IVisitor<IAudioAnnotationNode>

    {
		#region Properties
		/// <summary>
		/// No null check precedes these calls, so overrides must accept null for any absent
		/// property.
		/// </summary>
		protected abstract void VisitData(IData<double> data);
		protected abstract void VisitData(IData<string> data);
		protected abstract void VisitData(IData<Vector2> data);
		protected abstract void VisitData(IData<Rect2> data);
		#endregion

		#region Frame properties

		/// <summary>
		/// same as base but visit data properties defined in the frame
		/// </summary>
		public void Visit(IFrame frame)
		{
			// Children first, then this frame's ViewBox, ViewPort and ClipViewPort.
			base.Visit(frame);
			VisitData(frame.ViewBox);
			VisitData(frame.ViewPort);
			VisitData(frame.ClipViewPort);
		}

		public void Visit(ISectionNode section)
		{
			// Sections are visited exactly as frames.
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

		/// <summary>
		/// Measures are visited as lines first, then their text attribute's stroke color.
		/// </summary>
		public void Visit(IMeasure measure)
		{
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

		public void Visit(ITextNode textNode)
		{
			VisitShape(textNode);
			VisitTextAttribute(textNode.TextAttribute);
			// TextAttributeData is not passed to any VisitData overload; the exception is thrown
			// and caught in place, so the walk continues.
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
			VisitData(textNode.Text);
			VisitData(textNode.Position);
			VisitData(textNode.TextBoxSize);
			VisitData(textNode.Orientation);
		}

		public void Visit(IPolyline polyline)
		{
			VisitShape(polyline);
			VisitPointList(polyline.Points);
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
			VisitData(ellipse.Center);
			VisitData(ellipse.Radius);
		}

		public void Visit(IAudioAnnotationNode audioAnnotation)
		{
			VisitShape(audioAnnotation);
			VisitData(audioAnnotation.Position);
			VisitData(audioAnnotation.Size);
		}


		#endregion
		#region common properties

		protected void VisitNode(INode node)
		{
			if(node == null)
			{
				return;
			}
			VisitData(node.Opacity);
		}

		/// <summary>
		/// Opacity is visited only for shapes, through VisitNode; only SolidColorBrush strokes and
		/// fills contribute their color channels.
		/// </summary>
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
			// LineAttributeData and FillAttributeData are not visited, unlike in
			// DataPropertyVisitorBase.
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
		/// Channels go out in R, G, B, A order.
		/// </summary>
		protected void VisitColor(Color color)
		{
			VisitData(color.R);
			VisitData(color.G);
			VisitData(color.B);
			VisitData(color.A);
		}
		/// <summary>
		/// Points are visited by index from 0 to Count - 1; an empty list visits nothing.
		/// </summary>
		protected void VisitPointList(PointList pointList)
		{
			for (int i = 0; i < pointList.Count; i++)
			{
				IData<Vector2> pt = pointList[i];
				VisitData(pt);
			}
		}
		#endregion
	}
}
