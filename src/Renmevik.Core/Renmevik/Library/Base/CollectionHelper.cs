/*
 * Searches any IList<T> by predicate in a straight pass, in enumeration order; a null list throws
 * as soon as foreach starts.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Library.Base
{
	public class CollectionHelper
	{
		public static T Find<T>(IList<T> list, Predicate<T> pred)
		{
			foreach (T current in list)
			{
				if (pred(current))
				{
					return current;
				}
			}
			// With no match the default of T is returned, which looks the same as finding a
			// matching element that is itself default.
			return default(T);
		}

		public static List<T> FindAll<T>(IList<T> list, Predicate<T> pred)
		{
			List<T> found = new List<T>();
			foreach (T current in list)
			{
				if (pred(current))
				{
					found.Add(current);
				}
			}
			return found;
		}

		public static int FindIndex<T>(IList<T> list, Predicate<T> pred)
		{
			int index = 0;
			foreach (T current in list)
			{
				if (pred(current))
				{
					return index;
				}
				index++;
			}
			return -1;
		}

		public static bool Exists<T>(IList<T> list, Predicate<T> pred)
		{
			foreach (T current in list)
			{
				if (pred(current))
				{
					return true;
				}
			}
			return false;
		}
	}
}
