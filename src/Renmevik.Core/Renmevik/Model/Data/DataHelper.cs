/*
 * Writes a value into a data source only when that source accepts writes through IDataSetValue.
 * Any other source, including null, is left as it is and no error is raised.
 */
namespace Renmevik.Model.Data
{
	using Renmevik.Common;
	using Renmevik.Math;

	/// <summary>
	/// Helper class to set data.
	/// </summary>
	public static class DataHelper
	{
		/// <summary>
		/// The same for any value type; it also serves as data.SetValue(t, value) on an IData&lt;T&gt;.
		/// </summary>
		public static void SetValue<T>(this IData<T> data, DataTime t, T value)
		{
			// The type test guards the cast, so a source that cannot be written ignores the call
			// instead of throwing.
			if (data is IDataSetValue<T>)
			{
				(data as IDataSetValue<T>).SetValue(t, value);
			}
		}

		/// <summary>
		/// The typed overloads behave like the generic method. They are plain static methods, not
		/// extensions, so they are called as DataHelper.SetValue(data, t, value).
		/// </summary>
		public static void SetValue(IData<double> data, DataTime t, double value)
		{
			if (data is IDataSetValue<double>)
			{	
				(data as IDataSetValue<double>).SetValue(t, value);
			}
		}

		public static void SetValue(IData<Vector2> data, DataTime t, Vector2 value)
		{
			if (data is IDataSetValue<Vector2>)
			{
				(data as IDataSetValue<Vector2>).SetValue(t, value);
			}
		}

		public static void SetValue(IData<Vector3> data, DataTime t, Vector3 value)
		{
			if (data is IDataSetValue<Vector3>)
			{	
				(data as IDataSetValue<Vector3>).SetValue(t, value);
			}
		}

		public static void SetValue(IData<Rect2> data, DataTime t, Rect2 value)
		{
			if (data is IDataSetValue<Rect2>)
			{	
				(data as IDataSetValue<Rect2>).SetValue(t, value);
			}
		}

		public static void SetValue(IData<Matrix3> data, DataTime t, Matrix3 value)
		{
			if (data is IDataSetValue<Matrix3>)
			{	
				(data as IDataSetValue<Matrix3>).SetValue(t, value);
			}
		}

		public static void SetValue(IData<string> data, DataTime t, string value)
		{
			if (data is IDataSetValue<string>)
			{	
				(data as IDataSetValue<string>).SetValue(t, value);
			}
		}
	}
}
