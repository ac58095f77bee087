/*
 * Visual object for medialess video that only stores its orientation, starting Normal; updates
 * have no effect because Invalidate is empty, and disposal releases nothing.
 */
using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
	public class MedialessVideoVisualObject : VisualObjectBase, IVideoVisualObject
	{
		VideoOrientationEnum m_videoOrientation;

		public MedialessVideoVisualObject(string id)
			: base(id)
		{
			m_videoOrientation = VideoOrientationEnum.Normal;
		}

		protected override void DisposeDerived()
		{
		}

		protected override void Invalidate()
		{

		}

		public VideoOrientationEnum VideoOrientation
		{
			get
			{
				return this.m_videoOrientation;
			}
			set
			{
				this.m_videoOrientation = value;
			}
		}
	}
}
