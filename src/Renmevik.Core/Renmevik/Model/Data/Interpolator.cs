/*
 * Blends or extrapolates typed sample values for the numeric, boolean, string and vector element
 * types. Both methods branch on typeof(T) and use Convert.ChangeType to work on the concrete type.
 * LinearInterpolate weights two samples by where the timestamp falls between their times, and
 * TimeEstimate moves one sample's value by the elapsed time. Types outside the branches give
 * default(T).
 */
using System;
using System.Collections.Generic;

using Renmevik.Math;

namespace Renmevik.Model.Data
{
    /// <summary>
    /// Implements interpolation and time estimation using linear interpolation.
    /// </summary>
    class Interpolator<T>
    {
        public static T LinearInterpolate(long timestamp, KeyValuePair<long, T> point0, KeyValuePair<long, T> point1)
        {
            // alpha is the fraction of the way from point0 to point1. Example: points (100, 10)
            // and (200, 20) at timestamp 150 give alpha 0.5 and value 15. Timestamps outside the
            // pair give alpha below 0 or above 1, which extends the line, and equal times give
            // 0.5.
            double alpha = (point0.Key != point1.Key) ? (double)(timestamp - point0.Key) / (double)(point1.Key - point0.Key) : 0.5;
            
            if (typeof(T) == typeof(int))
            {
                int value0 = (int)Convert.ChangeType(point0.Value, typeof(int));
                int value1 = (int)Convert.ChangeType(point1.Value, typeof(int));

                // The int cast truncates toward zero. Example: values 10 and 11 at alpha 0.5 blend
                // to 10.5, which is returned as 10.
                return (T)Convert.ChangeType((int)(value0 * (1.0 - alpha) + value1 * alpha), typeof(T));
            }
            else if (typeof(T) == typeof(bool))
            {
                // Nothing is blended: the nearer sample wins, and exactly halfway returns point0.
                if (alpha > 0.5)
                {
                    return point1.Value;
                }
                else
                {
                    return point0.Value;
                }
            }
            else if (typeof(T) == typeof(float))
            {
                float value0 = (float)Convert.ChangeType(point0.Value, typeof(float));
                float value1 = (float)Convert.ChangeType(point1.Value, typeof(float));

                return (T)Convert.ChangeType((float)(value0 * (1.0 - alpha) + value1 * alpha), typeof(T));
            }
            else if (typeof(T) == typeof(double))
            {
                double value0 = (double)Convert.ChangeType(point0.Value, typeof(double));
                double value1 = (double)Convert.ChangeType(point1.Value, typeof(double));

                return (T)Convert.ChangeType(value0 * (1.0 - alpha) + value1 * alpha, typeof(T));
            }
            else if (typeof(T) == typeof(long))
            {
                long value0 = (long)Convert.ChangeType(point0.Value, typeof(long));
                long value1 = (long)Convert.ChangeType(point1.Value, typeof(long));
                
                // The blend is computed in double and then truncated, so long values beyond
                // double's 53-bit precision lose low digits.
                return (T)Convert.ChangeType((long)(value0 * (1.0 - alpha) + value1 * alpha), typeof(T));
            }
            else if (typeof(T) == typeof(string))
            {
                // Strings always take point0's value, whatever alpha is.
                return point0.Value;
            }
            else if (typeof(T) == typeof(Vector2))
            {
                Vector2 value0 = (Vector2)Convert.ChangeType(point0.Value, typeof(Vector2));
                Vector2 value1 = (Vector2)Convert.ChangeType(point1.Value, typeof(Vector2));

                // Uses the vector type's multiply-by-double and add operators; Vector3 and Vector
                // follow the same pattern.
                return (T)Convert.ChangeType(value0 * (1.0 - alpha) + value1 * alpha, typeof(T));
            }
            else if (typeof(T) == typeof(Vector3))
            {
                Vector3 value0 = (Vector3)Convert.ChangeType(point0.Value, typeof(Vector3));
                Vector3 value1 = (Vector3)Convert.ChangeType(point1.Value, typeof(Vector3));

                return (T)Convert.ChangeType(value0 * (1.0 - alpha) + value1 * alpha, typeof(T));
            }
            else if (typeof(T) == typeof(Vector))
            {
                Vector value0 = (Vector)Convert.ChangeType(point0.Value, typeof(Vector));
                Vector value1 = (Vector)Convert.ChangeType(point1.Value, typeof(Vector));

                return (T)Convert.ChangeType(value0 * (1.0 - alpha) + value1 * alpha, typeof(T));
            }

            // type is not supported for linear interpolation
            return default(T);
        }

        /// <summary>
        /// The value changes by one unit per unit of time, forward by default and backward when
        /// countdown is set. Example: point (1000, 5) at timestamp 1200 gives 205, or -195 with
        /// countdown.
        /// </summary>
        public static T TimeEstimate(long timestamp, KeyValuePair<long, T> point, bool countdown)
        {
            // linear extrapolation only supported for numeric types or vectors of numeric types
            if (typeof(T) == typeof(bool) || typeof(T) == typeof(string))
            {
                // bool and string throw InvalidOperationException instead of returning default(T)
                // as unlisted types do.
                throw new InvalidOperationException();
            }

            int m = countdown ? -1 : 1;
            long t0 = point.Key;

            if (typeof(T) == typeof(int))
            {
                int value = (int)Convert.ChangeType(point.Value, typeof(int));

                // The time difference is cast to int before the value is added.
                return (T)Convert.ChangeType((int)(m * (timestamp - t0)) + value, typeof(T));
            }
            else if (typeof(T) == typeof(float))
            {
                float value = (float)Convert.ChangeType(point.Value, typeof(float));

                return (T)Convert.ChangeType(m * (timestamp - t0) + value, typeof(T));
            }
            else if (typeof(T) == typeof(double))
            {
                double value = (double)Convert.ChangeType(point.Value, typeof(double));

                return (T)Convert.ChangeType(m * (timestamp - t0) + value, typeof(T));
            }
            else if (typeof(T) == typeof(long))
            {
                long value = (long)Convert.ChangeType(point.Value, typeof(long));

                return (T)Convert.ChangeType(m * (timestamp - t0) + value, typeof(T));
            }
            else if (typeof(T) == typeof(Vector2))
            {
                Vector2 value = (Vector2)Convert.ChangeType(point.Value, typeof(Vector2));

                // Every component moves by the same amount.
                double x = m * (timestamp - t0) + value.X;
                double y = m * (timestamp - t0) + value.Y;

                return (T)Convert.ChangeType(new Vector2(x, y), typeof(T));
            }
            else if (typeof(T) == typeof(Vector3))
            {
                Vector3 value = (Vector3)Convert.ChangeType(point.Value, typeof(Vector3));

                double x = m * (timestamp - t0) + value.X;
                double y = m * (timestamp - t0) + value.Y;
                double z = m * (timestamp - t0) + value.Z;

                return (T)Convert.ChangeType(new Vector3(x, y, z), typeof(T));
            }
            else if (typeof(T) == typeof(Vector))
            {
                Vector value = (Vector)Convert.ChangeType(point.Value, typeof(Vector));
                int dimension = value.GetSize();
                // The result has the same dimension as the input vector.
                Vector extrapolValue = new Vector(dimension);

                for (int i=0; i<dimension; ++i)
                {
                    extrapolValue[i] = m * (timestamp - t0) + value[i];
                }

                return (T)Convert.ChangeType(extrapolValue, typeof(T));
            }

            // type is not supported for linear extrapolation
            return default(T);
        }
    }
}
