/*
 * Adapts one IPublishingJob to data binding: it forwards the job's name, description, state,
 * progress and error as properties and exposes the shared resume, suspend and cancel commands. The
 * constructor binds those commands to local handlers, which check availability through CanResume,
 * CanSuspend and CanCancel. Assigning PublishingJob moves the event subscriptions from the old job
 * to the new one, and job events are turned into property-change and can-execute notifications.
 * With no job set, every forwarded property falls back to an empty or default value and all three
 * commands are unavailable.
 */
using Renmevik.Common;
using Renmevik.Library;
using Renmevik.Library.Publishing;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Renmevik.ViewModel.Publisher
{
	public class PublishingJobViewModel:DisposableViewModelBase, IPublishingJobViewModel
	{
		public PublishingJobViewModel()
		{
			InitCommandBindings();
		}
		private IPublishingJob m_publishingJob;
		public IPublishingJob PublishingJob
		{
			get
			{
				return m_publishingJob;
			}
			set
			{
				// Unsubscribe from the old job before replacing it so its events no longer reach
				// this instance; Register then hooks the new job, and a null value simply leaves
				// nothing hooked.
				Unregister();
				m_publishingJob = value;
				Register();
				
				// Every forwarded property and command availability may differ for the new job, so
				// all are refreshed at once.
				RaisePropertyChanged("Phase");
				RaisePropertyChanged("Description");
				RaisePropertyChanged("State");
				RaisePropertyChanged("Progress");
				RaisePropertyChanged("Error");
				RaiseCanExecuteChanged(ResumePublishCommand);
				RaiseCanExecuteChanged(SuspendPublishCommand);
				RaiseCanExecuteChanged(CancelPublishCommand);
				
			}
		}
		public string Phase
		{
			// Phase is the job's Name; OnJobModified turns a "Name" change into a "Phase"
			// notification.
			get{return PublishingJob != null ? PublishingJob.Name : string.Empty;}
		}
		public string Description
		{
			get{return PublishingJob != null ? PublishingJob.Description : string.Empty;}
		}
		public Exception Error
		{
			get{return PublishingJob != null ? PublishingJob.Error : null;}
		}
		public BackgroundWorkerState State
		{
			get{return PublishingJob != null ? PublishingJob.State : BackgroundWorkerState.NotReady;}
		}
		public double Progress
		{
			get{return PublishingJob != null ? PublishingJob.Progress : 0;}
		}
		#region Commands
		
		public ICommand ResumePublishCommand
		{
			get{return PublisherCommands.ResumePublishCommand;}
		}
		public ICommand SuspendPublishCommand
		{
			get{return PublisherCommands.SuspendPublishCommand;}
		}
		public ICommand CancelPublishCommand
		{
			get{return PublisherCommands.CancelPublishCommand;}
		}
		

		
		/// <summary>
		/// Throws InvalidOperationException when no job is set or the job reports it cannot resume;
		/// the other two actions guard the same way.
		/// </summary>
		public void Resume()
		{
			if(PublishingJob == null)
				throw new InvalidOperationException();

			if(!CanResume)
				throw new InvalidOperationException();
			
			PublishingJob.Resume();
		}
		public bool CanResume
		{
			get{return PublishingJob == null ? false : PublishingJob.CanResume;}
		}

		public void Suspend()
		{
			if(PublishingJob == null)
				throw new InvalidOperationException();

			if(!CanSuspend)
				throw new InvalidOperationException();
			
			PublishingJob.Suspend();
		}
		public bool CanSuspend
		{
			// Availability depends only on whether a job is set, so state changes do not need to
			// refresh this command.
			get{return PublishingJob == null ? false : true;}
		}

		public void Cancel()
		{
			if(PublishingJob == null)
				throw new InvalidOperationException();

			if(!CanCancel)
				throw new InvalidOperationException();
			
			PublishingJob.Cancel();
		}
		public bool CanCancel
		{
			// Cancel stays available in every state except Cancelling, which keeps a second cancel
			// from being issued while one is in progress.
			get{return PublishingJob == null ? false : 
				!( PublishingJob.State == BackgroundWorkerState.Cancelling);}
		}
		protected override void DisposeDerived ()
		{
			// Detaching from the job's events on disposal stops the job from keeping this view
			// model alive and calling into it.
			Unregister ();
		}
		#endregion
        #region IAggregatedObject Membres

        public IAggregatedObject Clone()
        {
            // The clone gets a fresh set of command bindings from its constructor but wraps the
            // same job object, so both instances follow one job.
            return new PublishingJobViewModel{ PublishingJob= m_publishingJob};
        }

        public virtual void InitAggregate(object aggregatingObject)
        {
            // Anything that is not an IPublishingJob yields a null job, which leaves the view
            // model in its empty state.
            PublishingJob = aggregatingObject as IPublishingJob; 
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        #endregion
		#region Registration
		private void Register()
		{
			if(PublishingJob == null)
				return;
			
			PublishingJob.BackgroundWorkCompleted += OnJobCompleted;
			PublishingJob.BackgroundWorkModified += OnJobModified;
			PublishingJob.BackgroundWorkFailed += OnJobFailed;
		}

		private void Unregister()
		{
			if(PublishingJob == null)
				return;
			
			PublishingJob.BackgroundWorkCompleted -= OnJobCompleted;
			PublishingJob.BackgroundWorkModified -= OnJobModified;
			PublishingJob.BackgroundWorkFailed -= OnJobFailed;
		}
		#endregion
		#region Handlers
       #region Commands handlers
		private void Resume_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Resume();
            // Marking the event handled stops the routed command from bubbling further once this
            // view model has acted.
            e.Handled = true;
        }
        private void Resume_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanResume;
        }

        private void Suspend_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Suspend();
            e.Handled = true;
        }
        private void Suspend_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSuspend;
        }

        private void Cancel_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Cancel();
            e.Handled = true;
        }
        private void Cancel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanCancel;
        }
        #endregion
        private void InitCommandBindings()
        {
            AddLocalCommandBinding(ResumePublishCommand, Resume_Execute, Resume_CanExecute);
            AddLocalCommandBinding(SuspendPublishCommand, Suspend_Execute, Suspend_CanExecute);
            AddLocalCommandBinding(CancelPublishCommand, Cancel_Execute, Cancel_CanExecute);
        }
        private void OnJobFailed(IBackgroundWorker job)
		{
			RaisePropertyChanged("Error");
		}
		
		/// <summary>
		/// Maps job property names onto this view model's names; unknown names raise nothing. For
		/// example, a "Name" change raises "Phase", and a "State" change also refreshes resume and
		/// cancel availability, since both read the job state.
		/// </summary>
		private void OnJobModified(IBackgroundWorker job, string propertyName)
		{
			if(propertyName == "Name")
			{
				RaisePropertyChanged("Phase");
				return;
			}
			if(propertyName == "Description")
			{
				RaisePropertyChanged("Description");
				return;
			}
			if(propertyName == "Progress")
			{
				RaisePropertyChanged("Progress");
				return;
			}
			if(propertyName == "State")
			{
				RaisePropertyChanged("State");
				RaiseCanExecuteChanged(ResumePublishCommand);
				RaisePropertyChanged("CanResume");
				RaiseCanExecuteChanged(CancelPublishCommand);
				RaisePropertyChanged("CanCancel");
			}
		}
		
		private void OnJobCompleted(IBackgroundWorker job)
		{
			
		}
		#endregion
	}
}
