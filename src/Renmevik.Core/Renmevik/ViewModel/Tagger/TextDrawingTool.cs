/*
 * Turns one press and release on a drawing event source into a new text node. Activate moves the
 * tool's MouseDown and MouseUp handlers from the previous source to the new one. A press only
 * raises a flag. The matching release builds a TextNode at the release position and current time,
 * adds and commits it inside a document step, raises TextPlaced, and then hands the node to the
 * selection tool.
 */
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// A tap places a text where the pointer is released, as one step to undo; TextPlaced then asks
	/// for its text.
	/// </summary>
	public class TextDrawingTool : DrawingToolBase, IDrawingTool, ITextDrawingTool
	{
		private bool m_isPressed;

		public TextDrawingTool()
		{
			Id = DrawingToolIdsEnum.Text;
		}

		public event EditTextRequestedHandler TextPlaced;

		public TextAttribute TextAttribute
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
			// Unhooking the old source first keeps a reactivated tool from getting each event
			// twice; passing null just detaches the tool.
			if (m_drawingEventSource != null)
			{
				m_drawingEventSource.MouseDown -= m_drawingEventSource_MouseDown;
				m_drawingEventSource.MouseUp -= m_drawingEventSource_MouseUp;
			}

			m_drawingEventSource = drawingEventSource;

			if (m_drawingEventSource != null)
			{
				m_drawingEventSource.MouseDown += m_drawingEventSource_MouseDown;
				m_drawingEventSource.MouseUp += m_drawingEventSource_MouseUp;
			}
		}

		/// <summary>
		/// A press not yet released places nothing.
		/// </summary>
		public void Finish()
		{
			m_isPressed = false;
		}

		public bool IsWorking
		{
			get { return m_isPressed; }
		}

		#endregion

		private void m_drawingEventSource_MouseDown(object sender, MouseDrawingEventArgs e)
		{
			m_isPressed = true;
		}

		private void m_drawingEventSource_MouseUp(object sender, MouseDrawingEventArgs e)
		{
			// A release with no press seen by this tool, such as one after Finish, places nothing.
			if (!m_isPressed)
				return;
			m_isPressed = false;

			if (MustRollback(e))
				return;

			DataTime time = GetTime();

			TextNode textNode = new TextNode();
			textNode.Position.SetValue(time, e.Position);
			if (TextAttribute != null)
				textNode.TextAttribute = TextAttribute.Clone();

			// The node's own Commit runs before the source's Commit, inside the step that
			// PushDocument opens.
			m_drawingEventSource.PushDocument(true);
			m_drawingEventSource.AddShape(textNode);
			textNode.Commit();
			m_drawingEventSource.Commit();

			if (TextPlaced != null)
				TextPlaced(textNode, time);

			// The selection tool comes last, after the TextPlaced handlers have run.
			m_drawingEventSource.PushSelectionTool(textNode);
		}
	}
}
