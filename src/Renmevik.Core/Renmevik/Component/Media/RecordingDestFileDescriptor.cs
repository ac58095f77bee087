/*
 * Holds the settings for one recording output file: destination URI, optional video orientation,
 * output media properties and an optional crop area. The crop area is checked on assignment and
 * stays Rect2.Invalid() until one is set.
 */
using System;
using Renmevik.Library.Base;
using Renmevik.Math;


namespace Renmevik.Component.Media
{
	public class RecordingDestFileDescriptor
	{
		private Uri m_destPath;
		private VideoOrientation m_videoOrientation;
		private MediaProperties m_outputMediaProperties;
		private Rect2 m_cropToArea = Rect2.Invalid();

		public RecordingDestFileDescriptor( Uri destPath )
		{
			m_destPath = destPath;
			m_videoOrientation = null;
			m_outputMediaProperties = null;
		}

		/// <summary>
		/// Chains to the one-argument constructor, then assigns the crop through CropToArea so its
		/// checks run; a null crop keeps the invalid default.
		/// </summary>
		public RecordingDestFileDescriptor( Uri destPath, VideoOrientation videoOrientation, Rect2? cropToArea = null ) : this( destPath )
		{
			m_destPath = destPath;
			m_videoOrientation = videoOrientation;

			if ( cropToArea != null && cropToArea.HasValue )
				CropToArea = cropToArea.Value;
		}

		public Uri DestPath
		{
			get
			{
				return m_destPath;
			}
			set
			{
				m_destPath = value;
			}
		}

		public VideoOrientation VideoOrientation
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

		public Rect2 CropToArea
		{
			get
			{
				return m_cropToArea;
			}
			set
			{
				// Each coordinate must lie in 0..1: P00 (0.1, 0.2) with P11 (0.9, 0.8) passes, an
				// X of 1.2 throws.
				if ( value.P00.X < 0 || value.P00.X > 1 || value.P11.X < 0 || value.P11.X > 1
					 || value.P00.Y < 0 || value.P00.Y > 1 || value.P11.Y < 0 || value.P11.Y > 1 )
				{
					throw new ArgumentException( "RecordingDestFileDescriptor: invalid crop area. Area coordiantes must be comprised between 0 and 1" );
				}
				// Equal coordinates pass, so a zero-width or zero-height area is accepted.
				if ( value.P00.X > value.P11.X || value.P00.Y > value.P11.Y )
				{
					throw new ArgumentException( "RecordingDestFileDescriptor: invalid crop area. Origin (P00) must be top-left" );
				}

				m_cropToArea = value;
			}
		}

		public MediaProperties OutputMediaProperties
		{
			get
			{
				return m_outputMediaProperties;
			}
			set
			{
				m_outputMediaProperties = value;
			}
		}
	}
}
