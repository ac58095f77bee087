/*
 * Renders a conversion document's composition to a video file through a MediaComposer. The class
 * also serves as its own timeline-object factory, visual-object factory and per-track canvas
 * renderer. Start moves it from Ready to Converting and passes the document to StartPrivate, and
 * StartTimer sets up a 200 ms timer that polls the composer's progress. The composer's Finished
 * event then drives cleanup, deletion of the output on cancel or error, up to five restarts after
 * errors, and the final Completed, Cancelled or Failed state, published through the dispatcher.
 * DrawDrawings paints the document's drawings for one of two tracks onto a canvas at that track's
 * current time.
 */
using Android.Graphics;
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.MediaCore;
using Renmevik.Component.MonoDroidMedia.VideoComposition;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Threading;
using Renmevik.Component.MonoDroidMedia.Classic;

namespace Renmevik.Component.MonoDroidMedia
{
    public partial class VideoCompositionFileRenderer : DisposableObject, IVideoConverter, ITimelineObjectFactory, IVisualObjectFactory, ICanvasRenderer
    {
        #region Publics

        #region Constructors + Destructor

        public VideoCompositionFileRenderer()
        {
            m_lockObject = new object();
            m_state = MediaConverterState.Ready;

            // Every per-track array has TRACK_COUNT (2) slots, indexed by track id 0 or 1.
            m_videoFrames = new IFrame[TRACK_COUNT];
            m_videoNodes = new IVideoNode[TRACK_COUNT];
            m_drawingGroups = new IGroup[TRACK_COUNT];
            m_viewPorts = new Rect2[TRACK_COUNT];
            m_viewBoxes = new Rect2[TRACK_COUNT];
        }

