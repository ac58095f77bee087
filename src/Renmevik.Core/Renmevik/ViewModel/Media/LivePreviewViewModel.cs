/*
 * Builds and runs a live camera preview. Selecting a capture device creates a video composer on
 * the composition view and hands it a preview document. That document holds a live video node at
 * the bottom of the z-order and, above it, a clone of the caller's drawing document. View box and
 * orientation updates are pushed into that node and document, and transport calls (pause, stop,
 * run, delays) are forwarded to an optional preview transport controller whose change
 * notifications are raised again as this object's property changes. Data source and image resource
 * managers are applied to the cloned drawing by visitors whenever the drawing or a manager
 * changes.
 */
#nullable enable
using System;
using System.ComponentModel;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using VideoOrientationEnum = Renmevik.Model.Drawing.VideoOrientationEnum;

namespace Renmevik.ViewModel.Media
{
    /// <summary>
    /// ViewModel class for the Live Preview. Adds the drawing document and the video capture node
    /// Note that the Preview doesn't directly use the Drawing Document but a clone of it
    /// </summary>
    internal class LivePreviewViewModel : DisposableViewModelBase, ILivePreviewViewModel, ILivePreviewControl
    {
        // VideoComponentFactory and CaptureComponentFactory
        private IVideoComponentFactory m_videoComponentFactory;
        private ICaptureComponentFactory m_captureComponentFactory;

        // Settings used to create VideoComposer using m_videoComponentFactory
        private IVideoAudioCaptureDevice? m_selectedCaptureDevice;
        private ICompositionView m_compositionView;

        // Pipeline to display image in CompositionView
        private IVideoComposer? m_videoComposer;

        // Orientation of the preview
        private VideoOrientationEnum m_previewOrientation;

        // Live Video node
        private ILiveVideoNode? m_liveVideoNode;
        private IClock? m_masterClock;

        // DataSourceRecorder
        private IDataSourceRecorder? m_dataSourceRecorder;
        private IDataSourceManager? m_datasourceManager;

        // ImageResourceManager
        private IImageResourceManager? m_imageManager;

        // Preview transport controller
        private IPreviewTransportControl? m_previewTransportController;

        // Owned by this class
        private IDocument? m_livePreviewDrawingDocument;

        // The drawing document to display, not owned by this class
        private IDocument? m_drawingDocument;

        // Current viewbox for drawing in drawing coordinates
        private Rect2 m_drawingViewBox;

        // Current rotation for drawing
        private double m_drawingRotationDeg;

        // Current scale for drawing
        private double m_drawingScale;

        #region Create & Destroy

        /// <summary>
        /// Constructor
        /// </summary>
        public LivePreviewViewModel
        (
            IVideoComponentFactory videoComponentFactory,
            ICaptureComponentFactory captureComponentFactory,
            ICompositionView compositionView
        )
        {
            m_videoComponentFactory    = Guard.ArgumentNull(nameof(videoComponentFactory),    videoComponentFactory);
            m_captureComponentFactory  = Guard.ArgumentNull(nameof(captureComponentFactory),  captureComponentFactory);
            m_compositionView          = Guard.ArgumentNull(nameof(compositionView),          compositionView);
            
            // Nothing is selected
            m_selectedCaptureDevice = null;

            // The composer is created only by SelectDevice with a non-null device; until then no
            // pipeline exists.
            m_videoComposer = null;
        }

        /// <summary>
        /// Nothing in the constructor subscribes, so the owner must call this; DisposeDerived calls
        /// UnregisterEvents to undo it. Without a view box manager both methods do nothing.
        /// </summary>
        public void RegisterEvents()
        {
            if (m_compositionView?.ViewBoxManager != null)
            {
                m_compositionView.ViewBoxManager.ViewBoxChanged += ViewBoxManager_ViewBoxChanged;
            }
        }

        public void UnregisterEvents()
        {
            if (m_compositionView?.ViewBoxManager != null)
            {
                m_compositionView.ViewBoxManager.ViewBoxChanged -= ViewBoxManager_ViewBoxChanged;
            }
        }

