using System;
using System.Collections.Generic;
using Renmevik.Math;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// A handle of a node that the editor lets the user drag. The node owns the position (see
	/// INode.GetAnchorPos); the anchor tells how the handle is drawn and which cursor it shows.
	/// </summary>
	public class Anchor
	{
		public Anchor(AnchorType type, AnchorCursor cursor)
		{
			m_type = type;
			m_cursor = cursor;
		}

		public AnchorType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		public AnchorCursor Cursor
		{
			get { return m_cursor; }
			set { m_cursor = value; }
		}

		public Anchor Clone()
		{
			return new Anchor(m_type, m_cursor);
		}

		/// <summary>
		/// One plain anchor per point, for nodes whose anchors are their own points (line, angle,
		/// polyline).
		/// </summary>
		public static AnchorList CreateAnchorList(int count)
		{
			AnchorList anchors = new AnchorList();
			for (int i = 0; i < count; i++)
			{
				anchors.Add(new Anchor(AnchorType.Square, AnchorCursor.Standard));
			}
			return anchors;
		}

		/// <summary>
		/// The eight handles of a rectangle: the corners P00, P10, P11, P01 (indices 0 to 3), then
		/// the middles of the edges P00-P10, P10-P11, P11-P01, P01-P00 (indices 4 to 7).
		/// </summary>
		public static AnchorList CreateAnchorListForRect()
		{
			AnchorList anchors = new AnchorList();
			anchors.Add(new Anchor(AnchorType.Square, AnchorCursor.NW_SE));
			anchors.Add(new Anchor(AnchorType.Square, AnchorCursor.NE_SW));
			anchors.Add(new Anchor(AnchorType.Square, AnchorCursor.NW_SE));
			anchors.Add(new Anchor(AnchorType.Square, AnchorCursor.NE_SW));
			anchors.Add(new Anchor(AnchorType.Round, AnchorCursor.Vertical));
			anchors.Add(new Anchor(AnchorType.Round, AnchorCursor.Horizontal));
			anchors.Add(new Anchor(AnchorType.Round, AnchorCursor.Vertical));
			anchors.Add(new Anchor(AnchorType.Round, AnchorCursor.Horizontal));
			return anchors;
		}

		/// <summary>
		/// Position of a rectangle handle, in the order of CreateAnchorListForRect.
		/// </summary>
		public static Vector2 GetAnchorPosFromRect(Rect2 rect, int index)
		{
			switch (index)
			{
				case 0: return rect.P00;
				case 1: return rect.P10;
				case 2: return rect.P11;
				case 3: return rect.P01;
				case 4: return (rect.P00 + rect.P10) * 0.5;
				case 5: return (rect.P10 + rect.P11) * 0.5;
				case 6: return (rect.P11 + rect.P01) * 0.5;
				case 7: return (rect.P01 + rect.P00) * 0.5;
			}
			throw new IndexOutOfRangeException("Anchor.GetAnchorPosFromRect()");
		}

		/// <summary>
		/// The rectangle after one handle has been dragged to pos. A corner moves both of its
		/// coordinates, an edge handle only the coordinate across its edge; the opposite side stays.
		/// The result is not unmirrored, so dragging past the opposite side flips it.
		/// </summary>
		public static Rect2 GetRectFromModifiedAnchorPos(Rect2 rect, int index, Vector2 pos)
		{
			Rect2 result = rect;
			switch (index)
			{
				case 0: result.P00 = pos; break;
				case 1: result.P10 = pos; break;
				case 2: result.P11 = pos; break;
				case 3: result.P01 = pos; break;
				case 4: result.P00 = new Vector2(rect.P00.X, pos.Y); break;
				case 5: result.P11 = new Vector2(pos.X, rect.P11.Y); break;
				case 6: result.P11 = new Vector2(rect.P11.X, pos.Y); break;
				case 7: result.P00 = new Vector2(pos.X, rect.P00.Y); break;
				default: throw new IndexOutOfRangeException("Anchor.GetRectFromModifiedAnchorPos()");
			}
			return result;
		}

		private AnchorType m_type;
		private AnchorCursor m_cursor;
	}

	public class AnchorList : List<Anchor>
	{
		/// <summary>
		/// Any anchors already in the target are discarded; each anchor is cloned.
		/// </summary>
		public void DeepCopyTo(AnchorList anchorList)
		{
			anchorList.Clear();
			foreach (Anchor anchor in this)
			{
				anchorList.Add(anchor.Clone());
			}
		}
	}
}
