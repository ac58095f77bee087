/*
 * Static numeric helpers: linear remapping of a value between intervals, and conversion between
 * degrees and radians.
 */
#region Using Directives

using Renmevik.Common;
using io = System.IO;
using System;

#endregion

namespace Renmevik.Math
{
	public class Util
	{
		public static double Transform(double val1, double min1, double max1, double min2, double max2)
		{
			// A zero-width source interval returns min2 instead of dividing by zero. Example:
			// Transform(5,0,10,100,200) = 150.
			if (max1 == min1)
				return min2;
			
			double ratio = (val1 - min1) / (max1 - min1);

			return min2 + (max2 - min2) * ratio;
		}

		public static double Deg(double rad) { return 180.0 * rad / System.Math.PI; }
		public static double Rad(double deg) { return deg / 180.0 * System.Math.PI; }
	}
}
