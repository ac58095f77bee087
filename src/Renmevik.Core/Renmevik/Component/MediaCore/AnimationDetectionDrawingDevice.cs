/*
 * Detects whether a frame differs from the one drawn before it. Each drawing call during a frame
 * is recorded as a formatted text entry in a display list, and each entry is compared with the
 * entry at the same index from the previous frame. Callers must call BeginDrawing, then the draw
 * calls, then EndDrawing, and read HasChanges only after that. Parent handling and visibility
 * calls do nothing, and every factory method returns null, so no real visual objects are produced.
 * Only the parameters written into an entry affect the comparison; line, fill and text attributes
 * are never recorded.
 */
using System;
using System.Collections.Generic;
using Renmevik.Math;
using Renmevik.Model.Drawing;
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// Drawing device that is used for detecting changes in a root visual object
	/// </summary>
	public class AnimationDetectionDrawingDevice : IDrawingDevice, IVisualObjectFactory
	{
		/// <summary>
		/// Only meaningful after EndDrawing, because a frame with fewer entries than the last one
		/// is marked as changed only there.
		/// </summary>
		public bool HasChanges
		{
			get { return m_hasChanges; }
		}

		public IGroupVisualObject RootVisualObject
		{
			get { return null; }
		}

		public void AddVisualObjectToParent(IVisualObject visualObjectToAdd, IGroupVisualObject parent)
		{
			// nothing to do
		}
		
		public void RemoveVisualObjectFromParent(IVisualObject visualObjectToRemove, IGroupVisualObject parent)
		{
			// nothing to do
		}

		public bool IsVisualObjectAddedToParent(IVisualObject visualObject, IGroupVisualObject parent)
		{
			return true;
		}

		/// <summary>
		/// Swaps the current list into m_oldDisplayList before starting a fresh one. The very first
		/// frame has no previous list, so it always counts as changed.
		/// </summary>
		public bool BeginDrawing()
		{
			// backup old display list
			m_oldDisplayList = m_displayList;

			// create new display list
			m_displayList = new List<string>();

			// default state is change
			m_hasChanges = m_oldDisplayList == null;

			return true;
		}

		/// <summary>
		/// AddEntry compares only indices that exist in both lists, so a count mismatch is caught
		/// here. For example, with old entries [A, B] and new entries [A], AddEntry finds no
		/// difference, but 1 is not equal to 2, so HasChanges becomes true.
		/// </summary>
		public void EndDrawing()
		{
			// a different number of entries is a change as well
			if (m_oldDisplayList != null
				&& m_displayList != null
				&& m_displayList.Count != m_oldDisplayList.Count)
			{
				m_hasChanges = true;
			}
		}

		public void PushTransform(IGroupVisualObject groupVisualObject, Matrix3 transform)
		{
			string entry = string.Format("PushTransform transform={0}",
				transform);
			AddEntry(entry);
		}

		public void PopTransform(IGroupVisualObject groupVisualObject)
		{
			AddEntry("PopTransform");
		}

		public void PushClipping(IGroupVisualObject groupVisualObject, Rect2 clipViewPort, Rect2 clipViewBox)
		{
			string entry = string.Format("PushClipViewPort clipViewPort={0}",
				clipViewPort);
			AddEntry(entry);
		}

		public void PopClipping(IGroupVisualObject groupVisualObject)
		{
			AddEntry("PopClipViewPort");
		}

		public void BeginDrawGroup(IGroupVisualObject groupVisualObject)
		{
			AddEntry("BeginDrawGroup");
		}

		public void EndDrawGroup(IGroupVisualObject groupVisualObject)
		{
			AddEntry("EndDrawGroup");
		}

		public void BeginDrawVideoComposition(IVideoCompositionVisualObject videoCompositionVisualObject,
			long start, long end, Rect2 destRect)
		{
			AddEntry("BeginDrawVideoComposition");
		}

		public void EndDrawVideoComposition(IVideoCompositionVisualObject videoCompositionVisualObject)
		{
			AddEntry("EndDrawVideoComposition");
		}

		public void DrawImage(IImageVisualObject imageVisualObject, Rect2 srcRect, Rect2 destRect)
		{
			string entry = string.Format("DrawImage srcRect={0} destRect={1}",
				srcRect,
				destRect);
			AddEntry(entry);
		}

		/// <summary>
		/// Always reports success without drawing anything, and records the position so that a
		/// moving video position counts as a change.
		/// </summary>
		public bool DrawVideo(IVideoVisualObject videoVisualObject, long start, long end, long position, Rect2 srcRect, Rect2 destRect)
		{
			string entry = string.Format("DrawVideo position={0} srcRect={1} destRect={2}",
				position,
				srcRect,
				destRect);
			AddEntry(entry);

			return true;
		}

		public void DrawLiveVideo(ILiveVideoVisualObject liveVideoVisualObject, Rect2 srcRect, Rect2 destRect,
			VideoOrientation orientation)
		{
			string entry = string.Format("DrawLiveVideo srcRect={0} destRect={1} orientation={2}",
				srcRect,
				destRect,
				orientation);
			AddEntry(entry);
		}

		public void DrawLine(IShapeVisualObject shapeVisualObject, Vector2 p0, Vector2 p1, LineAttribute lineAttribute)
		{
			string entry = string.Format("DrawLine p0={0} p1={1}",
				p0,
				p1);
			AddEntry(entry);
		}

		public void DrawRectangle(IShapeVisualObject shapeVisualObject, Rect2 rect, LineAttribute lineAttribute,
			FillAttribute fillAttribute)
		{
			string entry = string.Format("DrawLine rect={0}",
				rect);
			AddEntry(entry);
		}

		public void DrawEllipse(IShapeVisualObject shapeVisualObject, Vector2 center, double radiusX, double radiusY,
			LineAttribute lineAttribute, FillAttribute fillAttribute)
		{
			string entry = string.Format("DrawLine center={0} radiusX={1} radiusX={2}",
				center,
				radiusX,
				radiusY);
			AddEntry(entry);
		}

		public void DrawArc(IShapeVisualObject shapeVisualObject, Vector2 center, double radius, double startAngle,
			double endAngle, LineAttribute lineAttribute, FillAttribute fillAttribute)
		{
			string entry = string.Format("DrawLine center={0} radius={1} startAngle={2} endAngle={3}",
				center,
				radius,
				startAngle,
				endAngle);
			AddEntry(entry);
		}

		/// <summary>
		/// Each point is appended in order, so a different point count, order or value changes the
		/// entry. An empty list records just "DrawPolyline ".
		/// </summary>
		public void DrawPolyline(IShapeVisualObject shapeVisualObject, List<Vector2> points,
			LineAttribute lineAttribute, FillAttribute fillAttribute, bool close)
		{
			string entry = "DrawPolyline ";

			for (int i = 0; i < points.Count; i++)
			{
				var point = points[i];
				entry += string.Format("({0}) ", point);
			}

			AddEntry(entry);
		}

		public void DrawText(ITextVisualObject textVisualObject, string text, Vector2 p, Vector2 textBoxSize, double angle,
			TextAttribute textAttribute, bool editable)
		{
			string entry = string.Format("DrawText text={0} p={1} textBoxSize={2} angle={3}",
				text,
				p,
				textBoxSize,
				angle);
			AddEntry(entry);
		}

		/// <summary>
		/// Because text.Length is read, a null text throws. The loop runs Length + 1 times, placing
		/// unit-width, zero-height boxes one after another from p. For example, "ab" at p=(5,5)
		/// yields boxes starting at x 5, 6 and 7.
		/// </summary>
		public TextRectDescriptor MeasureText(ITextVisualObject textVisualObject, string text, Vector2 p, Vector2 textBoxSize,
			double angle, TextAttribute textAttribute, bool editable)
		{
			// note: minimal support, we only compute the final bounding box and assigned a bounding box to every character
			// to insure that visual objects are invalidated and redrawn when a text visual object moves

			var textRectDescriptor = new TextRectDescriptor();

			// compute the total bounding box
			textRectDescriptor.BoundingBox = new Rect2(p, p + textBoxSize);

			// create one bounding box for each character
			textRectDescriptor.CharBoundingBoxes = new List<Rect2> ();

			var characterDimension = new Vector2 (1, 0);
			for (int i = 0; i <= text.Length; i++) {
				var rect = new Rect2(p, p + characterDimension);
				textRectDescriptor.CharBoundingBoxes.Add(rect);
				p += characterDimension;
			}

			return textRectDescriptor;
		}

		public void HideVisualObject(IVisualObject visualObject)
		{
			// nothing to do
		}

		public void Dispose()
		{
			// nothing to do
		}

		/// <summary>
		/// This factory and every one below return null, so this device can only record drawing and
		/// cannot supply visual objects.
		/// </summary>
		public IGroupVisualObject CreateGroupVisualObject()
		{
			return null;
		}

		public IShapeVisualObject CreateShapeVisualObject()
		{
			return null;
		}

		public ITextVisualObject CreateTextVisualObject()
		{
			return null;
		}

		public IImageVisualObject CreateImageVisualObject(string path)
		{
			return null;
		}

		public IVideoVisualObject CreateVideoVisualObject(IVideoTimelineObject videoTimelineObject)
		{
			return null;
		}

		public IVideoCompositionVisualObject CreateVideoCompositionVisualObject(IVideoCompositionTimelineObject videoCompositionTimelineObject)
		{
			return null;
		}

		public ILiveVideoVisualObject CreateLiveVideoVisualObject(string captureDevicePath, VideoOrientation orientation)
		{
			return null;
		}

		/// <summary>
		/// Requires BeginDrawing to have run, otherwise m_displayList is null and Add throws. Once
		/// a change is found, later entries are still recorded but no longer compared. Entries past
		/// the end of the old list are not compared here either; EndDrawing handles those through
		/// the count check. For example, old [A, B] and new [A, C] differ at index 1, which sets
		/// the flag.
		/// </summary>
		private void AddEntry(string entry)
		{
			m_displayList.Add(entry);

			int i = m_displayList.Count - 1;
			if (!m_hasChanges
				&& m_oldDisplayList != null
				&& i < m_oldDisplayList.Count)
			{
				string oldEntry = m_oldDisplayList[i];
				if (entry != oldEntry)
				{
					m_hasChanges = true;
				}
			}
		}

		/// <summary>
		/// Holds the previous frame's entries. It is null until the second BeginDrawing call.
		/// </summary>
		List<string> m_oldDisplayList;
		List<string> m_displayList;
		bool m_hasChanges;
	}
}
