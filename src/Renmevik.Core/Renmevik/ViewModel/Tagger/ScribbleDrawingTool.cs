/*
 * Records a freehand stroke as a polyline. Raw pointer positions collect in m_points; after each
 * move and on release, that list runs through a minimum-segment pass, a maximum-segment pass and a
 * smoothing pass, and the output overwrites the shape's points in place. Unlike the other shape
 * tools, this tool pushes the document with false and hands nothing to a selection tool after
 * commit. Temporary lists come from a pool owned by the tool and are returned after each pass.
 * m_shape is non-null only during a drag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Renmevik.Common;
using Renmevik.Model.Drawing;
using Renmevik.Model.Data;
using Renmevik.Math;
using Renmevik.Math.Algo;

namespace Renmevik.ViewModel.Tagger
{
	public class ScribbleDrawingTool : DrawingToolBase, IDrawingTool
	{
		private Polyline m_shape;
		
		/// <summary>
		/// The position last appended to m_points; each new position is compared with this point,
		/// not with the tail that AddPoint may have overwritten.
		/// </summary>
		private Vector2 m_lastPoint;
		
		private List<Vector2> m_points;
		
		private ObjectPool<List<Vector2>> m_vector2ListPool;
		
		/// <summary>
		/// With a zero threshold, any position that differs at all from m_lastPoint is appended.
		/// </summary>
		private const double LENGTH_THRESHOLD = 0;
		
		/// <summary>
		/// Cap on the number of raw points; beyond it the oldest point is dropped, so a long stroke
		/// keeps only its newest points.
		/// </summary>
		private const int MAX_LIMIT_NUMBER_OF_POINTS = 512;
		
		public ScribbleDrawingTool()
		{
			Id = DrawingToolIdsEnum.Scribble;
			m_points = new List<Vector2>();
			m_vector2ListPool = new ObjectPool<List<Vector2>>();
		}
		
		public LineAttribute LineAttribute
		{
			get; set;
		}

		public FillAttribute FillAttribute
		{
			get; set;
		}

		#region IDrawingTool Members

		public DrawingToolIdsEnum Id
		{
			get; private set;
		}
		
		public void Activate(IDrawingEventSource drawingEventSource)
		{
			if (m_drawingEventSource != null)
			{
				m_drawingEventSource.MouseDown -= m_drawingEventSource_MouseDown;
				m_drawingEventSource.MouseUp -= m_drawingEventSource_MouseUp;
               m_drawingEventSource.MouseMove -= m_drawingEventSource_MouseMove;
			}

			m_drawingEventSource = drawingEventSource;

			if (m_drawingEventSource != null)
			{
				m_drawingEventSource.MouseDown += m_drawingEventSource_MouseDown;
				m_drawingEventSource.MouseUp += m_drawingEventSource_MouseUp;
				m_drawingEventSource.MouseMove += m_drawingEventSource_MouseMove;
			}
		}

		public void Finish()
		{
			m_drawingEventSource_MouseUp(null, CreateFinishMouseDrawingEventArgs());
			m_shape = null;
		}

		public bool IsWorking
		{
			get { return m_shape != null; }
		}

		#endregion
		
		/// <summary>
		/// A position that differs from m_lastPoint is appended and becomes the new last point,
		/// while an identical position only overwrites the tail. For example, a list of 512 points
		/// grows to 513 on an append, so index 0 is removed and the count returns to 512.
		/// </summary>
		private void AddPoint(Vector2 position)
		{
			if (System.Math.Abs((m_lastPoint - position).Length()) > LENGTH_THRESHOLD)
			{
				m_points.Add(position);
				m_lastPoint = position;
				
				if (m_points.Count > MAX_LIMIT_NUMBER_OF_POINTS)
					m_points.RemoveAt(0);
			}
			else if (m_points.Count > 1)
				m_points[m_points.Count - 1] = position;
		}
		
		/// <summary>
		/// Passed to the minimum-segment pass of the smoother; as an unset double it is zero until
		/// assigned.
		/// </summary>
		public double MinSegmentLength
		{
			get; set;
		}

		/// <summary>
		/// Passed to the maximum-segment pass; like MinSegmentLength, it is zero until set.
		/// </summary>
		public double MaxSegmentLength
		{
			get; set;
		}

		private void m_drawingEventSource_MouseDown(object sender, MouseDrawingEventArgs e)
		{
            DoMouseDown();

			m_shape = new Polyline();
			// The press point is stored twice, so the list is a two-point polyline from the start,
			// and the duplicate tail can be overwritten when the pointer stays at the same
			// position.
			m_points.Clear();
			m_points.Add(e.Position);
			m_points.Add(e.Position);
			m_lastPoint = e.Position;
			
			if (LineAttribute != null)
			{
				m_shape.LineAttribute = LineAttribute.Clone();
				m_shape.LineAttribute.StrokeThickness = m_drawingEventSource.TransformLogicalPixelToModel(m_shape.LineAttribute.StrokeThickness);
			}
				
			if (FillAttribute != null)
				m_shape.FillAttribute = FillAttribute.Clone();
			
			// The document is pushed before the polyline is added, so Rollback or Commit on the
			// source covers the whole stroke.
			m_drawingEventSource.PushDocument(false);
				
			m_drawingEventSource.AddShape(m_shape);
		}
		
		
		private void m_drawingEventSource_MouseMove(object sender, MouseDrawingEventArgs e)
		{
			if (m_shape == null)
				return;
			
            DoMouseMove(e.Position);

			// The raw point is added first, and then the entire shape is rebuilt from all stored
			// raw points, not just the new one.
			AddPoint(e.Position);
			SmoothPolyline();
		}
		
		private void m_drawingEventSource_MouseUp(object sender, MouseDrawingEventArgs e)
		{
			if (m_shape == null)
				return;
				
            DoMouseUp();
			
			AddPoint(e.Position);
			SmoothPolyline();
			
			m_lastPoint.IsValid = false;
			
			if (MustRollback(e) || m_points.Count < 2)
			{
				m_drawingEventSource.Rollback();
				m_shape = null; // this object belongs to the pool, do not dispose it
				return;
			}
			
			m_drawingEventSource.Commit();
			
			// No selection tool is pushed, so after commit the tool is simply ready for the next
			// press.
			m_shape = null; // this object belongs to the pool, do not dispose it
		}
		
		private void SmoothPolyline()
		{
			if (m_shape == null)
				return;
			
			// m_points is only read by the first pass; each pass writes its output into a pooled
			// list.
			var polyline = m_points;

			List<Vector2> tempList1 = m_vector2ListPool.RequestObject();
			List<Vector2> tempList2 = m_vector2ListPool.RequestObject();
			List<Vector2> points = m_vector2ListPool.RequestObject();
			
			var smoother = new PolylineSmoother();
			smoother.ApplyMinSegmentLengthConstraint(polyline, tempList1, MinSegmentLength);
			smoother.ApplyMaxSegmentLengthConstraint(tempList1, tempList2, MaxSegmentLength);
			smoother.Smooth(tempList2, points, true);
			
			// The shape is locked while its point list is rewritten, so its count and elements
			// change as one step for any other code that locks the same shape.
			lock (m_shape)
			{
				int count1 = m_shape.Points.Count;
				int count2 = points.Count;
				int i, count;
				// Existing point data is reused by index and set at DataTime.Zero, and only the
				// difference in count is added or removed; for 10 current and 12 smoothed points,
				// 10 are overwritten and 2 appended, and for 12 current and 10 smoothed points, 10
				// are overwritten and the last 2 removed.
				for (i = 0, count = System.Math.Min (count1, count2) ; i < count ; ++i)
				{
					Vector2 pt = points[i];
					m_shape.Points[i].SetValue(DataTime.Zero, pt);
				}
				
				if (count1 < count2)
				{
					for (i = count1 ; i < count2 ; ++i)
					{
						Vector2 pt = points[i];
						m_shape.Points.Add(new Vector2ConstData(pt));
					}
				}
				else if (count1 > count2)
					m_shape.Points.RemoveRange(count2, count1 - count2);
				
				// The lists are cleared before being released, so the pool hands out empty lists
				// on the next pass.
				points.Clear();
				tempList1.Clear();
				tempList2.Clear();
				m_vector2ListPool.ReleaseObject(points);
				m_vector2ListPool.ReleaseObject(tempList1);
				m_vector2ListPool.ReleaseObject(tempList2);
				
				m_shape.Commit();
			}
		}
	}
}
