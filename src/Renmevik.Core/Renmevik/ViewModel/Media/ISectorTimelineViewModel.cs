/*
 * Declares the contract for a timeline bound to one presenter sector, with cue-in/cue-out editing
 * and a zoom range changed through zoom-in and zoom-out commands. Cue and range positions come
 * both as long absolute values and as double relative values, and the Max and Min properties give
 * the limits for the relative ones. IsDirty, SaveEditedContent and DiscardEditedContent together
 * cover keeping or dropping the edits.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Media
{
    public interface ISectorTimelineViewModel : INotifyPropertyChanged, IExpandable, IDisposable
    {
        ICommand ZoomRangeZoomInCommand { get; }

        ICommand ZoomRangeZoomOutCommand { get; }

        IPresenterItemSector Sector { get; set; }

        long ZoomRangeCueIn { get; }

        long ZoomRangeCueOut { get; }

        long CueIn { get; }

        long CueOut { get; }

        long ZoomRangeDuration { get; }

        long SectorDuration { get; }

        bool IsPlayheadVisible { get; }

        double RelativeVideoPosition { get; set; }

        double RelativeCueIn { get; set; }

        double RelativeCueOut { get; set; }
        double RelativeCueInOut { get; set; }

        double MaxRelativeCueIn { get; }

        double MinRelativeCueOut { get; }

        double MaxRelativeCueInOut { get; }

        bool CanZoomRangeZoomIn { get; }

        bool CanZoomRangeZoomOut { get; }

        bool IsDirty { get; }

        int PositioningDelayMS { get; }

        event ZoomRangeChangedHandler ZoomRangeChanged;

        void ZoomRangeZoomIn();

        void ZoomRangeZoomOut();

        /// <summary>
        /// The argument is passed by ref, so the implementation can change the caller's
        /// PresenterItemPropertyEnum value in place.
        /// </summary>
        void SaveEditedContent(ref PresenterItemPropertyEnum presenterItemProperties);

        void DiscardEditedContent();
    }
}
