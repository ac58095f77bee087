/*
 * Builds a fixed set of GL video elements up front, one per slot up to MAX_VIDEOS, each wired to
 * the base class's event registration. CreateTrackVideoElement then hands them out in slot order,
 * and disposal unregisters, disposes and clears every slot.
 */
using System;
using Android.Content;
using Android.Opengl;
using Renmevik.Common;
using Renmevik.Component.MonoDroidMedia;
using Renmevik.Component.MonoDroidMedia.Classic;
using Renmevik.Math;
using Java.Lang;
using Java.Nio;
using Exception = System.Exception;
using Math = System.Math;
using Thread = System.Threading.Thread;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	public class GlCompositionVideoElement : CompositionVideoElementBase
	{
		public GlCompositionVideoElement(Context context, IPlayerClock playerClock)
		{
			for (var i = 0; i < MAX_VIDEOS; i++)
			{
				var trackVideoElement = new GlVideoElement(context, playerClock);
				RegisterVideoElementEvents(trackVideoElement);
				m_videoElements[i] = trackVideoElement;
			}
		}

		protected override void DisposeDerived()
		{
			for (var i = 0; i < MAX_VIDEOS; i++)
			{
				IInternalTrackVideoElement videoElement = m_videoElements[i];
				UnregisterVideoElementEvents(videoElement);
				videoElement.Dispose();
				m_videoElements[i] = null;
			}
			base.DisposeDerived();
		}

		public GlVideoElement CreateTrackVideoElement(string id)
		{
			// At most two elements are handed out. Once the counter reaches 2 the method returns
			// null; otherwise it returns the next pre-built slot and advances the counter.
			if (m_trackVideoElementCount >= 2)
			{
				// Problem logger object is not yet accessible
				try
				{
					throw new Exception();
				}
				catch (Exception)
				{
				}
				return null;
			}
			return (GlVideoElement)m_videoElements[m_trackVideoElementCount++];
		}
	}
}
