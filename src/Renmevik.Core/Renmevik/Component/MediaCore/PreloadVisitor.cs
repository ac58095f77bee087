using System.Collections.Generic;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// Walks the drawing document at a composer time and preloads the video that plays next: the
	/// timeline object of the first video node starting after that time, when it is initialized
	/// and not active yet.
	/// </summary>
	public class PreloadVisitor : GroupVisitor, IVisitor<IVideoNode>
	{
		private List<ITimelineObject> m_timelineObjects;
		private long m_time;
		private bool m_hasPreloaded;

		public PreloadVisitor(IDrawingDevice drawingDevice, IVisualObjectFactory visualObjectFactory, List<ITimelineObject> timelineObjects, Dictionary<string, DrawingObject> drawingObjectMap, long time)
		{
			m_timelineObjects = timelineObjects;
			m_time = time;
		}

		public void Visit(IVideoNode videoNode)
		{
			if (m_hasPreloaded || videoNode.AbsoluteStart <= m_time)
				return;
			m_hasPreloaded = true;
			foreach (ITimelineObject timelineObject in m_timelineObjects)
			{
				IGenericVideoTimelineObject videoTimelineObject = timelineObject as IGenericVideoTimelineObject;
				if (videoTimelineObject != null && videoTimelineObject.Id == videoNode.Id && videoTimelineObject.IsInitialized && !videoTimelineObject.IsActive)
				{
					videoTimelineObject.PreloadIfRequired();
					return;
				}
			}
		}
	}
}
