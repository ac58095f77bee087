namespace Renmevik.Component.Media
{
    /// <summary>
    /// Defines a factory interface for a combination of various basic components
    /// </summary>
    public interface IBasicVideoComponentFactory
    {
        /// <summary>
        /// Create a video composer for the composition view
        /// </summary>
        /// <param name="compositionView">The composition view to handle composition</param>
        /// <returns>The video composer object</returns>
        IVideoComposer CreateVideoComposer(ICompositionView compositionView);

        /// <summary>
        /// Create a video player interface provider for the composition view
        /// </summary>
        /// <param name="compositionView">The composition view to handle interface</param>
        /// <returns>The video player interface object</returns>
        IVideoPlayerInterfaceProvider CreateVideoDocumentPlayer(ICompositionView compositionView);

        /// <summary>
        /// Create an audio player for the composition view
        /// </summary>
        /// <param name="compositionView">The composition view to handle audio reading</param>
        /// <returns>The audio player object</returns>
        IAudioPlayer CreateAudioPlayer(ICompositionView compositionView);
    }
}
