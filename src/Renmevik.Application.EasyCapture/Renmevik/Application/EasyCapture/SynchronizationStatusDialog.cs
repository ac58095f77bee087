/*
 * Shows how much video is held locally and in cloud collections, and lets the user start a
 * synchronization from the same dialog. OnCreateDialog builds the dialog, wires the status view to
 * the shared SynchronizationScheduler instance, keeps the text views and creates a
 * CloudManagementViewModel from the application's presenter context. OnResume registers the view
 * model, attaches the Synchronize button handler and fills the views through ViewModelToView. The
 * property-change handlers rerun ViewModelToView for selected changes, and OnPause undoes the
 * registration and the handler. OnDestroyView disposes the view model and every kept view.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Common.Statistics;
using Renmevik.Library.Synchronization;
using Renmevik.Library.Publishing;
using Renmevik.Model.Presenter;
using Renmevik.MonoX;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Renmevik.Application.EasyCapture
{
    public partial class SynchronizationStatusDialog : AppCompatDialogFragment
    {
        /// <summary>
        /// Looked up in OnResume rather than in OnCreateDialog, because AlertDialog buttons exist
        /// only after the dialog is shown.
        /// </summary>
        Button m_synchronizeButton;
        SynchronizationStatusView m_synchronizationStatusView;

        /// <summary>
        /// One per dialog, created in OnCreateDialog and disposed in OnDestroyView. ViewModelToView
        /// treats a missing model as zero counts and sizes.
        /// </summary>
        CloudManagementViewModel m_cloudManagementViewModel;

        TextView m_localCollectionTitle;
        TextView m_localVideoCount;
        TextView m_localVideoSize;

        TextView m_synchCollectionTitle;
        TextView m_remoteVideoCount;
        TextView m_offlineVideoCount;
        TextView m_offlineVideoSize;

        public static SynchronizationStatusDialog CreateDialog()
        {
            var dialog = new SynchronizationStatusDialog();
            return dialog;
        }

        protected SynchronizationStatusDialog(IntPtr handle, JniHandleOwnership transfer)  : base(handle, transfer)
        {
        }

        public SynchronizationStatusDialog()
        {
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Dialog result = null;
            using (var builder = new AlertDialog.Builder(Activity, Resource.Style.AppThemeLauncher))
            using (var view = Activity.LayoutInflater.Inflate(Resource.Layout.synchronization_status_layout, null))
            {
                builder.SetTitle(EasyCaptureStrings.IDS_SYNCSTATUS_TITLE);

                m_synchronizationStatusView = view.FindViewById<SynchronizationStatusView>(Resource.Id.synchronizationStatusView);
                if (m_synchronizationStatusView != null)
                {
                    // Hands the status view the scheduler it displays. OnDestroyView sets it back
                    // to null before disposing the view.
                    m_synchronizationStatusView.SynchronizationScheduler = SynchronizationScheduler.Instance;
                }

                // Initialize form controls
                m_localCollectionTitle = view.FindViewById<TextView>(Resource.Id.textView_localH_value);
                if (m_localCollectionTitle != null) m_localCollectionTitle.Text = EasyCaptureStrings.IDS_LOCAL_COLLECTION;
                m_localVideoCount = view.FindViewById<TextView>(Resource.Id.textView_localVideoCount_value);
                m_localVideoSize = view.FindViewById<TextView>(Resource.Id.textView_localTotalVideoSize_value);
                m_synchCollectionTitle = view.FindViewById<TextView>(Resource.Id.textView_remoteH_value);
                m_remoteVideoCount = view.FindViewById<TextView>(Resource.Id.textView_remoteVideoCount_value);
                m_offlineVideoCount = view.FindViewById<TextView>(Resource.Id.textView_offlineVideoCount_value);
                m_offlineVideoSize = view.FindViewById<TextView>(Resource.Id.textView_offlineVideoSize_value);

                builder.SetView(view);

                builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, (sender, e) => { Dialog_CancelButtonClicked(sender, e); });
                // No listener is passed here. OnResume attaches its own Click handler to the
                // button, which replaces the dialog's default button handling, so pressing
                // Synchronize does not close the dialog.
                builder.SetNeutralButton(EasyCaptureStrings.IDS_SYNCHRONIZE, (IDialogInterfaceOnClickListener)null);

                builder.SetCancelable(true);

                result = builder.Create();
            }

            // The view model is created only when a dialog was built, so the later lifecycle
            // methods allow for it being null.
            if(result != null)
            {
                CreateViewModel();
            }

            return result;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Paired with UnregisterViewModel in OnPause, so the model is registered only while
            // the dialog is resumed.
            RegisterViewModel();

            m_synchronizeButton = ((AndroidX.AppCompat.App.AlertDialog)Dialog).GetButton((int)DialogButtonType.Neutral);
            if (m_synchronizeButton != null)
            {
                // Added on each resume and removed on each pause, so repeated pause and resume
                // never stacks duplicate handlers.
                m_synchronizeButton.Click += Dialog_SynchronizeClicked;
            }

            // View form in medium layout so that buttons dont overlap text in the leftova column
            if (ScreenLayout.IsSmallOrNormal(Resources) && m_synchronizeButton != null)
            {
                // The cast requires the button's parent to be a LinearLayout and throws otherwise.
                using (var buttonsLayout = (LinearLayout)m_synchronizeButton.Parent)
                {
                    buttonsLayout.Orientation = Orientation.Vertical;
                    buttonsLayout.SetHorizontalGravity(GravityFlags.Right);
                }
            }

            // Runs last, once the Synchronize button is known, so its enabled state reflects
            // CanSynchronize immediately.
            ViewModelToView();
        }

        public override void OnPause()
        {
            base.OnPause();

            if (m_synchronizeButton != null)
            {
                m_synchronizeButton.Click -= Dialog_SynchronizeClicked;
            }

            UnregisterViewModel();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnDestroyView()
        {
            // The view model goes first, then each text view, then the status view after it is
            // detached from the scheduler, and finally the Synchronize button. Removing the Click
            // handler again has no effect when OnPause already removed it.
            DestroyViewModel();

            if (m_offlineVideoSize != null)
            {
                m_offlineVideoSize.Dispose();
                m_offlineVideoSize = null;
            }

            if (m_offlineVideoCount != null)
            {
                m_offlineVideoCount.Dispose();
                m_offlineVideoCount = null;
            }

            if (m_remoteVideoCount != null)
            {
                m_remoteVideoCount.Dispose();
                m_remoteVideoCount = null;
            }

            if (m_localCollectionTitle != null)
            {
                m_localCollectionTitle.Dispose() ;
                m_localCollectionTitle = null;
            }

            if (m_synchCollectionTitle != null)
            {
                m_synchCollectionTitle.Dispose();
                m_synchCollectionTitle = null;
            }

            if (m_localVideoSize != null)
            {
                m_localVideoSize.Dispose();
                m_localVideoSize = null;
            }

            if (m_localVideoCount != null)
            {
                m_localVideoCount.Dispose();
                m_localVideoCount = null;
            }

            if (m_synchronizationStatusView != null)
            {
                m_synchronizationStatusView.SynchronizationScheduler = null;
                m_synchronizationStatusView.Dispose();
                m_synchronizationStatusView = null;
            }

            if (m_synchronizeButton != null)
            {
                m_synchronizeButton.Click -= Dialog_SynchronizeClicked;
                m_synchronizeButton.Dispose();
                m_synchronizeButton = null;
            }

            base.OnDestroyView();
        }

        void CreateViewModel()
        {
            var applicationViewModel = ((RenmevikExpressApplication)Activity.Application).ApplicationController.ApplicationViewModel;
            m_cloudManagementViewModel = new CloudManagementViewModel();
            m_cloudManagementViewModel.Init(applicationViewModel.PresenterContext);
        }

        void DestroyViewModel()
        {
            if (m_cloudManagementViewModel != null)
            {
                m_cloudManagementViewModel.Dispose();
                m_cloudManagementViewModel = null;
            }
        }

        /// <summary>
        /// Copies scheduler and view-model values into the views, skipping any view the layout did
        /// not provide. Counts use the plural format only above one, so 0 and 1 both use the
        /// single-video format: 0 gives IDS_1_VIDEOFormat(0), while 3 gives IDS_X_VIDEOSFormat(3).
        /// </summary>
        void ViewModelToView()
        {
            if (m_synchronizeButton != null)
            {
                m_synchronizeButton.Enabled = SynchronizationScheduler.Instance.CanSynchronize;
            }

            // Counts and sizes fall back to zero when there is no view model.
            int nvalue = m_cloudManagementViewModel != null ? m_cloudManagementViewModel.MatchesInLocalLibraryCount : 0;
            // Set videocount only if the list is already retrieved (otherwise the value is zero and confusing)
            if (m_localVideoCount != null && m_cloudManagementViewModel.MatchListIsRetrieved)
                m_localVideoCount.Text = nvalue > 1 ? EasyCaptureStrings.IDS_X_VIDEOSFormat(nvalue) : EasyCaptureStrings.IDS_1_VIDEOFormat(nvalue);

            // Set size only if the list is already retrieved (otherwise the value is zero and confusing)
            double bvalue = m_cloudManagementViewModel != null ? m_cloudManagementViewModel.SizeOfMatchesInLocalLibrary : 0.0f;
            if (m_localVideoSize != null && m_cloudManagementViewModel.MatchListIsRetrieved)
                m_localVideoSize.Text = DataFormatter.FormatByteSize(bvalue);

            nvalue = m_cloudManagementViewModel != null ? m_cloudManagementViewModel.SynchronizedCollectionCount : 0;
            // Unlike the video counts and sizes, the collection title is written even before the
            // match list has been retrieved. It uses the same rule: 0 or 1 picks the singular
            // collection format.
            if (m_synchCollectionTitle != null)
                m_synchCollectionTitle.Text = nvalue > 1 ? EasyCaptureStrings.IDS_CLOUD_COLLECTIONSFormat(nvalue) : EasyCaptureStrings.IDS_CLOUD_COLLECTIONFormat(nvalue);

            nvalue = m_cloudManagementViewModel != null ? m_cloudManagementViewModel.SynchronizedMatchesOnLineCount : 0;
            // Set videocount only if the list is already retrieved (otherwise the value is zero and confusing)
            if (m_remoteVideoCount != null && m_cloudManagementViewModel.MatchListIsRetrieved)
                m_remoteVideoCount.Text = nvalue > 1 ? EasyCaptureStrings.IDS_X_VIDEOSFormat(nvalue) : EasyCaptureStrings.IDS_1_VIDEOFormat(nvalue);

            nvalue = m_cloudManagementViewModel != null ? m_cloudManagementViewModel.SynchronizedMatchesOffLineCount : 0;
            // Set videocount only if the list is already retrieved (otherwise the value is zero and confusing)
            if (m_offlineVideoCount != null && m_cloudManagementViewModel.MatchListIsRetrieved)
                m_offlineVideoCount.Text = nvalue > 1 ? EasyCaptureStrings.IDS_X_VIDEOSFormat(nvalue) : EasyCaptureStrings.IDS_1_VIDEOFormat(nvalue);

            // Set size only if the list is already retrieved (otherwise the value is zero and confusing)
            bvalue = m_cloudManagementViewModel != null ? m_cloudManagementViewModel.SizeOfSynchronizedMatchesOffLine : 0.0f;
            if (m_offlineVideoSize != null && m_cloudManagementViewModel.MatchListIsRetrieved)
                m_offlineVideoSize.Text = DataFormatter.FormatByteSize(bvalue);
        }

        // NeutralButton is the synchronize button (cf. OnCreateDialog)
        void Dialog_SynchronizeClicked(object sender, EventArgs e)
        {
            // Checked again at click time, since the button's enabled state is refreshed only when
            // ViewModelToView runs.
            if (SynchronizationScheduler.Instance.CanSynchronize)
            {
                // The statistics event is sent before the synchronization is requested, so it
                // records requests rather than finished runs.
                var sEventCategory = StatisticsTrackingEventCategory.Synchronization.ToString();
                var sEventAction = StatisticsTrackingEventAction.Synchronization_Click.ToString();
                var sEventLabel = StatisticsTrackingEventLabel.Synchronization_Click_Requested.ToString();
                ((RenmevikExpressApplication)Activity.Application).SendGoogleAnalyticsEvent(sEventCategory, sEventAction, sEventLabel);

                SynchronizationScheduler.Instance.Synchronize();
            }
        }

        /// <summary>
        /// Left empty; closing after Cancel comes from the AlertDialog's own button handling.
        /// </summary>
        void Dialog_CancelButtonClicked(object sender, DialogClickEventArgs e)
        {
        }

        /// <summary>
        /// Reacts only to CanSynchronize; other scheduler property changes leave the dialog as it
        /// is. When it runs, ViewModelToView rewrites every field, not just the button.
        /// </summary>
        void SynchronizationScheduler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(BindableObject.IsProperty(sender, e, nameof(SynchronizationScheduler.CanSynchronize)))
            {
                ViewModelToView();
            }
        }

        /// <summary>
        /// Redraws only for the local-library count or the collection count. Changes to other
        /// properties, such as MatchListIsRetrieved or the sizes, trigger no redraw here.
        /// </summary>
        void CloudManagementViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, nameof(CloudManagementViewModel.MatchesInLocalLibraryCount))
                || BindableObject.IsProperty(sender, e, nameof(CloudManagementViewModel.SynchronizedCollectionCount)))
            {
                ViewModelToView();
            }
        }
    }
    
}
