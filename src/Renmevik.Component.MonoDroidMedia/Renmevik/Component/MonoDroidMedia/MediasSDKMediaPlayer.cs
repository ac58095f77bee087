/*
 * Wraps a native media player library in a Java-visible object whose JNI handle is passed to every
 * native call and whose exported methods can be called back by name from Java. OpenAsync must come
 * first: it runs the native create step on a BackgroundWorker, and the completion handler moves
 * State from Undefined to Paused, Seeking or Error and raises the matching events. Play, Pause,
 * SeekTo and Step then drive the native player and update State, whose setter raises
 * OnMediaStateChanged on every change. A seek ends through the callbacks: OnSeekComplete marks a
 * frame ready, and a later OnBufferingProgress with enough buffered data switches Seeking back to
 * Paused and starts any play that was deferred. Reset and Release return the object to Undefined
 * so it can be opened again.
 */
using System;
using System.ComponentModel;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Content;
using Android.Util;
using Java.Interop;
using Renmevik.Component.Media;
using System.Runtime.InteropServices;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Deriving from Java.Lang.Object gives the instance a Handle, a JNI reference that every
    /// native call below receives as pThis.
    /// </summary>
    public class MediasSDKMediaPlayer : Java.Lang.Object
    {
        /// <summary>
        /// Each native entry point takes the calling thread's JNIEnv and this object's handle;
        /// callers treat a return of 0 as success, except SetPosition, where SeekTo also accepts 1.
        /// </summary>
        [DllImport("MediaSDKPlayer")]
        private static extern int MediaSDKPlayer_Initialize(IntPtr jniEnv, IntPtr pThis);

        [DllImport("MediaSDKPlayer")]
        private static extern int MediaSDKPlayer_Shutdown(IntPtr jniEnv, IntPtr pThis);

        [DllImport("MediaSDKPlayer")]
        private static extern int MediaSDKPlayer_Create(IntPtr jniEnv, IntPtr pThis, IntPtr url, IntPtr surface, Int32 width, Int32 height);

        [DllImport("MediaSDKPlayer")]
        private static extern int MediaSDKPlayer_Destroy(IntPtr jniEnv, IntPtr pThis);

        [DllImport("MediaSDKPlayer")]
        private static extern Int64 MediaSDKPlayer_GetDuration(IntPtr jniEnv, IntPtr pThis);

        [DllImport("MediaSDKPlayer")]
        private static extern int MediaSDKPlayer_Play(IntPtr jniEnv, IntPtr pThis);

        [DllImport("MediaSDKPlayer")]
        private static extern int MediaSDKPlayer_Pause(IntPtr jniEnv, IntPtr pThis);

        [DllImport("MediaSDKPlayer")]
        private static extern Int64 MediaSDKPlayer_GetPosition(IntPtr jniEnv, IntPtr pThis);

        [DllImport("MediaSDKPlayer")]
        private static extern int MediaSDKPlayer_SetPosition(IntPtr jniEnv, IntPtr pThis, Int64 position);

        [DllImport("MediaSDKPlayer")]
        private static extern int MediaSDKPlayer_Step(IntPtr jniEnv, IntPtr pThis, Int32 nbrOfSteps);

        /// <summary>
        /// Read only by GetCacheDir to resolve the external cache directory.
        /// </summary>
        Context m_context;
        private String m_sourceUrl;
        private Surface m_surface;

        /// <summary>
        /// Cleared to zero by Reset and returned by VideoWidth and VideoHeight.
        /// </summary>
        private Int32 m_videoWidth;
        private Int32 m_videoHeight;

        /// <summary>
        /// Backing field for State; write through State so that OnMediaStateChanged is raised.
        /// </summary>
        private TransportState m_internalState;

        /// <summary>
        /// Cleared when a seek starts and set by OnSeekComplete; until it is set, buffering updates
        /// cannot end a seek.
        /// </summary>
        private bool m_videoFrameReady;
        /// <summary>
        /// Set when Play is requested during a seek or a seek starts while playing;
        /// OnBufferingProgress clears it and calls Play once the seek is over.
        /// </summary>
        private bool m_playingPendingOnSeeking;

        /// <summary>
        /// State is assigned through the setter, but no handler can be attached before the
        /// constructor returns, so no state event is seen here.
        /// </summary>
        public MediasSDKMediaPlayer(Context context)
        {
            m_context = context;
            this.State = TransportState.Undefined;

            MediaSDKPlayer_Initialize(Android.Runtime.JNIEnv.Handle, Handle);
        }

        /// <summary>
        /// The finalizer calls the native shutdown with this object's handle, the same call that
        /// Reset makes.
        /// </summary>
        ~MediasSDKMediaPlayer()
        {
            MediaSDKPlayer_Shutdown(Android.Runtime.JNIEnv.Handle, Handle);
        }

        #region Events definition

        public event EventHandler<ErrorEventArgs> OnMediaError;

        /// <summary>
        /// The code comes from the native OnError callback, from a negative create result, or from
        /// the HResult of an exception thrown by the worker.
        /// </summary>
        public class ErrorEventArgs : EventArgs
        {
            public int m_errorCode;
            public String m_reason;

            public ErrorEventArgs(int errorCode)
            {
                m_errorCode = errorCode;
            }

            public String Reason
            {
                get
                {
                    return m_reason;
                }
            }

            public int ErrorCode
            {
                get { return m_errorCode; }
            }
        }

        public event EventHandler OnMediaOpened;
        public event EventHandler OnMediaEndOfStream;
        public event EventHandler<TransportState> OnMediaStateChanged;
        public event EventHandler OnMediaSeekComplete;

        public event EventHandler<BufferingUpdateEventArgs> OnBufferingUpdate;

        public class BufferingUpdateEventArgs : EventArgs
        {
            public BufferingUpdateEventArgs(long bufferingStartPosition, long bufferingCurrentPosition, long fileLength)
            {
                m_bufferingStartPosition = bufferingStartPosition;
                m_bufferingCurrentPosition = bufferingCurrentPosition;
                m_fileLength = fileLength;
            }

            /// <summary>
            /// Fraction of the file buffered since the start position: start 1000, current 6000,
            /// length 10000 gives 5000 / 10000 = 0.5. A zero length gives Infinity or NaN rather
            /// than an exception, because the division is in double.
            /// </summary>
            public double Progress
            {
                get { return (m_bufferingCurrentPosition - m_bufferingStartPosition) / (double)m_fileLength; }
            }

            private long m_bufferingStartPosition;
            private long m_bufferingCurrentPosition;
            private long m_fileLength;
        }

        #endregion

        #region MediaPlayer properties

        public TransportState State
        {
            get
            {
                return m_internalState;
            }
            set
            {
                // Setting the same value returns early, so handlers see only real transitions, and
                // they receive the new state.
                if (m_internalState == value)
                {
                    return;
                }
                m_internalState = value;
                if (OnMediaStateChanged != null)
                {
                    OnMediaStateChanged(this, m_internalState);
                }
            }
        }

        #endregion

        #region MediaPlayer methods
        
        /// <summary>
        /// Only allowed from Undefined, which means once after construction or after Reset. The
        /// method returns before the open finishes, and State stays Undefined until the worker
        /// completes.
        /// </summary>
        public void OpenAsync(String url, Surface surface, int width, int height)
        {
            if (State != TransportState.Undefined)
            {
                throw new System.InvalidProgramException();
            }
            ConnectionParams connectionParams = new ConnectionParams();
            connectionParams.mHandle = Handle;
            // The URL is wrapped in a Java string here so the worker thread can pass its JNI
            // handle to the native create call.
            connectionParams.mSourcePath = new Java.Lang.String(url);
            connectionParams.mSurface = surface;
            connectionParams.mWidth = width;
            connectionParams.mHeight = height;
            m_surface = surface;
            m_sourceUrl = url;
            AsyncConnection(connectionParams);
        }

        public void Play()
        {
            // While Seeking, the request is only recorded and is carried out by
            // OnBufferingProgress. A nonzero native code throws and leaves State unchanged.
            if (State == TransportState.Undefined || State == TransportState.Error)
            {
                throw new System.InvalidProgramException();
            }
            if (State == TransportState.Playing)
            {
                return;
            }
            if (State == TransportState.Seeking)
            {
                this.m_playingPendingOnSeeking = true;
                return;
            }
            int retCode = MediaSDKPlayer_Play(JNIEnv.Handle, Handle);
            if (retCode != 0)
            {
                throw new System.Exception("Play failed " + retCode);
            }
            State = TransportState.Playing;
        }
      
        /// <summary>
        /// Pause is allowed from Playing, Seeking or a fresh open; a nonzero native code throws
        /// before State changes.
        /// </summary>
        public void Pause()
        {
            if (State == TransportState.Undefined || State == TransportState.Error)
            {
                throw new System.InvalidProgramException();
            }
            if (State == TransportState.Paused)
            {
                return;
            }
            int retCode = MediaSDKPlayer_Pause(JNIEnv.Handle, Handle);
            if (retCode != 0)
            {
                throw new System.Exception("Pause failed " + retCode);
            }
            State = TransportState.Paused;
        }

        /// <summary>
        /// Ignored with a log line unless Paused or Playing. The position is clamped to the range
        /// from 0 to Duration: with Duration 5000, 7000 becomes 5000 and -3 becomes 0.
        /// </summary>
        public void SeekTo(long position)
        {
            if (State == TransportState.Undefined || State == TransportState.Error)
            {
                throw new System.InvalidProgramException();
            }
            if (State != TransportState.Paused && State != TransportState.Playing)
            {
                LogInfo("Seeking while in state " + State );
                return;
            }
            if (position < 0)
            {
                position = 0;
            }
            else if (position > Duration)
            {
                position = Duration;
            }
            // Cleared before the native call so that buffering updates arriving before
            // OnSeekComplete cannot end this seek early.
            m_videoFrameReady = false;
            int retCode = MediaSDKPlayer_SetPosition(JNIEnv.Handle, Handle, position);
            // A native return of 0 means the seek finished at once and the player ends Paused even
            // if it was playing. A return of 1 means the seek is in progress, so it goes to
            // Seeking and carries any current playback forward as a pending play. Any other
            // positive value throws.
            if (retCode < 0)
            {
                throw new System.Exception("SetPosition failed " + retCode);
            }
            else if (retCode == 0)
            {
                State = TransportState.Paused;
            }
            else if (retCode == 1)
            {
                if (State == TransportState.Playing)
                {
                    this.m_playingPendingOnSeeking = true;
                }
                State = TransportState.Seeking;
            }
            else
            {
                throw new System.InvalidProgramException();
            }
        }

        /// <summary>
        /// Stepping leaves State as it is; only a nonzero native code throws.
        /// </summary>
        public void Step(int nbrOfSteps)
        {
            if (State == TransportState.Undefined || State == TransportState.Error)
            {
                throw new System.InvalidProgramException();
            }
            int retCode = MediaSDKPlayer_Step(JNIEnv.Handle, Handle, nbrOfSteps);
            if (retCode != 0)
            {
                throw new System.Exception("SetPosition failed " + retCode);
            }
        }

        public void SetVolume(float volume)
        {
        }

        /// <summary>
        /// Shuts the native side down, zeroes the video size and returns to Undefined, which lets
        /// OpenAsync be called again. A failing shutdown throws before any field is reset.
        /// </summary>
        public void Reset()
        {
            if (State == TransportState.Undefined)
            {
                return;
            }
            int retCode = MediaSDKPlayer_Shutdown(JNIEnv.Handle, Handle);
            if (retCode != 0)
            {
                throw new System.Exception("Shutdown failed " + retCode);
            }
            m_videoWidth = 0;
            m_videoHeight = 0;
            State = TransportState.Undefined;
        }
        
        /// <summary>
        /// Calls Reset when needed; assigning Undefined afterwards raises no event, because Reset
        /// has already set that value.
        /// </summary>
        public void Release()
        {
            if (State != TransportState.Undefined)
            {
                this.Reset();
            }
            State = TransportState.Undefined;
        }

        #endregion
      
        public Surface surface
        {
            get { return m_surface; }
        }

        /// <summary>
        /// Throws in Undefined, so LogInfo and LogError, which read it, also throw in that state.
        /// </summary>
        public String SourceUrl
        {
            get
            {
                if (State == TransportState.Undefined)
                {
                    throw new System.InvalidProgramException();
                }
                return m_sourceUrl;
            }
        }

        /// <summary>
        /// Returns 0 without calling the native side in Undefined or Error; the same guard applies
        /// to Duration below.
        /// </summary>
        public long Position
        {
            get
            {
                if (State == TransportState.Undefined || State == TransportState.Error)
                {
                    return 0;
                }

                return MediaSDKPlayer_GetPosition(JNIEnv.Handle, Handle);
            }
        }
        
        public long Duration
        {
            get
            {
                if (State == TransportState.Undefined || State == TransportState.Error)
                {
                    return 0;
                }

                return MediaSDKPlayer_GetDuration(JNIEnv.Handle, Handle);
            }
        }

        public int VideoWidth
        {
            get
            {
                if (State == TransportState.Undefined || State == TransportState.Error)
                {
                    throw new System.InvalidProgramException(); ;
                }
                return m_videoWidth;
            }
        }

        public int VideoHeight
        {
            get
            {
                if (State == TransportState.Undefined || State == TransportState.Error)
                {
                    throw new System.InvalidProgramException(); ;
                }
                return m_videoHeight;
             
            }
        }

        #region Event handling
 
        /// <summary>
        /// Scales by 10 in each direction: 1500 becomes 15000, and 15 converts back to 1 because
        /// integer division truncates.
        /// </summary>
        private long USecsToReferenceTime(long useconds)
        {
            return useconds * 10;
        }

        private long ReferenceTimeToUSecs(long referenceTime)
        {
            return referenceTime / 10;
        }

        private void LogInfo(String msg)
        {
            String playerIdent = " (Player: " + this.GetHashCode();
            String srcIdent = ", Src: " + SourceUrl + ")";
            Logger.Log(msg + playerIdent + srcIdent + " in thread " + System.Threading.Thread.CurrentThread.ManagedThreadId);
        }

        private void LogError(String msg)
        {
            String playerIdent = " (Player: " + this.GetHashCode();
            String srcIdent = ", Src: " + SourceUrl + ")";
            Android.Util.Log.Error("MediasSDKMediaPlayer", msg + playerIdent + srcIdent + " in thread "+ System.Threading.Thread.CurrentThread.ManagedThreadId);
        }

        #endregion

        /// <summary>
        /// Exported so it can be called from Java, and returns the external cache directory path of
        /// the context given to the constructor.
        /// </summary>
        [Export]
        private Java.Lang.String GetCacheDir()
        {
            return new Java.Lang.String(m_context.ExternalCacheDir.Path);
        }

        /// <summary>
        /// Forwards the native code to OnMediaError without changing State.
        /// </summary>
        [Export]
        private void OnError(Java.Lang.Integer errorCode)
        {
            if (OnMediaError != null)
            {
                ErrorEventArgs errorEventArgs = new ErrorEventArgs((int)errorCode);
                OnMediaError(this, errorEventArgs);
            }
        }

        [Export]
        private void OnEndOfStream()
        {
            if (OnMediaEndOfStream != null)
            {
                OnMediaEndOfStream(this, null);
            }
        }

        /// <summary>
        /// Handlers run before the frame-ready flag is set, so a handler that reads it still sees
        /// false.
        /// </summary>
        [Export]
        private void OnSeekComplete()
        {
            if (OnMediaSeekComplete != null)
            {
                OnMediaSeekComplete(this, null);
            }
            this.m_videoFrameReady = true;
        }

        [Export]
        private void OnBufferingProgress(Int64 bufferingStartPosition, Int64 bufferingCurrentPosition, Int64 fileLength)
        {
            // A seek counts as done only after OnSeekComplete and once at least 1,000,000 beyond
            // the start position has been buffered. For example, start 2,000,000 and current
            // 3,000,000 differ by exactly 1,000,000, which passes. At start 2,000,000 and current
            // 2,500,000 it does not pass, and State stays Seeking.
            if (this.m_videoFrameReady == true && bufferingCurrentPosition > bufferingStartPosition && (bufferingCurrentPosition - bufferingStartPosition) >= 1000000)
            {
                if (State == TransportState.Seeking)
                {
                    State = TransportState.Paused;
                }
                if (this.m_playingPendingOnSeeking == true)
                {
                    // The flag is cleared before Play, and State has already left Seeking, so Play
                    // calls the native player instead of deferring again.
                    this.m_playingPendingOnSeeking = false;
                    this.Play();
                }
            }
            // The buffering event is raised on every callback, whether or not the seek check
            // passed.
            BufferingUpdateEventArgs bufferingUpdateEventArgs = new BufferingUpdateEventArgs(bufferingStartPosition, bufferingCurrentPosition, fileLength);
            if (OnBufferingUpdate != null)
            {
                OnBufferingUpdate(this, bufferingUpdateEventArgs);
            }
        }

        #region Async connection
        /// <summary>
        /// Carries the open arguments to the worker thread as the single BackgroundWorker argument.
        /// </summary>
        private class ConnectionParams
        {
            public IntPtr mHandle;
            public Java.Lang.String mSourcePath;
            public Surface mSurface;
            public int mWidth;
            public int mHeight;

            public ConnectionParams()
            {
            }
        }

        /// <summary>
        /// Replaced by a new worker on each AsyncConnection call.
        /// </summary>
        BackgroundWorker bw;

        /// <summary>
        /// Runs on a worker thread, so JNIEnv.Handle here is that thread's environment. A create
        /// call that throws is recorded as -100. Any negative result, including -100, leads to a
        /// native destroy before the completion handler reports the error.
        /// </summary>
        private void AsyncConnection_DoWork(object sender, DoWorkEventArgs e)
        {
            ConnectionParams connectionParams = (e.Argument as ConnectionParams);
            try
            {
                e.Result = MediaSDKPlayer_Create(JNIEnv.Handle, connectionParams.mHandle, connectionParams.mSourcePath.Handle, connectionParams.mSurface.Handle, connectionParams.mWidth, connectionParams.mHeight);
            }
            catch (System.Exception)
            {
                e.Result = -100;
                MediaSDKPlayer_Destroy(JNIEnv.Handle, connectionParams.mHandle);
            }
            if ((int)e.Result < 0)
            {
                MediaSDKPlayer_Destroy(JNIEnv.Handle, connectionParams.mHandle);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this through the synchronization context captured by
        /// RunWorkerAsync. Because the error check short-circuits, e.Result is not read when the
        /// worker threw. After a failure, State is Error and OnMediaOpened is not raised.
        /// </summary>
        private void AsyncConnection_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null || (int)e.Result < 0)
            {
                State = TransportState.Error;
                ErrorEventArgs errorEventArgs;
                if (e.Error != null)
                {
                    errorEventArgs = new ErrorEventArgs(e.Error.HResult);
                }
                else
                {
                    errorEventArgs = new ErrorEventArgs((int)e.Result);
                }
                if (OnMediaError != null)
                {
                    OnMediaError(this, errorEventArgs);
                }
                return;
            }
            // A result of 0 opens Paused and 1 opens Seeking, to be finished by the buffering
            // callbacks. Any other positive value throws before OnMediaOpened is raised.
            if ((int)e.Result == 0) // was started
            {
                State = TransportState.Paused;
            }
            else if ((int)e.Result == 1) // was seeking
            {
                State = TransportState.Seeking;
            }
            else
            {
                throw new System.InvalidProgramException();
            }
            if (OnMediaOpened != null)
            {
                OnMediaOpened(this, null);
            }
        }

        /// <summary>
        /// Handlers are attached before RunWorkerAsync so that the completion cannot be missed.
        /// </summary>
        private void AsyncConnection(ConnectionParams connectionParams)
        {
            bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(AsyncConnection_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(AsyncConnection_RunWorkerCompleted);
            bw.RunWorkerAsync(connectionParams);
        }
        #endregion
    }
}
