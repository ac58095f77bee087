using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// What the drawing tools share: the event source they listen to and the last pointer position
	/// of the shape in progress, with which Finish ends it.
	/// </summary>
	public abstract class DrawingToolBase
	{
		protected IDrawingEventSource m_drawingEventSource;

		private Vector2 m_lastPosition = Vector2.Invalid();

		protected void DoMouseDown()
		{
			m_lastPosition = Vector2.Invalid();
		}

		protected void DoMouseMove(Vector2 position)
		{
			m_lastPosition = position;
		}

		protected void DoMouseUp()
		{
			m_lastPosition = Vector2.Invalid();
		}

		/// <summary>
		/// The shapes hold constant data, so their values are set at time zero.
		/// </summary>
		protected DataTime GetTime()
		{
			return DataTime.Zero;
		}

		/// <summary>
		/// A cancelled gesture, or one without a position, is undone.
		/// </summary>
		protected bool MustRollback(MouseDrawingEventArgs e)
		{
			return e.CancelCurrentWork || !e.Position.IsValid;
		}

		/// <summary>
		/// A release at the last position the pointer moved to; without a move the gesture is
		/// undone.
		/// </summary>
		protected MouseDrawingEventArgs CreateFinishMouseDrawingEventArgs()
		{
			MouseDrawingEventArgs e = new MouseDrawingEventArgs();
			e.Position = m_lastPosition;
			return e;
		}
	}
}
