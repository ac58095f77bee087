/*
 * Runs the split-screen video composition screen. Initialize inflates the layout and caches its
 * child views. The VideoCompositionViewModel setter binds the composition view, playback controls,
 * drawing view and drawing toolbar to one view model and subscribes to change events on it, its
 * video player model and its drawing model. Those handlers refresh the busy spinner, drawing
 * toolbar and export overlay. RegisterUIEventHandlers attaches the button clicks and makes this
 * view the zoom listener of the drawing view, so pinch, pan and toggle gestures reach the view
 * model. The gesture methods use the view model without a null check, so a non-null model must be
 * set before handlers are registered.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Math;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture
{
    public class SplitscreenView : FrameLayout, IZoomListenerListener, IToggleZoomListenerListener
    {
        #region Variables
        /// <summary>
        /// The current model; the setter swaps it, and every Update method and gesture method reads
        /// through it.
        /// </summary>
        IVideoCompositionViewModel m_videoCompositionViewModel;
        CompositionView m_compositionView;
        SplitscreenControlsView m_playbackControlsView;
        DrawingView m_drawingView;
        DrawingToolbar m_drawingToolbar;
        View m_topToolbar;
        ImageButton m_closebutton;
        ProgressBar m_busyIndicator;
        FrameLayout m_exportStatusView;
        ProgressBar m_exportProgressBar;
        TextView m_exportStatusLabel;
        Button m_exportCancelButton;
        /// <summary>
        /// Set by the cancel click and cleared only when a non-null model is assigned; while true,
        /// the cancel button stays disabled and the status label stays empty.
        /// </summary>
        bool m_wasExportCancelled;
        #endregion
        #region Variables (UI event handlers)
        /// <summary>
        /// Registration depth: 0 when detached, 1 while the click and zoom handlers are attached.
        /// </summary>
        int m_RegisterUIEventHandlers;
        #endregion
        #region Variables (zoom gesture handler)
        /// <summary>
        /// Backing store for ZoomFactor only; the gesture methods below forward to the view model
        /// and never read or write it.
        /// </summary>
        double m_zoomFactor;
        #endregion
        #region Constructors
        public SplitscreenView (Context context) : base (context)
        {
            Initialize (context);
        }

        public SplitscreenView (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            Initialize (context);
        }

        public SplitscreenView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
        {
            Initialize (context);
        }

        protected SplitscreenView (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }
        #endregion

        #region Methods
        void Initialize (Context context)
        {
            // Inflated without a parent and then added as this FrameLayout's child, so the
            // FindViewById calls below search inside that inflated tree.
            var rootView = LayoutInflater.From (context).Inflate (Resource.Layout.SplitscreenView, null, false);
            AddView (rootView);
            m_compositionView = rootView.FindViewById<CompositionView> (Resource.Id.SplitscreenView_CompositionView);
            m_playbackControlsView = rootView.FindViewById<SplitscreenControlsView> (Resource.Id.SplitscreenView_BottomControls);
            m_drawingView = rootView.FindViewById<DrawingView> (Resource.Id.SplitscreenView_DrawingView);
            m_drawingToolbar = rootView.FindViewById<DrawingToolbar> (Resource.Id.SplitscreenView_DrawingToolbar);
            m_topToolbar = rootView.FindViewById<View> (Resource.Id.SplitscreenView_TopToolbar);
            m_closebutton = rootView.FindViewById<ImageButton> (Resource.Id.SplitscreenView_CloseButton);
            m_busyIndicator = rootView.FindViewById<ProgressBar> (Resource.Id.SplitscreenView_BusyIndicator);
            m_exportStatusView = rootView.FindViewById<FrameLayout> (Resource.Id.SplitscreenView_ExportStatusView);
            m_exportProgressBar = rootView.FindViewById<ProgressBar> (Resource.Id.SplitscreenView_ProgressBar);
            m_exportStatusLabel = rootView.FindViewById<TextView> (Resource.Id.SplitscreenView_StatusLabel);
            m_exportCancelButton = rootView.FindViewById<Button> (Resource.Id.SplitscreenView_ExportCancelButton);
            // Gives the composition view the resource ids of the video player view and of this
            // layout's drawing view.
            m_compositionView.InitializeLate (Resource.Id.VideoTaggingView_VideoPlayerView, Resource.Id.SplitscreenView_DrawingView);
            m_exportCancelButton.Text = EasyCaptureStrings.IDS_CANCEL;
            m_exportStatusLabel.Text = EasyCaptureStrings.IDS_SPLITSCREEN_SAVING;
        }

        public IVideoCompositionViewModel VideoCompositionViewModel
        {
            set
            {
                // The old model is detached first, so its later property changes no longer reach
                // this view or its children.
                if (m_videoCompositionViewModel != null)
                {
                    m_videoCompositionViewModel.PropertyChanged -= VideoCompositionViewModel_PropertyChanged;
                    m_videoCompositionViewModel.VideoPlayerViewModel.PropertyChanged -= VideoPlayerViewModel_PropertyChanged;
                    m_videoCompositionViewModel.DrawingViewModel.PropertyChanged -= DrawingViewModel_PropertyChanged;
                    m_drawingView.DrawingViewModel = null;
                    m_drawingView.UIEventListener = null;
                    m_drawingToolbar.DrawingViewModel = null;
                }

                m_videoCompositionViewModel = value;
                // A null model clears the composition view's player model and the controls' model
                // as well.
                m_compositionView.VideoPlayerViewModel = m_videoCompositionViewModel != null ? m_videoCompositionViewModel.VideoPlayerViewModel : null;
                m_playbackControlsView.VideoCompositionViewModel = m_videoCompositionViewModel;

                if (m_videoCompositionViewModel != null)
                {
                    m_videoCompositionViewModel.PropertyChanged += VideoCompositionViewModel_PropertyChanged;
                    m_videoCompositionViewModel.VideoPlayerViewModel.PropertyChanged += VideoPlayerViewModel_PropertyChanged;
                    m_videoCompositionViewModel.DrawingViewModel.PropertyChanged += DrawingViewModel_PropertyChanged;
                    m_drawingView.DrawingViewModel = m_videoCompositionViewModel.DrawingViewModel;
                    m_drawingView.UIEventListener = m_videoCompositionViewModel;
                    m_drawingToolbar.DrawingViewModel = m_videoCompositionViewModel.DrawingViewModel;

                    // A new model starts with no cancelled export. The Update calls then sync the
                    // UI with the model's current state, because no change event has fired yet.
                    m_wasExportCancelled = false;
                    UpdateBusyIndicator ();
                    UpdateExportStatus ();
                    UpdateExportProgressBar ();
                    UpdateDrawingToolbar ();
                }
            }
        }

        public void RegisterUIEventHandlers (bool register)
        {
            if (register)
            {
                // Expected to be 0 before registering. Any other value only throws an exception
                // that is caught at once, so the handlers are added regardless.
                if (m_RegisterUIEventHandlers != 0)
                {
                    try { throw new Exception (); } catch (Exception) { }
                }
                m_RegisterUIEventHandlers++;

                m_closebutton.Click += CloseButton_Click;
                m_exportCancelButton.Click += ExportCancelButton_Click;
                // This view acts as both the zoom listener and the toggle-zoom listener for
                // gestures on the drawing view.
                m_drawingView.SetZoomListeners (this, this);
            }
            else
            {
                // Expected to be exactly 1 before unregistering; as above, a mismatch does not
                // stop the removal.
                if (m_RegisterUIEventHandlers != 1)
                {
                    try { throw new Exception (); } catch (Exception) { }
                }
                m_RegisterUIEventHandlers--;

                m_closebutton.Click -= CloseButton_Click;
                m_exportCancelButton.Click -= ExportCancelButton_Click;
                m_drawingView.SetZoomListeners (null, null);
            }
            // The child views are registered or unregistered in the same call, so the whole
            // screen's handlers change together.
            m_playbackControlsView.RegisterUIEventHandlers (register);
            m_compositionView.RegisterUIEventHandlers (register);
            m_drawingToolbar.RegisterUIEventHandlers (register);
        }
        #endregion

        #region Properties
        public double ZoomFactor
        {
            get
            {
                return m_zoomFactor;
            }
            set
            {
                m_zoomFactor = value;
            }
        }
        #endregion

        #region IZoomListenerListener

        public void BeginZoom (Vector2 centerInViewSpace)
        {
            m_videoCompositionViewModel.BeginZoom (centerInViewSpace);
        }

        public void Zoom (Vector2 centerInViewSpace, double relativeZoomFactor)
        {
            m_videoCompositionViewModel.Zoom (centerInViewSpace, relativeZoomFactor);
        }

        public void EndZoom ()
        {
            m_videoCompositionViewModel.EndZoom ();
        }

        public void BeginShift (Vector2 centerInViewSpace)
        {
            m_videoCompositionViewModel.BeginShift (centerInViewSpace);
        }

        /// <summary>
        /// ZoomListener already passes the negated focus movement, and negating it again here hands
        /// the view model the raw movement. For example, a focus moving from (100,100) to (110,95)
        /// arrives as (-10,5) and is forwarded as (10,-5).
        /// </summary>
        public void Shift (Vector2 deltaInViewSpace)
        {
            m_videoCompositionViewModel.Shift (-deltaInViewSpace);
        }

        public void EndShift ()
        {
            m_videoCompositionViewModel.EndShift ();
        }
        #endregion
        #region IToggleZoomListenerListener

        /// <summary>
        /// A toggle gesture flips the view model between its 100% and 200% zoom at the given point.
        /// </summary>
        public void ToggleZoom (Vector2 centerInViewSpace)
        {
            m_videoCompositionViewModel.ToggleZoom100And200 (centerInViewSpace);
        }

        public void ToggleFullView (Vector2 center)
        {
        }
        #endregion
        #region ISwipeListener

        public void Swipe (int dir)
        {
        }
        #endregion
        #region Private methods
        void UpdatePlaybackControls ()
        {
        }

        void UpdateDrawingToolbar ()
        {
            // The toolbar shows only when drawing is active, the toolbar is expanded and no stroke
            // is in progress. If it is active and expanded but the user is mid-stroke, it is
            // hidden.
            var showDrawingToolbar = m_videoCompositionViewModel.DrawingViewModel.IsActive && !m_videoCompositionViewModel.DrawingViewModel.IsDrawing && m_videoCompositionViewModel.DrawingViewModel.IsToolbarExpanded;
            // ShowView uses Invisible rather than Gone, so the toolbar keeps its layout space
            // while hidden.
            ShowView (m_drawingToolbar, showDrawingToolbar);
        }

        void UpdateBusyIndicator ()
        {
            // The busy spinner uses Gone, so it takes no space when idle.
            m_busyIndicator.Visibility = m_videoCompositionViewModel.VideoPlayerViewModel.IsBusy ? ViewStates.Visible : ViewStates.Gone;
        }

        void UpdateExportProgressBar()
        {
            // Unlike the other Update methods, this one accepts a null model and simply hides the
            // export overlay.
            if (m_videoCompositionViewModel == null || !m_videoCompositionViewModel.IsExporting)
            {
                m_exportStatusView.Visibility = ViewStates.Gone;
                return;
            }
            var progress = m_videoCompositionViewModel.ExportProgress;
            m_exportStatusView.Visibility = ViewStates.Visible;
            // Export progress is scaled by 100 and truncated; a progress of 0.427 becomes 42.
            m_exportProgressBar.Progress = (int)(progress * 100);
        }

        void UpdateExportStatus()
        {
            // After a cancel the button is disabled and the label is cleared, so the button cannot
            // be pressed twice during the same export.
            if (m_wasExportCancelled)
            {
                m_exportCancelButton.Enabled = false;
                m_exportStatusLabel.Text =string.Empty;
                return;
            }
            m_exportCancelButton.Enabled = true;
            m_exportStatusLabel.Text = EasyCaptureStrings.IDS_SPLITSCREEN_SAVING;
        }

        void ShowView (View view, bool visible)
        {
            // Invisible keeps the view's layout space, unlike Gone.
            view.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;
        }

        public static bool IsSceneRemote (IPresenterItemScene scene)
        {
            // MediaPath takes priority. PDPreviewPath is consulted only when MediaPath is null,
            // and a null scene or two null paths count as not remote.
            if (scene != null && scene.MediaPath != null)
                return MediaPathList.IsRemote (scene.MediaPath);
            if (scene != null && scene.PDPreviewPath != null)
                return MediaPathList.IsRemote (scene.PDPreviewPath);
            return false;
        }

        void PlaybackControlsViewModel_PropertyChanged (object sender, PropertyChangedEventArgs e)
        {
        }

        void DrawingViewModel_PropertyChanged (object sender, PropertyChangedEventArgs e)
        {
            // Each of the three properties the toolbar rule depends on triggers the same full
            // re-evaluation.
            if (IsProperty (sender, e, "IsActive"))
            {
                UpdateDrawingToolbar ();
            }
            else if (IsProperty (sender, e, "IsToolbarExpanded"))
            {
                UpdateDrawingToolbar ();
            }
            else if (IsProperty (sender, e, "IsDrawing"))
            {
                UpdateDrawingToolbar ();
            }
        }

        void VideoPlayerViewModel_PropertyChanged (object sender, PropertyChangedEventArgs e)
        {
            if (IsProperty (sender, e, "IsBusy"))
            {
                UpdateBusyIndicator ();
            }
        }

        void VideoCompositionViewModel_PropertyChanged (object sender, PropertyChangedEventArgs e)
        {
            // IsActive, ExportProgress and IsExporting all lead to the same refresh, which
            // re-reads both whether an export is running and how far it has got.
            if (IsProperty (sender, e, "IsActive"))
            {
                UpdateExportProgressBar ();
            }
            else if (IsProperty (sender, e, "ExportProgress"))
            {
                UpdateExportProgressBar ();
            }
            else if (IsProperty (sender, e, "IsExporting"))
            {
                UpdateExportProgressBar ();
            }
        }

        void CloseButton_Click (object sender, EventArgs e)
        {
        }

        void ExportCancelButton_Click (object sender, EventArgs e)
        {
            // Clicks are ignored unless a model exists and an export is running.
            if (m_videoCompositionViewModel != null && m_videoCompositionViewModel.IsExporting)
            {
                // The UI switches to its cancelled state first. The CancelExport call is queued on
                // ExtendedDispatcher.Dispatcher and runs after this handler returns.
                m_wasExportCancelled = true;
                UpdateExportStatus ();
                ExtendedDispatcher.Dispatcher.BeginInvoke ((Action)(() =>
                    {
                        m_videoCompositionViewModel.CancelExport ();
                    }));
            }
        }

        bool IsProperty(object sender, PropertyChangedEventArgs e, string propertyName)
        {
            // Delegates to BindableObject.IsProperty, which decides whether this change
            // notification concerns the named property.
            return BindableObject.IsProperty (sender, e, propertyName);
        }
        #endregion
    }
}
