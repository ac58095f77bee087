#region

using System;
using System.ComponentModel;
using Renmevik.Windows.Input;

#endregion

namespace Renmevik.ViewModel
{
    ///<summary>
    ///Defines a class that is a job that can be started or stopped
    ///</summary>
    public interface IJobViewModel : ICommandBinding, INotifyPropertyChanged
    {
        /// <summary>
        /// Routed commands. Their bindings are exposed through ICommandBinding.
        /// </summary>
        RoutedCommand StartJobCommand { get; }
        RoutedCommand CancelJobCommand { get; }

        string Reference { get; set; }
        /// <summary>
        /// Moves through the JobState values. Error is set when the job fails.
        /// </summary>
        JobState JobState { get; }

        /// <summary>
        /// Determine if the job is currently executing or not
        /// </summary>
        bool IsStartable { get; }

        /// <summary>
        /// Determine if the job can eb aborted
        /// </summary>
        bool IsCancellable { get; }

        /// <summary>
        /// Determine if the job is completed or not.
        /// </summary>
        bool IsCompleted { get; }

        /// <summary>
        /// The job name/title
        /// </summary>
        string Title { get; }

        /// <summary>
        /// The job progression text
        /// </summary>
        string ProgressCaption { get; }

        /// <summary>
        /// The progression percentage, use negative value for indeterminate progression
        /// </summary>
        double ProgressPercent { get; }

        /// <summary>
        /// The error if that the job terminated with
        /// </summary>
        Exception Error { get; }

        /// <summary>
        /// Check IsStartable before calling. CancelJob applies while IsCancellable is true.
        /// </summary>
        void StartJob();
        void CancelJob();
    }
}
