using System;

using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// The half of VideoDocumentPlayer that plays storyboards, stops at a video position and sets a
	/// virtual composer position.
	/// </summary>
	public partial class VideoDocumentPlayer
	{
		#region Stop
		/// <summary>Stops playback at a position of the current section</summary>
		public void Stop(long videoPosition)
		{
			if (IsConnected)
			{
				VideoCompositionSection videoCompositionSection=GetCurrentVideoCompositionSection();
				long composerPosition=videoPosition;
				if (videoCompositionSection!=null)
					composerPosition=videoCompositionSection.Start+videoPosition;
				m_transportBasic.Stop(composerPosition);
			}
		}
		#endregion
	}
}
