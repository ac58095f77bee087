using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Renmevik.Library
{
    /// <summary>
    /// The markers of a segment.
    /// </summary>
    public interface IMarkerList : IList<IMarker>, INotifyPropertyChanged, INotifyCollectionChanged
    {
    }
}
