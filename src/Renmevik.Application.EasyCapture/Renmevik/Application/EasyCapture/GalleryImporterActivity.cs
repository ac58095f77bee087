/*
 * Hosts a screen that accepts an mp4 video through a content URI, plays it, and lets the user drag
 * two arrows to pick the cue-in and cue-out of the part to convert into a DCP. OnCreate builds the
 * trimmer views, then OpenClipToImport resolves the media path and CreateAndActivateViewModel
 * creates the view model, binds the player view and subscribes to its events. Arrow drags arrive
 * through OnTouchEvent and are turned into pixel offsets along the usable track width
 * (m_seekWidth), then into fractions of the video duration that are written to CueIn and CueOut.
 * The seek bar and the player position update each other, and the duration label is refreshed
 * after each change. Import_Click starts the conversion, and the Finished, Failed or Canceled
 * event sets the activity result and finishes; OnPause and OnResume save and restore the cues and
 * position, and OnDestroy detaches every handler before disposing.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using AndroidX.AppCompat.App;
using System.Diagnostics;


using Renmevik.Common;
using Renmevik.Common.Statistics;
using Renmevik.Component.Media;
using Renmevik.Component.ReporterLib;
using Renmevik.Library.Base;
using Renmevik.Library.Synchronization;
using Renmevik.Model.LocalPresenter;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.MonoX;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Tagger;
using Renmevik.Application.EasyCaptureBase.Resources;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Declaring orientation and screen-size changes means rotation calls OnConfigurationChanged
    /// instead of recreating the activity, so the view model and cues survive. The filter matches
    /// ACTION_VIEW on content-scheme mp4 data from any host, and Exported lets other apps start it.
    /// </summary>
    [Activity(Name = "com.renmevik.android.GalleryImporterActivity", Label = "@string/ApplicationName", Theme = "@style/RenmevikExpressTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Exported = true, ResizeableActivity = true)]
    [IntentFilter(new string[] { Intent.ActionView }, DataScheme = "content", DataHost = "*", DataMimeType = "video/mp4",
                  Categories = new string[] { Intent.CategoryDefault, Intent.CategoryBrowsable })]
    public class GalleryImporterActivity : AppCompatActivity, ViewTreeObserver.IOnGlobalLayoutListener
    {
        // The view model used to isolate UI from business logic
        private IVideoImporterViewModel m_videoImporterViewModel;

        // File path of the current video to be converted into a DCP
        private string m_clipToImportFilePath;

        // View to display video
        private ImporterCompositionView m_importerCompositionView;

        // Its progress runs from 0 to SEEKBAR_RANGE and stands for the playback position as a
        // fraction of the video duration.
        private SeekBar m_seek;
        // The play and pause buttons share one click handler; only one of them is visible at a
        // time, switched when IsPlaying changes.
        private ImageButton m_play;
        private ImageButton m_pause;
        private ImageButton m_import;
        // Shows the position measured from cue-in, over the length from cue-in to cue-out.
        private TextView m_videoDuration;

        // Shows progress to the user that the conversion to DCP is ongoing.
        private View m_importingOverlay;
        // Hidden until Import_Click; its value follows the view model's ConversionProgress.
        private ProgressBar m_importProgressBar;

        // To set CueIn and CueOut
        const int SEEKBAR_RANGE = 1000;
        // m_moved holds the arrow being dragged. It is set on touch Down and cleared on Up.
        private ImageView m_inArrow, m_outArrow, m_moved;
        // Translucent strips that cover the trimmed-off area left of the in arrow and right of the
        // out arrow.
        private View m_inWall, m_outWall;
        // Frame that holds the arrows and walls, which are created in code rather than inflated.
        private FrameLayout m_layout1;
        // Pixel geometry of the trimmer. m_seekWidth is the track width left between the two
        // arrows. For example, with a 1080 px frame and every 24dp value converting to 72 px, it
        // is 1080 - 72 - 72 - 72 - 72 = 792.
        private int m_inArrowLeftMargin, m_inArrowWidth, m_outArrowWidth, m_outArrowRightMargin, m_seekWidth;

        // view states
        long m_oldCueIn = -1, m_oldCueOut = -1, m_oldPosition = -1;

        // Makes the import button work only once. Nothing in this class sets it back to false, so
        // a second import needs a new activity.
        bool m_importButtonClickedAlready = false;

        // Parameterless constructor that Android uses when it launches the activity.
        public GalleryImporterActivity()
        {
        }

        // Constructor that the Xamarin runtime uses to wrap an existing Java instance through its
        // JNI handle.
        protected GalleryImporterActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Runs after a layout pass, when m_layout1.Width is known, and moves the out arrow and out
        // wall to the right edge. With a 1080 px frame and 72 px arrow and margin, both get
        // LeftMargin 936, and the wall is 144 px wide. It then derives m_seekWidth from the same
        // width.
        public void OnGlobalLayout()
        {
            if (m_outArrow != null && m_layout1 != null)
            {
                (m_outArrow.LayoutParameters as FrameLayout.LayoutParams).LeftMargin = m_layout1.Width - m_outArrowWidth - m_outArrowRightMargin;
                FrameLayout.LayoutParams lp = m_outWall.LayoutParameters as FrameLayout.LayoutParams;
                lp.LeftMargin = m_layout1.Width - m_outArrowWidth - m_outArrowRightMargin;
                lp.Width = m_outArrowWidth + m_outArrowRightMargin;

                InitSeekWidth(m_layout1.Width);

                // The listener removes itself, so later layout passes, such as those caused by
                // dragging the arrows, do not snap the out arrow back to the right edge. After
                // that, OnConfigurationChanged does the repositioning.
                m_outArrow.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            }
        }

        // Initialize must run after SetContentView because it looks up views from that layout. The
        // clip is opened last because the view model needs the composition view and the seek bar
        // listeners.
        override protected void OnCreate(Bundle savedInstanceState)
        {
            ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.SystemUIHandler.LogInfo("GalleryImporterActivity --- OnCreate");

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Importer_Screen);

            Initialize();

            // find the file from the import request intent
            Intent intent = this.Intent;
            // When the activity is started without data, no view model is created, so the player
            // handlers do nothing and Back uses the default behaviour.
            if (intent != null && intent.Data != null)
            {
                OpenClipToImport(intent.Data);
            }
        }

        // Init the UI elements
        private void Initialize()
        {
            m_layout1 = FindViewById<FrameLayout>(Resource.Id.videoImporter_videoTrimmerLayout);
            // If the trimmer frame is missing, no arrows or walls are created, and the
            // arrow-related fields stay null.
            if (m_layout1 != null)
            {
                m_inArrow = new ImageView(this);
                m_inArrow.Id = View.GenerateViewId();
                m_inArrow.SetImageResource(Resource.Drawable.arrow_left);
                // All trimmer sizes are 24dp converted to pixels for this device's density.
                m_inArrowWidth = PixelConversion.DPToPixel(24, this);
                var layoutParams3 = new FrameLayout.LayoutParams(m_inArrowWidth, PixelConversion.DPToPixel(24, this));
                // This margin is the smallest left position the in arrow can have. SetCueIn clamps
                // to it, and it marks where the track starts.
                layoutParams3.LeftMargin = m_inArrowLeftMargin = PixelConversion.DPToPixel(24, this);
                m_layout1.AddView(m_inArrow, layoutParams3);

                m_outArrow = new ImageView(this);
                m_outArrow.Id = View.GenerateViewId();// convenient to DPToPixel for FrameLayout.Parameters, so temporarily LeftMargin is the arrow width
                m_outArrow.SetImageResource(Resource.Drawable.arrow_right);
                m_outArrowWidth = PixelConversion.DPToPixel(24, this);
                var layoutParams4 = new FrameLayout.LayoutParams(m_outArrowWidth, PixelConversion.DPToPixel(24, this));
                // A negative margin keeps the out arrow off screen until OnGlobalLayout knows the
                // frame width and moves it to the right edge.
                layoutParams4.LeftMargin = -PixelConversion.DPToPixel(24, this);
                m_outArrowRightMargin = PixelConversion.DPToPixel(24, this);
                m_layout1.AddView(m_outArrow, layoutParams4);


                m_inWall = new View(this);
                // Alpha 102 of 255 gives white at about 40% opacity.
                m_inWall.SetBackgroundColor(new Android.Graphics.Color(255, 255, 255, 102));
                var layoutParams5 = new RelativeLayout.LayoutParams(0, PixelConversion.DPToPixel(24, this));
                // The in wall starts out covering the left margin and the in arrow, which is
                // everything before the track start.
                layoutParams5.Width = m_inArrowLeftMargin + m_inArrowWidth;
                m_layout1.AddView(m_inWall, layoutParams5);

                m_outWall = new View(this);
                m_outWall.SetBackgroundColor(new Android.Graphics.Color(255, 255, 255, 102));
                var layoutParams6 = new RelativeLayout.LayoutParams(0, PixelConversion.DPToPixel(24, this));
                // Like the out arrow, the out wall starts off screen. OnGlobalLayout then sets its
                // margin and width.
                layoutParams6.LeftMargin = -PixelConversion.DPToPixel(24, this);
                m_layout1.AddView(m_outWall, layoutParams6);

                // The walls were added after the arrows, so the arrows are brought forward to stay
                // visible on top of them.
                m_inArrow.BringToFront();
                m_outArrow.BringToFront();

                // Registered on the out arrow's observer; OnGlobalLayout removes it again from the
                // same observer.
                m_outArrow.ViewTreeObserver.AddOnGlobalLayoutListener(this);
            }


            m_seek = FindViewById<SeekBar>(Resource.Id.videoImporter_seekerBar);
            if (m_seek != null)
            {
                // A range of 1000 gives 0.1% steps of the duration. For example, progress 250
                // means a quarter of the video.
                m_seek.Max = SEEKBAR_RANGE;
                // Seek_ProgressChanged moves the player only for user drags. Programmatic changes
                // just refresh the label.
                m_seek.ProgressChanged += Seek_ProgressChanged;
            }

            m_play = FindViewById<ImageButton>(Resource.Id.videoImporter_playButton);
            if (m_play != null)
            {
                // Tints the icon with the indicator colour, and the pause and import buttons get
                // the same tint.
                m_play.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(UIHelper.GetColor(m_play.Context, Resource.Color.ActivityIndicatorColor), Android.Graphics.PorterDuff.Mode.SrcAtop));
                m_play.Click += PlayPause_Click;

            }

            m_pause = FindViewById<ImageButton>(Resource.Id.videoImporter_pauseButton);
            if (m_pause != null)
            {
                m_pause.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(UIHelper.GetColor(m_pause.Context, Resource.Color.ActivityIndicatorColor), Android.Graphics.PorterDuff.Mode.SrcAtop));
                m_pause.Click += PlayPause_Click;
            }

            m_import = FindViewById<ImageButton>(Resource.Id.videoImporter_importButton);
            if (m_import != null)
            {
                m_import.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(UIHelper.GetColor(m_import.Context, Resource.Color.ActivityIndicatorColor), Android.Graphics.PorterDuff.Mode.SrcAtop));
                m_import.Click += Import_Click;
            }

            m_videoDuration = FindViewById<TextView>(Resource.Id.videoImporter_timerLabel);

            // The overlay and progress bar start hidden and are shown together by Import_Click.
            m_importingOverlay = FindViewById<View>(Resource.Id.videoimporter_importingOverlay);
            if (m_importingOverlay != null)
            {
                m_importingOverlay.Visibility = ViewStates.Gone;
            }

            m_importProgressBar = FindViewById<ProgressBar>(Resource.Id.videoimporter_import_progress);
            if (m_importProgressBar != null)
            {
                m_importProgressBar.Visibility = ViewStates.Gone;
            }
        }

        // Reached only by touches that no child view consumed. Down picks the arrow under the
        // finger, Move drags it through SetCueIn or SetCueOut, and Up releases it.
        public override bool OnTouchEvent(MotionEvent e)
        {
            System.Console.WriteLine("MotionEvent {0} {1} {2}", e.GetX(), e.GetY(), e.Action);
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // The hit test gets a 6dp extra so the small 24dp arrows are easier to grab.
                    bool IsInInArrow = UIHelper.IsPointInsideViewExt(e.GetX(), e.GetY(), m_inArrow, PixelConversion.DPToPixel(6, this));
                    System.Console.WriteLine("Is in InArrow {0} ", IsInInArrow);

                    bool IsInOutArrow = UIHelper.IsPointInsideViewExt(e.GetX(), e.GetY(), m_outArrow, PixelConversion.DPToPixel(6, this));
                    System.Console.WriteLine("Is in OutArrow {0} ", IsInOutArrow);

                    // When both arrows are hit, the in arrow wins. A Down elsewhere leaves m_moved
                    // unchanged.
                    if (IsInInArrow)
                    {
                        m_moved = m_inArrow;
                    }
                    else if (IsInOutArrow)
                    {
                        m_moved = m_outArrow;
                    }
                    // else  arrows should stay
                    break;
                case MotionEventActions.Up:
                    m_moved = null;
                    break;
                // Only the horizontal coordinate is used; vertical movement during a drag is
                // ignored.
                case MotionEventActions.Move:
                    if (m_moved != null)
                    {
                        if (m_moved == m_inArrow)
                        {
                            SetCueIn(e.GetX());
                        }
                        else
                        {
                            SetCueOut(e.GetX());
                        }
                    }
                    break;
            }

            // The base result is returned, so dragging does not itself report the event as
            // handled.
            return base.OnTouchEvent(e);
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        // Reactivates the view model paused in OnPause. Once a pause has happened, it restores the
        // saved cues and position.
        protected override void OnResume()
        {
            base.OnResume();

            if (m_videoImporterViewModel != null)
            {
                m_videoImporterViewModel.Activate(true);

                // m_oldCueIn starts at -1 and is set only by OnPause, so the first resume after
                // OnCreate skips the restore.
                if (m_oldCueIn >= 0)
                {
                    m_videoImporterViewModel.CueIn = m_oldCueIn;
                    m_videoImporterViewModel.CueOut = m_oldCueOut;

                    // SetPositionPlayMode.None is passed, while seek bar drags pass KeepPlayState.
                    m_videoImporterViewModel.VideoPlayerViewModel.SetVideoPosition(m_oldPosition, SetPositionPlayMode.None);
                }
            }

            // The viewport update is posted through the dispatcher and runs after OnResume
            // returns.
            ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
            {
                if (m_importerCompositionView != null)
                {
                    m_importerCompositionView.UpdateViewPort();
                }
                return;
            });
        }

        // Saves the cues and playback position for OnResume, then pauses playback and deactivates
        // the view model.
        protected override void OnPause()
        {
            base.OnPause();

            // store values for latter resume
            if (m_videoImporterViewModel != null)
            {
                m_oldCueIn = m_videoImporterViewModel.CueIn;
                m_oldCueOut = m_videoImporterViewModel.CueOut;
                m_oldPosition = m_videoImporterViewModel.VideoPlayerViewModel.VideoPosition;

                m_videoImporterViewModel.VideoPlayerViewModel.Pause();
                m_videoImporterViewModel.Activate(false);
            }
        }

        /// <summary>
        /// Cancel the import 
        /// </summary>
        public override void OnBackPressed()
        {
            // With a view model, Back only asks it to cancel. The activity finishes later, when
            // HandleImportCanceled receives the Canceled event. Without one, the default Back
            // handling finishes the activity.
            if (m_videoImporterViewModel != null)
            {
                m_videoImporterViewModel.Cancel();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        // Tears down in a fixed order. It detaches the player listener and closes its document,
        // unbinds the composition view, unsubscribes all view model events, and disposes the view
        // model. Only then are the views themselves released.
        protected override void OnDestroy()
        {
            base.OnDestroy();

            // VideoPlayerComponent is released with ViewModel
            if (m_videoImporterViewModel != null)
            {
                if (m_videoImporterViewModel.VideoPlayerViewModel != null)
                {
                    m_videoImporterViewModel.VideoPlayerViewModel.PropertyChanged -= VideoPlayerViewModel_PropertyChanged;
                    m_videoImporterViewModel.VideoPlayerViewModel.CloseDocument();
                }

                if (m_importerCompositionView != null)
                {
                    // Unbinds the view from the player view model before that view model is
                    // disposed with its owner.
                    m_importerCompositionView.VideoPlayerViewModel = null;
                }

                // These four unsubscriptions mirror the four subscriptions in
                // CreateAndActivateViewModel.
                m_videoImporterViewModel.Canceled -= HandleImportCanceled;
                m_videoImporterViewModel.Finished -= HandleImportFinished;
                m_videoImporterViewModel.Failed -= HandleImportFailed;
                m_videoImporterViewModel.PropertyChanged -= VideoImporterViewModel_PropertyChanged;

                m_videoImporterViewModel.Dispose();
                m_videoImporterViewModel = null;
            }

            if (m_importerCompositionView != null)
            {
                // Undoes the RegisterUIEventHandlers(true) call made when the view model was
                // created.
                m_importerCompositionView.RegisterUIEventHandlers(false);
                m_importerCompositionView.Dispose();
                m_importerCompositionView = null;
            }

            if (m_seek != null)
            {
                // Each widget's event handler is removed before its managed wrapper is disposed
                // and the field cleared. The later blocks repeat this for the remaining views.
                m_seek.ProgressChanged -= Seek_ProgressChanged;
                m_seek.Dispose();
                m_seek = null;
            }

            if (m_play != null)
            {
                m_play.Click -= PlayPause_Click;
                m_play.Dispose();
                m_play = null;
            }

            if (m_pause != null)
            {
                m_pause.Click -= PlayPause_Click;
                m_pause.Dispose();
                m_pause = null;
            }

            if (m_import != null)
            {
                m_import.Click -= Import_Click;
                m_import.Dispose();
                m_import = null;
            }

            if (m_videoDuration != null)
            {
                m_videoDuration.Dispose();
                m_videoDuration = null;
            }

            if (m_importingOverlay != null)
            {
                m_importingOverlay.Dispose();
                m_importingOverlay = null;
            }

            if (m_importProgressBar != null)
            {
                m_importProgressBar.Dispose();
                m_importProgressBar = null;
            }

            if (m_inArrow != null)
            {
                m_inArrow.Dispose();
                m_inArrow = null;
            }

            if (m_outArrow != null)
            {
                m_outArrow.Dispose();
                m_outArrow = null;
            }

            if (m_inWall != null)
            {
                m_inWall.Dispose();
                m_inWall = null;
            }

            if (m_outWall != null)
            {
                m_outWall.Dispose();
                m_outWall = null;
            }

            if (m_layout1 != null)
            {
                m_layout1.Dispose();
                m_layout1 = null;
            }
        }

        // The new screen width in dp is converted to pixels and used as the frame width, which
        // treats the trimmer as spanning the whole screen. The arrows and walls are then placed
        // again from the stored cue values.
        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            int newLayoutWidth = PixelConversion.DPToPixel(newConfig.ScreenWidthDp, this);

            InitSeekWidth(newLayoutWidth);

            SetCueInToLeftMargin();
            SetCueOutToLeftMargin();
        }

        // The usable track width is the frame width minus the left margin, both arrow widths and
        // the right margin. The in arrow width stands in for the out arrow width because both are
        // 24dp.
        private void InitSeekWidth(int newLayoutWidth)
        {
            m_seekWidth = newLayoutWidth - m_inArrowLeftMargin - m_inArrowWidth - m_inArrowWidth - m_outArrowRightMargin; // m_inArrowWidth means m_outArrowWidth;
        }

        // Gives the presenter item collection of the local browsing view model, or null when any
        // link in the application chain is null or the browser is not a LocalBrowsingViewModel. It
        // is evaluated again on every access.
        public IPresenterItemCollection DestinationCollection
        {
            get
            {
                if (((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel != null &&
                    ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel != null &&
                    ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel != null)
                {
                    Renmevik.ViewModel.Organizer.LocalBrowsingViewModel localBrowsingViewModel = ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel as Renmevik.ViewModel.Organizer.LocalBrowsingViewModel;

                    if (localBrowsingViewModel != null)
                    {
                        return localBrowsingViewModel.PresenterItemCollection;
                    }
                }

                return null;
            }
        }

        // User cancels the process after asking confirm to quit
        void HandleImportCanceled(object sender, EventArgs e)
        {
            // The UI work is posted through the dispatcher. The caller gets Result.Canceled with
            // an empty intent.
            ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
            {
                Android.Widget.Toast.MakeText(
                    this.ApplicationContext,
                    EasyCaptureStrings.IDS_IMPORTFROMGALLERY_CANCELED,
                    ToastLength.Short).Show();

                Intent intent = new Intent();
                SetResult(Result.Canceled, intent);
                Finish();

                return;
            });
        }


        // process the result of the import process
        void HandleImportFinished(object sender, DCPReference e)
        {
            // A destination with an Id other than -1 means the import went into an existing
            // collection, so the synchronization scheduler is told that a document was created.
            if (DestinationCollection != null && DestinationCollection.Id != -1L)
            {
                SynchronizationScheduler.Instance.DocumentCreated((IPresenterItemMatch)null);
            }

            if (((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel != null && ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.PresenterContext != null &&
                    ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.PresenterContext.GlobalCacheManager != null &&
                    ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache != null &&
                    e != null)
            {
                // Looks up the newly created item by its DCPReference. Analytics and selection
                // happen only if it is found.
                IPresenterItemMatch presenterItemMatch = ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.FindPresenterItem(e) as IPresenterItemMatch;
                if (presenterItemMatch != null)
                {
                    // Select the new file
                    ((IPresenterItemMatchViewModel)presenterItemMatch.Extension).IsCurrent2 = true;

                    // A nonzero account id selects the Pro capture category, and zero selects the
                    // Free one.
                    string EventCategoryCapture = TxManager.Instance.AccountId != 0
                ? StatisticsTrackingEventCategory.LocalProCapture.ToString()
                : StatisticsTrackingEventCategory.LocalFreeCapture.ToString();

                    // send stats to google analytics
                    string EventAction = StatisticsTrackingEventAction.GalleryImport.ToString();
                    // Uses the same destination test as the scheduler call above. The size is sent
                    // in kilobytes, as bytes divided by 1024.
                    string EventLabelImport = DestinationCollection != null && DestinationCollection.Id != -1L ? StatisticsTrackingEventLabel.GalleryImportToFolder.ToString() : StatisticsTrackingEventLabel.GalleryImportToNewFolder.ToString();

                    ((RenmevikExpressApplication)this.Application).SendGoogleAnalyticsEvent(EventCategoryCapture, EventAction, EventLabelImport, presenterItemMatch.OverallMediaSizeInBytes / 1024f);
                }
            }

            // Hides the progress bar, shows a toast and returns the result, all through the
            // dispatcher.
            ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
            {
                if (m_importProgressBar != null)
                {
                    m_importProgressBar.Visibility = ViewStates.Gone;
                }

                Android.Widget.Toast.MakeText(
                    this.ApplicationContext,
                    EasyCaptureStrings.IDS_VIDEO_IMPORTER_SUCCESS,
                    ToastLength.Short).Show();

                // Return the path to the caller activity
                Bundle bundle = new Bundle();
                // The caller reads the created DCP's path from the "DCPReference" extra of a
                // Result.Ok intent.
                bundle.PutString("DCPReference", e.ToPathStringForm());
                Intent intent = new Intent();
                intent.PutExtras(bundle);
                SetResult(Result.Ok, intent);

                this.Finish();

                return;
            });
        }

        void HandleImportFailed(object sender, System.EventArgs e)
        {
            ExtendedDispatcher.Dispatcher.BeginInvoke(() =>
            {
                Android.Widget.Toast.MakeText(
                    this.ApplicationContext,
                    EasyCaptureStrings.IDS_IMPORTFROMGALLERY_FAILED,
                    ToastLength.Short).Show();

                Intent intent = new Intent();
                // A failure returns the same Result.Canceled code as a user cancel; only the toast
                // text differs.
                SetResult(Result.Canceled, intent);

                this.Finish();

                return;
            });
        }


        private void VideoImporterViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only ConversionProgress changes are handled, and all other view model properties are
            // ignored.
            if (BindableObject.IsProperty(sender, e, "ConversionProgress"))
            {
                if (m_importProgressBar != null && m_videoImporterViewModel != null)
                {
                    // The progress is taken as a fraction of 1 and scaled to the bar's Max. For
                    // example, 0.25 with Max 100 gives 25.
                    m_importProgressBar.Progress = (int)(m_videoImporterViewModel.ConversionProgress * m_importProgressBar.Max);
                }
            }
        }

        // Places the in arrow under the finger and converts its offset into CueIn. For example,
        // with m_seekWidth 792, margin 72 and arrow 72, x = 504 gives LeftMargin 468. That is
        // track offset 396, or posNew 0.5, so CueIn becomes half the duration.
        private void SetCueIn(float x)
        {
            // The in arrow may move only while the finger is left of the out arrow's current x.
            if ((int)x < (int)m_outArrow.GetX())
            {
                // Centres the arrow on the finger, and the next step clamps it to the track start.
                int tmp = (int)x - m_inArrowWidth / 2;

                if (tmp < m_inArrowLeftMargin)
                {
                    tmp = m_inArrowLeftMargin;
                }

                var lp = m_inArrow.LayoutParameters as FrameLayout.LayoutParams;
                lp.LeftMargin = tmp;
                // Offset from the track start in pixels. Together with m_seekWidth it gives the
                // cue as a fraction.
                int seekBarmid = lp.LeftMargin - m_inArrowLeftMargin;
                if (seekBarmid < 0)
                {
                    seekBarmid = 0;
                }

                (m_inWall.LayoutParameters as FrameLayout.LayoutParams).Width = seekBarmid + m_inArrowLeftMargin + m_inArrowWidth;

                // progress cannot be set, if it was set, but return smaller value
                // set progress only if it's smaller than pos
                double posOld = m_seek.Progress * 1.0 / m_seek.Max;
                // Setting Progress raises ProgressChanged with FromUser false, so only the label
                // changes and the player is not moved.
                double posNew = seekBarmid * 1.0 / m_seekWidth;
                // Pushes the playhead forward when it lies before the new cue-in, and leaves it
                // alone otherwise.
                if (posOld < posNew)
                {
                    m_seek.Progress = (int)(m_seek.Max * posNew);
                }

                if (m_videoImporterViewModel != null && m_videoImporterViewModel.VideoPlayerViewModel != null)
                {
                    // put x to seek to verify, confirmed video duration
                    m_videoImporterViewModel.CueIn = (long)(m_videoImporterViewModel.VideoPlayerViewModel.VideoDuration * posNew);
                }
                // The label depends on CueIn, so it is refreshed after every drag step.
                UpdateVideoDuration();
            }
        }

        // Inverse of SetCueIn: turns CueIn back into a pixel offset. For example, CueIn at a
        // quarter of the duration with m_seekWidth 792 gives offset 198, so LeftMargin is 270 when
        // the margin is 72.
        private void SetCueInToLeftMargin()
        {
            if (m_videoImporterViewModel != null && m_videoImporterViewModel.VideoPlayerViewModel != null)
            {
                int tmp = (int)(m_videoImporterViewModel.CueIn * 1.0 / m_videoImporterViewModel.VideoPlayerViewModel.VideoDuration * m_seekWidth);

                (m_inArrow.LayoutParameters as FrameLayout.LayoutParams).LeftMargin = tmp + m_inArrowLeftMargin;
                (m_inWall.LayoutParameters as FrameLayout.LayoutParams).Width = tmp + m_inArrowLeftMargin + m_inArrowWidth;
            }
        }

        // Places the out arrow under the finger and converts its offset into CueOut. For example,
        // with the 792/72/72 geometry, x = 780 gives LeftMargin 744 and track offset 600. That is
        // posNew of about 0.758, and the out wall gets left 744 and width 336, reaching the 1080
        // px edge.
        private void SetCueOut(float x)
        {
            // The finger must be more than one arrow width right of the in arrow, so the two
            // arrows cannot overlap.
            if ((int)x > (int)m_inArrow.GetX() + m_outArrowWidth)
            {
                int tmp = (int)x - m_outArrowWidth / 2;
                // The largest allowed margin puts the arrow right after the track end, at track
                // width plus left margin plus arrow width.
                if (tmp > m_seekWidth + m_inArrowLeftMargin + m_inArrowWidth) // m_inArrowWidth means m_outArrowWidth;
                {
                    tmp = m_seekWidth + m_inArrowLeftMargin + m_inArrowWidth; // m_inArrowWidth means m_outArrowWidth;
                }

                var lp = m_outArrow.LayoutParameters as FrameLayout.LayoutParams;
                lp.LeftMargin = tmp;
                // The track offset of the out arrow is measured from the in arrow's right edge at
                // rest, which is the track start.
                int seekBarmid = lp.LeftMargin - m_inArrowLeftMargin - m_inArrowWidth; // m_inArrowWidth means m_outArrowWidth;
                if (seekBarmid > m_seekWidth)
                {
                    seekBarmid = m_seekWidth;
                }

                FrameLayout.LayoutParams lp2 = m_outWall.LayoutParameters as FrameLayout.LayoutParams;
                lp2.LeftMargin = seekBarmid + m_inArrowLeftMargin + m_inArrowWidth;// m_inArrowWidth means m_outArrowWidth;
                // The out wall spans from the track position to the frame's right edge, covering
                // the out arrow and the right margin.
                lp2.Width = m_seekWidth - seekBarmid + m_outArrowWidth + m_outArrowRightMargin;

                // progress cannot be set, if it was set, but return larger value
                //set progress only if it's larger than pos
                double posOld = m_seek.Progress * 1.0 / m_seek.Max;
                // Pulls the playhead back when it lies past the new cue-out. Progress set here
                // does not seek the player.
                double posNew = seekBarmid * 1.0 / m_seekWidth;
                if (posOld > posNew)
                {
                    m_seek.Progress = (int)(m_seek.Max * posNew);
                }

                if (m_videoImporterViewModel != null && m_videoImporterViewModel.VideoPlayerViewModel != null)
                {
                    // put x to seek to verify, confirmed video duration
                    m_videoImporterViewModel.CueOut = (long)(m_videoImporterViewModel.VideoPlayerViewModel.VideoDuration * posNew);
                }
                UpdateVideoDuration();
            }
        }

        // Inverse of SetCueOut: the CueOut fraction times m_seekWidth gives the track offset, and
        // the arrow and wall are placed after the track start.
        private void SetCueOutToLeftMargin()
        {
            if (m_videoImporterViewModel != null && m_videoImporterViewModel.VideoPlayerViewModel != null)
            {
                int tmp = (int)(m_videoImporterViewModel.CueOut * 1.0 / m_videoImporterViewModel.VideoPlayerViewModel.VideoDuration * m_seekWidth);

                (m_outArrow.LayoutParameters as FrameLayout.LayoutParams).LeftMargin = tmp + m_inArrowLeftMargin + m_inArrowWidth; // m_inArrowWidth means m_outArrowWidth;
                FrameLayout.LayoutParams lp = m_outWall.LayoutParameters as FrameLayout.LayoutParams;
                lp.LeftMargin = tmp + m_inArrowLeftMargin + m_inArrowWidth; // m_inArrowWidth means m_outArrowWidth;
                lp.Width = m_seekWidth - tmp + m_outArrowWidth + m_outArrowRightMargin;
            }
        }

        // Video Position is updated here from UI interaction
        private void Seek_ProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            // Only user drags move the player. Positions from the player come back through
            // VideoPlayerViewModel_PropertyChanged with FromUser false, so no feedback loop forms.
            if (e.FromUser)
            {
                if (m_videoImporterViewModel != null && m_videoImporterViewModel.VideoPlayerViewModel != null)
                {
                    // Multiplying before dividing keeps precision in integer math. For example, a
                    // duration of 10,000,000 at progress 250 gives 2,500,000.
                    long positionNano = m_videoImporterViewModel.VideoPlayerViewModel.VideoDuration * m_seek.Progress / m_seek.Max;  // ulong -> long
                    // Seeks to a key frame and keeps the current play or pause state.
                    m_videoImporterViewModel.VideoPlayerViewModel.SetVideoPosition(positionNano, SetPositionPlayMode.KeepPlayState, PositioningMode.KeyFrame);
                }
            }

            // Runs for every progress change, including programmatic ones, so the label follows
            // the playhead.
            UpdateVideoDuration();
        }


        // Trim button
        private void Import_Click(object sender, EventArgs e)
        {
            // The first click sets the flag, blocks the screen with the overlay, shows the
            // progress bar and starts the conversion. Later clicks return here.
            if (m_importButtonClickedAlready)
            {
                return;
            }
            m_importButtonClickedAlready = true;

            if (m_importingOverlay != null)
            {
                m_importingOverlay.Visibility = ViewStates.Visible; // Block UI
            }

            if (m_importProgressBar != null)
            {
                m_importProgressBar.Visibility = ViewStates.Visible; // Show progressbar
            }

            if (m_videoImporterViewModel != null)
            {
                // The result arrives through the Finished, Failed or Canceled handlers subscribed
                // in CreateAndActivateViewModel.
                m_videoImporterViewModel.Start();
            }
        }

        private void PlayPause_Click(object sender, EventArgs e)
        {
            if (m_videoImporterViewModel != null)
            {
                // Play or pause state changes come back as IsPlaying notifications that swap the
                // two buttons.
                m_videoImporterViewModel.TogglePlayPause();
            }
        }

        private void VideoPlayerViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // VideoPosition is mapped onto the seek bar, and IsPlaying switches the play and pause
            // buttons.
            if (BindableObject.IsProperty(sender, e, "VideoPosition"))
            {
                if (m_seek != null && m_videoImporterViewModel != null && m_videoImporterViewModel.VideoPlayerViewModel != null)
                {
                    double pos = m_videoImporterViewModel.VideoPlayerViewModel.VideoPosition * 1.0;
                    double duration = m_videoImporterViewModel.VideoPlayerViewModel.VideoDuration * 1.0;
                    // For example, position 2,500,000 of 10,000,000 with Max 1000 gives progress
                    // 250.
                    double d = pos * m_seek.Max / duration;
                    m_seek.Progress = (int)d;
                }
            }
            else if (BindableObject.IsProperty(sender, e, "IsPlaying"))
            {
                if (m_play != null && m_pause != null && m_videoImporterViewModel != null && m_videoImporterViewModel.VideoPlayerViewModel != null)
                {
                    if (m_videoImporterViewModel.VideoPlayerViewModel.IsPlaying)
                    {
                        m_play.Visibility = ViewStates.Gone;
                        m_pause.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        m_play.Visibility = ViewStates.Visible;
                        m_pause.Visibility = ViewStates.Gone;
                    }
                }
            }

            // The label is refreshed on every player property change, not only position changes.
            UpdateVideoDuration();
        }


        // Turns the Android content URI into a System.Uri through its string form, asks the media
        // info factory for the file path, and then builds the view model from that path.
        private void OpenClipToImport(Android.Net.Uri videoUri)
        {
            ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.SystemUIHandler.LogInfo("GalleryImporterActivity --- OpenClipToImport: " + videoUri.ToString());

            IMediaInfo mediaInfo = MediaInfoFactory.CreateMediaInfo(((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.PresenterContext.MediaManager, new System.Uri(videoUri.ToString()));
            // Init must run before MediaPath is read.
            mediaInfo.Init(null);

            // Store file path to build the VM
            m_clipToImportFilePath = mediaInfo.MediaPath;

            CreateAndActivateViewModel();
        }


        // Setup ViewModel and release old one
        private void CreateAndActivateViewModel()
        {
            ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.SystemUIHandler.LogInfo("GalleryImporterActivity --- CreateAndActivateViewModel");

            // An empty path leaves m_videoImporterViewModel null, so every handler that checks it
            // does nothing.
            if (!string.IsNullOrEmpty(m_clipToImportFilePath))
            {
                m_importerCompositionView = FindViewById<ImporterCompositionView>(Resource.Id.videoimporter_compositionview);
                // A destination Id of -1 is passed when there is no local collection.
                m_videoImporterViewModel = new VideoImporterViewModel(m_clipToImportFilePath, DestinationCollection != null ? DestinationCollection.Id : -1L,
                                                                      ((RenmevikExpressApplication)this.Application).ApplicationController.VideoComponentFactory,
                                                                      m_importerCompositionView,
                                                                      ((RenmevikExpressApplication)this.Application).ApplicationController.ApplicationViewModel.PresenterContext,
                                                                      (IPlaybackSettings)((RenmevikExpressApplication)this.Application).SettingsManager.PlaybackSettings);

                // Paired with RegisterUIEventHandlers(false) in OnDestroy.
                m_importerCompositionView.RegisterUIEventHandlers(true);
            }

            // Subscriptions made here are undone in OnDestroy in the same groups.
            if (m_videoImporterViewModel != null)
            {
                if (m_importerCompositionView != null)
                {
                    // Bind UI view with VideoPlayerViewModel
                    m_importerCompositionView.VideoPlayerViewModel = m_videoImporterViewModel.VideoPlayerViewModel;
                }

                // Add listeners
                if (m_videoImporterViewModel.VideoPlayerViewModel != null)
                {
                    m_videoImporterViewModel.VideoPlayerViewModel.PropertyChanged += VideoPlayerViewModel_PropertyChanged;
                }

                // Finished, Failed and Canceled are the three ways an import ends, and each
                // handler finishes the activity.
                m_videoImporterViewModel.Canceled += HandleImportCanceled;
                m_videoImporterViewModel.Finished += HandleImportFinished;
                m_videoImporterViewModel.Failed += HandleImportFailed;
                m_videoImporterViewModel.PropertyChanged += VideoImporterViewModel_PropertyChanged;
            }
        }


        // Update the duration label
        private void UpdateVideoDuration()
        {
            // Shows the time from cue-in to the playhead over the length between the cues, both in
            // frame-rate-based format. For example, CueIn 2 s, CueOut 8 s and position 5 s show 3
            // s over 6 s.
            if (m_videoDuration != null && m_videoImporterViewModel != null && m_videoImporterViewModel.VideoPlayerViewModel != null)
            {
                long videoDuration = m_videoImporterViewModel.VideoPlayerViewModel.VideoPosition - m_videoImporterViewModel.CueIn;
                long videoTotaltDuration = m_videoImporterViewModel.CueOut - m_videoImporterViewModel.CueIn;

                m_videoDuration.Text = string.Format("{0} / {1}",
                                                      DataFormatter.FormatReferenceTime(videoDuration, DataFormatter.ReferenceTimeFormat.FrameRateBased, false),
                                                      DataFormatter.FormatReferenceTime(videoTotaltDuration, DataFormatter.ReferenceTimeFormat.FrameRateBased, false));
            }
        }
    }
}
