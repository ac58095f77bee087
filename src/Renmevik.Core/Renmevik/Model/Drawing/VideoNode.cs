/*
 * Video node that holds media paths, cue and timing values and two animated rectangles. The
 * destination rectangle is also what its transform anchors read and move at a given time. Clone
 * builds a new VideoNode and DeepCopyTo fills it, cloning the rectangle data and copying every
 * other field by value. Accept prefers a visitor that handles IVideoNode.
 */
using Renmevik.Model.Data;
using Renmevik.Math;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Summary description for VideoNode.
	/// </summary>
	public class VideoNode : Node, IVideoNode
	{
		public VideoNode() : base()
		{
			m_videoOrientation = VideoOrientationEnum.Landscape;
			m_pixelAspectRatio = 1;

			// The anchors are built for a rectangle, to match GetAnchorPos and SetAnchorPos, which
			// work on DestRect.
			m_anchors = Anchor.CreateAnchorListForRect();
		}
		
			
		#region Data Members
		
		#region Source rect
		
		/// <summary>
		/// Both rectangles start out null, and the anchor methods read DestRect, so it must be
		/// assigned before they are called.
		/// </summary>
		private IData<Rect2> m_sourceRect;
		public IData<Rect2> SourceRect 
		{
			get{return m_sourceRect;}
			set{m_sourceRect = value;}
		}		
		#endregion
		
		#region Dest rect
		
		private IData<Rect2> m_destRect;
		public IData<Rect2> DestRect 
		{
			get{return m_destRect;}
			set{m_destRect = value;}
		}		
		#endregion

		#region Medialess status

		private bool m_isMedialess;
		public bool IsMedialess 
		{
			get{return m_isMedialess;}
			set{m_isMedialess = value;}
		}

		#endregion

        #region MediaPath

        private string m_mediaPath;
        public string MediaPath 
        {
            get{return m_mediaPath;}
            set{m_mediaPath = value;}
        }

        #endregion
        
		#region PreviewPath
		
		private string m_previewPath;
		public string PreviewPath 
		{
			get{return m_previewPath;}
			set{m_previewPath = value;}
		}
		#endregion

		#region PDPreviewPath
		
		private string m_pdPreviewPath;
		public string PDPreviewPath 
		{
			get{return m_pdPreviewPath;}
			set{m_pdPreviewPath = value;}
		}
		#endregion
        
		#region PreviewImagePath
		
		private string m_previewImagePath;
		public string PreviewImagePath 
		{
			get{return m_previewImagePath;}
			set{m_previewImagePath = value;}
		}
		#endregion

		#region CueIn
		private long m_cueIn;
		public long CueIn 
		{
			get{return m_cueIn;}
			set{m_cueIn = value;}
		}
		#endregion
		
		#region CueOut
		private long m_cueOut;
		public long CueOut 
		{
			get{return m_cueOut;}
			set{m_cueOut = value;}
		}
		#endregion

		#region MediaDuration
		private long m_mediaDuration;
		public long MediaDuration 
		{
			get{return m_mediaDuration;}
			set{m_mediaDuration = value;}
		}
		#endregion
	
		#region FrameRateNumerator
		private int m_frameRateNumerator;
		public int FrameRateNumerator 
		{
			get{return m_frameRateNumerator;}
			set{m_frameRateNumerator = value;}
		}
		#endregion
		
		#region FrameRateDenominator
		private int m_frameRateDenominator;
		public int FrameRateDenominator 
		{
			get{return m_frameRateDenominator;}
			set{m_frameRateDenominator = value;}
		}
		#endregion
		
		#region FrameType
		private int m_frameType;
		public int FrameType 
		{
			get{return m_frameType;}
			set{m_frameType = value;}
		}
		#endregion
		
		#region PixelAspectRatio
		private double m_pixelAspectRatio;
		public double PixelAspectRatio 
		{
			get{return m_pixelAspectRatio;}
			set{m_pixelAspectRatio = value;}
		}
		#endregion
		
		#region VideoOrientation
		private VideoOrientationEnum m_videoOrientation;
		public VideoOrientationEnum VideoOrientation 
		{
			get{return m_videoOrientation;}
			set{m_videoOrientation = value;}
		}
		
		#endregion
		#endregion
		
		#region Transform anchors
		
		public override Vector2 GetAnchorPos(int index, DataTime time)
		{
			// Samples the destination rectangle at the given time and asks Anchor for the position
			// of the anchor at index on that rectangle.
			return Anchor.GetAnchorPosFromRect(m_destRect.GetValue(time), index);
        }
		
		public override void SetAnchorPos(int index, DataTime time, Vector2 pos)
		{
			// Moving one anchor gives a new rectangle, computed from the rectangle at that time.
			// DataHelper then writes it back into the same animated data at that time.
			Rect2 newRect = Anchor.GetRectFromModifiedAnchorPos(m_destRect.GetValue(time), index, pos);
			DataHelper.SetValue(m_destRect, time, newRect);
        }
        
        #endregion
        
		#region IObjectBase implementation
		
		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			VideoNode other = (VideoNode)target;
			// The rectangles are cloned so the copy and the source do not share the same animated
			// data. A null rectangle stays null.
			other.m_sourceRect = (m_sourceRect != null) ? (IData<Rect2>)m_sourceRect.Clone() : null;
			other.m_destRect = (m_destRect != null) ? (IData<Rect2>)m_destRect.Clone() : null;
			other.m_isMedialess = m_isMedialess;
			// Strings are immutable, so sharing the references is enough.
			other.m_mediaPath = m_mediaPath;
			other.m_previewPath = m_previewPath;
			other.m_pdPreviewPath = m_pdPreviewPath;
			other.m_previewImagePath = m_previewImagePath;
			other.m_cueIn = m_cueIn;
			other.m_cueOut = m_cueOut;
			other.m_mediaDuration = m_mediaDuration;
			
			other.m_frameRateNumerator = m_frameRateNumerator;
			other.m_frameRateDenominator = m_frameRateDenominator;
			other.m_frameType = m_frameType;
			other.m_pixelAspectRatio = m_pixelAspectRatio;
			other.m_videoOrientation = m_videoOrientation;
		}
		
		public override object Clone()
		{
			// A new node is built with the constructor defaults, and then DeepCopyTo copies this
			// node's state over them.
			VideoNode node = new VideoNode();
			this.DeepCopyTo(node);
			return node;
		}
		
		public override void Accept(IVisitor visitor)
		{
			// The most specific visitor wins: an IVisitor<IVideoNode> sees this node, and any
			// other visitor falls through to the base Node dispatch.
			IVisitor<IVideoNode> videoVisitor = visitor as IVisitor<IVideoNode>;
			if(videoVisitor != null)
				videoVisitor.Visit(this);
			else
				base.Accept(visitor);
		}
		#endregion
	}
}
