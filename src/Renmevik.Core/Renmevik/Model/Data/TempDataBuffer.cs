/*
 * Caches raw samples of an IData<T> source in a sorted map for a sliding time window. SetData
 * attaches the source and subscribes to its DataChanged event, and it must be called before
 * SetTimeRange, since fetching calls into the source. SetTimeRange reuses cached samples, fetching
 * only newly covered spans and dropping samples outside the window, and refetches everything when
 * nothing overlaps. long.MinValue and long.MaxValue as bounds mark an unset window.
 */
using System.Collections.Generic;
using System.Linq;

namespace Renmevik.Model.Data
{
    public class TempDataBuffer<T> : IDataBuffer<T>
    {
        public TempDataBuffer()
        {
            m_minTime = long.MinValue;
            m_maxTime = long.MaxValue;
            m_sampleInterval = 0;

            m_samples = new SortedDictionary<long, T>();
        }

        public void SetData(IData<T> data)
        {
            // The handler is removed from the old source first, so that source stops writing into
            // this cache.
            if (m_data != null)
            {
                m_data.DataChanged -= Data_DataChanged;
            }
            m_data = data;
            m_minTime = long.MinValue;
            m_maxTime = long.MaxValue;
            if (m_data != null)
            {
                m_data.DataChanged += Data_DataChanged;
            }
        }

        public long SampleInterval
        {
            get { return m_sampleInterval; }
            set { m_sampleInterval = value; }
        }

        public void Clear()
        {
            m_minTime= long.MinValue;
            m_maxTime = long.MaxValue;
            m_samples.Clear();
        }

        public void SetTimeRange(long minTime, long maxTime)
        {
            // The cached span comes from the first and last sample keys when there are samples,
            // and otherwise from the stored window.
            int numSamples = m_samples.Keys.Count;
            long minSampleTime = m_minTime;
            long maxSampleTime = m_maxTime;
            if (numSamples > 0)
            {
                minSampleTime = m_samples.Keys.ElementAt(0);
                maxSampleTime = m_samples.Keys.ElementAt(numSamples - 1);
            }
            
            // discard all current samples if we were invalidated 
            // or if the window changed so much that there is no overlap possible
            if (minSampleTime == long.MinValue || maxSampleTime == long.MaxValue ||
                minTime >= maxSampleTime || maxTime <= minSampleTime || m_samples.Count == 0 )
            {
                // Example: cached samples at 100..500 and a new window of 600..900 share nothing,
                // since 600 >= 500, so the cache is cleared and 600..900 is fetched whole.
                m_minTime = minTime;
                m_maxTime = maxTime;
                m_samples.Clear();
                UpdateSamples(minTime, maxTime);   
                return;
            }

            // Example: cache 100..500 and window 300..800 drop keys below 300 and fetch 501..800.
            if (minTime < minSampleTime)
            {
                // Ending at minSampleTime - 1 stops one time unit before the first cached sample,
                // so that sample is not fetched again.
                UpdateSamples(minTime, minSampleTime - 1);
            }
            else if (minTime > minSampleTime)
            {
                RemoveSamplesBefore(minTime);
            }

            if (maxTime > maxSampleTime)
            {
                UpdateSamples(maxSampleTime + 1, maxTime);
            }
            else if (maxTime < maxSampleTime)
            {
                RemoveSamplesAfter(maxTime);
            }

            m_minTime = minTime;
            m_maxTime = maxTime;
        }

        public bool GetTimeRange(out long minTime, out long maxTime)
        {
            minTime = m_minTime;
            maxTime = m_maxTime;
            // Always true; after construction, Clear or SetData the bounds are long.MinValue and
            // long.MaxValue.
            return true;
        }

        public SortedDictionary<long, T> Samples
        {
            get { return m_samples; }
        }

        private void UpdateSamples(long minTime, long maxTime)
        {
            long sampleInterval = 0;
            ValueBuffer<T> buffer = new ValueBuffer<T>(m_samples);
            // Interval 0 asks for raw samples with no extras, and they land directly in m_samples
            // because the ValueBuffer wraps that dictionary; the returned flag is not used.
            m_data.GetValues(minTime, maxTime, sampleInterval, 0, 0, buffer);

        }

        private void RemoveSamplesBefore(long time)
        {
            // Keys are collected first because removing from a SortedDictionary while enumerating
            // it throws; ascending order lets the scan stop at the first key not before time.
            List<long> removeKeys = new List<long>();
            foreach (KeyValuePair<long, T> keyValue in m_samples)
            {
                if (keyValue.Key >= time)
                {
                    break;
                }
                removeKeys.Add(keyValue.Key);
            }
            foreach (long key in removeKeys)
            {
                m_samples.Remove(key);
            }
        }

        private void RemoveSamplesAfter(long time)
        {
            // ToList finishes the scan before any removal, for the same reason.
            List<long> removeKeys = m_samples.Keys.Where(key => key > time).ToList();
            foreach (long key in removeKeys)
            {
                m_samples.Remove(key);
            }
        }

        private void Data_DataChanged(IData sender, long startPosition, long endPosition)
        {
            // The changed span is fetched whatever the current window is.
            UpdateSamples(startPosition, endPosition);
        }

        private long m_minTime;
        private long m_maxTime;
        private long m_sampleInterval;

        private IData<T> m_data;
        private SortedDictionary<long, T> m_samples;

    }

}
