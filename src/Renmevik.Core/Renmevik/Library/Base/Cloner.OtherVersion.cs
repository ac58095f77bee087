/*
 * Copies single items, arrays and lists. The deep variants clone each element through its own
 * IDeepCloneable.DeepClone, and the shallow variants copy only the element references into a new
 * container. A null input gives null, or default for a single item, and element order is kept.
 */
using System.Collections.Generic;

namespace Renmevik.Library.Base
{
	public class Cloner
	{
		// This object cloner uses IDeepCloneable
		public static T DeepClone<T>(T item) where T : IDeepCloneable
		{
			if (item == null)
			{
				return default(T);
			}
			return (T)item.DeepClone();
		}

		public static T[] DeepCloneArray<T>(T[] array) where T : IDeepCloneable
		{
			if (array == null)
			{
				return null;
			}
			T[] result = new T[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				// A null element goes through DeepClone and comes back as default, so null slots
				// stay null in the copy.
				T item = Cloner.DeepClone(array[i]);
				result[i] = item;
			}
			return result;
		}

		public static List<T> DeepCloneList<T>(List<T> list) where T : IDeepCloneable
		{
			if (list == null)
			{
				return null;
			}
			List<T> result = new List<T>();
			foreach (T current in list)
			{
				T item = Cloner.DeepClone(current);
				result.Add(item);
			}
			return result;
		}

		public static T[] ShallowCloneArray<T>(T[] array)
		{
			if (array == null)
			{
				return null;
			}
			T[] result = new T[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				result[i] = array[i];
			}
			return result;
		}

		public static List<T> ShallowCloneList<T>(List<T> list)
		{
			if (list == null)
			{
				return null;
			}
			List<T> result = new List<T>();
			foreach (T current in list)
			{
				result.Add(current);
			}
			return result;
		}
	}
}
