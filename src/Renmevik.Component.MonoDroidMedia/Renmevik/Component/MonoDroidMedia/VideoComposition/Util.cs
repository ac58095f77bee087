/*
 * Small helpers for converting time units, logging, converting Android ranges and making random
 * checks that callers use to decide whether to throw.
 */
using System;
using AM = Android.Media;
using Java.Nio;

namespace Renmevik.Component.MonoDroidMedia.VideoComposition
{
	public static class Util
	{
		/// <summary>
		/// Both bounds are cast to int, so ranges whose bounds are not integers lose their
		/// fraction.
		/// </summary>
		public static Range ToRange(this Android.Util.Range auRange)
		{
			var rv = new Range
			{
				Min = (int)auRange.Lower,
				Max = (int)auRange.Upper
			};
			return rv;
		}

		static Random g_random = new Random();

		public static bool Prob(double p)
		{
			bool rv = g_random.NextDouble() < p;
			return rv;
		}

		public static void ResetProb(double p0)
		{
			g_prob0 = p0;
		}

		static double Impossible = -1;
		static double g_prob0 = Impossible;
		static object g_probLock = new object();

		/// <summary>
		/// g_prob0 starts at -1, so this returns false until ResetProb sets a probability.
		/// </summary>
		public static bool Prob()
		{
			lock (g_probLock)
			{
				bool rv = g_random.NextDouble() < g_prob0;
				if (rv)
				{
					g_prob0 = Impossible; // only throw a single exception - so we dont confuse errors by having multiple exceptions
				}
				return rv;
			}
		}

		public static long SecsToUs(double videoOutputTimeSecs)
		{
			// Adding 0.5 before truncating rounds non-negative input to the nearest microsecond:
			// 1.0000006 s gives 1000001.
			long rv = (long)(videoOutputTimeSecs * 1E6 + .5);
			return rv;
		}

		public static double UsToSecs(long us)
		{
			double rv = (us / 1E6);
			return rv;
		}

		public static long UsToReferenceTime(long useconds)
		{
			return useconds * 10;
		}

		public static long ReferenceTimeToUs(long referenceTime)
		{
			// Integer division truncates, so a value of 15 becomes 1 and the round trip is exact
			// only for multiples of 10.
			return referenceTime / 10;
		}

		public static void Log(string format, params object[] args)
		{
			string s = string.Format(format, args);
			Android.Util.Log.Error("VideoDecoder", s);
		}

	}
}
