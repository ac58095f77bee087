/*
 * Wraps a network media streamer built by the platform capture factory and forwards calls to it.
 * It re-raises the inner streamer's StateChanged and ErrorReported events with this wrapper as the
 * sender. The constructor creates the inner streamer and subscribes to it, and DisposeDerived
 * unsubscribes, disposes and clears it. When the inner streamer is null, the getters return null,
 * a default value or zero, while StartStreaming and StopStreaming throw InvalidOperationException.
 */
using System;

using Renmevik.Common;
using Renmevik.Component.Media;
using VideoOrientationEnum = Renmevik.Component.Media.VideoOrientationEnum;
using Renmevik.Model.Drawing;
using Renmevik.Model.Session;
using Renmevik.Network.Onvif;

namespace Renmevik.Component.MediaCore
{
    public class NetworkMediaStreamer : DisposableObject, INetworkMediaStreamer
    {
        #region Constructors

        /// <summary>
        /// If creating the inner streamer or subscribing to it throws, the field is cleared before
        /// Dispose, so DisposeDerived's null-guarded cleanup releases nothing, and the original
        /// exception is rethrown with its stack trace.
        /// </summary>
        internal NetworkMediaStreamer(IPlatformCaptureComponentFactory platformCaptureComponentFactory, ICaptureDocument captureDocument)
        {
            try
            {
                m_networkMediaStreamer = platformCaptureComponentFactory.CreateNetworkMediaStreamer(captureDocument);
                m_networkMediaStreamer.StateChanged += OnNetworkMediaStreamerStateChanged;
                m_networkMediaStreamer.ErrorReported += OnNetworkMediaStreamerErrorReported;
            }
            catch
            {
                m_networkMediaStreamer = null;
                Dispose();
                throw;
            }
        }

        #endregion

        #region INetworkMediaStreamer members

        public event NetworkStreamerReportErrorHandler ErrorReported;
        public event NetworkStreamerStateChangedHandler StateChanged;

        public string EndPoint
        {
            get
            {
                // Returns null rather than throwing once the inner streamer is gone.
                return m_networkMediaStreamer != null ? m_networkMediaStreamer.EndPoint : null;
            }
        }

        public IClock MasterClock
        {
            get
            {
                return m_networkMediaStreamer != null ? m_networkMediaStreamer.MasterClock : null;
            }
        }

        public void StartStreaming(VideoOrientationEnum orientation)
        {
            // Unlike the getters, the transport calls refuse to run without an inner streamer.
            if (m_networkMediaStreamer == null)
                throw new InvalidOperationException();
            m_networkMediaStreamer.StartStreaming(orientation);
        }

        public void StopStreaming()
        {
            if (m_networkMediaStreamer == null)
                throw new InvalidOperationException();
            m_networkMediaStreamer.StopStreaming();
        }

        public NetworkStreamerState State
        {
            get
            {
                // Falls back to the default value of NetworkStreamerState when there is no inner
                // streamer.
                return m_networkMediaStreamer != null ? m_networkMediaStreamer.State : default(NetworkStreamerState);
            }
        }

        public long StreamDuration
        {
            get
            {
                // Reports zero duration when there is no inner streamer.
                return m_networkMediaStreamer != null ? m_networkMediaStreamer.StreamDuration : 0;
            }
        }

        #endregion

        #region Overrides

        protected override void DisposeDerived()
        {
            // Handlers are detached before the inner streamer is disposed and cleared, so it no
            // longer holds delegates that point back to this wrapper.
            if (m_networkMediaStreamer != null)
            {
                m_networkMediaStreamer.StateChanged -= OnNetworkMediaStreamerStateChanged;
                m_networkMediaStreamer.ErrorReported -= OnNetworkMediaStreamerErrorReported;
                m_networkMediaStreamer.Dispose();
                m_networkMediaStreamer = null;
            }
        }

        #endregion


        #region Event handlers

        void OnNetworkMediaStreamerErrorReported(object sender, Exception ex)
        {
            // Passes this wrapper rather than the inner sender, so subscribers only ever see the
            // wrapper.
            if (ErrorReported != null)
                ErrorReported(this, ex);
        }

        void OnNetworkMediaStreamerStateChanged(object sender, NetworkStreamerState newState)
        {
            if (StateChanged != null)
                StateChanged(this, newState);
        }

        #endregion

        #region m_networkMediaStreamer

        /// <summary>
        /// The inner streamer; it is null after a failed construction or after disposal, and every
        /// member checks for that.
        /// </summary>
        INetworkMediaStreamer m_networkMediaStreamer;

        #endregion
    }
}
