/*
 * Base view model for a trimming step: it previews a source asset in a match player, lets the user
 * set cue in and cue out on the player's play range, and runs a video converter on a conversion
 * document built by the subclass. Activate(true) creates a temporary preview match for AssetURL
 * and opens it in the player, and Activate(false) closes and deletes that match. Start pauses
 * playback and hands the subclass's document to the converter, whose progress and state callbacks
 * are re-posted to the dispatcher and turned into ConversionProgress and the OnFinish, OnCancel
 * and OnFail hooks. DisposeDerived detaches every handler it registered before releasing the
 * converter and the player.
 */
using System;
using System.Linq;
using System.Windows.Input;

using Renmevik.Component.Media;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Media;
using Renmevik.Windows.Input;
using RoutedCommand = Renmevik.Windows.Input.RoutedCommand;

namespace Renmevik.ViewModel.Tagger
{
    public abstract class VideoTrimmerViewModel : DisposableViewModelBase, IVideoTrimmerViewModel, ICommandBinding
    {
        #region Construction

        /// <summary>
        /// The player view model must exist before RegisterMatchPlayerErrorHandler runs, because
        /// that method subscribes to its events and to its video player's events.
        /// </summary>
        protected VideoTrimmerViewModel(
            IVideoComponentFactory videoComponentFactory,
            ICompositionView compositionView,
            IPresenterContext presenterContext,
            IPlaybackSettings playbackSettings)
        {
            m_videoComponentFactory = videoComponentFactory;
            m_presenterContext = presenterContext;
            
            m_matchPlayerViewModel = new MatchPlayerViewModel(m_videoComponentFactory, compositionView, playbackSettings);
            

            // One converter serves every Start; both of its handlers re-post their work to the
            // dispatcher before touching view-model state.
            m_trimmer = videoComponentFactory.CreateVideoConverter();
            m_trimmer.StateChanged += Trimmer_StateChanged;
            m_trimmer.ProgressChanged += Trimmer_ProgressChanged;

            RegisterMatchPlayerErrorHandler();
            InitCommandBindings();
        }

        /// <summary>
        /// Local bindings route the Cancel and Start commands to this view model; both can-execute
        /// checks return true.
        /// </summary>
        private void InitCommandBindings()
        {
            AddLocalCommandBinding(CancelCommand, Cancel_Execute, Cancel_CanExecute);
            AddLocalCommandBinding(StartCommand, Start_Execute, Start_CanExecute);
        }

        #endregion

        #region IVideoTrimmerViewModel Members

        public ICommand CancelCommand
        {
            get
            {
                // Created on first access and cached, so all bindings and callers share one
                // command instance.
                if(m_cancelCommand == null)
                    m_cancelCommand = new RoutedCommand("CancelCommand", typeof(VideoTrimmerViewModel));
                return m_cancelCommand;
            }
        }

        void Cancel_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Cancel();
            e.Handled = true;
        }

