/*
 * Wraps a MultiVideoImporter background worker for a UI: the constructor gives it the URLs and a
 * -1 destination, hooks its completed, failed and modified callbacks, and wraps it in a
 * PublishingJobViewModel whose Progress changes drive status updates. StartImport resumes the job
 * through that view model, while CancelImport cancels the importer directly. Worker callbacks are
 * queued on the dispatcher, where subclasses render status through the abstract Show and Hide
 * methods and the Success, Failed and Cancelled events are raised. DisposeDerived detaches every
 * handler and nulls the importer, after which State reports NotReady.
 */
namespace Renmevik.Application.EasyCaptureBase
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using Renmevik.Common;
	using Renmevik.Component.Media;
	using Renmevik.ViewModel;
	using Renmevik.ViewModel.Presenter;
	using Renmevik.ViewModel.Publisher;
	using Renmevik.Library.Publishing;
	using Renmevik.Library.Synchronization;
	using Renmevik.Model.Presenter;
	using Renmevik.Application.EasyCaptureBase.Resources;

	/// <summary>
	/// Payload of the Progress event; CurrentContractorNbr is one-based, so the first of three
	/// contractors reads 1 of 3.
	/// </summary>
	public struct MultiVideoImporterProgress
	{
		public int CurrentContractorNbr { get; set; }
		public int ContractorNbrs { get; set; }
		public float Progress { get; set; }
	}

	public abstract class MultiVideoImporterViewModelBase : DisposableViewModelBase
	{
		#region Member variables

		private List<string> m_assetUrls;

		private MultiVideoImporter m_videoImporter = null;
		private IPublishingJobViewModel m_videoImporterViewModel = null;

		private IVideoComponentFactory m_videoComponentFactory = null;

		#endregion

		#region Abstract members

		protected abstract void ShowStatus(string message, float progress);
		protected abstract void HideStatus();
		protected abstract void ShowSuccessStatus(string message);

		#endregion

		#region Events

		/// <summary>
		/// Triggered when the import is over
		/// </summary>
		public event EventHandler Success;

		/// <summary>
		/// Triggered when the import is over as a failure
		/// </summary>
		public event EventHandler Failed;

		/// <summary>
		/// Triggered when the user has cancelled the import
		/// </summary>
		public event EventHandler Cancelled;

		/// <summary>
		/// Triggered when the progress has changed
		/// </summary>
		public event EventHandler<MultiVideoImporterProgress> Progress;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="Renmevik.Application.EasyCaptureBase.MultiVideoImporterViewModelBase"/> class.
		/// </summary>
		/// <param name="urls">URLs of the videos to import.</param>
		/// <param name="presenterContext">Presenter context.</param>
		/// <param name="videoComponentFactory">Video component factory used by the importer.</param>
		public MultiVideoImporterViewModelBase(string[] urls, IPresenterContext presenterContext, IVideoComponentFactory videoComponentFactory)
		{
			// A null urls array throws here, because the List constructor rejects a null
			// collection.
			m_assetUrls = new List<string>(urls);

			m_videoComponentFactory = videoComponentFactory;

			// We will show the progress of the importing
			m_videoImporter = new MultiVideoImporter(presenterContext, m_videoComponentFactory);
			// While the destination stays -1, HandleCompletedImport skips the synchronization
			// notice.
			m_videoImporter.DestinationCollection = -1;
			m_videoImporter.Assets = m_assetUrls.ToArray();

			m_videoImporter.BackgroundWorkCompleted += OnImportCompleted;
			m_videoImporter.BackgroundWorkFailed += OnImportFailed;
			m_videoImporter.BackgroundWorkModified += OnImportStateChanged;

			m_videoImporterViewModel = new PublishingJobViewModel();
			m_videoImporterViewModel.PublishingJob = m_videoImporter;
			m_videoImporterViewModel.PropertyChanged += OnVideoImporterViewModelPropertyChanged;
		}

		/// <summary>
		/// Gets or sets the destination collection. -1 is the catchall inbox. Must be set before StartImport()
		/// </summary>
		public long Destination
		{
			get
			{
				if (m_videoImporter == null)
				{
					return -1;
				}

				return m_videoImporter.DestinationCollection;
			}
			set
			{
				if (m_videoImporter == null)
				{
					return;
				}

				// A running importer rejects the change with InvalidOperationException; after
				// disposal the setter ignores values and the getter reports -1.
				if (m_videoImporter.IsAlive)
				{
					throw new InvalidOperationException();
				}

				m_videoImporter.DestinationCollection = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Starts the import.
		/// </summary>
		public void StartImport()
		{
			// When the job view model reports that it cannot resume, the call does nothing.
			if (m_videoImporterViewModel.CanResume)
			{
				m_videoImporterViewModel.Resume();
			}
		}

		/// <summary>
		/// Cancels the import.
		/// </summary>
		public void CancelImport()
		{
			// Stop Import
			if (m_videoImporterViewModel != null && m_videoImporterViewModel.CanCancel)
			{
				// Cancellation goes to the importer itself; its Canceled state then reaches
				// OnImportStateChanged, which raises Cancelled.
				m_videoImporter.Cancel();
			}
		}

		protected override void DisposeDerived()
		{
			base.DisposeDerived();

			// Release the importer view model
			if (m_videoImporterViewModel != null)
			{
				m_videoImporterViewModel.PropertyChanged -= OnVideoImporterViewModelPropertyChanged;
				// The job reference is cleared before Dispose so the view model is detached from
				// the importer first.
				m_videoImporterViewModel.PublishingJob = null;
				m_videoImporterViewModel.Dispose();
			}

			// Detach from the importer
			if (m_videoImporter != null)
			{
				m_videoImporter.BackgroundWorkCompleted -= OnImportCompleted;
				m_videoImporter.BackgroundWorkFailed -= OnImportFailed;
				m_videoImporter.BackgroundWorkModified -= OnImportStateChanged;
				// With the importer nulled, State returns NotReady and Destination falls back to
				// -1.
				m_videoImporter = null;
			}
		}

		protected void UpdateProgress()
		{
			// Reads the live importer's progress and zero-based contractor index; index 1 of 3 is
			// shown as 2/3.
			float progress = (float)m_videoImporter.Progress;

			// Update UI
			string message = string.Format("{0} {1}/{2}", EasyCaptureStrings.IDS_VIDEO_IMPORTER_IMPORTING, m_videoImporter.CurrentContractor + 1, m_videoImporter.NbrOfContractors);
			ShowStatus(message, progress);

			// Raise event
			if (Progress != null)
			{
				Progress(this, new MultiVideoImporterProgress()
					{
						CurrentContractorNbr = m_videoImporter.CurrentContractor + 1,
						ContractorNbrs = m_videoImporter.NbrOfContractors,
						Progress = progress
					});
			}
		}

		private void DisplayError(Exception error)
		{
			if (error == null)
			{
				return;
			}

			HideStatus();

			string alert = null;

			// Media failures get a message chosen by ErrorType; a type outside the five listed
			// leaves alert null, so no alert appears. Any other exception gets the generic
			// recorder error.
			if (error is MediaFailedException)
			{
				MediaFailedException mfe = error as MediaFailedException;

				if (mfe.ErrorType == MediaFailedErrorType.NoConnection)
					alert = Renmevik.ViewModel.Presenter.Resources.PresenterCommonViewModelStrings.IDS_ErrNoConnection;
				else if (mfe.ErrorType == MediaFailedErrorType.InvalidUrl)
					alert = Renmevik.ViewModel.Presenter.Resources.PresenterCommonViewModelStrings.IDS_ErrInvalidUrl;
				else if (mfe.ErrorType == MediaFailedErrorType.VideoFormatInvalid)
					alert = Renmevik.ViewModel.Presenter.Resources.PresenterCommonViewModelStrings.IDS_ErrInvalidVideoFormat;
				else if (mfe.ErrorType == MediaFailedErrorType.BadOperation)
					alert = Renmevik.ViewModel.Presenter.Resources.PresenterCommonViewModelStrings.IDS_ErrCannotCompleteAction;
				else if (mfe.ErrorType == MediaFailedErrorType.Unspecified)
					alert = Renmevik.ViewModel.Presenter.Resources.PresenterCommonViewModelStrings.IDS_ErrUnknownError;
			}
			else
			{
				alert = EasyCaptureStrings.IDS_RECORDER_UNKNOWN_ERROR;
			}

			if (alert != null)
			{
				ViewModelBase.SystemUIHandlerStatic.LocalShellHandler.Alert(alert);
			}
		}

		#endregion

		#region Events

		private void OnVideoImporterViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only Progress changes on the job view model refresh the status and raise the
			// Progress event.
			if (BindableObject.IsProperty(sender, e, "Progress"))
			{
				UpdateProgress();
			}
		}

		private void OnImportStateChanged(IBackgroundWorker worker, string propertyName)
		{
			// Only State transitions are handled: Canceled hides status and raises Cancelled,
			// Running shows the importing message at zero progress, and other states are ignored;
			// both actions are queued on the dispatcher rather than run inline.
			if (propertyName == "State")
			{
				if (m_videoImporter.State == BackgroundWorkerState.Canceled)
				{
					ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
						{
							HideStatus();
							if (Cancelled != null)
							{
								Cancelled(this, null);
							}
						});
				}
				else if (m_videoImporter.State == BackgroundWorkerState.Running)
				{
					ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
						{
							ShowStatus(EasyCaptureStrings.IDS_VIDEO_IMPORTER_IMPORTING, 0.0f);
						});
				}
			}
		}

		private void OnImportCompleted(IBackgroundWorker worker)
		{
			ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
				{
					HandleCompletedImport();
				});
		}

		protected void HandleCompletedImport()
		{
			ShowSuccessStatus(EasyCaptureStrings.IDS_VIDEO_IMPORTER_SUCCESSES);

			// A non-default destination sends a document-created notice to the synchronization
			// scheduler; the -1 default does not.
			if (Destination != -1)
			{
				SynchronizationScheduler.Instance.DocumentCreated(null);
			}

			// Success is raised only after a timed delay of 1500, so the success status is on
			// screen in the meantime.
			ExtendedDispatcher.Dispatcher.TimedInvoke(1500, () =>
				{
					if (Success != null)
					{
						Success(this, null);
					}
				});
		}

		private void OnImportFailed(IBackgroundWorker worker)
		{
			ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
				{
					HandleFailedImport();
				});
		}

		protected void HandleFailedImport()
		{
			// The error comes from the job view model; when it is null no alert is shown, but
			// Failed is still raised.
			DisplayError(m_videoImporterViewModel.Error);

			if (Failed != null)
			{
				Failed(this, null);
			}
		}

		#endregion

		/// <summary>
		/// The importer's state; NotReady once disposed.
		/// </summary>
		public BackgroundWorkerState State
		{
			get { return m_videoImporter != null ? m_videoImporter.State : BackgroundWorkerState.NotReady; }
		}
	}
}
