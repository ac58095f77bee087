/*
 * Recording settings: a maximum duration, destination file descriptors keyed by int, and an
 * optional thumbnail descriptor.
 */
namespace Renmevik.Component.Media
{
	using System.Collections.Generic;

	public class RecordingDocument : IRecordingDocument
	{
		private long m_maxRecordingDuration;
        private Dictionary<int, RecordingDestFileDescriptor> m_destFileDescriptorMap;

		private ThumbnailDescriptor m_thumbnailDescriptor;

		public RecordingDocument()
		{
			// Defaults to long.MaxValue, the largest value a long holds, until a caller sets a
			// limit.
			m_maxRecordingDuration = long.MaxValue;
            m_destFileDescriptorMap = new Dictionary<int, RecordingDestFileDescriptor>();
		}

		public long MaxRecordingDuration
		{
			get { return m_maxRecordingDuration; }
			set { m_maxRecordingDuration = value; }
		}

        /// <summary>
        /// The map is created once and exposed without a setter, so callers add entries to it
        /// rather than replace it.
        /// </summary>
        public IDictionary<int, RecordingDestFileDescriptor> DestFileDescriptorMap
		{
            get { return m_destFileDescriptorMap; }
		}

		public ThumbnailDescriptor ThumbnailDescriptor
		{
			get { return m_thumbnailDescriptor; }
			set { m_thumbnailDescriptor = value; }
		}
	}

}