        void Cancel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanCancel;
        }

        public ICommand StartCommand
        {
            get
            {
                if (m_executeCommand == null)
                    m_executeCommand = new RoutedCommand("ExecuteCommand", typeof(VideoTrimmerViewModel));
                return m_executeCommand;
            }
        }

        void Start_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            Start();
            e.Handled = true;
        }

        void Start_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanStart;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Handlers are removed first, while the player view model is still set, because
        /// UnregisterMatchPlayerErrorHandler dereferences it. The converter is disposed only after
        /// its events are detached. The preview match is only dropped here, not deleted; deletion
        /// happens in ClosePreview.
        /// </summary>
        protected override void DisposeDerived()
        {
            UnregisterMatchPlayerErrorHandler();

            if (m_trimmer != null)
            {
                m_trimmer.StateChanged -= Trimmer_StateChanged;
                m_trimmer.ProgressChanged -= Trimmer_ProgressChanged;
                m_trimmer.Dispose();
                m_trimmer = null;
            }
            if (m_matchPlayerViewModel != null)
            {
                m_matchPlayerViewModel.Dispose();
                m_matchPlayerViewModel = null;
            }
            if (m_previewMatch != null)
            {
                m_previewMatch = null;
            }
            if (m_matchPlayerViewModel != null)
            {
                m_matchPlayerViewModel.Dispose();
                m_matchPlayerViewModel = null;
            }
            if (m_videoComponentFactory != null)
            {
                m_videoComponentFactory = null;
            }
            if (m_presenterContext != null)
            {
                m_presenterContext = null;
            }
        }

        #endregion

        #region IMainViewModel Members

        public long CueIn
        {
            get
            {
                return m_cueIn;
            }
            set
            {
                if (m_matchPlayerViewModel.IsPlaying)
                {
                    m_matchPlayerViewModel.Pause();
                }

                // GetPlayRange fills these locals by reference; only the current cue out is
                // carried into the new range.
                long playRangeCueIn = Int64.MinValue;
                long playRangeCueOut = Int64.MaxValue;
                m_matchPlayerViewModel.GetPlayRange(m_matchPlayerViewModel.CurrentSection, ref playRangeCueIn, ref playRangeCueOut);
                m_matchPlayerViewModel.SetPlayRange(m_matchPlayerViewModel.CurrentSection, value, playRangeCueOut);

                // get the cue ins back from the video player because the value can be altered depending on positioning mode
                m_matchPlayerViewModel.GetPlayRange(m_matchPlayerViewModel.CurrentSection, ref playRangeCueIn, ref playRangeCueOut);
                m_cueIn = playRangeCueIn;

                // The player then moves to the read-back cue in, so the frame it shows matches the
                // new in point.
                m_matchPlayerViewModel.SetVideoPosition(playRangeCueIn, SetPositionPlayMode.None, PositioningMode.ShowingFirstFrame);
            }
        }

        public long CueOut
        {
            get
            {
                return m_cueOut;
            }
            set
            {
                if (m_matchPlayerViewModel.IsPlaying)
                {
                    m_matchPlayerViewModel.Pause();
                }

                long playRangeCueIn = Int64.MinValue;
                long playRangeCueOut = Int64.MaxValue;
                m_matchPlayerViewModel.GetPlayRange(m_matchPlayerViewModel.CurrentSection, ref playRangeCueIn, ref playRangeCueOut);
                // Mirror of CueIn: the current cue in is kept and only the out point changes, then
                // the player moves to the read-back cue out.
                m_matchPlayerViewModel.SetPlayRange(m_matchPlayerViewModel.CurrentSection, playRangeCueIn, value);

                // get the cue outs back from the video player because the value can be altered depending on positioning mode
                m_matchPlayerViewModel.GetPlayRange(m_matchPlayerViewModel.CurrentSection, ref playRangeCueIn, ref playRangeCueOut);
                m_cueOut = playRangeCueOut;

                m_matchPlayerViewModel.SetVideoPosition(playRangeCueOut, SetPositionPlayMode.None, PositioningMode.ShowingFirstFrame);
            }
        }

        public event EventHandler Canceled;
        public event EventHandler<DCPReference> Finished;
        public event EventHandler Failed;

        #endregion

        #region IVideoTrimmerViewModel Members

        public bool CanStart
        {
            get
            {
                return true;
            }
        }

        public bool CanCancel
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// While converting, the converter is asked to cancel, and Canceled is raised later when
        /// its state becomes Cancelled; when Ready, nothing is running and Canceled is raised at
        /// once; in any other state the call does nothing.
        /// </summary>
        public void Cancel()
        {
            if (m_trimmer.State == MediaConverterState.InProgress)
            {
                m_trimmer.Cancel();
            }
            else if (m_trimmer.State == MediaConverterState.Ready)
            {
                RaiseCancelEvent();
            }
        }

        /// <summary>
        /// Nothing is returned here: completion, cancellation and failure come back only through
        /// Trimmer_StateChanged.
        /// </summary>
        public virtual void Start()
        {
            if (m_matchPlayerViewModel != null && m_matchPlayerViewModel.IsPlaying)
            {
                m_matchPlayerViewModel.Pause();
            }

            IConversionDocument conversionDocument = CreateConversionDocument();

            m_trimmer.Start(conversionDocument);
        }


        void Trimmer_ProgressChanged(IMediaConverter converter)
        {

            // Progress is applied on the dispatcher, so ConversionProgress and its PropertyChanged
            // event are raised there; the ratio is narrowed to float.
            Common.ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
               {
                   Console.WriteLine("Progress=" + converter.Progress.Ratio);

                   ConversionProgress = (float)converter.Progress.Ratio;
               }));


        }

        private void Trimmer_StateChanged(IMediaConverter converter, IConversionDocument conversionDocument, MediaConverterState oldState, MediaConverterState newState)
        {
            // The converter's document is captured and passed to OnFinish. Only Finished,
            // Cancelled and Error trigger a hook; other states are only written to the console.
            Common.ExtendedDispatcher.Dispatcher.BeginInvoke(new Action(() =>
            {
                Console.WriteLine("OldState=" + oldState.ToString());
                Console.WriteLine("NewState=" + newState.ToString());

                if (newState == MediaConverterState.Finished)
                {
                    OnFinish(conversionDocument);
                }
                else if (newState == MediaConverterState.Cancelled)
                {
                    OnCancel();
                }
                else if (newState == MediaConverterState.Error)
                {
                    OnFail();
                }
            }
            ));
        }

        public void TogglePlayPause()
        {
            // The position is read before any change, and the range check runs only when starting
            // playback; pausing goes straight to the player's toggle.
            long currentVideoPosition = m_matchPlayerViewModel.VideoPosition;

            if (!m_matchPlayerViewModel.IsPlaying)
            {
                long playRangeCueIn = Int64.MinValue;
                long playRangeCueOut = Int64.MaxValue;
                m_matchPlayerViewModel.GetPlayRange(m_matchPlayerViewModel.CurrentSection, ref playRangeCueIn, ref playRangeCueOut);
                // There's one reason to set the play position back to the range in time:
                //   When you reach the end of the clip and press play. Without the following block the player will play but immediately stop because the play range cue out point was reached.
                long minimumIncrement = Common.TimeConversion.SecondsToReferenceTime(0.2);
                // Example with a range of 0 s to 10 s: a position of 9.9 s is at or past 10 − 0.2
                // = 9.8 s, so play restarts from the cue in at 0; a position before the cue in is
                // also moved to it.
                if (currentVideoPosition < playRangeCueIn)
                {
                    m_matchPlayerViewModel.SetVideoPosition(playRangeCueIn, SetPositionPlayMode.None);
                }
                else if (currentVideoPosition >= playRangeCueOut - minimumIncrement)
                {
                    m_matchPlayerViewModel.SetVideoPosition(playRangeCueIn, SetPositionPlayMode.None);
                }
            }

            m_matchPlayerViewModel.TogglePlayPause();
        }

        #endregion

        #region IMainViewModel Members

        public IVideoPlayerViewModel VideoPlayerViewModel
        {
            get
            {
                return m_matchPlayerViewModel;
            }
        }

        #endregion

        #region IConversionProgressing Members

        /// <summary>
        /// PropertyChanged is raised on every assignment, including repeats of the same value.
        /// </summary>
        public float ConversionProgress
        {
            get
            {
                return m_conversionProgress;
            }
            set
            {
                m_conversionProgress = value;
                RaisePropertyChanged("ConversionProgress");
            }
        }

        #endregion

        #region IErrorReporting Members

        /// <summary>
        /// Set on a failed preview creation, a failed preview deletion and player errors; the
        /// getter can be overridden.
        /// </summary>
        public virtual Exception LastError
        {
            get
            {
                return m_lastError;
            }
            protected set
            {
                m_lastError = value;
                RaisePropertyChanged("LastError");
            }
        }

        #endregion

        public void Activate(bool activate)
        {
            // m_isActive becomes true even when the preview match could not be created; in that
            // case nothing is loaded, and LastError or the UI handler holds the failure.
            if (activate)
            {
                m_previewMatch = CreateMatchForPreview(AssetURL, "Preview");
                if (m_previewMatch != null)
                {
                    LoadPreview();
                }

                m_isActive = true;
            }
            else
            {
                // Only a preview that was created is closed, and ClosePreview also deletes its
                // temporary match.
                if (m_previewMatch != null)
                {
                    ClosePreview();
                }

                m_isActive = false;
            }
        }

        public bool IsActive
        {
            get
            {
                return m_isActive;
            }
        }

        #region Protected

        private System.Windows.Input.ICommand m_cancelCommand;
        private System.Windows.Input.ICommand m_executeCommand;

        // Implementors may need this to create the next view model of the wizard
        protected IVideoComponentFactory m_videoComponentFactory;
        protected IPresenterContext m_presenterContext;

        private IVideoConverter m_trimmer;
        private IMatchPlayerViewModel m_matchPlayerViewModel;
        /// <summary>
        /// Temporary match holding the scene for AssetURL; created by Activate(true) and deleted by
        /// ClosePreview.
        /// </summary>
        private IPresenterItemMatch m_previewMatch;

        private float m_conversionProgress;
        private bool m_isActive = false;

        /// <summary>
        /// Play range as last read back from the player by the CueIn and CueOut setters;
        /// LoadPreview resets these to 0 and the scene duration without touching the player's
        /// range.
        /// </summary>
        protected long m_cueIn;
        protected long m_cueOut;

        private Exception m_lastError;

        /// <summary>
        /// Receives the converter's document once it reports Finished; the Finished event is raised
        /// only through RaiseFinishEvent, which this class never calls itself.
        /// </summary>
        protected abstract void OnFinish(IConversionDocument conversionDocument);

        protected virtual void OnCancel()
        {
            RaiseCancelEvent();
        }

        protected virtual void RaiseCancelEvent()
        {
            // Each raise method checks for subscribers first, because invoking a null event
            // delegate would throw.
            if (Canceled != null)
            {
                Canceled(this, new EventArgs());
            }
        }

        protected virtual void OnFail()
        {
            RaiseFailEvent();
        }

        protected virtual void RaiseFailEvent()
        {
            if (Failed != null)
            {
                Failed(this, new EventArgs());
            }
        }

        protected virtual void RaiseFinishEvent(DCPReference reference)
        {
            if (Finished != null)
            {
                Finished(this, reference);
            }
        }


        #region Player

        private IPresenterItemMatch CreateMatchForPreview(string url, string name)
        {
            try
            {
                // The match comes from the global cache's item factory; if adding the scene fails,
                // the match is deleted again, so no empty temporary match is left.
                IPresenterItemMatch match = m_presenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true);
                match.Name = name;

                var result = TaggerViewModelBase.StaticAddScene(match, url, m_videoComponentFactory);

                if (!result)
                {
                    // A false result from adding the scene is reported as a missing file.
                    LastError = new MediaFailedException(MediaFailedErrorType.FileNotFound);
                    match.DeleteMatch();
                    return null;
                }

                return match;
            }
            catch (Exception exc)
            {
                // Unexpected exceptions go to the UI handler when one is set, not to LastError,
                // and the method returns null just as for a failed add.
                if (SystemUIHandler != null)
                    SystemUIHandler.ReportException(new Exception("Cannot create match", exc));
            }

            return null;
        }

        protected abstract string AssetURL { get; }

        protected void LoadPreview()
        {
            // The video player is connected before the document opens; ClosePreview disconnects
            // it.
            m_matchPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayer.Connect();

            try
            {
                if (m_previewMatch.SceneList.Count > 0)
                {
                    // set the viewbox to the source video
                    var scene = m_previewMatch.SceneList[0];

                    // The view box comes from view 0 of the first scene's drawing document; if
                    // there is no document or its box is not valid, the box is computed from the
                    // media properties and, when a document exists, stored back into it.
                    var viewBoxDocument = scene.GetViewDrawingDocument(0);
                    var viewBox = new Math.Rect2(false);
                    if (viewBoxDocument != null)
                        viewBox = viewBoxDocument.ViewBox;
                    if (!viewBox.IsValid)
                    {
                        viewBox = ViewBoxHelper.ComputeViewBoxFromMediaProperties(scene.MediaProperties);
                        if (viewBoxDocument != null)
                            viewBoxDocument.ViewBox = viewBox;
                    }

                    m_matchPlayerViewModel.ViewBoxManager.OriginalViewBox = viewBox;

                    // The cue fields start at the whole scene, 0 to the media duration, and are
                    // set directly rather than through CueIn and CueOut.
                    m_cueIn = 0;
                    m_cueOut = scene.MediaProperties.Duration;
                }

                // Exceptions from the view-box setup or from opening are reported to the UI
                // handler and not rethrown, so Activate still marks the view model active.
                m_matchPlayerViewModel.OpenDocument(
                    m_previewMatch,
                    m_previewMatch.ContentReference,
                    PlayModeEnum.BackPlayToggle
                );
            }
            catch (Exception ex)
            {
                if (SystemUIHandler != null)
                    SystemUIHandler.ReportException(new Exception("Cannot open match", ex));
            }
        }

        protected void ClosePreview()
        {
            // Undoes LoadPreview and the match creation: the player is disconnected and its
            // document closed before the temporary match is deleted, and a failed delete goes to
            // LastError.
            m_matchPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayer.Disconnect();

            if (m_matchPlayerViewModel != null)
            {
                m_matchPlayerViewModel.CloseDocument();
            }

            try
            {
                m_previewMatch.DeleteMatch();
            }
            catch (Exception ex)
            {
                LastError = ex;
            }
        }

        private void RegisterMatchPlayerErrorHandler()
        {
            m_matchPlayerViewModel.ErrorOccurred += MatchPlayerViewModel_ErrorOccurred;
            m_matchPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayerEvents.SectionCueOutReached += VideoPlayerEvents_SectionCueOutReached;
        }

        private void UnregisterMatchPlayerErrorHandler()
        {
            m_matchPlayerViewModel.ErrorOccurred -= MatchPlayerViewModel_ErrorOccurred;
            m_matchPlayerViewModel.VideoPlayerInterfaceProvider.VideoPlayerEvents.SectionCueOutReached -= VideoPlayerEvents_SectionCueOutReached;
        }

        private void MatchPlayerViewModel_ErrorOccurred(object sender, VideoExceptionEventArgs e)
        {
            // The as cast keeps only media-failure errors; an error of any other type sets
            // LastError to null.
            MediaFailedException mediaFailedException = e.ErrorException as MediaFailedException;
            LastError = mediaFailedException;
        }

        void VideoPlayerEvents_SectionCueOutReached(object sender, VideoEventArgs e)
        {
            // Reaching the section's cue out stops the player; on the next TogglePlayPause it
            // rewinds to the cue in if the position is within 0.2 s of the end.
            if (m_matchPlayerViewModel.IsPlaying)
                m_matchPlayerViewModel.Stop();
        }

        #endregion

        /// <summary>
        /// The subclass supplies this on each Start; the converter runs the returned document and
        /// later hands it back to OnFinish.
        /// </summary>
        protected abstract IConversionDocument CreateConversionDocument();

        #endregion
    }
}
