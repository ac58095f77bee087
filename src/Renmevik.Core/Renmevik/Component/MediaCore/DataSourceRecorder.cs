/*
 * Copies timestamped values from a data source device into a data source held by a data source
 * manager while recording runs. Setting either the manager or the device stops recording, and
 * TryCreateDataSource then attaches a live source named by the device's DataSourceInfo tag. Run
 * needs both to be set and subscribes to the device's DataChanged event; Stop unsubscribes and
 * clears IsRecording on the live source. Each incoming value is checked against the stream for its
 * tag and against that stream's data type before it is stored.
 */
using System.ComponentModel;
using Renmevik.Component.Media;
using Renmevik.Model.Data;

namespace Renmevik.Component.MediaCore
{
    public class DataSourceRecorder : IDataSourceRecorder
    {
        #region Public Properties

        // Data source being populated
        public IDataSourceManager DataSourceManager
        {
            get { return m_dataSourceManager; }
            set
            {
                // Assigning the current manager again does nothing, so the live source and running
                // state are kept.
                if (m_dataSourceManager == value)
                    return;

                Stop();

                // Runs while the old manager is still assigned, because it removes an empty live
                // source from that manager.
                CloseDataSource();

                m_dataSourceManager = value;
                TryCreateDataSource();
            }
        }

        // Where we get the data values from
        public IDataSourceDeviceProxy DataSourceDevice
        {
            get { return m_dataSourceDevice; }
            set
            {
                if (m_dataSourceDevice == value)
                    return;

                Stop();

                // Unsubscribing from the old device stops its DataSourceInfo changes from
                // rebuilding the live source.
                if (m_dataSourceDevice != null)
                    m_dataSourceDevice.PropertyChanged -= OnDataSourceDevicePropertyChanged;

                m_dataSourceDevice = value;

                if (m_dataSourceDevice != null)
                    m_dataSourceDevice.PropertyChanged += OnDataSourceDevicePropertyChanged;

                // The old live source is not closed here. TryCreateDataSource removes it from the
                // manager if it holds no data and then replaces it.
                TryCreateDataSource();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// See IDataSourceRecorder
        /// </summary>
        public void Run()
        {
            // Returning early when already running keeps the DataChanged handler from being
            // subscribed twice.
            if (IsRunning)
                return;

            // Throws InvalidOperationException if either the device or the manager is missing.
            if (m_dataSourceDevice == null || m_dataSourceManager == null)
                throw new System.InvalidOperationException("DataSourceRecorder: cannot start recording as it is not properly configured");

            m_dataSourceDevice.DataChanged += OnDataSourceDeviceDataChanged;

            if(m_liveDataSource != null)
                m_liveDataSource.IsRecording = true;

            IsRunning = true;
        }

        /// <summary>
        /// See IDataSourceRecorder
        /// </summary>
        public void Stop()
        {
            // Stop can be called when not running, because removing a handler that was never added
            // has no effect. The setters depend on this and call it every time.
            if (m_dataSourceDevice != null)
                m_dataSourceDevice.DataChanged -= OnDataSourceDeviceDataChanged;

            if (m_liveDataSource != null)
                m_liveDataSource.IsRecording = false;

            IsRunning = false;
        }

        /// <summary>
        /// See IDataSourceRecorder
        /// </summary>
        public bool IsRunning { get; private set; }
        #endregion

        #region Non-Public Methods

        private void OnDataSourceDeviceDataChanged(string streamTag, long timestamp, Renmevik.Model.Data.IDataValue value, bool isLastValue)
        {
            // Values are dropped with a warning, and never stored, when there is no manager, no
            // stream for the tag, or a type mismatch.
            if (m_dataSourceManager == null)
            {
                Logger.LogWarning("DataRecorder: data received from device but no data source manager connected");
                return;
            }

            IDataStream dataStream = m_dataSourceManager.GetDataStreamFromTag(streamTag);
            if (dataStream == null)
            {
                Logger.LogWarning("DataRecorder: data received from device but no corresponding to advertized DataSourceInfo");
                return;
            }

            if (dataStream.DataType != value.ValueType)
            {
                Logger.LogWarning("DataRecorder: data received from device but with wrong data type");
                return;
            }

            // When the device marks the value as the last one, the stream is frozen after that
            // value's timestamp.
            dataStream.AddDataValue(timestamp, value);

            // If this is the final value we recorded
            if (isLastValue)
                dataStream.FreezeAfter(timestamp);
        }

        private void OnDataSourceDevicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to DataSourceInfo rebuilds the live source; all other property changes
            // are ignored.
            if (Common.BindableObject.IsProperty(sender, e, "DataSourceInfo"))
                TryCreateDataSource();
        }

        /// <summary>
        /// Reuses an existing source with the same tag so that earlier data is kept. The previous
        /// live source is removed from the manager first if it holds no data.
        /// </summary>
        protected void TryCreateDataSource()
        {
            if (m_dataSourceDevice == null || m_dataSourceManager == null)
                return;

            // A previous live source that holds data stays registered with the manager.
            if (m_liveDataSource != null && !m_liveDataSource.HasData)
                m_dataSourceManager.RemoveDataSource(m_liveDataSource);

            var dataSourceInfo = m_dataSourceDevice.DataSourceInfo;

            // If the tag already exists simply return it, else create a new one
            if (m_dataSourceManager.ContainsDataSource(dataSourceInfo.Tag))
                m_liveDataSource = m_dataSourceManager.GetDataSource(dataSourceInfo.Tag);
            else
                m_liveDataSource = m_dataSourceManager.CreateDataSource(dataSourceInfo);
        }

       

        protected void CloseDataSource()
        {
            if (m_liveDataSource == null)
                return;

            // Stop clears IsRecording on the live source before the reference is dropped.
            Stop();

            // If the data source has no data, remove it
            if (!m_liveDataSource.HasData)
                m_dataSourceManager.RemoveDataSource(m_liveDataSource);

            m_liveDataSource = null;
        }
        #endregion

        #region Member variables

        private IDataSourceManager m_dataSourceManager;
        private IDataSourceDeviceProxy m_dataSourceDevice;
        private IDataSource m_liveDataSource;
        #endregion
    }
}
