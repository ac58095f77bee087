using System;
using System.Collections.Generic;

namespace Renmevik.Library.Base
{
  /// <summary>
  /// Tentative to clean the overall deep cloning mechanism used through all DLLs
  /// </summary>
  public class Cloner
  {
    /// <summary>
    /// This method can be used for classes that declare an explicit manipulation without knowing perfectly their type.
    /// </summary>
    /// <typeparam name="T">Cloneable class</typeparam>
    /// <param name="item">Instance of the cloneable class</param>
    /// <returns>Deep clone</returns>
    public static T DeepClone<T>(T item) where T: IDeepCloneable
    {
      if (item==null)
      {
        // A null item yields null rather than throwing.
        return default(T);
      }
      // The cast assumes DeepClone returns an instance of T; any other type throws
      // InvalidCastException.
      return (T)item.DeepClone();
    }
    
    /// <summary>
    /// Assumes the array is an array of IDeepCloneable and creates a clone.  
    /// </summary>
    /// <typeparam name="T">Cloneable class</typeparam>
    /// <param name="array">Array of clonable elements</param>
    /// <returns>Deep clone of the array</returns>
    public static T[] DeepCloneArray<T>(T[] array) where T: IDeepCloneable
    {
      if (array==null) return null;
      T[] clonedArray= new T[array.Length];
      for (int i=0;i<array.Length;i++)
      {
        // Null entries stay null in the copy, and the length is kept.
        T clone= Cloner.DeepClone<T>(array[i]);
        clonedArray[i]=clone;
      }
      return clonedArray;
    }

    public static List<T> DeepCloneList<T>(List<T> list) where T: IDeepCloneable
    {
      if (list==null) return null;

      List<T> clonedList= new List<T>();
      foreach(T element in list)
      {
        T clone= Cloner.DeepClone<T>(element);
        clonedList.Add(clone);
      }
      return clonedList;
    }

    public static T[] ShallowCloneArray<T>(T[] array)
    {
      if (array==null) return null;
      T[] clonedArray= new T[array.Length];
      for (int i=0;i<array.Length;i++)
      {
        // The elements are not cloned, so reference-type entries are shared with the source array.
        clonedArray[i]=array[i];
      }
      return clonedArray;
    }
    public static List<T> ShallowCloneList<T>(List<T> list)
    {
      if (list==null) return null;

      List<T> clonedList= new List<T>();
      foreach(T element in list)
      {
        T clone= element; // shallow copy
        clonedList.Add(clone);
      }
      return clonedList;
    }

    public static void ShallowCloneList<L1,L2,T>(L1 fromList, ref L2 toList) where L1: ICollection<T> where L2: ICollection<T>, new()
    {
      // A null source makes the target null rather than an empty collection.
      if (fromList==null) 
      {
        toList= default(L2);
        return ;
      }

      // The target is always a new collection; the one passed in is replaced and left unchanged.
      toList= new L2();
      foreach(T element in fromList)
      {
        toList.Add(element);
      }
    }
  }
}
