using System;
using Renmevik.Math;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// Picks the shape under the press and moves it with the pointer; a cancelled move puts it back.
	/// The undo steps of the drawing keep its shapes, not their places, so a move is not one.
	/// </summary>
	public class SelectionDrawingTool : DrawingToolBase, IDrawingTool
	{
		/// <summary>
		/// How far from a shape a press still picks it, in logical pixels.
		/// </summary>
		private const double HIT_TOLERANCE = 20;

		private readonly Func<IGroup> m_drawingGroup;
		private INode m_shape;
		private Vector2 m_startPosition;
		private Vector2 m_lastPosition;

		/// <summary>
		/// drawingGroup gives the drawing the shapes are picked in.
		/// </summary>
		public SelectionDrawingTool(Func<IGroup> drawingGroup)
		{
			Id = DrawingToolIdsEnum.Selection;
			m_drawingGroup = drawingGroup;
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

		private void m_drawingEventSource_MouseDown(object sender, MouseDrawingEventArgs e)
		{
			DoMouseDown();

			IGroup group = m_drawingGroup();
			if (group == null)
				return;

			NodeList hitNodes = new NodeList();
			group.Accept(new HitTestVisitor(0, e.Position, m_drawingEventSource.TransformLogicalPixelToModel(HIT_TOLERANCE), new InfinityNodeTimeProvider(), hitNodes));
			if (hitNodes.Count == 0)
				return;

			// The last shape hit is the one drawn on top.
			m_shape = hitNodes[hitNodes.Count - 1];
			m_startPosition = e.Position;
			m_lastPosition = e.Position;
			m_drawingEventSource.PushSelectionTool(m_shape);
		}

		private void m_drawingEventSource_MouseMove(object sender, MouseDrawingEventArgs e)
		{
			if (m_shape == null)
				return;

			DoMouseMove(e.Position);

			m_shape.Accept(new MoveVisitor(e.Position - m_lastPosition, 0, null));
			m_shape.Commit();
			m_lastPosition = e.Position;
		}

		private void m_drawingEventSource_MouseUp(object sender, MouseDrawingEventArgs e)
		{
			if (m_shape == null)
				return;

			DoMouseUp();

			Vector2 offset = MustRollback(e) ? m_startPosition - m_lastPosition : e.Position - m_lastPosition;
			m_shape.Accept(new MoveVisitor(offset, 0, null));
			m_shape.Commit();
			m_shape = null;
		}
	}
}
