using System;
using Renmevik.Model.MathModel;
using Renmevik.Model.TimeParser;

namespace Renmevik.Model.Data
{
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
