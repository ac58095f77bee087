using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.ComponentModel;
using Renmevik.Common;

namespace Renmevik.Model.Data
{
    /// <summary>
    /// startPosition and endPosition mark the changed range, and are passed together with the data
    /// object that raised the event.
    /// </summary>
    public delegate void DataChangedHandler(IData sender, long startPosition, long endPosition);

    /// <summary>
    /// Base definition for a data object.
    /// </summary>
    public interface IData : ICloneable
    {
        event DataChangedHandler DataChanged;

        /// <summary>
        /// Copies this object's content into an existing target. Clone returns a new object
        /// instead.
        /// </summary>
        void DeepCopyTo(IData target);

        void ReadXml(XmlReader reader);
        void WriteXml(XmlWriter writer);
    }

    /// <summary>
    /// Definition of a data structure for one (time) dimension
    /// </summary>
    public interface IData<T> : IData, ICloneable
    {
        /// <summary>
        /// For raw data, this gets the value (using interpolation)
        /// for the specified time.
        /// </summary>
        T GetValue(DataTime t);

        /// <returns>False if the were no values between minTime and maxTime</returns>
        bool GetValues(long minTime, long maxTime, long sampleInterval, int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange, ValueBuffer<T> valueBuffer);
    }

    /// <summary>
    /// Holds samples of an IData for a time range, keyed by timestamp in ascending order through
    /// SortedDictionary.
    /// </summary>
    public interface IDataBuffer<T>
    {
        void SetData(IData<T> data);

        long SampleInterval { get; set; }

        void Clear();

        /// <summary>
        /// Selects which part of the data is to be buffered. SampleInterval sets the spacing.
        /// </summary>
        void SetTimeRange(long minTime, long maxTime);

        /// <summary>
        /// The out values carry the buffered time range, and the bool tells whether there is one.
        /// </summary>
        bool GetTimeRange(out long minTime, out long maxTime);

        SortedDictionary<long, T> Samples { get; }
    }

    public interface IDataSetValue<T>
    {
        void SetValue(DataTime t, T value);
    }

    /// <summary>
    /// used the read from and write to the structures in the new data stream format
    /// </summary>
    public enum DataStreamBasicType
    {
        /// <summary>
        /// Zero is the default value, so an uninitialised field reads as Unsupported.
        /// </summary>
        Unsupported = 0,
        String = 1,
        Bool = 2,
        Int = 3,
        Long = 4,
        Double = 5,
        Vector2 = 6,
        Vector3 = 7,
        /// <summary>
        /// The numeric values are persisted with stream data, so existing members must keep their
        /// numbers.
        /// </summary>
        VectorN = 8,
    }

    public interface IDataValue<T> : IDataValue
    {
        T Value { get; set; }
    }

    public interface IDataValue
    {
        /// <summary>
        /// Lets callers find the runtime type behind the non-generic IDataValue.
        /// </summary>
        Type ValueType { get; }
    }

    public interface IDataStream<T> : IDataStream
    {
        /// <summary>
        /// Gets the value at a timestamp. Its lookup rule, such as interpolation or nearest sample,
        /// is not set here.
        /// </summary>
        T GetValue(long t);
        void AddValue(long t, T value);

        /// <summary>
        /// Gets the sample at the specified index of the internal list of samples.
        /// </summary>
        KeyValuePair<long, T> this[int index] { get; }

        /// <returns>False if the were no values between minTime and maxTime</returns>
        bool GetValues(long minTime, long maxTime, long sampleInterval, int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange, ValueBuffer<T> valueBuffer);
    }

    public interface IDataStream
    {
        /// <summary>
        /// The element type of the stream, which is what the typed IDataStream&lt;T&gt; view works
        /// with.
        /// </summary>
        Type DataType { get; }

        /// <summary>
        /// The key used by IDataSource.GetDataStreamFromTag and
        /// IDataSourceManager.GetDataStreamFromTag.
        /// </summary>
        string Tag { get; }

        DataStreamInfo DataStreamInfo { get; }

        /// <summary>
        /// Returns the a value at a given time. Usually it does not interpolate but takes the sample at that or the same time.
        /// </summary>
        IDataValue GetDataValue(long t);

        /// <summary>
        /// The non-generic counterpart of AddValue. The value should carry the stream's DataType.
        /// </summary>
        void AddDataValue(long t, IDataValue value);

        /// <summary>
        /// Returns true if the stream has recorded data.
        /// </summary>
        bool HasData { get; }

