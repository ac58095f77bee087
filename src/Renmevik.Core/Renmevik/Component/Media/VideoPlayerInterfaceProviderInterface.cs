/*
 * Bundles a video player's facets behind one disposable provider, each property typed as one
 * facet, and extends it for a match player that adds scene preloading.
 */
using System;
using Renmevik.Math;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;

namespace Renmevik.Component.Media
{
	#region IVideoPlayerInterfaceProvider

	public interface IVideoPlayerInterfaceProvider : IDisposable
	{
		/// <summary>
		/// Six of these facet types are interfaces that IVideoComposer also implements;
		/// IVideoPlayer, ISectionNavigation and ISectionPlayRange are not among them.
		/// </summary>
		IVideoPlayer                VideoPlayer                 { get; }
		IVideoPlayerSettings        VideoPlayerSettings         { get; }
		IVideoPlayerCapabilities    VideoPlayerCapabilities     { get; }
		IVideoPlayerTransportBasic  VideoPlayerTransportBasic	{ get; }
		IAudioPlayback              AudioPlayback               { get; }
		IVideoPlayerEvents          VideoPlayerEvents           { get; }
		ISectionNavigation          SectionNavigation           { get; }
		ISectionPlayRange           SectionPlayRange            { get; }
		IVideoElementFullscreen     VideoElementFullscreen      { get; }
	}
	#endregion

	#region IMatchPlayer

	public interface IMatchPlayer
	{
		void                        PreloadScene                (Model.Presenter.IPresenterItemScene scene);
	}

	#endregion

	#region IMatchPlayerInterfaceProvider

	public interface IMatchPlayerInterfaceProvider : IVideoPlayerInterfaceProvider
	{
		IMatchPlayer                MatchPlayer                 { get; }
	}

	#endregion
}
