/*
 * Shows a non-cancelable progress dialog while a MultiDocumentImporter copies referenced documents
 * into the local library. A factory stores the references in the fragment's DownloadViewModel; the
 * first OnCreateDialog then calls StartDownload, which wires the importer into a
 * PublishingJobViewModel and sets the view model's started flag so the download starts only once.
 * Completion, failure and a Cancelled job state are each posted to the dispatcher, where DoFinish
 * records the result, unhooks the job, notifies subscribers and dismisses. The cancel button is
 * hooked only between OnResume and OnPause.
 */
using System;
using System.ComponentModel;

using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.ViewModel.Publisher;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Progress dialog that downloads documents into the local library: the documents named by
    /// their references are imported into DownloadViewModel.DestinationCollection (set before
    /// Show), and DownloadFinished tells the result once the download ends.
    /// </summary>
    public class DownloadProgressFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        /// <summary>
        /// Holds the references, destination collection, started flag and result; callers set
        /// DestinationCollection and subscribe to DownloadFinished through the DownloadViewModel
        /// property before showing the dialog.
        /// </summary>
        private readonly DownloadViewModel m_downloadViewModel = new DownloadViewModel();
        /// <summary>
        /// The importer and its job view model are set by StartDownload and nulled by
        /// ReleaseDownload; the handlers check for null.
        /// </summary>
        private MultiDocumentImporter m_documentImporter;
        private IPublishingJobViewModel m_documentImporterViewModel;
        private Android.Widget.ProgressBar m_progressBar;
        /// <summary>
        /// Only known while the fragment is resumed.
        /// </summary>
        private Android.Widget.Button m_cancelButton;

        public static DownloadProgressFragment CreateFromDCPReference(DCPReference reference)
        {
            // A single reference becomes a one-element array, so both factories share one path.
            return CreateFromDCPReferences(new[] { reference });
        }

        public static DownloadProgressFragment CreateFromDCPReferences(DCPReference[] references)
        {
            var fragment = new DownloadProgressFragment();
            // With Cancelable off, back and outside touches do not close the dialog; only DoFinish
            // dismisses it.
            fragment.Cancelable = false;
            // Stored before the dialog exists; StartDownload later hands these to the importer as
            // its Sources.
            fragment.DownloadViewModel.m_documentReferences = references;
            return fragment;
        }

        public DownloadProgressFragment()
        {
        }

        protected DownloadProgressFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public DownloadViewModel DownloadViewModel
        {
            get { return m_downloadViewModel; }
        }

        public override Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState)
        {
            Android.App.Dialog dialog = null;

            // The gallery import layout is a title and a progress bar, which is all this dialog
            // shows.
            using (var layout = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_gallery_import, null))
            {
                using (var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity, Resource.Style.AppCompatAlertDialogStyle))
                {
                    // Kept for progress updates, which scale the job's progress to this bar's Max.
                    m_progressBar = layout.FindViewById<Android.Widget.ProgressBar>(Resource.Id.progress1);

                    builder.SetView(layout);
                    builder.SetTitle(EasyCaptureStrings.IDS_DOWNLOADING);
                    builder.SetCancelable(false);
                    // The empty delegate only makes the builder add the button; OnResume attaches
                    // CancelButton_Clicked to the button itself.
                    builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, delegate {});

                    dialog = builder.Create();
                }
            }

            // The download starts once, with the first dialog; a recreated dialog only shows it.
            if (dialog != null && !m_downloadViewModel.m_downloadStarted)
            {
                StartDownload();
            }

            return dialog;
        }

        public override void OnResume()
        {
            base.OnResume();

            // The dialog is already shown by OnResume, so its button exists now; it is looked up
            // here rather than in OnCreateDialog for that reason.
            m_cancelButton = ((AndroidX.AppCompat.App.AlertDialog)Dialog).GetButton((int)Android.Content.DialogButtonType.Negative);
            if (m_cancelButton != null)
            {
                m_cancelButton.Click += CancelButton_Clicked;
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            if (m_cancelButton != null)
            {
                // Unhooking on pause keeps the next OnResume from attaching a second handler.
                m_cancelButton.Click -= CancelButton_Clicked;
            }
            m_cancelButton = null;
        }

        public override void OnDestroyView()
        {
            // Progress updates queued after this find the field null and are skipped.
            if (m_progressBar != null)
            {
                m_progressBar.Dispose();
                m_progressBar = null;
            }
            base.OnDestroyView();
        }

        /// <summary>
        /// Imports the referenced documents from the remote library (its session) into the local
        /// one (its item factory and media manager), as a publishing job.
        /// </summary>
        private void StartDownload()
        {
            var applicationViewModel = ((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel;

            m_documentImporter = new MultiDocumentImporter(applicationViewModel.PresenterContext.GlobalCacheManager.PresenterItemFactory);
            m_documentImporter.DestinationCollection = m_downloadViewModel.DestinationCollection;
            m_documentImporter.MediaManager = applicationViewModel.PresenterContext.MediaManager;
            m_documentImporter.SessionManager = applicationViewModel.RemotePresenterContext.SessionManager;
            m_documentImporter.Sources = m_downloadViewModel.m_documentReferences;
            // Both handlers post DoFinish to the dispatcher rather than running it on the thread
            // that raised the event.
            m_documentImporter.BackgroundWorkCompleted += DocumentImporter_Completed;
            m_documentImporter.BackgroundWorkFailed += DocumentImporter_Failed;

            m_documentImporterViewModel = new PublishingJobViewModel();
            m_documentImporterViewModel.PublishingJob = m_documentImporter;
            m_documentImporterViewModel.PropertyChanged += DocumentImporterViewModel_PropertyChanged;

            // Set before Resume, so a dialog recreated while the job runs does not start a second
            // download.
            m_downloadViewModel.m_downloadStarted = true;
            // When CanResume is false, no job is started here.
            if (m_documentImporterViewModel.CanResume)
            {
                m_documentImporterViewModel.Resume();
            }
        }

        private void ReleaseDownload()
        {
            // Unhooks both objects so later job events no longer reach this fragment; the job view
            // model is disposed, while the importer is only dropped.
            if (m_documentImporterViewModel != null)
            {
                m_documentImporterViewModel.PropertyChanged -= DocumentImporterViewModel_PropertyChanged;
                m_documentImporterViewModel.Dispose();
                m_documentImporterViewModel = null;
            }
            if (m_documentImporter != null)
            {
                m_documentImporter.BackgroundWorkCompleted -= DocumentImporter_Completed;
                m_documentImporter.BackgroundWorkFailed -= DocumentImporter_Failed;
                m_documentImporter = null;
            }
        }

        /// <summary>
        /// Tells the result to the subscribers and closes the dialog.
        /// </summary>
        private void DoFinish(bool success)
        {
            // The result is kept on the view model as well as passed to its subscribers.
            m_downloadViewModel.m_downloadSuccess = success;
            ReleaseDownload();
            m_downloadViewModel.DoDownloadFinished(Activity, success);
            Dismiss();
        }

        private void DocumentImporter_Completed(IBackgroundWorker job)
        {
            ExtendedDispatcher.Dispatcher.BeginInvoke(() => DoFinish(true));
        }

        private void DocumentImporter_Failed(IBackgroundWorker job)
        {
            ExtendedDispatcher.Dispatcher.BeginInvoke(() => DoFinish(false));
        }

        /// <summary>
        /// A cancelled download ends as a failed one; the progress follows the job's.
        /// </summary>
        private void DocumentImporterViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Copied to a local so that the queued lambdas keep using this job even after
            // ReleaseDownload nulls the field.
            var jobViewModel = m_documentImporterViewModel;
            if (jobViewModel == null)
            {
                return;
            }

            if (BindableObject.IsProperty(sender, e, "Progress"))
            {
                ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
                {
                    if (m_progressBar != null)
                        m_progressBar.Progress = (int)(jobViewModel.Progress * m_progressBar.Max);
                });
            }
            else if (BindableObject.IsProperty(sender, e, "State") && jobViewModel.State == BackgroundWorkerState.Cancelled)
            {
                ExtendedDispatcher.Dispatcher.BeginInvoke(() => DoFinish(false));
            }
        }

        /// <summary>
        /// Only asks the download to stop; the dialog closes when the job reports it cancelled.
        /// </summary>
        void CancelButton_Clicked(object sender, EventArgs e)
        {
            // The check covers a released job (null) and a job that cannot be cancelled at
            // present.
            if (m_documentImporterViewModel != null && m_documentImporterViewModel.CanCancel)
            {
                m_documentImporterViewModel.Cancel();
            }
        }
    }
}
