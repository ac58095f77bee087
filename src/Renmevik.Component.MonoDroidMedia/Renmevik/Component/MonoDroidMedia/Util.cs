/*
 * Holds small shared helpers: Android range conversion, random-chance tests, time unit conversions
 * and logging. Reference time is in 100 ns units, so 1 µs is 10 units.
 */
using System;
using AU = Android.Util;
using Android.Media;
using Renmevik.Component.MonoDroidMedia.VideoComposition;

namespace Renmevik.Component.MonoDroidMedia
{
    public static class Util
    {
        public static Range ToRange(this AU.Range auRange)
        {
            // Lower and Upper are cast to int.
            return new Range { Min = (int)auRange.Lower, Max = (int)auRange.Upper };
        }

        static Random g_random = new Random();
        static double Impossible = -1;
        static double g_prob0 = Impossible;
        static object g_probLock = new object();

        public static bool Prob(double p)
        {
            return g_random.NextDouble() < p;
        }

        public static void ResetProb(double p0)
        {
            g_prob0 = p0;
        }

        /// <summary>
        /// A one-shot chance armed by ResetProb. After the first true it resets g_prob0 to -1, and
        /// NextDouble is never below -1, so it stays false until re-armed.
        /// </summary>
        public static bool Prob()
        {
            lock (g_probLock)
            {
                if (g_random.NextDouble() < g_prob0)
                {
                    g_prob0 = Impossible;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Adds 0.5 before truncating, so positive values round to nearest; 1.0000007 s gives
        /// 1000001.
        /// </summary>
        public static long SecsToUs(double secs)
        {
            return (long)(secs * 1e6 + 0.5);
        }

        public static double UsToSecs(long us)
        {
            return (double)us / 1e6;
        }
        public static long SecsToNs(double secs)
        {
            return (long)(secs * 1e9 + 0.5);
        }

        public static double NsToSecs(long ns)
        {
            return (double)ns / 1e9;
        }

        public static long UsToReferenceTime(long useconds)
        {
            return useconds * 10;
        }

        /// <summary>
        /// Integer division truncates: 15 units gives 1 µs.
        /// </summary>
        public static long ReferenceTimeToUs(long referenceTime)
        {
            return referenceTime / 10;
        }

        public static long NsToReferenceTime(long ns)
        {
            return ns / 100;
        }

        public static long ReferenceTimeToNs(long referenceTime)
        {
            return referenceTime * 100;
        }

        /// <summary>
        /// Always logs at error level under the "VideoDecoder" tag, whichever class calls it.
        /// </summary>
        public static void Log(string format, params object[] args)
        {
            string msg = string.Format(format, args);
            Android.Util.Log.Error("VideoDecoder", msg);
        }
    }
}