        /// <summary>
        /// Provides the number of samples in the stream.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Modifies the time offsets (Adds deltaOffset to all samples).
        /// </summary>
        void ModifyOffset(long deltaOffset);

        /// <summary>
        /// Adds the offset to the timestamps of all samples.
        /// </summary>
        /// <param name="offset">The value to be added to all timestamps.</param>
        void ShiftSampleTimes(long offset);

        /// <summary>
        /// Takes a timestamp limit for the stream's samples.
        /// </summary>
        void FreezeAfter(long timestamp);

        /// <summary>
        /// The timestamp counterpart of GetIndexOrPreviousFor.
        /// </summary>
        long GetTimeStampOrPrevious(long timestamp);

        /// <summary>
        /// Given a timestamp returns its index or the index of the previous value.
        /// </summary>
        /// <param name="timestamp">A sample timestamp or an arbitrary timestamp.</param>
        /// <returns>The index corresponding to the value or the previous sample (if timestamp does not correspond to a sample).</returns>
        int GetIndexOrPreviousFor(long timestamp);

        /// <summary>
        /// WriteInfo and ReadInfo persist the stream description. WriteData and ReadData persist
        /// the samples, and the two pairs are separate calls.
        /// </summary>
        void WriteInfo(XmlWriter writer);

        void ReadInfo(XmlReader reader);

        void WriteData(XmlWriter writer);

        void ReadData(XmlReader reader);

        void WriteData(ICsvWriter writer);
    }

    public interface IDataStreamData
    {
        /// <summary>
        /// Both an id and an object reference are kept, so the stream can be named in persisted
        /// form and resolved to an object afterwards.
        /// </summary>
        string DataStreamId { get; set; }
        IDataStream DataStream { get; set; }
    }

    /// <summary>
    /// Data whose values of type T come from the attached stream.
    /// </summary>
    public interface IDataStreamData<T> : IDataStreamData, IData<T>
    {
    }

    public interface IDataStreamData<T, I> : IDataStreamData<T>
    {
        /// <summary>
        /// A second stream, of element type I, beside the one in the base interface.
        /// </summary>
        IDataStream<I> DataStreamI { get; set; }
    }

    public interface IDataSourceManager : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the data source infos.
        /// </summary>
        /// <value>The data source infos.</value>
        IReadOnlyList<DataSourceInfo> DataSourceInfos { get; }

        /// <summary>
        /// Creates the data source.
        /// </summary>
        /// <param name="datasourceInfo">The datasource info.</param>
        IDataSource CreateDataSource(DataSourceInfo datasourceInfo);

        /// <summary>
        /// Adds the data source.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        void AddDataSource(IDataSource dataSource);

        /// <summary>
        /// Removes the data source.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        void RemoveDataSource(IDataSource dataSource);

        /// <summary>
        /// Removes the data source.
        /// </summary>
        /// <param name="datasourceTag">The datasource tag.</param>
        void RemoveDataSource(string datasourceTag);

        /// <summary>
        /// Contains the data source.
        /// </summary>
        /// <param name="datasourceTag">The datasource tag.</param>
        bool ContainsDataSource(string datasourceTag);

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <param name="datasourceTag">The datasource tag.</param>
        IDataSource GetDataSource(string datasourceTag);

        /// <summary>
        /// Looks up a stream by its tag across the managed data sources.
        /// </summary>
        IDataStream GetDataStreamFromTag(string streamTag);

        /// <summary>
        /// Applies the same time shift to every managed source.
        /// </summary>
        void ModifyOffset(long deltaOffset);

        void ShiftSampleTimes(long offset);
    }

    public interface IDataSource : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the data source info.
        /// </summary>
        DataSourceInfo DataSourceInfo { get; }

        IDataStream GetDataStreamFromTag(string tag);

        void AddDataStream(IDataStream datastream);

        void ModifyOffset(long deltaOffset);

        void ShiftSampleTimes(long offset);

        /// <summary>
        /// Can be set by callers as well as read.
        /// </summary>
        bool IsRecording { get; set; }

        bool HasData { get; }

        void WriteInfo(XmlWriter writer);

        void ReadInfo(XmlReader reader);

        void WriteData(XmlWriter writer);

        void ReadData(XmlReader reader);

        void WriteData(ICsvWriter writer);
    }

    /// <summary>
    /// Interface for a datastream that provides InputDatas (IData that depend on this datastream).
    /// </summary>
    public interface IInputDataEnumerator
    {
        /// <summary>
        /// IData that depend on this datastream.
        /// </summary>
        IData[] InputDatas { get; }
    }
}
