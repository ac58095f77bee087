/*
 * Converts between seconds and a long reference time counted at 10,000,000 units per second; for
 * example, 1.5 s corresponds to 15000000.
 */
using System;

namespace Renmevik.Common
{
    public class TimeConversion
    {
        public static double ReferenceTimeToSeconds(long referenceTime)
        {
            return (double)referenceTime / SecondToReferenceTimeFactor;
        }

        public static long SecondsToReferenceTime(double seconds)
        {
            // Rounds to the nearest unit, so fractions below one unit are lost.
            return (long)System.Math.Round(seconds * SecondToReferenceTimeFactor);
        }

        public static readonly long SecondToReferenceTimeFactor = 10000000L;
    }
}
