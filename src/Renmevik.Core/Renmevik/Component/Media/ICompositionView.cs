using System.Windows;

namespace Renmevik.Component.Media
{
    /// <summary>
    /// Defines a composition view
    /// </summary>
    public interface ICompositionView
    {
        /// <summary>
        /// Each event fires when the matching container property is replaced. Subscribers can then
        /// rebind.
        /// </summary>
        event CompositionContainerChangedHandler CompositionContainerChanged;
        event InteractionContainerChangedHandler InteractionContainerChanged;
        event AudioPlayerContainerChangedHandler AudioPlayerContainerChanged;

        /// <summary>
        /// Gets or sets the composition container the composition propose a view on
        /// </summary>
        ICompositionContainer CompositionContainer { get; set; }

        /// <summary>
        /// Gets or sets the interaction container to receive the events from container view
        /// </summary>
        IInteractionContainer InteractionContainer { get; set; }

        /// <summary>
        /// Gets the view box manager to configure the composition rendering
        /// </summary>
        IViewBoxManager ViewBoxManager { get; }

        /// <summary>
        /// Gets or sets the audio player container the composition propose a view on
        /// </summary>
        IAudioPlayerContainer AudioPlayerContainer { get; set; }
    }
}
