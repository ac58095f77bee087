/*
 * Holds a timestamp with an optional second one. The one-argument constructor and Zero set Time2
 * to UndefinedTime, which is Int64.MinValue.
 */
using System;

namespace Renmevik.Model.Data
{
	public struct DataTime
	{
		public DataTime(long time)
			: this()
		{
			Time = time;
			Time2 = DataTime.UndefinedTime;
		}

		public DataTime(long time, long time2)
			: this()
		{
			Time = time;
			Time2 = time2;
		}

		public long Time { get; private set; }
		public long Time2 { get; private set; }

		public static DataTime Zero = new DataTime(0);

		public const long UndefinedTime = Int64.MinValue;
	}
}
