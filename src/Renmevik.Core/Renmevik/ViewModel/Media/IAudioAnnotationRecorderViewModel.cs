/*
 * Declares the contract for a view model that records an audio annotation against an annotatable
 * item, reporting recorder state and recorded duration, with events for state changes and for
 * recording stopping.
 */
using System;
using System.ComponentModel;
using Renmevik.Component.Media;

namespace Renmevik.ViewModel.Media
{
    public interface IAudioAnnotationRecorderViewModel : IViewModelBase, INotifyPropertyChanged, IDisposable, IActivatableViewModel
    {
        RecorderState RecorderState { get; }
        long RecordedDuration { get; }
        void StartRecord(Model.Presenter.IAnnotatableItem annotatableItem);
        void StopRecord();
        event AudioAnnotationRecorderStateChangedHandler RecorderStateChanged;
        event AudioAnnotationRecorderRecordingStoppedHandler RecordingStopped;
    }
}
