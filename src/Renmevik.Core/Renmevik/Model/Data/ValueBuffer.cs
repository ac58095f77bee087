/*
 * Carries a sorted time-to-value map together with the interpolation mode and sample interval used
 * to fill it. A dictionary passed to the constructor becomes Values itself, so a producer such as
 * DataStream<T>.GetValues writes into the caller's collection; without one, an empty map is
 * created.
 */
using System.Collections.Generic;

namespace Renmevik.Model.Data
{
    public class ValueBuffer<T>
    {
        public ValueBuffer(SortedDictionary<long, T> valuesOwnedByClient = null)
        {
            if (valuesOwnedByClient != null)
            {
                Values = valuesOwnedByClient;
            }
            else
            {
                Values = new SortedDictionary<long, T>();
            }
        }

        public SortedDictionary<long, T> Values
        {
            get;
            private set;
        }

        public InterpolationMode InterpolationMode
        {
            get;
            set;
        }

        public InterpolationMode PreferredInterpolationMode
        {
            get;
            set;
        }

        public long SampleInterval
        {
            get;
            set;
        }
    }
}
