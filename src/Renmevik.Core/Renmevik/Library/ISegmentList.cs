using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Renmevik.Library
{
    /// <summary>
    /// The segments of a document.
    /// </summary>
    public interface ISegmentList : IList<ISegment>, INotifyPropertyChanged, INotifyCollectionChanged
    {
    }
}
