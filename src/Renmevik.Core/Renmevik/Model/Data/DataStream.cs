/*
 * Provides streams of timestamped samples whose element type is chosen at run time. The abstract
 * base holds the stream's info, offers a factory that picks DataStream<T> from the info's basic
 * type, and exposes an untyped API through IDataValue. DataStream<T> implements that API over a
 * DataStreamBuffer<T> whose time offset starts from the info. Reads interpolate with the info's
 * interpolation mode and fall back to a default parsed from the info, and GetValues fills a
 * ValueBuffer for drawing, either with raw samples or resampled at a fixed interval.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Renmevik.Math;
using Renmevik.Common;

namespace Renmevik.Model.Data
{
    /// <summary>
    /// (non-generic part of) Data stream implementation using C# Generics
    /// </summary>
    public abstract class DataStream : IDataStream
    {
        /// <summary>
        /// Tag, interpolation mode, time offset and default value are all read from this object,
        /// and ModifyOffset writes its TimeOffset.
        /// </summary>
        protected DataStreamInfo m_info;

        /// <summary>
        /// VectorN maps to DataStream&lt;Vector&gt;; Unsupported and any unlisted value give null,
        /// and DataSource then leaves that stream out.
        /// </summary>
        public static IDataStream CreateDataStream(DataStreamInfo dataStreamInfo)
        {
            IDataStream dataStream = null;
            switch (dataStreamInfo.Type)
            {
                case DataStreamBasicType.Bool:
                    dataStream = new DataStream<bool>(dataStreamInfo);
                    break;

                case DataStreamBasicType.Double:
                    dataStream = new DataStream<double>(dataStreamInfo);
                    break;

                case DataStreamBasicType.Int:
                    dataStream = new DataStream<int>(dataStreamInfo);
                    break;

                case DataStreamBasicType.Long:
                    dataStream = new DataStream<long>(dataStreamInfo);
                    break;

                case DataStreamBasicType.String:
                    dataStream = new DataStream<string>(dataStreamInfo);
                    break;

                case DataStreamBasicType.Vector2:
                    dataStream = new DataStream<Vector2>(dataStreamInfo);
                    break;

                case DataStreamBasicType.Vector3:
                    dataStream = new DataStream<Vector3>(dataStreamInfo);
                    break;

                case DataStreamBasicType.VectorN:
                    dataStream = new DataStream<Vector>(dataStreamInfo);
                    break;

                case DataStreamBasicType.Unsupported:
                    dataStream = null;
                    break;
                default:
                    dataStream = null;
                    break;
            }
            return dataStream;
        }

        public DataStreamInfo DataStreamInfo
        {
            get { return m_info; }
        }

        // Raw (non-generic) API:

        public string Tag
        {
            get { return m_info.Tag; }
        }

        /// <summary>
        /// AddDataValue compares this with the incoming value's type before converting it.
        /// </summary>
        public abstract Type DataType
        {
            get;
        }

        // will throw exception if types do not match

        public abstract IDataValue GetDataValue(long t);

        public abstract void AddDataValue(long t, IDataValue value);

        public abstract bool HasData
        {
            get;
        }

        public abstract int Count
        {
            get;
        }

        public abstract void ModifyOffset(long deltaOffset);

        public abstract void ShiftSampleTimes(long offset);

        public abstract void FreezeAfter(long timestamp);

        public abstract long GetTimeStampOrPrevious(long timestamp);

        public abstract int GetIndexOrPreviousFor(long timestamp);

        /// <summary>
        /// Writes only the metadata; samples go through WriteData.
        /// </summary>
        public virtual void WriteInfo(XmlWriter writer) 
        {
            m_info.Write(writer);
        }

        public virtual void ReadInfo(XmlReader reader) 
        { 
            m_info.Read(reader); 
        }

        public abstract void WriteData(XmlWriter writer);

        public abstract void ReadData(XmlReader reader);

        public abstract void WriteData(ICsvWriter writer);

        protected DataStream()
        {
        }

        protected DataStream(DataStreamInfo info)
        {
            m_info = info;
        }

        

    }

    /// <summary>
    /// Data stream implementation using C# Generics
    /// </summary>
    public class DataStream<T> : DataStream, IDataStream<T>
    {
        /// <summary>
        /// Pairs use Key as the sample time; GetValues treats index 0 as the earliest sample and
        /// Count - 1 as the latest.
        /// </summary>
        private DataStreamBuffer<T> m_dataBuffer = new DataStreamBuffer<T>();

        public DataStream()
        {
        }

        public DataStream(DataStreamInfo info) : base(info)
        {
            // The buffer takes the offset the info carries, so both start equal, and ModifyOffset
            // then changes both by the same delta.
            m_dataBuffer.SetOffset(m_info.TimeOffset);
        }

        public override Type DataType
        {
            get 
            {
                return typeof(T);
            }
        }

        // will throw exception if types do not match
        public override IDataValue GetDataValue(long t)
        {
            // A time with no value gives the stream's default rather than an error.
            return new DataValue<T>( GetValue(t) );
        }

        public override void AddDataValue(long t, IDataValue value)
        {
            // Example: a DataValue<int> passed to a double stream throws ArgumentException here,
            // before the as-cast.
            if (DataType != value.ValueType)
            {
                throw new ArgumentException();
            }
            IDataValue<T> typedValue = value as IDataValue<T>;

            AddValue(t, typedValue.Value);
        }

        public override int Count
        {
            get 
            {
                if (m_dataBuffer == null) { return 0; }
                return m_dataBuffer.Count; 
            }
        }

        public override bool HasData
        {
            get
            {
                return (m_dataBuffer.Count != 0);
            }
        }

        public override void ModifyOffset(long deltaOffset)
        {
            // Example: TimeOffset 500 and deltaOffset 100 leave 600 in both the info and the
            // buffer, and WriteInfo saves 600; ShiftSampleTimes below leaves the info untouched.
            m_info.TimeOffset += deltaOffset;
            m_dataBuffer.ModifyOffset(deltaOffset);
        }

        public override void ShiftSampleTimes(long offset)
        {
            m_dataBuffer.ShiftSampleTimes(offset);
        }

        public override void FreezeAfter(long timestamp)
        {
            m_dataBuffer.FreezeAfter(timestamp);
        }

        public override long GetTimeStampOrPrevious(long timestamp)
        {
            if (m_dataBuffer == null) { return long.MinValue; }
            return m_dataBuffer.GetTimeStampOrPrevious(timestamp);
        }

        public override int GetIndexOrPreviousFor(long timestamp)
        {
            if (m_dataBuffer == null) { return -1; }
            return m_dataBuffer.GetIndexOrPreviousFor(timestamp);
        }

        // typed API:

        public T GetValue(long t)
        {
            bool wasSet = false;
            // wasSet reports whether the buffer produced a value for t under the info's
            // interpolation mode, and only then is its result used.
            T value = m_dataBuffer.GetValue(t, m_info.Interpolation, out wasSet);
            if (wasSet == true)
            {
                return value;
            }
             return DefaultValue;
        }

        public void AddValue(long t, T value)
        {
            m_dataBuffer.AddValue(t, value);
        }

        public KeyValuePair<long, T> this[int index]
        {
            get { return m_dataBuffer[index]; }
        }

        /// <summary>
        /// Gets additional values based on time interval and sample count before and after. Used for drawing data graphs in a metadata graph track.
        /// </summary>
        public bool GetValues(long minTime, long maxTime, long sampleInterval, int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange, ValueBuffer<T> valueBuffer)
        {
            // With no buffer, false is returned and valueBuffer is left untouched.
            if (m_dataBuffer == null) { return false; }

            if (sampleInterval <= 0)
            {
                // A non-positive interval copies the stored samples in the window plus the
                // requested extra counts; the buffer is marked RAW and keeps the stream's own mode
                // as preferred, so a consumer can still interpolate.
                bool hasData = m_dataBuffer.GetRawSamples(minTime, maxTime, additionalSampleCountBeforeTimeRange, additionalSampleCountAfterTimeRange, valueBuffer);
                valueBuffer.InterpolationMode = InterpolationMode.RAW;
                valueBuffer.PreferredInterpolationMode = m_info.Interpolation;
                valueBuffer.SampleInterval = 0;
                return hasData;
            }
            else
            {
                // With no samples there is nothing to sample, and an unbounded end nowhere to stop.
                if (m_dataBuffer.Count == 0)
                {
                    return false;
                }

                long estimatedMinTime = minTime;
                // Extending a window bound that is already infinite would overflow, so an infinite
                // bound stops at the first (or last) stored sample instead. Example: min 1000, two
                // extra samples and interval 40 give 920.
                if (minTime > long.MinValue)
                {
                    estimatedMinTime -= additionalSampleCountBeforeTimeRange * sampleInterval;
                }
                else
                {
                    estimatedMinTime = m_dataBuffer[0].Key;
                }
                // Example: max 2000, three extra samples and interval 40 give 2120; with the 920
                // start above, the loop visits 920, 960 and so on up to 2120, 31 times.
                long estimatedMaxTime = maxTime;
                if (maxTime < long.MaxValue)
                {
                    estimatedMaxTime += additionalSampleCountAfterTimeRange * sampleInterval;
                }
                else
                {
                    estimatedMaxTime = m_dataBuffer[m_dataBuffer.Count - 1].Key;
                }

                bool dataAvailable = false;
                // Each step interpolates with the info's mode, so the visited times are fixed
                // intervals from estimatedMinTime, not stored sample times.
                for (long estimateTangenttime = estimatedMinTime; estimateTangenttime <= estimatedMaxTime; estimateTangenttime += sampleInterval)
                {
                    bool wasSet = false;
                    T value = m_dataBuffer.GetValue(estimateTangenttime, m_info.Interpolation, out wasSet);
                    if (wasSet)
                    {
                        // SortedDictionary.Add throws ArgumentException on a duplicate key, so
                        // valueBuffer.Values must not already hold any visited time; times where
                        // the buffer has no value are left out.
                        valueBuffer.Values.Add(estimateTangenttime, value);
                        dataAvailable = true;
                    }
                    // Stops before the increment would pass long.MaxValue and wrap to a negative
                    // time, which would keep the loop condition true.
                    if (estimateTangenttime > long.MaxValue - sampleInterval)
                    {
                        break;
                    }
                }
                // The buffer records the mode and interval actually used to produce its values.
                valueBuffer.InterpolationMode = m_info.Interpolation;
                valueBuffer.PreferredInterpolationMode = m_info.Interpolation;
                valueBuffer.SampleInterval = sampleInterval;
                return dataAvailable;
            }
        }

        public override void ReadInfo(XmlReader reader)
        {
            base.ReadInfo(reader);

            // the data buffer might not have been initialized if the info was not stored yet
            m_dataBuffer.SetOffset(m_info.TimeOffset);
        }

        /// <summary>
        /// Sample XML comes entirely from the buffer, and ReadData expects the same layout inside
        /// the wrapper element that DataSource writes.
        /// </summary>
        public override void WriteData(XmlWriter writer)
        {
            m_dataBuffer.Write(writer);
        }

        public override void ReadData(XmlReader reader)
        {
            m_dataBuffer.Read(reader);
        }

        public override void WriteData(ICsvWriter writer)
        {
            m_dataBuffer.Write(writer);
        }

        protected string ConvertToString(T value)
        {
            return DataTypeConverter<T>.ToString(value, null);
        }

        protected T ConvertFromString(string value) 
        {
            return DataTypeConverter<T>.FromString(value, null);
        }

        protected T DefaultValue
        {
            get 
            {
                // Parsed through DataTypeConverter on every call; null or empty gives default(T),
                // such as 0 for int, false for bool and null for string.
                if( !String.IsNullOrEmpty(m_info.DefaultValue) )
                {
                    return ConvertFromString(m_info.DefaultValue);
                }
                else
                {
                    return default(T);
                }
            }
        }

        private const string DATASTREAM_DATASET_ELEMENT_NAME = "dstrds";
        private const string DATASTREAM_DATA_ELEMENT_NAME = "dstrd";
    }
}
