using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Renmevik.Library
{
    /// <summary>
    /// This is the main List which should contain keyword lists rather than keywords directly.
    /// When saving lists in database, the database and the program will take as much care as possible
    /// not to allow printing fields which are more than FieldLength long.
    /// </summary>
    public interface IKeywordListList : IList<IKeywordList>, System.Collections.ICollection, INotifyCollectionChanged, INotifyPropertyChanged
    {        
        /// <summary>
        /// Sorts the keyword lists
        /// </summary>        
        void Sort();                
    }
}
