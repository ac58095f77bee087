/*
 * Lets the user drag out an ellipse. Mouse down adds a zero-radius ellipse at the pointer inside a
 * pushed document, and each move resizes it. Mouse up either commits the ellipse and hands it to
 * the selection tool, or rolls the document back. The tool reacts only after Activate has
 * subscribed it to an event source. m_shape is non-null exactly while a drag is in progress, which
 * is what IsWorking reports and what the move and up handlers test.
 */
using System;
using System.Linq;

using Renmevik.Common;
using Renmevik.Model.Drawing;
using Renmevik.Model.Data;
using Renmevik.Math;

namespace Renmevik.ViewModel.Tagger
{
	public class EllipseDrawingTool : DrawingToolBase, IDrawingTool
	{
		private Ellipse m_shape;
		
		/// <summary>
		/// Cutoff for the length of the radius vector in model units; a release 0.6 right and 0.6
		/// down of the centre gives a length of about 0.85 and is rolled back.
		/// </summary>
		private const double LENGTH_THRESHOLD = 1;
				
		public EllipseDrawingTool()
		{
			Id = DrawingToolIdsEnum.Ellipse;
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
		/// The handlers are detached from the previous source before being attached to the new one,
		/// so they are never subscribed twice; passing null only detaches them.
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
			// Runs the release logic with finish arguments, so a drag in progress is committed or
			// rolled back by the same rules as a real release; with no drag the handler returns at
			// once.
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

			m_shape = new Ellipse(e.Position, new Vector2(0, 0));
			if (LineAttribute != null)
			{
				m_shape.LineAttribute = LineAttribute.Clone();
				// The stroke thickness is configured in logical pixels and is converted to model
				// units for the shape.
				m_shape.LineAttribute.StrokeThickness = m_drawingEventSource.TransformLogicalPixelToModel(m_shape.LineAttribute.StrokeThickness);
			}
				
			if (FillAttribute != null)
				m_shape.FillAttribute = FillAttribute.Clone();
			
			// The document is pushed before the shape is added, so the later Rollback or Commit on
			// the source covers this addition.
			m_drawingEventSource.PushDocument(true);
				
			m_drawingEventSource.AddShape(m_shape);
		}
		
		
		private void m_drawingEventSource_MouseMove(object sender, MouseDrawingEventArgs e)
		{
			if (m_shape == null)
				return;
			
            DoMouseMove(e.Position);

			DataTime time = GetTime();

			// The radius is the absolute distance from the fixed centre on each axis, so dragging
			// in any direction grows the ellipse; for centre (10,10) and pointer (4,13) the radius
			// becomes (6,3).
			Vector2 pos = e.Position - m_shape.Center.GetValue(time);
			
			pos.X = System.Math.Abs(pos.X);
			pos.Y = System.Math.Abs(pos.Y);
			
			m_shape.Radius.SetValue(time, pos);
			m_shape.Commit();
		}
		
		private void m_drawingEventSource_MouseUp(object sender, MouseDrawingEventArgs e)
		{
			if (m_shape == null)
				return;
				
            DoMouseUp();

			DataTime time = GetTime();
			
			Vector2 pos = e.Position - m_shape.Center.GetValue(time);
			
			pos.X = System.Math.Abs(pos.X);
			pos.Y = System.Math.Abs(pos.Y);
			
			m_shape.Radius.SetValue(time, pos);

			// Either a rollback requested by the arguments or a radius shorter than the threshold
			// discards the whole pushed change, including the added shape.
			if (MustRollback(e) || System.Math.Abs(pos.Length()) < LENGTH_THRESHOLD)
			{
				m_drawingEventSource.Rollback();
				m_shape = null; // this object belongs to the pool, do not dispose it
				return;
			}
			
			m_shape.Commit();
			
			m_drawingEventSource.Commit();
			
			INode shape = m_shape; // keep track of this shape before removing it from our sight
			m_shape = null; // this object belongs to the pool, do not dispose it
			
			// The committed shape goes to the selection tool after m_shape is cleared, so
			// IsWorking is already false when that tool takes over.
			m_drawingEventSource.PushSelectionTool(shape);
		}
	}
}
