using System.Collections.Generic;
using Android.Graphics;
using Renmevik.Component.MediaCore;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.MonoDroidMedia.Classic
{
	/// <summary>
	/// Drawing canvas
	/// </summary>
	public class DrawingCanvas
	{
		/// <summary>
		/// The m canvas
		/// </summary>
		private Canvas m_canvas;

		/// <summary>
		/// This is static and shared by every instance. Changing it changes the render size and the
		/// scale factor for all text.
		/// </summary>
		internal static double BestFontSize = 9;

		/// <summary>
		/// Initializes a new instance of the <see cref="DrawingCanvas" /> class.
		/// </summary>
		/// <param name="canvas">The canvas.</param>
		public DrawingCanvas(Canvas canvas)
		{
			this.m_canvas = canvas;
		}

		/// <summary>
		/// Destroys the canvas.
		/// </summary>
		public void Destroy()
		{
			// After Destroy, every draw method returns without drawing.
			if (this.m_canvas != null)
			{
				this.m_canvas = null;
			}
		}



		/// <summary>
		/// Draws the line.
		/// </summary>
		/// <param name="p0">The <see cref="Vector2" /> value.</param>
		/// <param name="p1">The <see cref="Vector2" /> value.</param>
		/// <param name="lineAttribute">The line attribute.</param>
		public void DrawLine(Vector2 p0, Vector2 p1, LineAttribute lineAttribute)
		{
			if (this.m_canvas == null)
			{
				return;
			}

			if (DrawingCanvas.IsValid(lineAttribute))
			{
				var colorSlotCount = ColorHelper.GetColorSlotCount(lineAttribute.Stroke);
				// The line is stroked once per color slot, each pass with its own paint, so later
				// slots paint over earlier ones.
				for (var i = 0; i < colorSlotCount; ++i)
				{
					Paint paint = GetPaint(lineAttribute, i);
					this.m_canvas.DrawLine((float)p0.X, (float)p0.Y, (float)p1.X, (float)p1.Y, paint);
				}
			}
		}

		/// <summary>
		/// Draws the rectangle.
		/// </summary>
		/// <param name="rect">The rect.</param>
		/// <param name="lineAttribute">The line attribute.</param>
		/// <param name="fillAttribute">The fill attribute.</param>
		public void DrawRectangle(Rect2 rect, LineAttribute lineAttribute, FillAttribute fillAttribute)
		{
			if (this.m_canvas == null)
			{
				return;
			}

			// Fill is drawn before the outline so the stroke stays on top.
			if (DrawingCanvas.IsValid(fillAttribute))
			{
				Paint paint = DrawingCanvas.GetPaint(fillAttribute);
				this.m_canvas.DrawRect((float)rect.P00.X, (float)rect.P00.Y, (float)rect.P11.X, (float)rect.P11.Y, paint);
			}

			if (DrawingCanvas.IsValid(lineAttribute))
			{
				Paint paint = DrawingCanvas.GetPaint(lineAttribute);
				this.m_canvas.DrawRect((float)rect.P00.X, (float)rect.P00.Y, (float)rect.P11.X, (float)rect.P11.Y, paint);
			}

		}

		/// <summary>
		/// Draws the ellipse.
		/// </summary>
		/// <param name="center">The center.</param>
		/// <param name="radiusX">The radius x.</param>
		/// <param name="radiusY">The radius y.</param>
		/// <param name="lineAttribute">The line attribute.</param>
		/// <param name="fillAttribute">The fill attribute.</param>
		public void DrawEllipse(
			Vector2 center,
			double radiusX,
			double radiusY,
			LineAttribute lineAttribute,
			FillAttribute fillAttribute)
		{
			if (this.m_canvas == null)
			{
				return;
			}

			// The oval is the bounding box centered on center, extending radiusX and radiusY
			// either side.
			var oval = new RectF(
				(float)(center.X - radiusX),
				(float)(center.Y - radiusY),
				(float)(center.X + radiusX),
				(float)(center.Y + radiusY)
			);

			// Fill is drawn before the outline so the stroke stays on top.
			if (DrawingCanvas.IsValid(fillAttribute))
			{
				Paint paint = DrawingCanvas.GetPaint(fillAttribute);
				this.m_canvas.DrawOval(oval, paint);
			}

			if (DrawingCanvas.IsValid(lineAttribute))
			{
				Paint paint = DrawingCanvas.GetPaint(lineAttribute);
				this.m_canvas.DrawOval(oval, paint);
			}
		}

		/// <summary>
		/// Draws the arc.
		/// </summary>
		/// <param name="center">The center.</param>
		/// <param name="radius">The radius.</param>
		/// <param name="startAngle">The start angle.</param>
		/// <param name="endAngle">The end angle.</param>
		/// <param name="lineAttribute">The line attribute.</param>
		/// <param name="fillAttribute">The fill attribute.</param>
		public void DrawArc(
								Vector2 center,
								double radius,
								double startAngle,
								double endAngle,
								LineAttribute lineAttribute,
								FillAttribute fillAttribute)
		{
			if (this.m_canvas == null)
			{
				return;
			}

			var oval = new RectF(
				(float)(center.X - radius),
				(float)(center.Y - radius),
				(float)(center.X + radius),
				(float)(center.Y + radius)
			);
			// Android measures arc angles in degrees, clockwise-positive on its y-down canvas.
			// Both angles are negated so the arc runs the other way. For example, a start of 0 and
			// an end a quarter turn later give a start of 0 and a sweep of -90 when Deg yields
			// degrees.
			var startAngleDeg = -(float)Renmevik.Math.Util.Deg(startAngle);
			var sweepAngleDeg =  -(float)Renmevik.Math.Util.Deg(endAngle - startAngle);
			// The arc is closed through the center, so fill and outline both draw a pie wedge
			// rather than an open arc.
			var closePie = true;

			if (DrawingCanvas.IsValid(fillAttribute))
			{
				Paint paint = DrawingCanvas.GetPaint(fillAttribute);
				this.m_canvas.DrawArc(oval, startAngleDeg, sweepAngleDeg, closePie, paint);
			}

			if (DrawingCanvas.IsValid(lineAttribute))
			{
				Paint paint = DrawingCanvas.GetPaint(lineAttribute);
				this.m_canvas.DrawArc(oval, startAngleDeg, sweepAngleDeg, closePie, paint);
			}
		}

		/// <summary>
		/// Draws the polyline.
		/// </summary>
		/// <param name="points">The points.</param>
		/// <param name="lineAttribute">The line attribute.</param>
		/// <param name="fillAttribute">The fill attribute.</param>
		public void DrawPolyline(List<Vector2> points, LineAttribute lineAttribute, FillAttribute fillAttribute, bool close)
		{
			if (this.m_canvas == null)
			{
				return;
			}

			// Fill is drawn first, then the outline over it. The close flag is used only by the
			// outline pass.
			if (DrawingCanvas.IsValid(fillAttribute))
			{
				this.FillPolyline(points, fillAttribute);
			}

			if (DrawingCanvas.IsValid(lineAttribute))
			{
				var outline = points;
				if (close && points.Count > 1)
				{
					outline = new List<Vector2>(points);
					outline.Add(points[0]);
				}
				this.DrawPolyline(outline, lineAttribute);
			}
		}


		/// <summary>
		/// Draws the polyline.
		/// </summary>
		/// <param name="points">The points.</param>
		/// <param name="lineAttribute">The line attribute.</param>
		private void DrawPolyline(List<Vector2> points, LineAttribute lineAttribute)
		{
			// An empty list draws nothing. A single point produces a path with only a MoveTo.
			if (points.Count == 0)
			{
				return;
			}

			var path = new Android.Graphics.Path();

			path.MoveTo((float)points[0].X, (float)points[0].Y);
			for (var i = 1; i < points.Count; ++i)
			{
				path.LineTo((float)points[i].X, (float)points[i].Y);
			}

			Paint paint = DrawingCanvas.GetPaint(lineAttribute);
			this.m_canvas.DrawPath(path, paint);
		}

		/// <summary>
		/// Fills the polyline.
		/// </summary>
		/// <param name="points">The points.</param>
		/// <param name="fillAttribute">The fill attribute.</param>
		private void FillPolyline(List<Vector2> points, FillAttribute fillAttribute)
		{
			// An empty list draws nothing. A Fill paint closes the path implicitly back to the
			// first point.
			if (points.Count == 0)
			{
				return;
			}

			var path = new Android.Graphics.Path();

			path.MoveTo((float)points[0].X, (float)points[0].Y);
			for (var i = 1; i < points.Count; ++i)
			{
				path.LineTo((float)points[i].X, (float)points[i].Y);
			}

			Paint paint = DrawingCanvas.GetPaint(fillAttribute);
			this.m_canvas.DrawPath(path, paint);
		}

		/// <summary>
		/// Draws the text.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="p">The <see cref="Vector2" /> value.</param>
		/// <param name="textBoxSize">Size of the text box.</param>
		/// <param name="angle">The angle.</param>
		/// <param name="textAttribute">The text attribute.</param>
		/// <param name="editable">if set to <c>true</c> [editable].</param>
		public void DrawText(
				string text,
				Vector2 p,
				Vector2 textBoxSize,
				double angle,
				Renmevik.Model.Drawing.TextAttribute textAttribute,
				double scale,
				bool editable)
		{

			if (this.m_canvas == null)
			{
				return;
			}

			// Only an explicit zero size triggers auto-sizing. The measured width is widened by
			// 1.3, so 100 becomes 130.
			if (textBoxSize.IsValid && textBoxSize.X == 0 && textBoxSize.Y == 0)
			{
				var boundingRect = this.MeasureText(text,p,textBoxSize,0.0,textAttribute,scale,true).BoundingBox;
				if (boundingRect.IsValid)
				{
					// A valid measured box replaces the requested size before alignment is
					// applied.
					textBoxSize = boundingRect.Size;
					//Hack to wrap text less frequently
					textBoxSize.X *= 1.3;
				}
			}

			// Renmevik layer drawing uses the bottom left point as the reference for the text box or the canvas text drawing, but it uses the top left corner
			UpdatePositionAndTextBoxSize(text, ref p, ref textBoxSize, textAttribute, true);

			// Text is always rendered at BestFontSize and then scaled by the canvas. For example,
			// a Size of 18 gives a scaleFactor of 18 / 9 = 2.
			var fontSize = DrawingCanvas.BestFontSize;
			var scaleFactor = textAttribute.Size / fontSize;
			var textAttributeBestFontSize = textAttribute.Clone();
			textAttributeBestFontSize.Size = fontSize;
			Paint paint = DrawingCanvas.GetPaint(textAttributeBestFontSize, 1.0);

			// Use "OSs/2->sTypoLineGap + OSs/2->sTypoDescender - OSs/2->sTypoAscender" as RowHeight (this is an heuristic)
			// Where does the 1.24 cames from?
			// It can be measured as follows:
			// sTypoLineGap / (unitsPerEm) = 0.24
			//
			// We then derive the RowHeight as follows:
			// fontsize * 1.24 = (sTypoLineGap + sTypoDescender - sTypoAscender) * pixelsPerEm / unitsPerEm = (0.24 + sTypoDescender / unitsPerEm - sTypoAscender / unitsPerEm) * pixelsPerEm
			//
			// This allows to calculate correct RowHeight = 1.24 * fontSize (at least for Arial and Times New Roman, up to further testing)
			var rowHeight = (float)(textAttribute.Size * RowHeightFactor);
			// The measured height of a single "l" replaces the Size × 1.24 row height whenever the
			// measurement is valid.
			var boundingRectHeight = this.MeasureText("l", new Vector2(0,0),new Vector2(false),0.0,textAttribute,scale, false).BoundingBox;
			if (boundingRectHeight.IsValid)
			{
				rowHeight = (float)boundingRectHeight.Height;
			}

			var rows = text.Split('\n');
			var pTemp = p;
			// do not update position, so the text is still drawn from top to bottom in all cases.


			for (var rowIndex = 0; rowIndex < rows.Length; rowIndex ++)
			{
				var row = rows[rowIndex];

				var x = (float)pTemp.X;
				var y = (float)(pTemp.Y);

				// Save and Restore keep the per-row scale from leaking into later drawing. The
				// translate, scale and translate-back sequence scales about (x, y), so the row
				// anchor stays in place.
				this.m_canvas.Save();
				this.m_canvas.Translate(x, y);
				this.m_canvas.Scale((float)scaleFactor, (float)scaleFactor);
				this.m_canvas.Translate(-x, - y);
				this.m_canvas.DrawText(row, x, y, paint);
				this.m_canvas.Restore();


				// Rows advance in unscaled units, since the offset is applied outside the scaled
				// canvas state.
				pTemp.Y += rowHeight;
			}
		}

		/// <summary>
		/// Measures the text.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="p">The <see cref="Vector2" /> value.</param>
		/// <param name="textBoxSize">Size of the text box.</param>
		/// <param name="textAttribute">The text attribute.</param>
		/// <param name="scale">The scale.</param>
		/// <returns>The <see cref="TextRectDescriptor" /> value.</returns>
		public TextRectDescriptor MeasureText(string text, Vector2 p, Vector2 textBoxSize, double angle, Renmevik.Model.Drawing.TextAttribute textAttribute, double scale, bool editable)
		{
			return MeasureText(text, p, textBoxSize, textAttribute, scale);
		}

		private static TextRectDescriptor MeasureText(
			string text,
			Vector2 p,
			Vector2 textBoxSize,
			Renmevik.Model.Drawing.TextAttribute textAttribute,
			double scale)
		{
			var result = new TextRectDescriptor();

			Rect2 boundingBox;

			if (textBoxSize.X != 0)
			{
				boundingBox = new Rect2(p, p + textBoxSize);
			}
			else
			{
				if (text.Length == 0)
				{
					// Empty text is measured as "h", so the box still gets a real width and a row
					// height.
					text = "h";
				}

				if (text.EndsWith(System.Environment.NewLine))
				{
					// A trailing newline would leave an empty last row. Appending "WW" gives that
					// row a measurable width.
					text += "WW";
				}

				Paint paint = DrawingCanvas.GetPaint(textAttribute, scale);

				var width = 0f;
				var height = 0f;

				// Using sTypeLineGap + sTypoDescender - sTypoAscender as rowheight is using packing and clipping metrics for baseline and ascent (while other multiplatform libraries use other
				// metrics for the baseline, e.g. Windows 8 Store and Windows Phone 8 - internal and external leading) - this causes font specific differencem between Android and other platforms
				// As a solution, we default to rowHeight = textAttribute.Size * 1.24 

				var rowHeight = (float)(textAttribute.Size * RowHeightFactor);
				// Width is the widest row and height is the row count times rowHeight. For
				// example, three rows at Size 10 give a height of 37.2.
				if (text.Contains("\n"))
				{
					var rows = text.Split('\n');
					foreach (var row in rows)
					{
						var bounds = new Rect();
						var w = paint.MeasureText(row);
						paint.GetTextBounds(row, 0, row.Length, bounds);
						width = System.Math.Max(width, w);
						height += rowHeight;
					}
				}
				else
				{
					var boundsTest = new Rect();
					width = paint.MeasureText(text);
					height = rowHeight;
					paint.GetTextBounds(text, 0, text.Length, boundsTest);
				}
				var widthAddition = 0.0;
				// Text longer than one character gets an extra half of Size in width, so Size 20
				// adds 10.
				if (text.Length > 1)
				{
					widthAddition = textAttribute.Size * 0.5;
				}

				// The paint text size was multiplied by scale, so the width is divided back to
				// unscaled units. For example, Size 10, scale 2 and a measured 80 give a width of
				// 40.
				boundingBox = new Rect2(p.X, p.Y, (width / scale) + widthAddition, height);

			}

			// The box is shifted left by half or all of its width, so p stays the alignment
			// anchor. Left keeps p as the left edge.
			if (textAttribute.HorizontalAlignment != Model.Drawing.HorizontalAlignment.Left)
			{
				if (textAttribute.HorizontalAlignment == Model.Drawing.HorizontalAlignment.Center)
				{
					boundingBox = boundingBox.Shift(new Vector2(-boundingBox.Width * 0.5, 0));
				}
				else if (textAttribute.HorizontalAlignment == Model.Drawing.HorizontalAlignment.Right)
				{
					boundingBox = boundingBox.Shift(new Vector2(-boundingBox.Width, 0));
				}
			}

			if (textAttribute.VerticalAlignment != Model.Drawing.VerticalAlignment.Top)
			{
				if (textAttribute.VerticalAlignment == Model.Drawing.VerticalAlignment.Center)
				{
					boundingBox = boundingBox.Shift(new Vector2(0, -boundingBox.Height * 0.5));
				}
				else if (textAttribute.VerticalAlignment == Model.Drawing.VerticalAlignment.BaseLine)
				{
					// BaseLine lifts the box by three quarters of its height. For a box
					// height of 40, that is 30.
					boundingBox = boundingBox.Shift(new Vector2(0, -boundingBox.Height*0.75));
				}
				else if (textAttribute.VerticalAlignment == Model.Drawing.VerticalAlignment.Bottom)
				{
					boundingBox = boundingBox.Shift(new Vector2(0, -boundingBox.Height));
				}
			}
			result.BoundingBox = boundingBox;
			return result;
		}

		internal static double RowHeightFactor = 1.24;
		internal static double BaselineOffsetFactor = 0.98;

		/// <summary>
		/// This moves p from the layer's reference point to the point Canvas.DrawText expects. It
		/// also sets textBoxSize to the width and height it used.
		/// </summary>
		internal static void UpdatePositionAndTextBoxSize(string text, ref Vector2 p, ref Vector2 textBoxSize, Model.Drawing.TextAttribute textAttribute, bool vShiftForCanvasDrawText)
		{
			double width = 0.0;
			double height = 0.0;

			// This code simulates the fact that the means by which the client draws text
			// does not fill in a width and height for the layer.
			if (textBoxSize.X > 0)
			{
				width = textBoxSize.X;
				if (textAttribute.HorizontalAlignment == Renmevik.Model.Drawing.HorizontalAlignment.Left)
				{
				}
				else if (textAttribute.HorizontalAlignment == Renmevik.Model.Drawing.HorizontalAlignment.Center)
				{
				}
				else if (textAttribute.HorizontalAlignment == Renmevik.Model.Drawing.HorizontalAlignment.Right)
				{
					// Right-aligned text is nudged left by 0.15 × Size, so Size 20 moves it 3.
					p.X -= 0.15 * textAttribute.Size;
				}
			}
			else
			{
				// Without a box width, the width is estimated as one Size per character. For
				// example, 5 characters at Size 12 give 60.
				width = text.Length * textAttribute.Size * 1.0;
			}

			if (textBoxSize.Y > 0)
			{
				height = textBoxSize.Y;

				if (textAttribute.VerticalAlignment == Model.Drawing.VerticalAlignment.Top)
				{
				}
				else if (textAttribute.VerticalAlignment == Model.Drawing.VerticalAlignment.Center)
				{
					p.Y -= height * 0.5;
				}
				else if (textAttribute.VerticalAlignment == Model.Drawing.VerticalAlignment.BaseLine)
				{
				}
				else if (textAttribute.VerticalAlignment == Model.Drawing.VerticalAlignment.Bottom)
				{
					p.Y -= height;
				}

				if (vShiftForCanvasDrawText)
				{
					// Canvas.DrawText places text on its baseline, so the top reference is moved
					// down by 0.98 × Size. Size 20 moves it 19.6.
					p.Y += textAttribute.Size * BaselineOffsetFactor;
				}
			}
			else
			{
				// Without a box height, alignment uses one row height of Size × 1.24.
				var fontHeight = textAttribute.Size * RowHeightFactor;
				height = textAttribute.Size;

				double yOffset = 0.0;
				if (textAttribute.VerticalAlignment == Model.Drawing.VerticalAlignment.Top)
				{
					yOffset = 0.0;
				}
				else if (textAttribute.VerticalAlignment == Model.Drawing.VerticalAlignment.Center)
				{
					yOffset = -(fontHeight * 0.5);
				}
				else if (textAttribute.VerticalAlignment == Model.Drawing.VerticalAlignment.BaseLine)
				{
					yOffset = -(height * BaselineOffsetFactor);
				}
				else if (textAttribute.VerticalAlignment == Model.Drawing.VerticalAlignment.Bottom)
				{
					yOffset = -(fontHeight);
				}

				// For example, Size 20 aligned Bottom gives -24.8 + 19.6 = -5.2.
				if (vShiftForCanvasDrawText)
				{
					yOffset += height * BaselineOffsetFactor;
				}
				p.Y += yOffset;
			}

			textBoxSize = new Vector2(width, height);
		}

		internal static bool IsValid(LineAttribute lineAttribute)
		{
			// A zero or negative thickness counts as no outline, and nothing is stroked.
			return lineAttribute != null && lineAttribute.Stroke != null && lineAttribute.StrokeThickness > 0;
		}

		internal static bool IsValid(FillAttribute fillAttribute)
		{
			// A missing brush means no fill, so only the outline is drawn.
			return fillAttribute != null && fillAttribute.FillBrush != null;
		}

		internal static Android.Graphics.Color IBrushToColor(IBrush brush)
		{
			// Animated brushes are sampled at time zero, so their color is fixed here.
			ColorByte c = ColorHelper.GetColorByte(brush, DataTime.Zero);
			return Android.Graphics.Color.Argb(c.A, c.R, c.G, c.B);
		}

		internal static Paint GetPaint(LineAttribute lineAttribute)
		{
			var paint = new Paint();
			paint.AntiAlias = true;
			paint.StrokeWidth = (float)lineAttribute.StrokeThickness;
			paint.Color = IBrushToColor(lineAttribute.Stroke);
			paint.SetStyle(Paint.Style.Stroke);
			return paint;
		}

		internal static Paint GetPaint(LineAttribute lineAttribute, int colorSlotIndex)
		{
			var paint = new Paint();
			paint.AntiAlias = true;
			paint.StrokeWidth = (float)lineAttribute.StrokeThickness;
			ColorByte c = ColorHelper.GetColorByte(lineAttribute.Stroke, colorSlotIndex, DataTime.Zero);
			paint.Color = Android.Graphics.Color.Argb(c.A, c.R, c.G, c.B);
			paint.SetStyle(Paint.Style.Stroke);
			if (lineAttribute.Stroke is Renmevik.Model.Drawing.DashColorBrush)
			{
				var onSequence = 5f;
				// Each color slot gets a dash phase of slot × 5 over a 5-on/5-off pattern. Slot 0
				// has phase 0 and slot 1 has phase 5, so slot 1 fills the gaps of slot 0. Slot 2
				// has phase 10, one full period, so it lands on slot 0 again.
				var offSequence = colorSlotIndex * onSequence;
				paint.SetPathEffect(new DashPathEffect(new float[] { onSequence, onSequence }, offSequence));
			}
			return paint;
		}

		internal static Paint GetPaint(FillAttribute fillAttribute)
		{
			var paint = new Paint();
			paint.AntiAlias = true;
			paint.StrokeWidth = 0;
			paint.Color = IBrushToColor(fillAttribute.FillBrush);
			paint.SetStyle(Paint.Style.Fill);
			return paint;
		}

		internal static Paint GetPaint(Model.Drawing.TextAttribute textAttribute, double scale)
		{
			var paint = new Paint();
			paint.TextSize = (float)(textAttribute.Size * scale);
			paint.AntiAlias = true;
			paint.Color = IBrushToColor(textAttribute.Stroke);
			// Left is the default when the alignment matches none of the three cases.
			paint.TextAlign = Paint.Align.Left;
			if (textAttribute.HorizontalAlignment == Model.Drawing.HorizontalAlignment.Left)
			{
				paint.TextAlign = Paint.Align.Left;
			}
			else if (textAttribute.HorizontalAlignment == Model.Drawing.HorizontalAlignment.Center)
			{
				paint.TextAlign = Paint.Align.Center;
			}
			else if (textAttribute.HorizontalAlignment == Model.Drawing.HorizontalAlignment.Right)
			{
				paint.TextAlign = Paint.Align.Right;
			}
			return paint;
		}
		public static string GetFontName(Renmevik.Model.Drawing.TextAttribute textAttribute)
		{
			// On Android, we simply use back up fonts
			return textAttribute.FontFamily;
		}

	}
}
