/*
 * Drives a bar of three buttons (start/stop, pause/resume and discard) from a screen recorder view
 * model. Assigning ScreenViewModel subscribes to its PropertyChanged, and changes to State or
 * CanToggleRecord redraw icons, visibility and enabled state. Click handlers only call the view
 * model and never touch the buttons, so every visual change comes back through those
 * notifications. The owner must attach clicks with RegisterUIEventListeners and detach them with
 * UnRegisterUIEventListeners. Starting a recording first checks the audio permission, and
 * discarding pauses an active recording while a yes/no dialog is open.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Provider;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Tagger;
using Java.IO;
using Renmevik.Application.EasyCaptureBase.Resources;

namespace Renmevik.Application.EasyCapture.Tagger
{
    public class ScreenRecorderBar : LinearLayout
    {
        /// <summary>
        /// Permission to record audio requested by the app.
        /// </summary>
        public const int CAPTURE_AUDIO_REQUEST_PERMISSION = 147;



        /// <summary>
        /// Record button.
        /// </summary>
        private ImageButton m_startStopRecordingButton;

        /// <summary>
        /// Pause, etc
        /// </summary>
        private ImageButton m_pauseResumeRecordingButton;

        /// <summary>
        /// Discard, etc
        /// </summary>
        private ImageButton m_discardRecordingButton;



        /// <summary>
        /// The constructor's context, kept for the discard dialog builder; the rest of the class
        /// uses the view's own Context.
        /// </summary>
        private Android.Content.Context context;

        /// <summary>
        /// A reference to dialog box window so that we can dismiss the dialog box if we need to.
        /// </summary>
        private AlertDialog m_confirmDialogBox;

        /// <summary>
        /// Provides common screen recording functionalities.
        /// </summary>
        private Renmevik.ViewModel.Media.IScreenRecorderViewModel m_screenRecorderViewModel;

        /// <summary>
        /// <see cref="IScreenRecorderViewModel"/>
        /// Setting this to a non-null value will update the UI.
        /// </summary>
        public Renmevik.ViewModel.Media.IScreenRecorderViewModel ScreenViewModel
        {
            get => m_screenRecorderViewModel;
            set
            {
                // Detach from the previous view model first so it can no longer redraw this bar
                // after being replaced.
                if (m_screenRecorderViewModel != null)
                    m_screenRecorderViewModel.PropertyChanged -= ScreenRecorderViewModel_PropertyChanged;

                m_screenRecorderViewModel = value;

                if (m_screenRecorderViewModel != null)
                    m_screenRecorderViewModel.PropertyChanged += ScreenRecorderViewModel_PropertyChanged;

                // Refreshes the icons at once from the new State; with null, the buttons keep
                // whatever they last showed.
                ViewModelToView();
            }
        }


        public ScreenRecorderBar(Context context) : base(context) { Initialize(context); }

        public ScreenRecorderBar(Context context, IAttributeSet attrs) : base(context, attrs) { Initialize(context); }

        /// <summary>
        /// Inflates the ScreenRecordUI layout with this bar as root and looks up the three buttons;
        /// if inflation returns null the fields stay null.
        /// </summary>
        protected void Initialize(Context context)
        {
            this.context = context;

            using (var layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService))
            {
                //Inflate the screen recording ui bar from the layout file
                var view = layoutInflater.Inflate(Resource.Layout.ScreenRecordUI, this);
                if (null != view)
                {
                    m_startStopRecordingButton = view.FindViewById<ImageButton>(Resource.Id.screen_recorder_start_stop_button);
                    m_pauseResumeRecordingButton = view.FindViewById<ImageButton>(Resource.Id.screen_recorder_pause_button);
                    m_discardRecordingButton = view.FindViewById<ImageButton>(Resource.Id.screen_recorder_cancel_button);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes from the view model on both disposal paths, then disposes the buttons
            // and nulls them so later Register/UnRegister calls skip them.
            if (m_screenRecorderViewModel != null) { m_screenRecorderViewModel.PropertyChanged -= ScreenRecorderViewModel_PropertyChanged; }
            if (m_startStopRecordingButton != null) { m_startStopRecordingButton.Dispose(); m_startStopRecordingButton = null; }
            if (m_pauseResumeRecordingButton != null) { m_pauseResumeRecordingButton.Dispose(); m_pauseResumeRecordingButton = null; }
            if (m_discardRecordingButton != null) { m_discardRecordingButton.Dispose(); m_discardRecordingButton = null; }

            base.Dispose(disposing);
        }

        private void ViewModelToView()
        {
            if (m_screenRecorderViewModel == null)
                return;

            UpdateRecordState();
        }

        /// <summary>
        /// Each call adds another handler to each button, so calling it twice without
        /// UnRegisterUIEventListeners in between makes one click run twice.
        /// </summary>
        public void RegisterUIEventListeners()
        {
            if (m_startStopRecordingButton != null) { m_startStopRecordingButton.Click += OnRecordButtonClick; }
            if (m_pauseResumeRecordingButton != null) { m_pauseResumeRecordingButton.Click += OnPauseButtonClicked; }
            if (m_discardRecordingButton != null) { m_discardRecordingButton.Click += OnTrashButtonClicked; }
        }

        public void UnRegisterUIEventListeners()
        {
            if (m_startStopRecordingButton != null) { m_startStopRecordingButton.Click -= OnRecordButtonClick; }
            if (m_pauseResumeRecordingButton != null) { m_pauseResumeRecordingButton.Click -= OnPauseButtonClicked; }
            if (m_discardRecordingButton != null) { m_discardRecordingButton.Click -= OnTrashButtonClicked; }
        }

        /// <summary>
        /// Maps the recorder state to the buttons. Recording shows the active record icon with
        /// pause and discard visible. Paused swaps the pause icon for resume and leaves the record
        /// icon as it was. Any other state restores the plain record icon and hides pause and
        /// discard.
        /// </summary>
        private void UpdateRecordState()
        {
            if (m_screenRecorderViewModel == null) return;

            if (m_screenRecorderViewModel.State == RecorderState.Recording)
            {
                //play state
                m_startStopRecordingButton.SetImageDrawable(UIHelper.GetDrawable(Context, Resource.Drawable.recordactive));
                m_discardRecordingButton.Visibility = ViewStates.Visible;
                m_pauseResumeRecordingButton.Visibility = ViewStates.Visible;
                m_pauseResumeRecordingButton.SetImageDrawable(UIHelper.GetDrawable(Context, Resource.Drawable.pauserecording));
            }
            else if (m_screenRecorderViewModel.State == RecorderState.Paused)
            {
                //pause state
                m_pauseResumeRecordingButton.Visibility = ViewStates.Visible;
                m_discardRecordingButton.Visibility = ViewStates.Visible;
                m_pauseResumeRecordingButton.SetImageDrawable(UIHelper.GetDrawable(Context, Resource.Drawable.resumerecording));
            }
            else
            {
                //stop state
                m_startStopRecordingButton.SetImageDrawable(UIHelper.GetDrawable(Context, Resource.Drawable.record)); //should be the default image when not recording
                // Invisible rather than Gone, so the layout keeps space for these buttons.
                m_pauseResumeRecordingButton.Visibility = ViewStates.Invisible;
                m_discardRecordingButton.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// The two properties are handled separately. A CanToggleRecord change only enables or
        /// disables the record button, for example false gives Enabled false and Alpha 0.3. A State
        /// change redraws through UpdateRecordState, and other names are ignored. ViewModelToView
        /// does not apply CanToggleRecord, so the enabled state follows it only after a change is
        /// raised.
        /// </summary>
        private void ScreenRecorderViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_screenRecorderViewModel == null) return;

            if (BindableObject.IsProperty(sender, e, nameof(m_screenRecorderViewModel.CanToggleRecord)))
            {
                m_startStopRecordingButton.Enabled = m_screenRecorderViewModel.CanToggleRecord;
                m_startStopRecordingButton.Alpha = m_screenRecorderViewModel.CanToggleRecord ? 1.0f : 0.3f;
            }
            else if (BindableObject.IsProperty(sender, e, nameof(m_screenRecorderViewModel.State)))
            {
                UpdateRecordState();
            }
        }

        private void OnTrashButtonClicked(Object sender, EventArgs e)
        {
            if( m_screenRecorderViewModel == null ) return;

            // Remembers whether this click did the pausing, so only a recording paused here is
            // resumed if the user answers No.
            bool shouldResumeOnCancel = false;

            // pause the recording without waiting to finish stop when clicking on trash button 
            // and prompting confirmation dialog (when the recording is not already paused)
            if (m_screenRecorderViewModel.State == RecorderState.Recording)
            {
                shouldResumeOnCancel = true;
                m_screenRecorderViewModel.Pause();
            }

            // create confirmation dialog
            AlertDialog.Builder dialogBuilder = new AlertDialog.Builder(context);
            dialogBuilder.SetTitle("");
            dialogBuilder.SetMessage(EasyCaptureStrings.IDS_ANALYSIS_CONFIRM_DISCARD);
            // Back or tapping outside closes the dialog without running either button handler, so
            // a recording paused above stays paused.
            dialogBuilder.SetCancelable(true);
            dialogBuilder.SetPositiveButton(EasyCaptureStrings.IDS_YES, OnConfirmPositive);
            dialogBuilder.SetNegativeButton(EasyCaptureStrings.IDS_NO, (object a, DialogClickEventArgs args) =>
            {
                if (shouldResumeOnCancel)
                {
                    m_screenRecorderViewModel.Resume();
                }
            });

            // keep a reference to alert dialog to dismiss it if required
            m_confirmDialogBox = dialogBuilder.Create();
            m_confirmDialogBox.Show();
        }

        /// <summary>
        /// Runs when the user confirms the discard and stops the recording through the view model,
        /// passing false.
        /// </summary>
        private async void OnConfirmPositive(Object sender, DialogClickEventArgs e)
        {
            await m_screenRecorderViewModel.StopRecordAsync(false);
        }

        /// <summary>
        /// Leaves pause/resume to the view model; the icon swap arrives through the State change
        /// notification.
        /// </summary>
        private void OnPauseButtonClicked(object sender, EventArgs e)
        {
            if (m_screenRecorderViewModel == null) return;

            m_screenRecorderViewModel.TogglePause();
        }

        /// <summary>
        /// Does nothing when the view model refuses a toggle. When audio permission is missing, the
        /// check below starts the system request and this click ends without waiting, so the user
        /// has to tap again after granting.
        /// </summary>
        private async void OnRecordButtonClick(object sender, EventArgs e)
        {
            if (m_screenRecorderViewModel == null || !m_screenRecorderViewModel.CanToggleRecord) return;

            var hasRecordingPermissions = IsRecordAudioPermissionGranted();

            if (hasRecordingPermissions)
            {
                ViewModelBase.SystemUIHandlerStatic.LogInfo("~~~~ RecordAudio permission already granted");
                await m_screenRecorderViewModel.ToggleRecordAsync();
            }
        }

        /// <summary>
        /// Returns the current grant state. When it is not granted, it also has the hosting
        /// activity request RecordAudio with CAPTURE_AUDIO_REQUEST_PERMISSION as the request code,
        /// which Android hands back to that activity's permission result callback. The view's
        /// Context must be an AppCompatActivity for this.
        /// </summary>
        private bool IsRecordAudioPermissionGranted()
        {
            // Check if the required permission to record is granted
            bool isPermissionGranted = AndroidX.Core.Content.ContextCompat.CheckSelfPermission(this.Context, Android.Manifest.Permission.RecordAudio) == Permission.Granted;

            if (!isPermissionGranted)
            {
                ViewModelBase.SystemUIHandlerStatic.LogInfo("~~~~ Ask the Camera permission to the user");

                (this.Context as AppCompatActivity).RequestPermissions(
                        new[] { Android.Manifest.Permission.RecordAudio },
                        CAPTURE_AUDIO_REQUEST_PERMISSION);
            }

            return isPermissionGranted;
        }

        /// <summary>
        /// The owning view can call this function to enable and disable this button when it is inappropriate to allow recording.
        /// </summary>
        public void EnableRecordingButton()
        {
            // Sets the same Enabled and Alpha values as a CanToggleRecord change does, so the next
            // such notification overrides what this method set.
            m_startStopRecordingButton.Enabled = true;
            m_startStopRecordingButton.Alpha = 1.0f;
        }

        /// <summary>
        /// The owning view can call this function to enable and disable this button when it is inappropriate to allow recording.
        /// </summary>
        public void DisableRecordingButton()
        {
            m_startStopRecordingButton.Enabled = false;
            m_startStopRecordingButton.Alpha = 0.3f;
        }
    }
}
