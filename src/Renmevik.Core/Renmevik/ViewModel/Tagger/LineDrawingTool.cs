/*
 * Lets the user draw a straight line by dragging. Mouse down adds a zero-length line at the
 * pointer inside a pushed document, and each move drags its second endpoint. Release commits the
 * line and switches to the selection tool, or rolls back when the line is too short or the
 * arguments request it. m_shape is set only during a drag, which drives IsWorking and guards the
 * move and release handlers.
 */
using System;
using System.Linq;

using Renmevik.Common;
using Renmevik.Model.Drawing;
using Renmevik.Model.Data;
using Renmevik.Math;

namespace Renmevik.ViewModel.Tagger
{
	public class LineDrawingTool : DrawingToolBase, IDrawingTool
	{
		private Line m_shape;
		
		/// <summary>
		/// Lines shorter than half a model unit are discarded; a release 0.3 right and 0.3 down of
		/// the start gives a length of about 0.42 and rolls back.
		/// </summary>
		private const double LENGTH_THRESHOLD = 0.5;
				
		public LineDrawingTool()
		{
			Id = DrawingToolIdsEnum.Line;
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
		
		/// <summary>
		/// The handlers are detached from the old source before being attached to the new one, so
		/// they are never subscribed twice.
		/// </summary>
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
			// Reuses the release rules with finish arguments, so an unfinished line is either kept
			// or rolled back exactly as on a real release.
			m_drawingEventSource_MouseUp(null, CreateFinishMouseDrawingEventArgs());
			m_shape = null;
		}

		public bool IsWorking
		{
			get { return m_shape != null; }
		}

		#endregion

		private void m_drawingEventSource_MouseDown(object sender, MouseDrawingEventArgs e)
		{
            DoMouseDown();
			
			// Both endpoints start at the press point; P0 stays there as the anchor and only P1
			// follows the mouse.
			m_shape = new Line(e.Position, e.Position);
			if (LineAttribute != null)
			{
				m_shape.LineAttribute = LineAttribute.Clone();
				m_shape.LineAttribute.StrokeThickness = m_drawingEventSource.TransformLogicalPixelToModel(m_shape.LineAttribute.StrokeThickness);
			}
				
			if (FillAttribute != null)
				m_shape.FillAttribute = FillAttribute.Clone();
			
			// The document is pushed before the line is added, so Rollback or Commit on the source
			// covers the addition.
			m_drawingEventSource.PushDocument(true);
				
			m_drawingEventSource.AddShape(m_shape);
		}
		
		
		private void m_drawingEventSource_MouseMove(object sender, MouseDrawingEventArgs e)
		{
			if (m_shape == null)
				return;
			
            DoMouseMove(e.Position);
			
			DataTime time = GetTime();

			// P1 is written at the time from GetTime, the same time at which the release handler
			// later measures the length.
			m_shape.P1.SetValue(time, e.Position);
			m_shape.Commit();
		}
		
		private void m_drawingEventSource_MouseUp(object sender, MouseDrawingEventArgs e)
		{
			if (m_shape == null)
				return;
				
            DoMouseUp();
				
			DataTime time = GetTime();
			
			m_shape.P1.SetValue(time, e.Position);

			// The length is taken between both endpoints at the same time value, after P1 has
			// received the release position.
			if (MustRollback(e) || System.Math.Abs((m_shape.P1.GetValue(time) - m_shape.P0.GetValue(time)).Length()) < LENGTH_THRESHOLD)
			{
				m_drawingEventSource.Rollback();
				m_shape = null; // this object belongs to the pool, do not dispose it
				return;
			}
			
			m_shape.Commit();
			
			m_drawingEventSource.Commit();
			
			INode shape = m_shape; // keep track of this shape before removing it from our sight
			m_shape = null; // this object belongs to the pool, do not dispose it
			
			// The selection tool receives the line after m_shape is cleared, so this tool no
			// longer reports itself as working.
			m_drawingEventSource.PushSelectionTool(shape);
		}
	}
}