        /// <summary>
        /// The old clone is detached from the preview document before the field is overwritten;
        /// otherwise it would stay a child after the reference is lost. A null document, or a clone
        /// that is not an IDocument, leaves the field null, and then both Connect calls return at
        /// once.
        /// </summary>
        public void SetLiveDrawing(IDocument document)
        {
            RemoveDrawingDocumentFromLive();
            m_drawingDocument = (document != null) ? document.Clone() as IDocument : null;
            AddDrawingDocumentToLive();

            ConnectDataSourceManager();
            ConnectImageResourceManager();
        }

        #endregion

        #region ILivePreview Implementation


        /// <summary>
        /// Without a view box manager this yields Rect2.Invalid(), which
        /// CreateLivePreviewDrawingDocument then uses for both the document and the video node.
        /// </summary>
        public Rect2 VideoViewBox =>
            m_compositionView?.ViewBoxManager != null ? m_compositionView.ViewBoxManager.ViewBox : Rect2.Invalid();

        public Rect2 DrawingViewBox => m_drawingViewBox;

        public double DrawingRotationDeg => m_drawingRotationDeg;

        public double DrawingScale => m_drawingScale;

        public bool SupportsPreviewTransportControl => m_previewTransportController != null;

        /// <summary>
        /// Reports UNINITIALIZED while no transport controller is attached, rather than throwing.
        /// </summary>
        public PreviewState PreviewState
        {
            get
            {
                if (m_previewTransportController == null)
                {
                    return PreviewState.UNINITIALIZED;
                }

                return m_previewTransportController.PreviewState;
            }
        }

        /// <summary>
        /// The getter falls back to 0 without a controller, but the setter throws
        /// InvalidOperationException, so callers should check SupportsPreviewTransportControl
        /// before writing.
        /// </summary>
        public uint MaxPreviewDelay
        {
            get
            {
                return m_previewTransportController?.MaxPreviewDelay ?? 0;
            }

            set
            {
                if (!SupportsPreviewTransportControl)
                {
                    throw new InvalidOperationException("MaxPreviewDelay not supported by current LivePreviewViewModel");
                }

                // The null-forgiving operator relies on the check above, since
                // SupportsPreviewTransportControl is true only when the controller field is
                // non-null.
                m_previewTransportController!.MaxPreviewDelay = value;
            }
        }

        public double MaxPreviewDelaySec
        {
            get
            {
                if (m_previewTransportController == null)
                {
                    return 0;
                }

                return m_previewTransportController.MaxPreviewDelaySec;
            }

            set
            {
                if (!SupportsPreviewTransportControl)
                {
                    throw new InvalidOperationException("MaxPreviewDelaySec not supported by current LivePreviewViewModel");
                }

                m_previewTransportController!.MaxPreviewDelaySec = value;
            }
        }

        public uint PreviewDelay
        {
            get
            {
                return m_previewTransportController?.PreviewDelay ?? 0;
            }

            // Unlike the two setters above, this one throws a plain Exception when no controller
            // is attached.
            set
            {
                if (m_previewTransportController == null)
                {
                    throw new Exception("PreviewTransportControl is not supported");
                }

                m_previewTransportController.PreviewDelay = value;
            }
        }

        /// <summary>
        /// Read-only here; the delay in seconds can only be changed through PreviewDelay or on the
        /// controller itself.
        /// </summary>
        public double PreviewDelaySec
        {
            get
            {
                if (m_previewTransportController == null)
                {
                    return 0;
                }

                return m_previewTransportController.PreviewDelaySec;
            }
        }

        public double BufferingSec
        {
            get
            {
                if (m_previewTransportController == null)
                {
                    return 0;
                }

                return m_previewTransportController.BufferingSec;
            }
        }

        public bool CanPausePreview
        {
            get
            {
                // Short-circuit evaluation means the controller is dereferenced only when it
                // exists, so this is false without one.
                return
                    SupportsPreviewTransportControl &&
                    m_previewTransportController!.CanPausePreview;
            }
        }

        /// <summary>
        /// PausePreview, StopPreview and RunPreview all throw when no controller is attached,
        /// instead of silently doing nothing.
        /// </summary>
        public void PausePreview()
        {
            if (!SupportsPreviewTransportControl)
            {
                throw new Exception("PreviewTransportControl is not supported");
            }

            m_previewTransportController!.PausePreview();
        }

