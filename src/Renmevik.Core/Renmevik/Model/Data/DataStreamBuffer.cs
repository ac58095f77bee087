namespace Renmevik.Model.Data
{
  using System;
  using System.Collections.Generic;
  using System.Xml;

  using Renmevik.Common;
  using Renmevik.Math;

  // Class holding buffers for samples throughout their entire lifetime
  internal class DataStreamBuffer<T>
  {
    /// <summary>
    /// Samples are keyed by buffer time, and callers see outer time, where outer = buffer +
    /// m_offset. Example: with offset 100, a sample keyed 50 is reported at 150, and a query at 150
    /// looks up key 50.
    /// </summary>
    long m_offset;

    #region const XML strings

    private const string DATASTREAM_BUFFER_ELEMENT_NAME = "dstrbf";
    private const string BUFFER_FREEZE_ATTRIBUTE_NAME   = "fa";
    private const string DATASTREAM_DATA_ELEMENT_NAME    = "data";
    private const string DATA_TIMESTAMP_ATTRIBUTE_NAME   = "ts";

    #endregion

      internal  DataStreamBuffer() { }

    protected SortedList<long, T> m_buffer = new SortedList<long, T>();
    bool m_isDirty;
    object cs = new object();

    // Lifetime settings
    long m_freezeAfterInBufferTime = Int64.MaxValue;

  /// <summary>
  /// Timestamps are written in buffer time and m_offset is not part of the output. A successful
  /// write clears m_isDirty.
  /// </summary>
  public void Write(XmlWriter writer)
  {
    lock (cs)
    {
      writer.WriteStartElement(DATASTREAM_BUFFER_ELEMENT_NAME);
      writer.WriteAttributeString(BUFFER_FREEZE_ATTRIBUTE_NAME, DataTypeConverter<long>.ToString(m_freezeAfterInBufferTime));

      foreach (KeyValuePair<long, T> pair in m_buffer)
      {
        writer.WriteStartElement(DATASTREAM_DATA_ELEMENT_NAME);
        writer.WriteAttributeString(DATA_TIMESTAMP_ATTRIBUTE_NAME, DataTypeConverter<long>.ToString(pair.Key));
        writer.WriteValue(DataTypeConverter<T>.ToString(pair.Value));
        writer.WriteFullEndElement();
      }

      writer.WriteFullEndElement();
      m_isDirty = false;
    }
  }

  /// <summary>
  /// Samples are added to whatever the buffer already holds. A timestamp that is already present,
  /// or repeated in the XML, makes SortedList.Add throw. Child elements other than data are
  /// skipped.
  /// </summary>
  public void Read(XmlReader reader)
  {
    lock (cs)
    {
      string freezeAfterInBufferTimeStr = reader.GetAttribute(BUFFER_FREEZE_ATTRIBUTE_NAME);
      // A missing or empty freeze attribute keeps the current freeze time.
      m_freezeAfterInBufferTime = String.IsNullOrEmpty(freezeAfterInBufferTimeStr) ? m_freezeAfterInBufferTime : DataTypeConverter<long>.FromString(freezeAfterInBufferTimeStr);

      reader.ReadStartElement(DATASTREAM_BUFFER_ELEMENT_NAME);
      while (reader.IsStartElement())
      {
        if (reader.Name == DATASTREAM_DATA_ELEMENT_NAME)
        {
          long timestamp = DataTypeConverter<long>.FromString(reader.GetAttribute(DATA_TIMESTAMP_ATTRIBUTE_NAME));

          reader.ReadStartElement(DATASTREAM_DATA_ELEMENT_NAME);
          T value = DataTypeConverter<T>.FromString(reader.ReadString());

          m_buffer.Add(timestamp, value);
          reader.ReadEndElement();
        }
        else
          reader.Skip();
      }
      reader.ReadEndElement();

      m_isDirty = false;
    }
  }

  /// <summary>
  /// Writes one record per sample, timestamp then value, both in buffer time. Unlike the XML
  /// writer, this leaves m_isDirty as it was.
  /// </summary>
  public void Write(ICsvWriter writer)
  {
    lock (cs)
    {
      foreach (KeyValuePair<long, T> pair in m_buffer)
      {
        writer.WriteField(DataTypeConverter<long>.ToString(pair.Key, writer.Delimiter), false);
        writer.WriteField(DataTypeConverter<T>.ToString(pair.Value, writer.Delimiter), false);
        writer.NextRecord();
      }
    }
  }

  internal void SetOffset(long offset)
  {
    lock (cs)
    {
      // Marks the buffer dirty only when the offset actually changes.
      if (offset != m_offset)
        m_isDirty = true;
      m_offset = offset;
    }
  }

  internal void ModifyOffset(long deltaOffset)
  {
    lock (cs)
    {
      if (deltaOffset != 0)
        m_isDirty = true;
      m_offset += deltaOffset;
    }
  }

  /// <summary>
  /// Rewrites every key, whereas m_offset is only applied on access. The freeze time moves with the
  /// samples, so the same samples stay on each side of it. Example: keys 10 and 20 with freeze 15,
  /// shifted by 5, become keys 15 and 25 with freeze 20.
  /// </summary>
  internal void ShiftSampleTimes(long offset)
  {
    lock (cs)
    {
      SortedList<long, T> tmp = new SortedList<long, T>();
      foreach (KeyValuePair<long, T> kvp in m_buffer)
        tmp.Add(kvp.Key + offset, kvp.Value);
      m_buffer = tmp;

      if (m_freezeAfterInBufferTime != Int64.MaxValue)
        m_freezeAfterInBufferTime += offset;

      m_isDirty = true;
    }
  }

  internal void FreezeAfter(long bufferFreezeAfter)
  {
    lock (cs)
    {
      // The freeze time is in buffer time, and a zero offset keeps buffer time and outer time
      // equal while it is set.
      if (m_offset != 0)
        throw new NotSupportedException("DataStreamBuffer.FreezeAfter: can't set FreezeAfter with Offset being != 0");

      m_freezeAfterInBufferTime = bufferFreezeAfter;
      m_isDirty = true;
    }
  }

  // Function gets the value for the specified time based on "mode"
  // All values in buffer are sorted, thus the key is a good index
  public T GetValue(long timestamp, InterpolationMode mode, out bool hasValue)
  {
    lock (cs)
    {
      hasValue = true;
      if (m_buffer.Count == 0)
      {
        hasValue = false;
        return default(T);
      }

      // Example: offset 100 and timestamp 250 give buffer time 150.
      long bufferTimestamp = timestamp - m_offset;

      // If we find the index, we know we can and must use the associated value
      int timeIndex = m_buffer.Keys.IndexOf(bufferTimestamp);
      // An exact match wins over both the freeze rule and the mode.
      if (timeIndex != -1)
        return m_buffer.Values[timeIndex];

      // If we are after the freeze time in buffer, don't interpolate
      if (bufferTimestamp > m_freezeAfterInBufferTime)
      {
        // Return data at the "previous" position
        int valueIndex = GetIndexOrPreviousFor(timestamp);
        // Past the freeze time, the previous sample is returned whatever the mode, and nothing is
        // interpolated or estimated. hasValue is false only when no sample lies at or before the
        // timestamp.
        if (valueIndex == -1)
        {
          hasValue = false;
          return default(T);
        }
        else
          return m_buffer.Values[valueIndex];
      }

      // Otherwise, compute an interpolation
      switch (mode)
      {
        case InterpolationMode.PIECEWISE_PREVIOUS:
          return GetValueOrPrevious(timestamp, out hasValue);

        case InterpolationMode.PIECEWISE_NEXT:
          return GetValueOrNext(timestamp, out hasValue);

        case InterpolationMode.PIECEWISE_NEAREST:
          return GetNearestValue(timestamp, out hasValue);

        case InterpolationMode.PIECEWISE_LINEAR:
          // Interpolates between the sample at or before the timestamp and the one after it. Both
          // clamps keep hasValue true. The buffer time, not the outer time, is passed to the
          // interpolator.
          int index = GetIndexOrPreviousFor(timestamp);
          if (index == -1)
          {
            // Clamp to first
            return m_buffer.Values[0];
          }
          else if (index == m_buffer.Count - 1)
          {
            // Clamp to last
            return m_buffer.Values[m_buffer.Count - 1];
          }
          else
          {
            int nextIndex = index + 1;
            KeyValuePair<long, T> before = new KeyValuePair<long, T>(m_buffer.Keys[index], m_buffer.Values[index]);
            KeyValuePair<long, T> after = new KeyValuePair<long, T>(m_buffer.Keys[nextIndex], m_buffer.Values[nextIndex]);

            return Interpolator<T>.LinearInterpolate(bufferTimestamp, before, after);
          }

        case InterpolationMode.RUNNINGTIME:
        case InterpolationMode.COUNTDOWN:
          // Uses only the sample at or before the timestamp, with no clamp at the end, so times
          // after the last sample are still estimated from it. Before the first sample, the first
          // value is returned unchanged.
          int timeEstimateIndex = GetIndexOrPreviousFor(timestamp);
          if (timeEstimateIndex == -1)
          {
            // Clamp to first
            return m_buffer.Values[0];
          }
          else
          {
            KeyValuePair<long, T> val = new KeyValuePair<long, T>(m_buffer.Keys[timeEstimateIndex], m_buffer.Values[timeEstimateIndex]);

            return Interpolator<T>.TimeEstimate(bufferTimestamp, val, mode == InterpolationMode.COUNTDOWN);
          }

        default:
          // Reached only for a mode not listed, and only after the exact-match and freeze checks
          // have not already returned.
          throw new ArgumentOutOfRangeException();
      }
    }
  }

  public long GetTimeStampOrPrevious(long timestamp)
  {
    lock (cs)
    {
      // Returns the key in buffer time, without m_offset added, and long.MinValue when no sample
      // lies at or before the timestamp.
      var index = GetIndexOrPreviousFor(timestamp);
      if (index == -1)
        return long.MinValue;

      return m_buffer.Keys[index];
    }
  }

  // Adds a value to buffer
  public void AddValue(long bufferTimestamp, T value)
  {
    lock (cs)
    {
      if (m_offset != 0)
        throw new NotSupportedException("DataStreamBuffer.AddValue: can't add Samples when Offset != 0");

      // A sample at an existing timestamp replaces the old one instead of throwing.
      if (m_buffer.ContainsKey(bufferTimestamp))
        m_buffer.Remove(bufferTimestamp);
      m_buffer.Add(bufferTimestamp, value);
      m_isDirty = true;
    }
  }

  // Get the number of samples in buffer
  public int Count { get { lock (cs) return m_buffer.Count;}}

  public KeyValuePair<long, T> this[int index]
  {
    get
    {
      lock (cs)
      {
        if (index < 0 || m_buffer.Count <= index)
          throw new IndexOutOfRangeException();

        // The offset is applied, so entries come back in outer time.
        long timestamp = m_buffer.Keys[index] + m_offset;
        T value = m_buffer.Values[index];
        return new KeyValuePair<long, T>(timestamp, value);
      }
    }
  }


  // Returns either the index of the timestamp (if exist in buffer), or the closest index before the timestamp
  // Return -1 if the timestamp is before the list
  public int GetIndexOrPreviousFor(long timestamp)
  {
    // Takes no lock itself; every call shown here runs inside cs.
    long bufferTimestamp = timestamp - m_offset;
    int index = Helper.BinarySearch(m_buffer.Keys, bufferTimestamp);
    if (index >= 0)
      return index;
    else
    {
      // By .NET convention, when BinarySearch doesn't find the value, it returns
      // the complement of the index of the "next" item in the list.  Since we want
      // the previous item, we return (complement - 1).  The only special case is when
      // the complement is 0, in which case we return -1 because there is no previous
      // item (connotes we are before the entire sample set).
      var complement = ~index;
      // Example: with keys 10, 20, 30 and buffer time 25, the search returns ~2, giving index 1
      // (key 20). Buffer time 5 gives ~0, so the result is -1.
      return complement != 0 ? complement - 1 : -1;
    }
  }

  // Returns either the index that is the closest to the timestamp
  // Returns -1 if the list is empty
  public int GetNearestIndexFor(long timestamp)
  {
    if (m_buffer.Count == 0)
      return -1;

    int sampleBefore = GetIndexOrPreviousFor(timestamp);
    int sampleAfter = sampleBefore + 1;

    // A timestamp before the first sample maps to the first sample.
    if (sampleBefore == -1)
      return 0;

    if (sampleAfter == m_buffer.Count)
      return sampleBefore;

    long bufferTimestamp = timestamp - m_offset;
    long deltaBefore = bufferTimestamp - m_buffer.Keys[sampleBefore];
    long deltaAfter = m_buffer.Keys[sampleAfter] - bufferTimestamp;

    // Ties go to the earlier sample. Example: keys 10 and 20 with buffer time 15 give the index of
    // 10.
    return deltaBefore <= deltaAfter ? sampleBefore : sampleAfter;
  }

  public bool GetRawSamples(long minTime, long maxTime, int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange, ValueBuffer<T> rawDataBuffer)
  {
    lock (cs)
    {
      // The sentinels are kept as they are, so an unbounded end stays unbounded instead of being
      // shifted by m_offset.
      long bufferMinTime = minTime != Int64.MinValue ? minTime - m_offset : Int64.MinValue;
      long bufferMaxTime = maxTime != Int64.MaxValue ? maxTime - m_offset : Int64.MaxValue;

      int startIndex, endIndex;
      if (!Helper.GetIndexRange(m_buffer.Keys, bufferMinTime, bufferMaxTime, additionalSampleCountBeforeTimeRange, additionalSampleCountAfterTimeRange, out startIndex, out endIndex))
        return false;

      for (int i = startIndex; i <= endIndex; ++i)
      {
        // Results are stored in outer time.
        long timestamp = m_buffer.Keys[i] + m_offset;
        T value = m_buffer.Values[i];
        rawDataBuffer.Values.Add(timestamp, value);
      }
    }

    return true;
  }

  #region folding "nearest", "next", and "previous"

  // Function returns the event (timestamp and value) with the timestamp either the closest one before this timestamp or == to this timestamp
  // If nothing is found, hasValue == false
  protected T GetValueOrPrevious(long timestamp, out bool hasValue)
  {
    int index = GetIndexOrPreviousFor(timestamp);
    if (index == -1)
    {
      hasValue = false;
      return default(T);
    }

    hasValue = true;
    return m_buffer.Values[index];
  }

  // Function returns the event (timestamp and value) with the timestamp either the closest one after this timestamp or == to this timestamp
  // If nothing is found, hasValue == false
  protected T GetValueOrNext(long timestamp, out bool hasValue)
  {
    int index = GetIndexOrPreviousFor(timestamp);
    // When there is no exact match, or the time is before the first key, steps to the following
    // sample. Example: keys 10 and 20 with buffer time 15 move from index 0 to index 1. Past the
    // last key the index equals Count and hasValue becomes false.
    if (index == -1 || m_buffer.Keys[index] != timestamp - m_offset)
      ++index;
    if (index >= m_buffer.Count)
    {
      hasValue = false;
      return default(T);
    }

    hasValue = true;
    return m_buffer.Values[index];
  }

  // Function returns the event (timestamp and value) with the timestamp either the closest one from this timestamp
  // If nothing is found, hasValue == false
  protected T GetNearestValue(long timestamp, out bool hasValue)
  {
    int index = GetNearestIndexFor(timestamp);
    if (index == -1)
    {
      hasValue = false;
      return default(T);
    }

    hasValue = true;
    return m_buffer.Values[index];
  }
  #endregion
}
}
