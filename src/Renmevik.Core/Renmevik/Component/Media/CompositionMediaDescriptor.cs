using Renmevik.Library.Base;
using Renmevik.Math;
using System.Collections.Generic;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// Describes a composite source that combines several media descriptors; GetMediaPath reads the
	/// first two of them and expects each to resolve to exactly one path.
	/// </summary>
	public class CompositionMediaDescriptor : IMediaDescriptor
	{
		// List of media descriptors used to build the composition timeliine
		private List<MediaDescriptor> m_mediaDescriptors;

		// This track's cue-in
		// (Currently entirely managed inside MediaComponent for the simple reason that it's a simple long)
		private long m_cueIn;
		// This track's cue-out
		// (Currently entirely managed inside MediaComponent for the simple reason that it's a simple long)
		private long m_cueOut;
		// This track's sync offset
		// (Currently entirely managed inside MediaComponent for the simple reason that it's a simple long)
		private long m_syncOffset;
		// This track's duration
		// (Currently entirely managed inside MediaComponent for the simple reason that it's a simple long)
		private long m_mediaDuration;
		// This track's video orientation
		private VideoOrientationEnum m_videoOrientation;
		// The track's frame rate
		private FrameRate m_frameRate;

		// Video frame mode
		private int m_frameType;

		// Pixel aspect ratio
		private double m_pixelAspectRatio;

		public CompositionMediaDescriptor()
		{
			// Init
			m_mediaDescriptors = new List<MediaDescriptor>();
		}

		public void AddMediaDescriptor( MediaDescriptor mediaDescriptor )
		{
			// Remember main frame rate, i.e. frame rate of first video
			if ( m_mediaDescriptors.Count == 0 )
			{
				// Only the first descriptor added sets the frame rate, so the composition's rate
				// follows video 0 and later descriptors never override it. The FrameRate setter
				// can still replace it.
				m_frameRate = mediaDescriptor.FrameRate;
			}

			// Add to list
			m_mediaDescriptors.Add( mediaDescriptor );
		}

		// Get the number of media descriptors
		public int MediaCount
		{
			get
			{
				// Guards the count so that it reports 0 rather than throwing if the list is null.
				if (m_mediaDescriptors == null)
					return 0;

				return m_mediaDescriptors.Count;
			}
		}
		
		// IMediaDescriptor Members
		// Identification of the media descriptor as medialess or not
		public bool IsMedialess
		{
			get
			{
				return false;
			}
			set
			{
				// A composition always has media, so IsMedialess is fixed at false and cannot be
				// changed.
				throw new System.NotSupportedException();
			}
		}

		// Cue In
		public long CueIn
		{
			get
			{
				return m_cueIn;
			}
			set
			{
				m_cueIn = value;
			}
		}

		// Cue Out
		public long CueOut
		{
			get
			{
				return m_cueOut;
			}
			set
			{
				m_cueOut = value;
			}
		}

		// Synchro Offset
		public long SyncOffset
		{
			get
			{
				return m_syncOffset;
			}
			set
			{
				m_syncOffset = value;
			}
		}

		// Global frame rate
		public FrameRate FrameRate
		{
			get
			{
				return m_frameRate;
			}
			set
			{
				m_frameRate = value;
			}
		}

		// Index of the Frame
		// 0 if progressive, field order otherwise
		public int FrameType
		{
			get
			{
				return m_frameType;
			}
			set
			{
				m_frameType = value;
			}
		}

		// Pixel aspect ratio
		public double PixelAspectRatio
		{
			get
			{
				return m_pixelAspectRatio;
			}
			set
			{
				m_pixelAspectRatio = value;
			}
		}

		// Media duration
		public long MediaDuration
		{
			get
			{
				return m_mediaDuration;
			}
			set
			{
				if (value != m_mediaDuration)
				{
					m_mediaDuration = value;
				}
			}
		}

		// Video Orientation
		public VideoOrientationEnum VideoOrientation
		{
			get
			{
				return m_videoOrientation;
			}
			set
			{
				m_videoOrientation = value;
			}
		}

		// /////////////////////////////////////
		// Public methods

		// Get media index by media id
		public int GetMediaIndex( string mediaId )
		{
			// Returns the first match, so if an id is duplicated the earlier index wins. Returns
			// -1 when the id is absent.
			for (int i = 0; i < m_mediaDescriptors.Count; i++)
			{
				if (mediaId == m_mediaDescriptors[i].MediaId)
					return i;
			}
			return -1;
		}
		
		// Get the path of the given media, can be null
		public MediaPathList GetMediaPath( PreviewSource previewSource )
		{
			// Indexes 0 and 1 are read directly, so fewer than two descriptors throws an
			// ArgumentOutOfRangeException before the MediaCount check below is reached.
			MediaPathList pathList0 = m_mediaDescriptors[0].GetMediaPath(previewSource);
			MediaPathList pathList1 = m_mediaDescriptors[1].GetMediaPath(previewSource);

			// Each source must resolve to exactly one id/path pair, because the combined list is
			// built from element 0 of each.
			if ( pathList0.MediaCount != 1 || pathList1.MediaCount != 1 )
			{
				throw new MediaComponentException( "CompositionMediaDescriptor.GetMediaPath: pathList0.MediaCount != 1 || pathList1.MediaCount != 1" );
			}

			string mediaId0	   = pathList0.GetId( 0 );
			string mediaId1    = pathList1.GetId( 0 );
			string mediaPath0  = pathList0.GetPath( 0 );
			string mediaPath1  = pathList1.GetPath( 0 );
			
			// The result keeps source order: the first video's id and path come before the
			// second's.
			return new MediaPathList( mediaId0, mediaPath0, mediaId1, mediaPath1 );
		}

        /// <summary>
        /// The preview source is passed through unchanged; a composition does not remap it.
        /// </summary>
        public PreviewSource GetPreviewSource(PreviewSource previewSource)
        {
            return previewSource;
        }
    }
}