        public void StopPreview()
        {
            if (!SupportsPreviewTransportControl)
            {
                throw new Exception("PreviewTransportControl is not supported");
            }

            m_previewTransportController!.StopPreview();
        }

        public void RunPreview()
        {
            if (!SupportsPreviewTransportControl)
            {
                throw new Exception("PreviewTransportControl is not supported");
            }

            m_previewTransportController!.RunPreview();
        }

        private IPreviewTransportControl? PreviewTransportControl
        {
            get
            {
                return m_previewTransportController;
            }

            // The handler is removed from the old controller before the swap so it stops calling
            // back here. Setting the same instance again unsubscribes and resubscribes, so the
            // handler is never attached twice. SupportsPreviewTransportControl is raised on every
            // set, including when the value is set to null.
            set
            {
                if (m_previewTransportController != null)
                {
                    m_previewTransportController.PreviewPropertyChanged -=
                        OnPreviewTransportControllerPropertyChanged;
                }

                m_previewTransportController = value;

                if (m_previewTransportController != null)
                {
                    m_previewTransportController.PreviewPropertyChanged +=
                        OnPreviewTransportControllerPropertyChanged;
                }

                RaisePropertyChanged("SupportsPreviewTransportControl");
            }
        }

        /// <summary>
        /// Signal that something changed on the preview transport control
        /// </summary>
        private void OnPreviewTransportControllerPropertyChanged(string propertyName)
        {
            // Only these four names are forwarded. Changes to MaxPreviewDelay, MaxPreviewDelaySec
            // or PreviewDelaySec on the controller raise nothing here. Each nameof matches its
            // literal, so the raised name equals the incoming one.
            switch (propertyName)
            {
                case nameof(CanPausePreview):
                    RaisePropertyChanged("CanPausePreview");
                    break;
                case nameof(PreviewDelay):
                    RaisePropertyChanged("PreviewDelay");
                    break;
                case nameof(PreviewState):
                    RaisePropertyChanged("PreviewState");
                    break;
                case nameof(BufferingSec):
                    RaisePropertyChanged("BufferingSec");
                    break;
            }
        }

        public void SelectDevice(IVideoAudioCaptureDevice device, IPreviewTransportControl? previewTransportControl)
        {
            // The previous pipeline is disposed first, even when the new device is null.
            DisposeVideoComposer();

            // Remember Preview device/transport
            m_selectedCaptureDevice = device;

            // With a null device no composer is created. The previous preview document and live
            // video node fields are kept, so SetViewBox and UpdatePreviewOrientation still write
            // to them; the transport controller is still replaced below.
            if (device != null)
            {
                // Create a new pipeline to display live capture
                m_videoComposer = m_videoComponentFactory.CreateVideoComposer(m_compositionView);

                // Add video node and drawingdocument node at location 0
                IDocument livePreviewDrawingDocument = CreateLivePreviewDrawingDocument();

                // The composer receives the freshly built preview document, not the caller's
                // drawing, so edits to the caller's document do not reach the pipeline.
                m_videoComposer.SetDrawingDocument(livePreviewDrawingDocument);
            }

            PreviewTransportControl = previewTransportControl;
        }

        public void SelectDataDevice(IDataSourceDeviceProxy? device)
        {
            // Reading DataSourceRecorder creates the recorder on first use. A null device is still
            // assigned to it, but Run is called only for a non-null one.
            DataSourceRecorder.DataSourceDevice = device;
            if (device != null)
            {
                DataSourceRecorder.Run();
            }
        }

        /// <summary>
        /// The drawing view box, rotation and scale are only stored here for listeners. The video
        /// view box is pushed into both the live node's destination rectangle and the preview
        /// document's ViewBox. Only DrawingViewBox is raised, so listeners must read rotation and
        /// scale when they see that change.
        /// </summary>
        public void SetViewBox(Rect2 videoViewBox, Rect2 drawingViewBox, double drawingRotationDeg, double drawingScale)
        {
            m_drawingViewBox    = drawingViewBox;
            m_drawingRotationDeg = drawingRotationDeg;
            m_drawingScale      = drawingScale;

            // Update the Live Video Node dest rect to new values
            if (m_liveVideoNode != null)
            { 
                m_liveVideoNode.DestRect = new Rect2ConstData(videoViewBox);
            }
            if (m_livePreviewDrawingDocument != null)
            {
                m_livePreviewDrawingDocument.ViewBox = videoViewBox;
            }

            // Let others know that they need to update their data
            RaisePropertyChanged("DrawingViewBox");
        }

