/*
 * Tracks which parts of a progressive download have arrived, as an ordered list of start/end
 * segments that do not overlap. OnDownloadProgressChanged either inserts a reported range into a
 * gap or fuses it with the segments it intersects. It then records the range as the last segment,
 * increments a timestamp and raises DownloadProgressChanged. Reset clears all state and notifies
 * in the same way, so consumers can compare TimeStamp values to tell whether the list changed
 * since they last read it.
 */
using System;
using System.Collections.Generic;

using Renmevik.Component.Media;

namespace Renmevik.Component.MediaCore
{
    public class ProgressiveDownloadManager : IProgressiveDownloadManager
    {
        public event DownloadProgressChangedHandler DownloadProgressChanged;
        public ProgressiveDownloadManager()
        {
            // Set before Reset runs, so the first Reset leaves the timestamp at 1.
            m_timeStamp = 0;

            Reset();
        }

        public void Reset()
        {
            // Reset replaces the list, restarts segment ids at 1 and restores the completion flags
            // to their initial values.
            m_dlSegments = new List<ProgressiveDownloadSegment>();

            m_nextID = 1;
            m_isComplete = false;
            m_hasReceivedOnlyZeroStartSegments = true;
            // This placeholder last segment starts at 0.0, so a completion report that arrives
            // before any other range marks the download complete.
            m_lastSegment = new ProgressiveDownloadSegment(-1, 0.0, 0.0);

            m_isAnySourceRemote = false;

            m_timeStamp++;

            if (DownloadProgressChanged != null)
            {
                DownloadProgressChanged(this);
            }
        }

        public int DownloadSegmentCount { get { return m_dlSegments.Count; } }

        public ProgressiveDownloadSegment GetDownloadSegment(int i)
        {
            if (i < 0 || i >= m_dlSegments.Count)
            {
                throw new MediaComponentException("ProgressiveDownloadManager.GetDownloadSegment: index out of range");
            }

            return m_dlSegments[i];
        }

        public ProgressiveDownloadSegment GetLastSegment()
        {
            return m_lastSegment;
        }

        public bool IsComplete()
        {
            return m_isComplete;
        }

        public bool HasReceivedOnlyZeroStartSegments()
        {
            return m_hasReceivedOnlyZeroStartSegments;
        }

        public int TimeStamp { get { return m_timeStamp; } }

        public bool IsAnySourceRemote { get { return m_isAnySourceRemote; } set { m_isAnySourceRemote = value; } }

        public bool OnDownloadProgressChanged(double progressOffset, double progress)
        {
            bool retCode = false;

            // A (0.0, 1.0) report is read as a completion signal, and the range is rewritten to
            // start where the last reported segment started. For example, a last segment starting
            // at 0.4 turns it into 0.4..1.0. Only a last start of 0.0 sets the complete flag.
            if (progressOffset == 0.0 && progress == 1.0)
            {
                progressOffset = m_lastSegment.m_start;

                if (progressOffset == 0.0)
                    m_isComplete = true;
            }
            else
            {
                // Any other range with a nonzero start means the data did not arrive purely from
                // the beginning.
                if (progressOffset > 0.0)
                    m_hasReceivedOnlyZeroStartSegments = false;
            }

            // Id -1 marks this as a probe used for the comparisons; only inserted segments draw a
            // real id from m_nextID.
            ProgressiveDownloadSegment newSegment = new ProgressiveDownloadSegment(-1, progressOffset, progress);

            int intersectionStartIndex = -1;
            int intersectionEndIndex = -1;

            // The index stays 0 when the list is empty, so the first range goes in at index 0. It
            // becomes -1 as soon as any existing segment intersects the new range.
            int indexOfInsertionPoint = 0;

            // Because the list is sorted, the intersecting segments form one contiguous run. The
            // scan stops at the first non-intersecting segment after that run, or at the gap where
            // the new range fits.
            for (int i = 0; i < m_dlSegments.Count; i++)
            {
                ProgressiveDownloadSegment dlSegment = m_dlSegments[i];

                if (newSegment.Intersects(ref dlSegment))
                {
                    indexOfInsertionPoint = -1;

                    if (intersectionStartIndex == -1)
                        intersectionStartIndex = i;
                    intersectionEndIndex = i;
                }
                else
                {
                    if (intersectionStartIndex >= 0)
                        break;

                    if (i < m_dlSegments.Count - 1)
                    {
                        if (i == 0 && newSegment.m_end < dlSegment.m_start)
                        {
                            indexOfInsertionPoint = 0;
                            break;
                        }

                        ProgressiveDownloadSegment nextSegment = m_dlSegments[i + 1];
                        // Gap placement example: with [0,0.2] and [0.5,0.6] stored, a range
                        // 0.3..0.4 starts after the first end and ends before the next start, so
                        // it is inserted at index 1.
                        if (newSegment.m_start > dlSegment.m_end && newSegment.m_end < nextSegment.m_start)
                        {
                            indexOfInsertionPoint = i + 1;
                            break;
                        }
                    }
                    else
                    {
                        // At the last stored segment, a range that begins after its end is
                        // appended.
                        if (newSegment.m_start > dlSegment.m_end)
                        {
                            indexOfInsertionPoint = m_dlSegments.Count;
                            break;
                        }
                    }
                }
            }

            if (indexOfInsertionPoint >= 0)
            {
                ProgressiveDownloadSegment insertedSegment = new ProgressiveDownloadSegment(m_nextID, progressOffset, progress);
                m_nextID++;

                m_dlSegments.Insert(indexOfInsertionPoint, insertedSegment);

                retCode = true;
            }
            else if (intersectionStartIndex >= 0 && intersectionEndIndex >= 0)
            {
                // The fused segment spans from the lower start to the higher end and keeps the id
                // of the first intersected segment. For example, if 0.1..0.35 intersects [0,0.2]
                // and [0.3,0.4], the result is one segment 0..0.4.
                double start = System.Math.Min(newSegment.m_start, m_dlSegments[intersectionStartIndex].m_start);
                double end = System.Math.Max(newSegment.m_end, m_dlSegments[intersectionEndIndex].m_end);
                ProgressiveDownloadSegment intersectedSegment = new ProgressiveDownloadSegment(m_dlSegments[intersectionStartIndex].m_id, start, end);

                // Removing from the back keeps the lower indices, including
                // intersectionStartIndex, valid during deletion.
                for (int i = intersectionEndIndex; i >= intersectionStartIndex + 1; i--)
                    m_dlSegments.RemoveAt(i);
                m_dlSegments[intersectionStartIndex] = intersectedSegment;

                retCode = true;
            }

            // Recorded whether or not the list changed; it holds the possibly rewritten offset and
            // id -1.
            m_lastSegment = newSegment;

            if (retCode)
            {
                // The timestamp and event fire only when the segment list actually changed.
                m_timeStamp++;

                if (DownloadProgressChanged != null)
                {
                    DownloadProgressChanged(this);
                }
            }

            return retCode;
        }

        protected List<ProgressiveDownloadSegment> m_dlSegments;
        protected int m_nextID;
        protected int m_timeStamp;
        protected bool m_isComplete;
        protected bool m_hasReceivedOnlyZeroStartSegments;
        private bool m_isAnySourceRemote;
        protected ProgressiveDownloadSegment m_lastSegment;
    }
};
