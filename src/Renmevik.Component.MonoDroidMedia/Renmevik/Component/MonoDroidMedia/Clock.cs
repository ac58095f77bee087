/*
 * Supplies IClock time as the current UTC DateTime tick count, in 100-nanosecond units.
 */
using Renmevik.Component.Media;
using System;

namespace Renmevik.Component.MonoDroidMedia
{
    internal class Clock : IClock
    {
        public Clock()
        {
        }

        public long Time
        {
            get
            {
                return DateTime.UtcNow.Ticks;
            }
        }
    }
}