        /// <summary>
        /// Write-only: the clock is stored, but this class has no getter for it.
        /// </summary>
        public IClock? MasterClock
        {
            set { m_masterClock = value; }
        }

        public IImageResourceManager? ImageResourceManager
        {
            // The handler is moved from the old manager to the new one. The connect call then
            // applies the new manager's current resources straight away, so no change event is
            // needed for them to take effect.
            set
            {
                if (m_imageManager != null)
                {
                    m_imageManager.PropertyChanged -= OnImageManagerPropertyChanged;
                }

                m_imageManager = value;

                if (m_imageManager != null)
                {
                    m_imageManager.PropertyChanged += OnImageManagerPropertyChanged;
                }

                ConnectImageResourceManager();
            }
        }

        /// <summary>
        /// Any property change, whatever its name, re-runs the visitor over the whole cloned
        /// drawing.
        /// </summary>
        private void OnImageManagerPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            ConnectImageResourceManager();
        }

        /// <summary>
        /// As with the image manager, any change re-applies the data source manager to the cloned
        /// drawing.
        /// </summary>
        private void OnDataSourceManagerPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            ConnectDataSourceManager();
        }

        #endregion

        #region IDisposable Implementation /Dispose Helpers
        /// <summary>
        /// Events are unhooked first. Nulling the controller raises SupportsPreviewTransportControl
        /// one last time, and nulling the image manager makes its connect call return early. The
        /// recorder's device and manager are cleared before the recorder reference is dropped, and
        /// the composer is disposed last.
        /// </summary>
        protected override void DisposeDerived()
        {
            UnregisterEvents();
            PreviewTransportControl = null;
            ImageResourceManager = null;

            if (m_dataSourceRecorder != null)
            {
                m_dataSourceRecorder.DataSourceDevice  = null;
                m_dataSourceRecorder.DataSourceManager = null;
                m_dataSourceRecorder = null;
            }

            if (m_datasourceManager != null)
            {
                m_datasourceManager.PropertyChanged -= OnDataSourceManagerPropertyChanged;
                m_datasourceManager = null;
            }

            m_selectedCaptureDevice = null;

            m_liveVideoNode = null;
            m_livePreviewDrawingDocument = null;
            m_drawingDocument = null;

            DisposeVideoComposer();
        }

        private void DisposeVideoComposer()
        {
            // Kill pipeline
            if (m_videoComposer != null)
            {
                m_videoComposer.Dispose();
                // Clearing the field turns later calls, such as one from SelectDevice followed by
                // one from dispose, into no-ops.
                m_videoComposer = null;
            }
        }

        /// <summary>
        /// The drawing clone is first detached from any earlier preview document, because the same
        /// clone is re-added to the new one at the end. The video node is added before the drawing,
        /// so the camera image sits underneath it.
        /// </summary>
        private IDocument CreateLivePreviewDrawingDocument()
        {
            // Initialize LivePreviewDrawingDocument if not done yet
            RemoveDrawingDocumentFromLive();
            // The view box is read once so the document and the video node get the same rectangle.
            Rect2 viewBox = VideoViewBox;
            m_livePreviewDrawingDocument = new Document();
            m_livePreviewDrawingDocument.ViewBox = viewBox;

            // Add the live video node as the root (or in z-order as far to the bottom as possible)
            m_liveVideoNode = new LiveVideoNode();
            // The null-forgiving operator depends on SelectDevice calling this only when a device
            // was given.
            m_liveVideoNode.CaptureDevicePath = m_selectedCaptureDevice!.Path;
            // The stored orientation is used, so an UpdatePreviewOrientation call made before any
            // device was selected still applies to the new node.
            m_liveVideoNode.VideoOrientation  = m_previewOrientation;
            m_liveVideoNode.DestRect          = new Rect2ConstData(viewBox);
            m_livePreviewDrawingDocument.AddChild(m_liveVideoNode);

            AddDrawingDocumentToLive();
            return m_livePreviewDrawingDocument;
        }

        private void AddDrawingDocumentToLive()
        {
            // Does nothing until both the preview document and a drawing exist. A drawing set
            // before any device is selected is only stored, and it is added later when
            // CreateLivePreviewDrawingDocument runs.
            if (m_livePreviewDrawingDocument == null || m_drawingDocument == null)
            {
                return;
            }

            m_drawingDocument.IsVisible = true;
            m_livePreviewDrawingDocument.AddChild(m_drawingDocument);
        }

        private void RemoveDrawingDocumentFromLive()
        {
            if (m_livePreviewDrawingDocument == null || m_drawingDocument == null)
            {
                return;
            }

            m_drawingDocument.IsVisible = false;
            m_livePreviewDrawingDocument.RemoveChild(m_drawingDocument);
            // The flag is combined with |= so flags already on the preview document are kept while
            // it is marked as having lost a child.
            m_livePreviewDrawingDocument.TempFlags |= TempNodeFlags.RemovedNodes;
        }

        /// <summary>
        /// Created lazily on first read and kept until dispose; the data source manager is assigned
        /// to it only when DataSourceManager is first read.
        /// </summary>
        protected IDataSourceRecorder DataSourceRecorder
        {
            get
            {
                if (m_dataSourceRecorder == null)
                {
                    m_dataSourceRecorder = m_captureComponentFactory.CreateDataSourceRecorder();
                }
                return m_dataSourceRecorder;
            }
        }

        protected IDataSourceManager DataSourceManager
        {
            get
            {
                // First access creates the manager, subscribes to its changes and hands it to the
                // recorder, which in turn creates the recorder if needed.
                if (m_datasourceManager == null)
                {
                    m_datasourceManager = new DataSourceManager();
                    m_datasourceManager.PropertyChanged += OnDataSourceManagerPropertyChanged;
                    DataSourceRecorder.DataSourceManager = m_datasourceManager;
                }
                return m_datasourceManager;
            }
        }

        // Called when the properties of (or) the DataSourceManager (changes or) has changed.
        // Must ensure that the datasourcemanager is added to the drawingdocument.
        protected void ConnectDataSourceManager()
        {
            // Ensure we have been constructed
            if (m_drawingDocument == null)
            {
                return;
            }

            // Reading DataSourceManager here creates it on the first call that finds a drawing. A
            // null or empty list of infos leaves the drawing untouched.
            if (DataSourceManager.DataSourceInfos != null && DataSourceManager.DataSourceInfos.Count > 0)
            {
                new DataStreamDataVisitor(DataSourceManager).Visit(m_drawingDocument);
            }
        }

        // Called when the imagemanager changes.
        // Must ensure that the imagemanager is added to the drawingdocument.
        protected void ConnectImageResourceManager()
        {
            // Ensure we have been constructed
            if (m_imageManager == null || m_drawingDocument == null)
            {
                return;
            }

            // A null or empty resource collection leaves the drawing untouched; the visitor runs
            // only when there is something to apply.
            if (m_imageManager.ImageResources != null && m_imageManager.ImageResources.Count > 0)
            {
                new ImageResourceVisitor(m_imageManager).Visit(m_drawingDocument);
            }
        }

        /// <summary>
        /// Returns true only when the value differs. The new value is stored even without a live
        /// node, so a later CreateLivePreviewDrawingDocument picks it up.
        /// </summary>
        public bool UpdatePreviewOrientation(VideoOrientationEnum previewOrientation)
        {
            if (m_previewOrientation != previewOrientation)
            {
                if (m_liveVideoNode != null)
                {
                    m_liveVideoNode.VideoOrientation = previewOrientation;
                }
                m_previewOrientation = previewOrientation;
                return true;
            }
            return false;
        }

        public VideoOrientationEnum GetPreviewOrientation()
        {
            // The node's own orientation takes precedence once a node exists; before that, the
            // stored value is returned.
            return m_liveVideoNode != null ? m_liveVideoNode.VideoOrientation : m_previewOrientation;
        }
        #endregion

        #region ComposerPropertyChanged Event Handler
        /// <summary>
        /// The handler is empty; it exists so RegisterEvents and UnregisterEvents have a target to
        /// add and remove.
        /// </summary>
        void ViewBoxManager_ViewBoxChanged(IViewBoxManager sender)
        {
        }
        #endregion
    }
}