        protected override void DisposeDerived()
        {
            Logger.LogInfo(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> VideoCompositionFileRenderer.DisposeDerived");

            Logger.LogInfo(">>>>>>>>>>>>>>>>>>>>>>>>>>> MediaConverterBase.DisposeDerived");

            // While converting, disposal only cancels. Cleanup then runs in MediaComposer_Finished
            // once the composer reports the cancellation. Otherwise the resources are released at
            // once.
            if (State == MediaConverterState.Converting)
            {
                Logger.LogInfo("  MediaConverterBase.DisposeDerived: still converting, before Cancel");

                Cancel();

                Logger.LogInfo("  MediaConverterBase.DisposeDerived: still converting, after Cancel");
            }
            else
            {
                Logger.LogInfo("  MediaConverterBase.DisposeDerived: before Cleanup");

                CleanUp();

                Logger.LogInfo("  MediaConverterBase.DisposeDerived: after Cleanup");
            }

            // The field is set directly rather than through the State setter, so StateChanged is
            // not raised for Disposed.
            m_state = MediaConverterState.Disposed;
        }

        #endregion

        #region IVideoConverter

        public void Start(IConversionDocument conversionDocument)
        {
            if (m_state != MediaConverterState.Ready)
            {
                throw new MediaComponentException("VideoCompositionFileRenderer.Start: must be in Ready state");
            }

            // The retry counters are reset on every Start, so each conversion gets up to five
            // automatic restarts after errors.
            m_maxRetryAfterErrorCount = 5;
            m_retryAfterErrorCount = 0;

            StartPrivate(conversionDocument);

            // The state becomes Converting only after StartPrivate returns, so if it throws, the
            // renderer stays Ready. SetState raises StateChanged synchronously on the calling
            // thread.
            SetState(MediaConverterState.Converting, null);
        }

        public void Cancel()
        {
            // Cancel only asks the composer to stop. The Cancelled state arrives later through
            // MediaComposer_Finished, and with no composer the call does nothing.
            if (m_mediaComposer != null)
            {
                m_mediaComposer.Cancel();
            }
        }


        public void Reset()
        {
            if (State == MediaConverterState.Converting)
            {
                throw new MediaComponentException("VideoCompositionFileRenderer.Reset() cannot be called while Converting, please Cancel() first and wait for the Cancelled state being notified");
            }

            CleanUp();

            // Ready is set through the field, so no StateChanged event is raised for it. Setting
            // Current to 0 before UpdateProgress(0.0) lets the call pass its no-going-back check
            // and notify the zero progress.
            m_state = MediaConverterState.Ready;
            m_progress.Current = 0.0;
            UpdateProgress(0.0);
        }


        public MediaConverterState State
        {
            get
            {
                return m_state;
            }
            private set
            {
                // Setting the current value again raises no event. A real change raises
                // StateChanged with the current document and the old and new states.
                if (m_state == value)
                {
                    return;
                }

                MediaConverterState oldState = m_state;
                m_state = value;

                if (StateChanged != null)
                {
                    IConversionDocument conversionDocument = m_conversionDocument;
                    StateChanged(this, conversionDocument, oldState, m_state);
                }
            }
        }


        public Progress Progress
        {
            get
            {
                return m_progress;
            }
        }

        public Exception Error
        {
            get
            {
                return m_error;
            }
            private set
            {
                m_error = value;
            }
        }

        public event MediaConverterStateChangedHandler StateChanged;


        public event MediaConverterProgressChangedHandler ProgressChanged;

        #endregion

        #region ICanvasRenderer

        public Rect2 GetFullImageSize()
        {
            return m_fullImageSize;
        }

        public Rect2 GetViewPort(int id)
        {
            return m_viewPorts[id];
        }

        public Rect2 GetViewBox(int id)
        {
            return m_viewBoxes[id];
        }

        public Rect2 GetVideoFrameViewPort(int id)
        {
            return m_videoFrames[id].ViewPort.GetValue(DataTime.Zero);
        }

        public Rect2 GetVideoFrameViewBox(int id)
        {
            return m_videoFrames[id].ViewBox.GetValue(DataTime.Zero);
        }

        public Rect2 GetVideoDestRect(int id)
        {
            return m_videoNodes[id].DestRect.GetValue(DataTime.Zero);
        }

        /// <summary>
        /// Only track id's video frame is made visible while drawing, so id must be 0 or 1 because
        /// of the 1 - id index. The draw time is the start of timeline object 1 + id plus the track
        /// position; for example, a start of 2000 and a position of 500 draw at 2500. A new canvas
        /// drawing device is created and disposed on every call.
        /// </summary>
        public void DrawDrawings(int id, Canvas canvas, Rect2 viewPort2, Rect2 viewBox2, long trackVideoPosition)
        {
            m_videoFrames[id].IsVisible = true;
            m_videoFrames[1 - id].IsVisible = false;

            long time = (m_timelineObjects[1 + id] as IVideoTimelineObject).Start + trackVideoPosition;

            Rect2 viewPort = viewPort2;
            Rect2 viewBox = GetViewBox(id);

            CanvasDrawingDevice drawingDevice = new CanvasDrawingDevice(canvas, viewPort, viewBox);
            IVisualObjectFactory visualObjectFactory = this;

            DrawingVisitor drawingVisitor = new DrawingVisitor(drawingDevice, visualObjectFactory, m_timelineObjects, m_drawingObjectMap, time, long.MaxValue, false, false, false, false);

            IDocument document = m_conversionDocument.InputDrawingDocument;

            drawingDevice.BeginDrawing();

            drawingVisitor.VisitDocument(document);

            drawingDevice.EndDrawing();

            drawingDevice.Dispose();

            // Both frames are made visible again afterwards, so the hiding lasts only for this
            // draw.
            m_videoFrames[0].IsVisible = true;
            m_videoFrames[1].IsVisible = true;
        }

        #endregion
        #endregion

        #region Privates

        #region method SetState

        private void SetState(MediaConverterState newState, Exception error)
        {
            // Error is assigned before State so StateChanged handlers already see the matching
            // error, or null.
            Error = error;
            State = newState;
        }

        private void SetStateAsync(MediaConverterState newState, Exception error)
        {
            // The state change and its event are posted to the dispatcher, so they happen later on
            // the dispatcher thread, and Error changes only then.
            ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                SetState(newState, error);
            }));
        }

        #endregion

        #region method UpdateProgress

        /// <summary>
        /// Progress only moves forward, so a lower value is ignored. Listeners are told at ratio 0,
        /// at ratio 1, or after a change of at least 1% since the last notice: from 0.30, a ratio
        /// of 0.305 is skipped and 0.31 is reported. The handler runs directly on the dispatcher
        /// thread and is posted otherwise, and the posted call checks again for subscribers.
        /// m_lastNotifiedProgressRatio changes only when a handler was subscribed.
        /// </summary>
        private void UpdateProgress(double progress)
        {
            if (progress < m_progress.Current)
            {
                return;
            }

            m_progress.Current = progress;

            // Only notify each 1%
            double ratio = m_progress.Ratio;
            if (ratio == 0.0 || ratio == 1.0 || System.Math.Abs(ratio - m_lastNotifiedProgressRatio) >= 0.01)
            {
                if (ProgressChanged != null)
                {
                    Logger.Log(string.Format("VideoCompositionFileRenderer.UpdateProgress={0}/{1}", m_progress.Current, m_progress.Total));

                    if (ExtendedDispatcher.Dispatcher.CheckAccess())
                    {
                        ProgressChanged(this);
                    }
                    else
                    {
                        ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (ProgressChanged != null)
                            {
                                ProgressChanged(this);
                            }
                        }));
                    }
                    m_lastNotifiedProgressRatio = ratio;

                    Logger.Log("MediaConverter.UpdateProgress after notification");
                }
            }
        }

        #endregion

        #region method CleanUp

        /// <summary>
        /// The timer is stopped first so no tick polls a composer that is being destroyed. The
        /// drawing objects, timeline objects and composer are then released and set to null.
        /// Because of the null checks, repeated calls do nothing.
        /// </summary>
        private void CleanUp()
        {
            Logger.LogInfo(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> VideoCompositionFileRenderer.CleanUp");

            StopTimer();

            // Unprepare the drawing objects
            if (m_drawingObjectMap != null)
            {
                foreach (KeyValuePair<string, DrawingObject> node in m_drawingObjectMap)
                {
                    node.Value.Dispose();
                }

                m_drawingObjectMap.Clear();
                m_drawingObjectMap = null;
            }

            if (m_timelineObjects != null)
            {
                for (int t = 0; t < m_timelineObjects.Count; t++)
                {
                    m_timelineObjects[t].Dispose();
                }

                m_timelineObjects.Clear();
                m_timelineObjects = null;
            }

            if (m_mediaComposer != null)
            {
                m_mediaComposer.Destroy();
                m_mediaComposer = null;
            }
        }

        #endregion


        #region method MediaComposer_Finished

        private void MediaComposer_Finished(MediaComposer sender, bool isCancelled, Exception error)
        {
            if (sender == null)
            {
                throw new Exception("VideoCompositionFileRenderer.MediaComposer_Finished: sender == null || sender != m_mediaComposer");
            }

            // Only the current composer may report. Any other sender throws, and the handler is
            // detached so one composer cannot report twice.
            if (sender == null || !object.ReferenceEquals(sender, m_mediaComposer))
            {
                throw new Exception("VideoCompositionFileRenderer.MediaComposer_Finished: sender == null || sender != m_mediaComposer");
            }

            sender.Finished -= MediaComposer_Finished;

            StopTimer();

            // Success means not cancelled and no error. Cancellation with an error falls through
            // to the error branch.
            if (isCancelled == false && error == null)
            {
                Logger.LogInfo("VideoCompositionFileRenderer.MediaComposer_Finished: SUCCESS");

                CleanUp();

                // Progress is pushed to Total after cleanup, which UpdateProgress allows because
                // it uses only m_progress, so listeners see 100% before Completed.
                UpdateProgress(m_progress.Total);

                SetStateAsync(MediaConverterState.Completed, null);
            }
            else if (isCancelled == true && error == null)
            {
                // A failure to delete the partial output is only logged; cleanup and the state
                // change still follow.
                try
                {
                    if (File.Exists(m_conversionDocument.OutputPath.LocalPath) == true)
                    {
                        Logger.LogInfo("VideoCompositionFileRenderer.MediaComposer_Finished: Cancelled, deleting output file");

                        File.Delete(m_conversionDocument.OutputPath.LocalPath);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("VideoCompositionFileRenderer.MediaComposer_Finished Cancelled, exception while deleting the file " + ex);
                }

                CleanUp();

                SetStateAsync(MediaConverterState.Cancelled, null);
            }
            else
            {
                Logger.LogError("VideoCompositionFileRenderer.MediaComposer_Finished: error=" + error);

                try
                {
                    if (File.Exists(m_conversionDocument.OutputPath.LocalPath) == true)
                    {
                        Logger.LogInfo("VideoCompositionFileRenderer.MediaComposer_Finished: Failed, deleting output file");

                        File.Delete(m_conversionDocument.OutputPath.LocalPath);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogError("VideoCompositionFileRenderer.MediaComposer_Finished Failed, exception while deleting the file " + ex);
                }

                CleanUp();

                // Restarts call StartPrivate directly, not Start, so the Ready check and the
                // counter reset are skipped and the state stays Converting. With a maximum of 5,
                // errors 1 to 5 each restart, and the sixth error reports Failed, after six
                // attempts in all.
                if (m_retryAfterErrorCount < m_maxRetryAfterErrorCount)
                {
                    m_retryAfterErrorCount++;

                    ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        StartPrivate(m_conversionDocument);
                    }));
                }
                else
                {
                    // The failure is wrapped as a conversion error, not a hardware error, with the
                    // composer's error as the inner exception.
                    bool hardwareError = false;
                    MediaConverterException mediaConverterException = new MediaConverterException(MediaConverterErrorType.Conversion, hardwareError, "Error while creating the splitscreen video", error);

                    SetStateAsync(MediaConverterState.Failed, mediaConverterException);
                }
            }
        }

        #endregion

        #region method StartTimer

        private void StartTimer()
        {
            // Any earlier timer is stopped first, so only one timer ever polls. Ticks arrive every
            // 200 ms on the dispatcher.
            StopTimer();

            m_timer = new DispatcherTimer();
            m_timer.Interval = new TimeSpan(0, 0, 0, 0, 200);
            m_timer.Tick += m_timer_Tick;
            m_timer.Start();
        }

        #endregion

        #region method StopTimer

        private void StopTimer()
        {
            if (m_timer != null)
            {
                m_timer.Tick -= m_timer_Tick;
                m_timer.Stop();
                m_timer = null;
            }
        }

        #endregion

        #region method m_timer_Tick

        private void m_timer_Tick(object sender, EventArgs e)
        {
            lock (m_lockObject)
            {
                // A tick that arrives after StopTimer has cleared the timer returns without
                // reading the composer.
                if (m_timer == null)
                {
                    return;
                }

                UpdateProgress(m_mediaComposer.Progress);
            }
        }

        #endregion


        /// <summary>
        /// As a timeline-object factory, this class builds only composition and track objects;
        /// plain video and live video throw NotImplementedException.
        /// </summary>
        public IVideoTimelineObject CreateVideoTimelineObject(string id, IMediaDescriptor mediaDescriptor, PreviewSource previewSource)
        {
            throw new NotImplementedException();
        }

        public IVideoCompositionTimelineObject CreateVideoCompositionTimelineObject(string id, CompositionMediaDescriptor compositionMediaDescriptor, PreviewSource previewSource)
        {
            return new VideoCompositionTimelineObject(id, compositionMediaDescriptor, previewSource);
        }

        public IVideoTrackTimelineObject CreateVideoTrackTimelineObject(string id, MediaDescriptor mediaDescriptor, PreviewSource previewSource)
        {
            return new VideoTrackTimelineObject(id, mediaDescriptor, previewSource);
        }

        public ILiveVideoTimelineObject CreateLiveVideoTimelineObject(string captureDevicePath, VideoOrientation orientation)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// As a visual-object factory, this class returns null for groups, shapes, text,
        /// compositions and live video. Images and videos become descriptor objects, each with a
        /// new GUID id.
        /// </summary>
        public IGroupVisualObject CreateGroupVisualObject()
        {
            return null;
        }

        public IShapeVisualObject CreateShapeVisualObject()
        {
            return null;
        }

        public ITextVisualObject CreateTextVisualObject()
        {
            return null;
        }

        public IImageVisualObject CreateImageVisualObject(string path)
        {
            return new ImageDescriptorVisualObject(GenerateId(), path);
        }

        public IVideoVisualObject CreateVideoVisualObject(IVideoTimelineObject videoTimelineObject)
        {
            return new VideoDescriptorVisualObject(GenerateId(), videoTimelineObject.MediaDescriptor);
        }

        public IVideoCompositionVisualObject CreateVideoCompositionVisualObject(IVideoCompositionTimelineObject videoCompositionTimelineObject)
        {
            return null;
        }

        public ILiveVideoVisualObject CreateLiveVideoVisualObject(string captureDevicePath, VideoOrientation orientation)
        {
            return null;
        }

        private string GenerateId()
        {
            return Guid.NewGuid().ToString();
        }

        #region Fields

        /// <summary>
        /// The composer, timeline objects and drawing-object map live only for one conversion
        /// attempt, and CleanUp releases them and sets them to null.
        /// </summary>
        private MediaComposer m_mediaComposer;
        private List<ITimelineObject> m_timelineObjects;
        private Dictionary<string, DrawingObject> m_drawingObjectMap;

        private Rect2 m_fullImageSize;
        private Rect2 m_halfImageSize;
        private IFrame[] m_videoFrames;
        private IVideoNode[] m_videoNodes;
        private IGroup[] m_drawingGroups;
        private Rect2[] m_viewPorts;
        private Rect2[] m_viewBoxes;

        private DispatcherTimer m_timer;

        private object m_lockObject;

        private Exception m_error;

        private IConversionDocument m_conversionDocument;

        private MediaConverterState m_state;

        private Progress m_progress;
        private double m_lastNotifiedProgressRatio;

        /// <summary>
        /// The two-track layout is fixed by this constant and by the 1 - id indexing in
        /// DrawDrawings.
        /// </summary>
        private const int TRACK_COUNT = 2;

        /// <summary>
        /// These starting values are overwritten by Start, which sets the limit and resets the
        /// count for each conversion.
        /// </summary>
        private int m_maxRetryAfterErrorCount = 5;
        private int m_retryAfterErrorCount = 0;

        #endregion

        #endregion
    }
}
