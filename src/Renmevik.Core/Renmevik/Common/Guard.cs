/*
 * Each check tests one condition and, when it fails, puts the name parameter into the exception.
 * ArgumentNullOrWrongType runs its null test before it hands on to ArgumentWrongType, so a null
 * value gives ArgumentNullException and a value of the wrong type gives ArgumentException.
 */
using System;

namespace Renmevik.Common
{
    /// <summary>
    /// Argument checks: each throws the matching argument exception, or hands the value back so
    /// that it can be assigned in the same statement.
    /// </summary>
    public static class Guard
    {
        public static T ArgumentNull<T>(string name, T value)
        {
            if (value == null)
                throw new ArgumentNullException(name);
            return value;
        }

        /// <summary>
        /// This overload takes an untyped value and returns it as T. A non-null value of another
        /// type passes the null test, then fails the cast with InvalidCastException rather than an
        /// argument exception.
        /// </summary>
        public static T ArgumentNull<T>(string name, object value)
        {
            if (value == null)
                throw new ArgumentNullException(name);
            return (T)value;
        }

        public static string ArgumentNullOrEmpty(string name, string value)
        {
            if (value == null)
                throw new ArgumentNullException(name);
            if (value.Length == 0)
                throw new ArgumentException("Argument is empty", name);
            return value;
        }

        public static T ArgumentBelowLowerBound<T>(string name, T value, T lowerBound) where T : IComparable<T>
        {
            // A value equal to the bound passes. With value 0 and lowerBound 0, CompareTo gives 0,
            // which is not below zero, so 0 is returned.
            if (value.CompareTo(lowerBound) < 0)
                throw new ArgumentOutOfRangeException(name, value, "Argument is below " + lowerBound);
            return value;
        }

        public static T ArgumentNullOrWrongType<T>(string name, object value)
        {
            if (value == null)
                throw new ArgumentNullException(name);
            return ArgumentWrongType<T>(name, value);
        }

        public static T ArgumentWrongType<T>(string name, object value)
        {
            // A null value is never "is T", so ArgumentWrongType throws ArgumentException for
            // null.
            if (!(value is T))
                throw new ArgumentException("Argument is not a " + typeof(T).Name, name);
            return (T)value;
        }

        public static T ArgumentInvalid<T>(string name, T value, T invalidValue)
        {
            // The static object.Equals treats two nulls as equal, so a null value throws when
            // invalidValue is also null.
            if (Equals(value, invalidValue))
                throw new ArgumentException("Argument may not be " + invalidValue, name);
            return value;
        }
    }
}
