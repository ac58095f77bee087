/*
 * Holds one value of type T that GetValue returns whatever the time, and that SetValue replaces
 * for every time at once. Subclasses supply Clone and the stream Read and Write. They usually
 * build the clone with their parameterless constructor and then call DeepCopyTo, which copies the
 * value after the base copy.
 */
namespace Renmevik.Model.Data
{
	#region using
	using Renmevik.Common;
	using Renmevik.Math;
    #endregion
	public abstract class ConstData<T> : BaseData<T>, IDataSetValue<T>, ISerializable
	{
		#region Members
		protected T m_value;
		#endregion

        #region Constructors
        public ConstData() 
		{
			m_value = default(T);
        }
		
		public ConstData(T value)
		{
			m_value = value;
		}
        #endregion

        #region Methods
        public override T GetValue(DataTime t)
		{
			return m_value;
		}
		
		public void SetValue(DataTime t, T value)
		{
			m_value = value;
		}
		
		public override void DeepCopyTo(IData target)
        {
            base.DeepCopyTo(target);
            (target as ConstData<T>).m_value = m_value;
        }
		
		public override string ToString()
        {
            return string.Format("ConstData={0}", m_value);
        }
        #endregion
        
        #region ISerializable
		public abstract override object Clone();
		public abstract void Read(IStreamReader reader);
		public abstract void Write(IStreamWriter writer);
		#endregion
	}
}
