using System;

namespace Renmevik.Library
{
    /// <summary>
    /// Store a timestamp with a resolution of 100ns.
    /// </summary>
    public struct MediaPosition : IFormattable, IComparable
    {
        /// <summary>
        /// Zero
        /// </summary>
        public static MediaPosition Zero = new MediaPosition(0);

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaPosition"/> struct with the given value.
        /// </summary>
        /// <param name="value">The value as number of 100ns ticks.</param>
        public MediaPosition(long value)
        {
            // Any long is accepted, including negatives. long.MinValue gives a position equal to
            // Invalid.
            m_position = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaPosition"/> struct with the given time span.
        /// </summary>
        /// <param name="value">The time span.</param>
        public MediaPosition(TimeSpan value)
        {
            // TimeSpan ticks are also 100ns units, so no scaling is needed. TimeSpan.MinValue maps
            // to Invalid because its Ticks is long.MinValue.
            m_position = value.Ticks;
        }

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        /// <returns><c>true</c> if this instance is valid; otherwise, <c>false</c>.</returns>
        public bool IsValid()
        {
            // Validity means only "not long.MinValue". A sum or difference that lands exactly on
            // long.MinValue also reports invalid.
            return (m_position != g_invalidPosition.m_position);
        }

        /// <summary>
        /// Invalidates this instance.
        /// </summary>
        public void Invalidate()
        {
            m_position = g_invalidPosition.m_position;
        }

        /// <summary>
        /// Gets the ticks.
        /// </summary>
        /// <value>The ticks.</value>
        public long Ticks
        {
            get
            {
                return m_position;
            }
        }

        /// <summary>
        /// Gets an invalid instance.
        /// </summary>
        /// <value>The invalid.</value>
        public static MediaPosition Invalid
        {
            get
            {
                return g_invalidPosition;
            }
        }

        #region operators

        /// <summary>
        /// Adds MediaPosition instances
        /// </summary>
        /// <param name="a">LHS</param>
        /// <param name="b">RHS</param>
        /// <returns>Sum of both operands</returns>
        public static MediaPosition operator +(MediaPosition a, MediaPosition b)
        {
            // Operands are not checked for Invalid. For example, Invalid plus 1 tick is an
            // ordinary position. Sums beyond the long range wrap in an unchecked context.
            return new MediaPosition(a.m_position + b.m_position);
        }

        /// <summary>
        /// Subtracts MediaPosition instances
        /// </summary>
        /// <param name="a">LHS</param>
        /// <param name="b">RHS</param>
        /// <returns>Difference of both operands</returns>
        public static MediaPosition operator -(MediaPosition a, MediaPosition b)
        {
            return new MediaPosition(a.m_position - b.m_position);
        }

        /// <summary>
        /// Postfix increment operator
        /// </summary>
        /// <param name="a">MediaPosition instance</param>
        /// <returns>Incremented MediaPosition</returns>
        public static MediaPosition operator ++(MediaPosition a)
        {
            // a is a by-value copy, so only the returned value carries the change. C# uses this
            // one operator for both prefix and postfix forms.
            a.m_position++;
            return a;
        }

        /// <summary>
        /// Postfix decrement operator
        /// </summary>
        /// <param name="a">MediaPosition instance</param>
        /// <returns>Decremented MediaPosition</returns>
        public static MediaPosition operator --(MediaPosition a)
        {
            a.m_position--;
            return a;
        }

        /// <summary>
        /// Defines a > operator for MediaPosition instances
        /// </summary>
        /// <param name="a">LHS</param>
        /// <param name="b">RHS</param>
        /// <returns>True if LHS is greater than RHS, false otherwise</returns>
        public static bool operator >(MediaPosition a, MediaPosition b)
        {
            // Invalid is long.MinValue, so every comparison treats it as smaller than any valid
            // position.
            return a.m_position > b.m_position;
        }

        /// <summary>
        /// Defines a >= operator for MediaPosition instances
        /// </summary>
        /// <param name="a">LHS</param>
        /// <param name="b">RHS</param>
        /// <returns>True if LHS is greater than or equal to RHS, false otherwise</returns>
        public static bool operator >=(MediaPosition a, MediaPosition b)
        {
            return a.m_position >= b.m_position;
        }

        /// <summary>
        /// Defines a &lt; operator for MediaPosition instances
        /// </summary>
        /// <param name="a">LHS</param>
        /// <param name="b">RHS</param>
        /// <returns>True if LHS is less than RHS, false otherwise</returns>
        public static bool operator <(MediaPosition a, MediaPosition b)
        {
            return a.m_position < b.m_position;
        }

        /// <summary>
        /// Defines a &lt;= operator for MediaPosition instances
        /// </summary>
        /// <param name="a">LHS</param>
        /// <param name="b">RHS</param>
        /// <returns>True if LHS is less than or equal to RHS, false otherwise</returns>
        public static bool operator <=(MediaPosition a, MediaPosition b)
        {
            return a.m_position <= b.m_position;
        }

        /// <summary>
        /// Defines an equality operator for MediaPosition instances.
        /// </summary>
        /// <param name="a">LHS</param>
        /// <param name="b">RHS</param>
        /// <returns>True if LHS and RHS are equal, false otherwise</returns>
        public static bool operator ==(MediaPosition a, MediaPosition b)
        {
            return a.m_position == b.m_position;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="p">Another instance to compare against</param>
        /// <returns>True if the instances are equal, false otherwise</returns>
        public bool Equals(MediaPosition p)
        {
            // Reference comparison
            if ((object)p == null)
            {
                return false;
            }

            return (m_position == p.m_position);
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="System.Object"/>.</param>
        /// <returns>
        ///     <c>true</c> if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is MediaPosition))
            {
                return false;
            }

            // Only a boxed MediaPosition can match. A boxed TimeSpan or long with the same tick
            // count compares unequal, despite the implicit conversions.
            return m_position == ((MediaPosition)obj).m_position;
        }

        /// <summary>
        /// Defines an inequality operator for MediaPosition instances.
        /// </summary>
        /// <param name="a">LHS</param>
        /// <param name="b">RHS</param>
        /// <returns>True if LHS and RHS are not equal, false otherwise</returns>
        public static bool operator !=(MediaPosition a, MediaPosition b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            // ValueType hashing uses the single m_position field, so equal positions give equal
            // hashes.
            return base.GetHashCode();
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.TimeSpan"/> to <see cref="Renmevik.Library.MediaPosition"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator MediaPosition(TimeSpan value)
        {
            return new MediaPosition(value);
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="Renmevik.Library.MediaPosition"/> to <see cref="System.TimeSpan"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator TimeSpan(MediaPosition value)
        {
            // Invalid converts to TimeSpan.MinValue, and converting back yields Invalid again.
            return new TimeSpan(value.m_position);
        }

        /// <summary>
        /// Formats the value of the current instance using the specified format.
        /// </summary>
        /// <param name="format">The format to use or null to use the default format.</param>
        /// <param name="formatProvider">The provider to use to format the value or null to use the format of the current locale.</param>
        /// <returns>
        /// The value of the current instance in the specified format.
        /// </returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Only a null format is accepted. String.Format("{0}") works, but "{0:G}" or any other
            // specifier throws. formatProvider is not consulted.
            if (format == null)
            {
                // Sub-millisecond ticks are dropped here. For example, 37,234,567,890 ticks is
                // 3,723,456 ms, which prints as 01:02:03.456.
                long ticksInMs = m_position / TimeSpan.TicksPerMillisecond;

                // Hours are not wrapped at 24, so 25 hours prints as "25". Invalid and other
                // negative positions are not special-cased and give negative fields.
                long h = ticksInMs / (60 * 60 * 1000);
                ticksInMs = ticksInMs - h * 60 * 60 * 1000;

                long m = ticksInMs / (60 * 1000);
                ticksInMs = ticksInMs - m * 60 * 1000;

                long s = ticksInMs / 1000;
                ticksInMs = ticksInMs - s * 1000;

                long ms = ticksInMs;

                return String.Format("{0:00}:{1:00}:{2:00}.{3:000}", h, m, s, ms);
            }
            else
            {
                throw new FormatException("Only the default format is supported.");
            }
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Compares the current instance with another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared.
        /// </returns>
        public int CompareTo(object obj)
        {
            // Unboxing throws for null or for any object that is not a boxed MediaPosition.
            MediaPosition position = (MediaPosition)obj;
            if (position.m_position == this.m_position)
            {
                return 0;
            }

            if (this.m_position > position.m_position)
            {
                return 1;
            }

            return -1;
        }

        #endregion

        /// <summary>
        /// This is the only state. Equality, ordering, hashing and formatting all read it directly.
        /// </summary>
        private long m_position;

        // Invalid value, equals to long.MinValue
        private static MediaPosition g_invalidPosition = new MediaPosition(long.MinValue);
    }
}
