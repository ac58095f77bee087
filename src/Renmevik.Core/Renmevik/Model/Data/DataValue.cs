/*
 * Wraps a single value together with its type. The non-generic DataValue exposes only ValueType,
 * so callers can check the type before casting to DataValue<T>, whose Value can then be read and
 * replaced.
 */
namespace Renmevik.Model.Data
{
    using System;
    using Renmevik.Math;

    public abstract class DataValue : IDataValue
    {
        protected DataValue()
        {
        }

        #region IDataValue Members

        public abstract Type ValueType { get; }

        #endregion
    }

    public class DataValue<T> : DataValue, IDataValue<T>
    {
        private T m_value;

        public DataValue()
        {
        }

        public DataValue(T value)
        {
            m_value = value;
        }

        #region IDataValue Members

        public override Type ValueType
        {
            get
            {
                // This reports the type argument, not the runtime type of the stored value: a
                // DataValue<object> holding a string still reports object.
                return typeof(T);
            }
        }

        #endregion

        #region IDataValue<T> Members

        public T Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }

        #endregion
    }
}
