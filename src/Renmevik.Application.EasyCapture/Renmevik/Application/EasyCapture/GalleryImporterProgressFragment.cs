/*
 * Shows a non-cancelable progress dialog while the application's multi-video importer runs, and
 * reports the outcome through one shared static proxy event. On resume the fragment either starts
 * the import or, if the importer has already reached Completed, Error or Cancelled, posts the
 * matching finish to the dispatcher. It then attaches to the importer's events and to the dialog's
 * Cancel button, and it detaches from both on pause. Importer events update the title and the bar,
 * or call DoFinish, which stores the result, shows a toast and dismisses the dialog. The stored
 * result reaches ImportFinished subscribers from OnPause, after the handlers are detached, while
 * OnCancel reports a failure directly.
 */
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Component.Media;
using Renmevik.Model.Presenter;
using System;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Holds the ImportFinished event apart from the fragment; the fragment keeps a single static
    /// instance of it.
    /// </summary>
    public class ImportProgressFragmentProxy
    {
        public event ImportFinishedHandler ImportFinished;

        public void DoImportFinished(AndroidX.Fragment.App.FragmentActivity activity, bool result)
        {
            if (ImportFinished != null)
                ImportFinished(activity, result);
        }
    }

    public class GalleryImporterProgressFragment : AndroidX.AppCompat.App.AppCompatDialogFragment
    {
        /// <summary>
        /// Static, so every fragment instance shares the same subscribers; ProxyStatic and Proxy
        /// both return this one object.
        /// </summary>
        public static ImportProgressFragmentProxy g_proxy = new ImportProgressFragmentProxy();
        public static ImportProgressFragmentProxy ProxyStatic
        {
            get { return g_proxy; }
        }

        public ImportProgressFragmentProxy Proxy
        {
            get { return g_proxy; }
        }

        /// <summary>
        /// Set together by DoFinish or OnCancel; m_importFinished marks a result that OnPause still
        /// has to deliver, and OnPause clears it once the result is sent.
        /// </summary>
        private bool m_importSuccess;
        private bool m_importFinished;
        /// <summary>
        /// Taken from the application controller in OnCreateDialog and cleared in OnDestroyView.
        /// OnResume, OnPause and the cancel handler use it without a null check, so they rely on
        /// the dialog having been created first.
        /// </summary>
        private ApplicationViewModel m_applicationViewModel;
        private Android.Widget.ProgressBar m_progressBar;
        private Android.Widget.Button m_cancelButton;

        public static GalleryImporterProgressFragment Create()
        {
            var fragment = new GalleryImporterProgressFragment();
            // Stops back-press and outside-touch from closing the dialog.
            fragment.Cancelable = false;
            return fragment;
        }

        public GalleryImporterProgressFragment()
        {
        }

        protected GalleryImporterProgressFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState)
        {
            Android.App.Dialog dialog = null;

            // The layout and builder wrappers are disposed when the using blocks end; the progress
            // bar reference is kept in a field and disposed in OnDestroyView.
            using (var layout = Activity.LayoutInflater.Inflate(Resource.Layout.dialog_gallery_import,
                null))
            {
                using (var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity,
                    Resource.Style.AppCompatAlertDialogStyle))
                {
                    m_progressBar = layout.FindViewById<Android.Widget.ProgressBar>(Resource.Id.progress1);

                    builder.SetView(layout);
                    builder.SetTitle(EasyCaptureBase.Resources.EasyCaptureStrings.IDS_VIDEO_IMPORTER_IMPORTING);
                    builder.SetCancelable(false);
                    // The negative button's own delegate does nothing. A tap is handled by
                    // CancelButton_Clicked, attached in RegisterUIHandler, which asks the importer
                    // to cancel, and the result then comes back through the Cancelled event.
                    builder.SetNegativeButton(EasyCaptureBase.Resources.EasyCaptureStrings.IDS_CANCEL,
                        delegate {});

                    dialog = builder.Create();
                }
            }

            if (dialog != null)
            {
                // The application view model is fetched here because OnResume needs it once the
                // dialog exists.
                CreateViewModel();
            }

            return dialog;
        }

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnDismiss(Android.Content.IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
        }

        public override void OnResume()
        {
            base.OnResume();

            m_applicationViewModel.SystemUIHandler.LogInfo(
                "GalleryImporterProgressFragment --- OnResume");

            var viewModel = m_applicationViewModel.MultiVideoImporterViewModel;
            if (viewModel != null)
            {
                var importState = viewModel.State;
                // A terminal state means the import ended while this fragment was not listening,
                // so its events will not arrive; the finish is replayed here instead.
                if ((importState == Common.BackgroundWorkerState.Completed) ||
                    (importState == Common.BackgroundWorkerState.Error) ||
                    (importState == Common.BackgroundWorkerState.Cancelled))
                {
                    // Posted rather than run inline, so DoFinish and its Dismiss do not run from
                    // inside OnResume.
                    Common.ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
                    {
                        if (importState == Common.BackgroundWorkerState.Completed)
                        {
                            DoFinish(true, EasyCaptureBase.Resources.EasyCaptureStrings.IDS_VIDEO_IMPORTER_SUCCESSES);
                        }
                        else if (importState == Common.BackgroundWorkerState.Error)
                        {
                            DoFinish(false, EasyCaptureBase.Resources.EasyCaptureStrings.IDS_VIDEO_IMPORTER_FAILED);
                        }
                        else
                        {
                            // Cancelled: the result is false and no toast is shown.
                            DoFinish(false, null);
                        }
                    });

                }
                else
                {
                    // Any other state starts the import from here.
                    viewModel.StartImport();
                }
            }

            // Attached on every resume and detached in OnPause, so there is one subscription for
            // each period the fragment is visible.
            RegisterViewModel();

            RegisterUIHandler();
        }

        public override void OnPause()
        {
            base.OnPause();

            m_applicationViewModel.SystemUIHandler.LogInfo(
                "GalleryImporterProgressFragment --- OnPause");

            // Handlers are detached before the result is delivered, so no importer event can call
            // DoFinish while subscribers react.
            UnregisterUIHandler();

            UnregisterViewModel();

            if (m_importFinished)
            {
                // DoFinish dismisses the fragment, so this pause is where its stored result
                // reaches ImportFinished subscribers; clearing the flag keeps a later pause from
                // reporting the result again.
                Proxy.DoImportFinished(Activity, m_importSuccess);
                m_importFinished = false;
            }
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnDestroyView()
        {
            // Disposes the wrapper of the bar taken in OnCreateDialog; the progress handler checks
            // for null, so any events after this point skip the bar.
            if (m_progressBar != null)
            {
                m_progressBar.Dispose();
                m_progressBar = null;
            }

            DestroyViewModel();
            base.OnDestroyView();
        }

        private void CreateViewModel()
        {
            RenmevikExpressApplication application =
                (RenmevikExpressApplication) Activity.Application;

            m_applicationViewModel = application.ApplicationController.ApplicationViewModel;
        }

        private void DestroyViewModel()
        {
            m_applicationViewModel = null;
        }

        private void RegisterViewModel()
        {
            if (m_applicationViewModel.MultiVideoImporterViewModel != null)
            {
                m_applicationViewModel.MultiVideoImporterViewModel.Progress +=
                    GalleryMultiImporterViewModel_Progress;
                m_applicationViewModel.MultiVideoImporterViewModel.Failed +=
                    GalleryMultiImporterViewModel_Failed;
                m_applicationViewModel.MultiVideoImporterViewModel.Success +=
                    GalleryMultiImporterViewModel_Success;
                m_applicationViewModel.MultiVideoImporterViewModel.Cancelled +=
                    MultiVideoImporterViewModel_Cancelled;
            }
        }

        private void UnregisterViewModel()
        {
            if (m_applicationViewModel.MultiVideoImporterViewModel != null)
            {
                m_applicationViewModel.MultiVideoImporterViewModel.Progress -=
                    GalleryMultiImporterViewModel_Progress;
                m_applicationViewModel.MultiVideoImporterViewModel.Failed -=
                    GalleryMultiImporterViewModel_Failed;
                m_applicationViewModel.MultiVideoImporterViewModel.Success -=
                    GalleryMultiImporterViewModel_Success;
                m_applicationViewModel.MultiVideoImporterViewModel.Cancelled -=
                    MultiVideoImporterViewModel_Cancelled;
            }
        }

        private void RegisterUIHandler()
        {
            // AlertDialog buttons are only reachable once the dialog is shown, so the button is
            // fetched here rather than in OnCreateDialog.
            m_cancelButton = ((AndroidX.AppCompat.App.AlertDialog) Dialog).GetButton((int) Android.Content.DialogButtonType.Negative);
            if (m_cancelButton != null)
            {
                m_cancelButton.Click += CancelButton_Clicked;
            }
        }

        private void UnregisterUIHandler()
        {
            if (m_cancelButton != null)
            {
                m_cancelButton.Click -= CancelButton_Clicked;
            }

            m_cancelButton = null;
        }

        /// <summary>
        /// Records the result for OnPause and then dismisses; a null toastText, used for
        /// cancellation, shows no toast.
        /// </summary>
        void DoFinish(bool success, string toastText)
        {
            m_importSuccess = success;
            m_importFinished = true;

            if (toastText != null)
                Android.Widget.Toast.MakeText(Activity.ApplicationContext,
                    toastText, Android.Widget.ToastLength.Short).Show();

            Dismiss();
        }

        void GalleryMultiImporterViewModel_Success(object sender, EventArgs e)
        {
            DoFinish(true, EasyCaptureBase.Resources.EasyCaptureStrings.IDS_VIDEO_IMPORTER_SUCCESSES);
        }

        void GalleryMultiImporterViewModel_Failed(object sender, EventArgs e)
        {
            DoFinish(false, EasyCaptureBase.Resources.EasyCaptureStrings.IDS_VIDEO_IMPORTER_FAILED);
        }

        void MultiVideoImporterViewModel_Cancelled(object sender, System.EventArgs e)
        {
            DoFinish(false, null);
        }

        /// <summary>
        /// Reports a failure to subscribers straight away rather than through OnPause.
        /// </summary>
        public override void OnCancel(Android.Content.IDialogInterface dialog)
        {
            base.OnCancel(dialog);

            m_importSuccess = false;
            m_importFinished = true;

            Proxy.DoImportFinished(Activity, false);
        }

        void GalleryMultiImporterViewModel_Progress(object sender,
            MultiVideoImporterProgress e)
        {
            if (Dialog != null)
            {
                // For example, with CurrentContractorNbr 2 and ContractorNbrs 5 the title becomes
                // the importing text followed by "(2/5)".
                Dialog.SetTitle(string.Format("{0} ({1}/{2})",
                    EasyCaptureBase.Resources.EasyCaptureStrings.IDS_VIDEO_IMPORTER_IMPORTING,
                    e.CurrentContractorNbr, e.ContractorNbrs));
            }

            // e.Progress is scaled by the bar's Max: a progress of 0.4 with Max 100 gives 40, and
            // the cast truncates, so 0.999 gives 99.
            if (m_progressBar != null)
                m_progressBar.Progress = (int) (e.Progress * m_progressBar.Max);
        }

        void CancelButton_Clicked(object sender, System.EventArgs e)
        {
            // This only requests cancellation; the dialog closes when the importer raises
            // Cancelled.
            if (m_applicationViewModel.MultiVideoImporterViewModel != null)
            {
                m_applicationViewModel.MultiVideoImporterViewModel.CancelImport();
            }
        }
    }
}
