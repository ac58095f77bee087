/*
 * Lightweight visual objects that only carry a reference to their source.
 * ImageDescriptorVisualObject keeps a file path, which CanvasDrawingDevice.DrawImage decodes at
 * draw time, and VideoDescriptorVisualObject keeps a media descriptor. Neither renders nor caches
 * anything, so Invalidate is empty and disposal just drops the reference.
 */
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Math;
using System;

namespace Renmevik.Component.MonoDroidMedia
{
	public class ImageDescriptorVisualObject : VisualObjectBase, IImageVisualObject
	{
		private string m_path;
      
		public ImageDescriptorVisualObject(string id, string path)
			: base(id)
		{
			m_path = path;

		}

		protected override void DisposeDerived()
		{            
			m_path = null;
		}

		protected override void Invalidate()
		{
			// nothing to do
		}

		public string Path { get { return m_path; } }
	}

	public class VideoDescriptorVisualObject : VisualObjectBase, IVideoVisualObject
	{
		private IMediaDescriptor m_mediaDescriptor;

		public VideoDescriptorVisualObject(string id, IMediaDescriptor mediaDescriptor)
			: base(id)
		{
			m_mediaDescriptor = mediaDescriptor;
            
		}

		protected override void DisposeDerived()
		{
			m_mediaDescriptor = null;
		}

		protected override void Invalidate()
		{
			// nothing to do
		}


		/// <summary>
		/// Orientation is not supported: both the getter and the setter throw
		/// NotSupportedException.
		/// </summary>
		public VideoOrientationEnum VideoOrientation
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public IMediaDescriptor MediaDescriptor { get { return m_mediaDescriptor; } }
	}

}
