/*
 * Video player provider that also exposes a storyboard player and must be disposed.
 */
using System;

namespace Renmevik.Component.Media
{
	public interface IStoryboardPlayerInterfaceProvider : IVideoPlayerInterfaceProvider, IDisposable
	{
		IStoryboardPlayer StoryboardPlayer { get; }
	}
}
