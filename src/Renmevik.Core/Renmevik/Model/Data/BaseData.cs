/*
 * Defines the common base for time-based data and a placeholder for data that cannot be
 * interpreted. BaseData carries the DataChanged event and the XML, clone and deep-copy contract.
 * BaseData<T> adds typed sampling: GetValues walks a regular time grid, asks GetValue for each
 * timestamp, and then stamps the buffer with the interpolation mode and the interval it used.
 * NonSupportedData keeps the raw XML of an element it could not interpret, so writing it out again
 * reproduces that element. It answers every typed query with an empty, zero or invalid value and
 * every range query with false.
 */
namespace Renmevik.Model.Data
{
  using System;
  using Renmevik.Common;
  using Renmevik.Math;

  public abstract class BaseData : IData
  {
    /// <summary>
    /// Subclasses format numbers with the invariant culture, so serialized text does not depend on
    /// the locale of the machine.
    /// </summary>
    protected static IFormatProvider g_formatProvider = System.Globalization.CultureInfo.InvariantCulture;

    #region IData Members

    public event DataChangedHandler DataChanged;

    public abstract void ReadXml(System.Xml.XmlReader reader);
    public abstract void WriteXml(System.Xml.XmlWriter writer);

    public abstract object Clone();

    protected BaseData()
    {
    }

    /// <summary>
    /// The base copies nothing. Overrides call it first and then copy their own fields; Clone
    /// implementations create an empty instance and fill it through this method.
    /// </summary>
    public virtual void DeepCopyTo(IData target)
    {
    }

    /// <summary>
    /// The start and end positions are passed to handlers unchanged, and nothing happens when no
    /// handler is subscribed.
    /// </summary>
    protected void RaiseDataChanged(IData sender, long startPosition, long endPosition)
    {
      // Invoking the event with no subscribers would throw a NullReferenceException, hence the
      // check.
      if (DataChanged != null)
      {
        DataChanged(sender, startPosition, endPosition);
      }
    }

    #endregion
  }

  public abstract class BaseData<T> : BaseData, IData<T>
  {
    public abstract T GetValue(DataTime t);

    /// <summary>
    /// Value provided by the BaseData to let clients adapt the time interval they will ask for values
    /// </summary>
    protected virtual long PreferredSampleInterval
    {
      get
      {
        // This is the default spacing between samples, in the same units as the timestamps, used
        // whenever a caller passes a non-positive interval.
        return 1000000;
      }
    }

    /// <summary>
    /// Value provided by the BaseData to let clients adapt the way they will be asking for values
    /// </summary>
    protected virtual InterpolationMode PreferredInterpolationMode
    {
      get
      {
        return InterpolationMode.PIECEWISE_LINEAR;
      }
    }

    #region IData<T> Members

    /// <summary>
    /// maxTime is inclusive. For example, minTime 0, maxTime 3000000, interval 0 (so 1000000), one
    /// extra sample before and none after gives samples at -1000000, 0, 1000000, 2000000 and
    /// 3000000.
    /// </summary>
    public virtual bool GetValues(long minTime, long maxTime, long sampleInterval,
        int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange,
        ValueBuffer<T> valueBuffer)
    {
      // An unbounded end cannot be sampled on a regular grid, so nothing is added to the buffer.
      if (minTime == Int64.MinValue || maxTime == Int64.MaxValue)
        return false;

      // If no sampleInterval was recommended, the BaseData finds one its PreferredSampleInterval
      if (sampleInterval <= 0)
        sampleInterval = PreferredSampleInterval;

      // The extra sample counts are int, but they are multiplied by the long interval, so the
      // padding is computed in long arithmetic.
      long minTimestamp = minTime - additionalSampleCountBeforeTimeRange * sampleInterval;
      long maxTimestamp = maxTime + additionalSampleCountAfterTimeRange * sampleInterval;

      // Use PreferredInterpolationMode
      InterpolationMode mode = PreferredInterpolationMode;

      for (long time = minTimestamp; time <= maxTimestamp; time += sampleInterval)
      {
        DataTime t = new DataTime(time);
        T value = GetValue(t);
        // Keys are the raw long timestamps, not the DataTime wrappers passed to GetValue.
        valueBuffer.Values.Add(time, value);
      }

      // Mode and interval are set only after the loop has filled the values; the early return
      // above leaves the buffer untouched.
      valueBuffer.InterpolationMode = mode;
      valueBuffer.PreferredInterpolationMode = mode;
      valueBuffer.SampleInterval = sampleInterval;
      return true;
    }
    #endregion
  }

