using System;
using Renmevik.Component.Media;

namespace Renmevik.ViewModel.Media
{
    /// <summary>
    /// This interface provides media presentation features: play, pause, annotation, overlay, marker, etc.
    /// </summary>
    public interface IMatchPlayerViewModel : IVideoPlayerViewModel, IDisposable, System.ComponentModel.INotifyPropertyChanged, IActivatableViewModel, IEditableViewModel, IPlaybackStateViewModel, IServiceViewModel, ISectorNavigationFilter, ICompositionView, IDocumentLocking
    {

        /// <summary>
        /// Match player interface manager
        /// </summary>
        IMatchPlayerInterfaceProvider MatchPlayerInterfaceProvider { get; }

        /// <summary>
        /// Show/hide normal sector/tracker segments
        /// </summary>
        bool ShowNormalSegments { get; set; }

        /// <summary>
        /// Show/hide annotation sector/tracker segments
        /// </summary>
        bool ShowAnnotationSegments { get; set; }
    }
}
