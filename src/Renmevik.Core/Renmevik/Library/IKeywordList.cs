using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Renmevik.Library
{
    /// <summary>
    /// Implements a type-safe list of strings which serves as basis for holding
    /// keywords in a simple implementation (KeywordList)
    /// or keyword lists in a more advanced situation (KeywordListList).
    /// </summary>
    public interface IKeywordList : IList<string>, INotifyCollectionChanged, INotifyPropertyChanged, IEquatable<IKeywordList>, IComparable, IFormattable
    {
        /// <summary>
        /// Fully clone the list: the list is copied as well as all strings it contains and the value of LocCommonPartOfFlagName.
        /// </summary>
        /// <returns>
        /// A new instance of KeywordList.
        /// </returns>
        IKeywordList DeepClone();
        
        /// <summary>
        /// Copy all we have to in target
        /// </summary>
        /// <param name="target">
        /// A <see cref="IKeywordList"/>: target keyword list
        /// </param>
        void DeepCopyTo(IKeywordList target);
        
        /// <summary>
        /// Convenience method to read first element
        /// Returns "" if no such element exists
        /// </summary>        
        string First { get; }

        /// <summary>
        /// Convenience  method to read second element
        /// Returns "" if no such element exists
        /// </summary>
        string Second { get; }

        /// <summary>
        /// Determine if basic keyword list is prefixed by another (or many?) keyword list
        /// </summary>
        /// <param name="prefix">list of prefixes to use when testing given prefix</param>                
        /// <returns>a boolean - true if starts with prefix, false if not</returns>
        bool StartsWith(IList<string> prefix); 
        
        /// <summary>
        /// Determine if basic keyword list is endfixed (can be composed of more than one token) by a certain
        /// specified keyword list.
        /// </summary>
        /// <param name="suffix">list of suffixes to test against given endfix</param>                
        /// <returns>a boolean - true if ends with suffix, false if it does not</returns>                
        bool EndsWith(IList<string> suffix);                        
        
        /// <summary>
        /// Create a keyword list from a bare list of strings, and make a copy of all strings to keep:
        /// </summary>
        /// <param name="stringList">string collection to store in list and to copy</param>
        void CreateFromStringList(IEnumerable<string> stringList);
    }
}
