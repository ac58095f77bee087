using System;
using System.ComponentModel;

using Renmevik.Common;
using Renmevik.Library;
using Renmevik.Library.Publishing;

namespace Renmevik.ViewModel.Publisher
{
    /// <summary>
    /// One publishing job as the user sees it: its phase, state, progress and error, and resume
    /// and cancel.
    /// </summary>
    public interface IPublishingJobViewModel : INotifyPropertyChanged, IDisposable, IAggregatedObject
    {
        IPublishingJob PublishingJob { get; set; }

        string Phase { get; }

        BackgroundWorkerState State { get; }

        double Progress { get; }

        Exception Error { get; }

        bool CanResume { get; }

        void Resume();

        bool CanCancel { get; }

        void Cancel();
    }
}
