using System;
using System.Collections.Generic;
using System.Linq;

using Renmevik.Library.Base;

namespace Renmevik.Component.Media
{
    /// <summary>
    /// Holds framerate information
    /// - a fractional number (numerator, denominator) for precision
    /// - a double number (as seconds/frame)
    /// </summary>
    public struct FrameRate
    {
        private int m_numerator;
        private int m_denominator;
       
        /// <summary>
        /// Creates fframerate with the specified rate in frames per second
        /// </summary>
        /// <param name="framesPerSec"></param>
        public FrameRate(double framesPerSec)
        {
            m_numerator = 0;
            m_denominator = 0;
            FramesPerSec = framesPerSec;
        }

        /// <summary>
        /// Creates framerate with the specified fractional rate
        /// </summary>
        /// <param name="numerator"></param>
        /// <param name="denominator"></param>
        public FrameRate(int numerator, int denominator)
        {
            m_numerator = numerator;
            m_denominator = denominator;
        }

        /// <summary>
        /// gets numerator or denominator 0 if mediaProperties is null
        /// </summary>
        /// <param name="mediaProperties"></param>
        public FrameRate(MediaProperties mediaProperties)
        {
            // A zero or negative numerator or denominator from the properties falls through to the
            // AverageTimePerFrame branches.
            if (mediaProperties == null)
            {
                m_numerator = 0;
                m_denominator = 0;
            }
            else if (mediaProperties.FrameRateNumerator > 0 && mediaProperties.FrameRateDenominator > 0)
            {
                m_numerator = mediaProperties.FrameRateNumerator;
                m_denominator = mediaProperties.FrameRateDenominator;
            }
            else if (mediaProperties.AverageTimePerFrame == 333667)
            {
                // Workaround for a completely wrong value reported by the Windows 7 cameras   
                m_numerator = 30000;
                m_denominator = 1001;
            }
            else
            {
                // Don't rely on the fractional representation: 
                // many video files use (333667 + 1/2)/10,000,000. 
                // We drop the 1/2 and sometimes have compatibility issues with specialized components (e.g., DShow articulated components)
                // Just using the rounded average time per frame as denominator is much safer.
                m_numerator = 10000000;
                // For example, 400000 gives 10000000/400000, which is 25 fps. An
                // AverageTimePerFrame of 0 leaves the rate invalid.
                m_denominator = (int)mediaProperties.AverageTimePerFrame;
            }
        }

        public int Numerator
        {
            get { return m_numerator; }
            private set { m_numerator = value; }
        }

        public int Denominator
        {
            get { return m_denominator; }
            private set { m_denominator = value; }
        }

        public bool IsValid
        {
            get { return m_numerator > 0 && m_denominator > 0; }
        }

        public double FramesPerSec
        {
            get
            {
                if (m_denominator > 0)
                {
                    return (double)m_numerator / (double)m_denominator;
                }
                else
                {
                    return 0;
                }
            }
            // Stores value * 10^7 over 10^7, dividing both by 10 until the numerator fits in an
            // int. For example, 29.97 gives 299700000/10000000. A rate at or below zero resets the
            // fraction to (0,0).
            set
            {
                if (value <= 0)
                {
                    m_numerator = 0;
                    m_denominator = 0;
                }
                else
                {
                    double fraction = 10000000.0 * value;
                    double max = 2147483646.0;
                    m_denominator = 10000000;
                    // The denominator stops at 10 or more, so a very large rate can still overflow
                    // the int cast.
                    while (fraction >= max && m_denominator >= 10)
                    {
                        fraction /= 10;
                        m_denominator /= 10;
                    }
                    m_numerator = (int)System.Math.Round(fraction);
                }
            }
        }

        public double AverageTimePerFrame
        {
            get
            {
                if (m_numerator > 0)
                {
                    return m_denominator * 10000000.0 / m_numerator;
                }
                else
                {
                    return 0;
                }
            }
        }

        public long AverageTimePerFrameRoundedAsLong
        {
            get { return (long)System.Math.Round(AverageTimePerFrame); }
        }


        /// <summary>
        /// Snaps rates within 0.02 fps to 30000/1001, 24000/1001 or an integer over 1. Anything
        /// else is left as it is, including an invalid (0,0), which becomes 0/1 only through the
        /// integer branch.
        /// </summary>
        public void Standardize()
        {
            double curFrameRate = FramesPerSec;
            double curFrameRateInt = System.Math.Round(curFrameRate); // 29.97->30, 23.975->24
            double epsilon = 0.02; // anything closer is considered the standardized value

            // The NTSC checks come before the integer check, so 29.97 becomes 30000/1001 and not
            // 30/1.
            if (System.Math.Abs(curFrameRate - 29.97) < epsilon)
            {
                m_numerator = 30000;
                m_denominator = 1001;
            }
            else if (System.Math.Abs(curFrameRate - 23.975) < epsilon)
            {
                m_numerator = 24000;
                m_denominator = 1001;
            }
            // handle integer values
            else if (System.Math.Abs(curFrameRate - curFrameRateInt) < epsilon)
            {
                m_numerator = (int)curFrameRateInt;
                m_denominator = 1;
            }
        }

        /// <summary>
        /// Compute the average frame rate for a list of sample times
        /// </summary>
        /// <param name="sampleTimes"></param>
        /// <returns>(0,0) if it can't be computed</returns>
        public static FrameRate ComputeFrameRateFromSampleTimes(List<long> sampleTimes)
        {
            // Throws if sampleTimes is null. Fewer than two times give no period, so the result is
            // invalid.
            if (sampleTimes.Count < 2)
            {
                return new FrameRate(0, 0);
            }

            // sort all frames
            List<long> sortedFrameTimes = new List<long>();
            sortedFrameTimes.AddRange(sampleTimes);
            // The input is copied so the caller's list is not reordered. Duplicate times give zero
            // periods, which lower the average.
            sortedFrameTimes.Sort();
            
            // compute frame periods (diff between consecutive frame times)
            List<long> framePeriods = new List<long>();
            for (int itFrame = 1; itFrame < sortedFrameTimes.Count; itFrame++)
            {
                long framePeriod = sortedFrameTimes[itFrame] - sortedFrameTimes[itFrame - 1];
                framePeriods.Add(framePeriod);
            }

            // sort periods and remove extremities if enough values (MAGIC NUMBERS)
            // remove 1 on each side, and one more on each side when there are enough values left
            framePeriods.Sort();
            // Trimming keeps at least one period. For example, 3 periods trim to 1, and 12 or more
            // periods trim two from each end.
            if (framePeriods.Count > 2)
            {
                framePeriods.RemoveAt(0);
                framePeriods.RemoveAt(framePeriods.Count - 1);
            }
            if (framePeriods.Count >= 12)
            {
                framePeriods.RemoveAt(0);
                framePeriods.RemoveAt(framePeriods.Count - 1);
            }

            // compute average frame period (which happens to be rounded)
            double averageFramePeriod = 0;
            for (int itPeriod = 0; itPeriod < framePeriods.Count; itPeriod++)
            {
                averageFramePeriod += framePeriods[itPeriod];
            }
            averageFramePeriod /= framePeriods.Count;

            // For example, an average period of 400000 gives 10000000/400000, which is 25 fps. An
            // average of 0, when all times are equal, gives an invalid rate.
            return new FrameRate(10000000, (int)System.Math.Round(averageFramePeriod));
        }

        public override string ToString()
        {
            return string.Format("{0}={1}/{2}, avg={3}", FramesPerSec, m_numerator, m_denominator, AverageTimePerFrame);
        }
    }
}
