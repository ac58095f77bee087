using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// What the tools that draw a shape by dragging from the press point share: the shape is added
	/// on press, follows the pointer and is kept on release as one step to undo; a drag shorter than
	/// 0.5 model units, or a cancelled one, is rolled back.
	/// </summary>
	public abstract class DragShapeDrawingToolBase : DrawingToolBase, IDrawingTool
	{
		private Shape m_shape;
		private Vector2 m_startPosition;

		private const double LENGTH_THRESHOLD = 0.5;

		protected DragShapeDrawingToolBase(DrawingToolIdsEnum id)
		{
			Id = id;
		}

		public LineAttribute LineAttribute
		{
			get; set;
		}

		/// <summary>
		/// The shape as the press at the given point starts it.
		/// </summary>
		protected abstract Shape CreateShape(Vector2 position);

		/// <summary>
		/// Fits the shape to the drag from the press point to the pointer.
		/// </summary>
		protected abstract void UpdateShape(Shape shape, Vector2 startPosition, Vector2 position, DataTime time);

		/// <summary>
		/// Called with the shape kept, before it is handed over to be selected.
		/// </summary>
		protected virtual void OnShapeCommitted(Shape shape)
		{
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

			m_startPosition = e.Position;
			m_shape = CreateShape(e.Position);
			if (LineAttribute != null)
			{
				m_shape.LineAttribute = LineAttribute.Clone();
				m_shape.LineAttribute.StrokeThickness = m_drawingEventSource.TransformLogicalPixelToModel(m_shape.LineAttribute.StrokeThickness);
			}

			m_drawingEventSource.PushDocument(true);
			m_drawingEventSource.AddShape(m_shape);
		}

		private void m_drawingEventSource_MouseMove(object sender, MouseDrawingEventArgs e)
		{
			if (m_shape == null)
				return;

			DoMouseMove(e.Position);

			UpdateShape(m_shape, m_startPosition, e.Position, GetTime());
			m_shape.Commit();
		}

		private void m_drawingEventSource_MouseUp(object sender, MouseDrawingEventArgs e)
		{
			if (m_shape == null)
				return;

			DoMouseUp();

			if (MustRollback(e) || (e.Position - m_startPosition).Length() < LENGTH_THRESHOLD)
			{
				m_drawingEventSource.Rollback();
				m_shape = null;
				return;
			}

			UpdateShape(m_shape, m_startPosition, e.Position, GetTime());
			m_shape.Commit();
			m_drawingEventSource.Commit();

			Shape shape = m_shape;
			m_shape = null;

			OnShapeCommitted(shape);
			m_drawingEventSource.PushSelectionTool(shape);
		}
	}
}
