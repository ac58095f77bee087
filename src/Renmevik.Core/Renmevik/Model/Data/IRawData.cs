using System;

namespace Renmevik.Model.Data
{
	/// <summary>
	/// Series data whose values are read without knowing their type.
	/// </summary>
	public interface IRawData
	{
	}

	/// <summary>
	/// Generic view of IRawData whose values are read as T.
	/// </summary>
	public interface IRawData<T> : IRawData
	{
		/// <summary>
		/// Returns the series value at time position t.
		/// </summary>
		T GetValue (Int64 t);

	}
}