  /// <summary>
  /// Implements every listed IData&lt;T&gt;, so one instance can stand in wherever any of these
  /// value types is expected.
  /// </summary>
  class NonSupportedData : BaseData,
      IData<string>, IData<long>, IData<double>, IData<Vector2>, IData<Vector3>, IData<Rect2>, IData<Matrix3>
  {
    // The XmlElement of non supported serialization
    // This will be used if that data is asked to Serialize itself again
    string m_serializationData;

    public NonSupportedData()
    {
    }

    public override object Clone()
    {
      var result = new NonSupportedData();
      this.DeepCopyTo(result);
      return result;
    }

    public override void DeepCopyTo(IData target)
    {
      // The target must be a NonSupportedData. Any other type makes the as-cast yield null, and
      // the assignment then throws.
      base.DeepCopyTo(target);

      (target as NonSupportedData).m_serializationData = this.m_serializationData;
    }

    public override void ReadXml(System.Xml.XmlReader reader)
    {
      // ReadOuterXml captures the whole current element, its own tags included, and moves the
      // reader past it.
      m_serializationData = reader.ReadOuterXml();
    }

    public override void WriteXml(System.Xml.XmlWriter writer)
    {
      // WriteRaw emits the stored markup without escaping, so the element comes out exactly as it
      // was read.
      writer.WriteRaw(m_serializationData);
    }

    #region IDataStreamData (we implement all data types so it can be useful for any class using this one
    string IData<string>.GetValue(DataTime t)
    {
      return string.Empty;
    }

    long IData<long>.GetValue(DataTime t)
    {
      return 0;
    }

    double IData<double>.GetValue(DataTime t)
    {
      return 0;
    }

    Vector2 IData<Vector2>.GetValue(DataTime t)
    {
      // Vector, rect and matrix queries return the type's Invalid() value rather than default, so
      // callers can tell there is no real data.
      return Vector2.Invalid();
    }

    Vector3 IData<Vector3>.GetValue(DataTime t)
    {
      return Vector3.Invalid();
    }

    Rect2 IData<Rect2>.GetValue(DataTime t)
    {
      return Rect2.Invalid();
    }

    Matrix3 IData<Matrix3>.GetValue(DataTime t)
    {
      return Matrix3.Invalid();
    }
    #endregion

    #region IData<T> Members

    /// <summary>
    /// Range queries always report failure and add nothing to the buffer; the other six overloads
    /// below behave the same.
    /// </summary>
    public bool GetValues(long minTime, long maxTime, long sampleInterval,
      int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange,
      ValueBuffer<string> valueBuffer)
    {
      return false;
    }

    public bool GetValues(long minTime, long maxTime, long sampleInterval,
      int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange,
      ValueBuffer<long> valueBuffer)
    {
      return false;
    }

    public bool GetValues(long minTime, long maxTime, long sampleInterval,
      int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange,
      ValueBuffer<double> valueBuffer)
    {
      return false;
    }

    public bool GetValues(long minTime, long maxTime, long sampleInterval,
      int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange,
      ValueBuffer<Vector2> valueBuffer)
    {
      return false;
    }

    public bool GetValues(long minTime, long maxTime, long sampleInterval,
      int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange,
      ValueBuffer<Vector3> valueBuffer)
    {
      return false;
    }

    public bool GetValues(long minTime, long maxTime, long sampleInterval,
      int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange,
      ValueBuffer<Rect2> valueBuffer)
    {
      return false;
    }

    public bool GetValues(long minTime, long maxTime, long sampleInterval,
      int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange,
      ValueBuffer<Matrix3> valueBuffer)
    {
      return false;
    }

    #endregion
  }
}
