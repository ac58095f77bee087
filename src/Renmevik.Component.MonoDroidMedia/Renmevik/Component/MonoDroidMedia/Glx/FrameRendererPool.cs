/*
 * Holds an ordered list of frame renderers that callers add and remove, and hands them out by
 * position.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	public class FrameRendererPool : IFrameRendererProvider
	{
		/// <summary>
		/// Static shared instance, so all code using it works on one list.
		/// </summary>
		public static FrameRendererPool StaticFrameRendererPool = new FrameRendererPool();

		List<IFrameRenderer> m_renderers = new List<IFrameRenderer>();

		public void AddRenderer (IFrameRenderer frameRenderer)
		{
			m_renderers.Add (frameRenderer);
		}

		public void RemoveRenderer (IFrameRenderer frameRenderer)
		{
			// Add does not reject duplicates, and this removes only the first matching entry.
			m_renderers.Remove (frameRenderer);
		}

		public int Count {
			get { return m_renderers.Count; }
		}

		public IFrameRenderer GetRenderer (int index)
		{
			// An index outside 0..Count-1 returns null instead of throwing; with Count 3, index 3
			// gives null.
			if (index >= 0 && index < m_renderers.Count)
				return m_renderers [index];

			return null;
		}

	}
}
