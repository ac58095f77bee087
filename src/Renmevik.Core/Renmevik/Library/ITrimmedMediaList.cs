using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Renmevik.Library
{
    /// <summary>
    /// The trimmed media of a device track.
    /// </summary>
    public interface ITrimmedMediaList : IList<ITrimmedMedia>, INotifyPropertyChanged, INotifyCollectionChanged
    {
    }
}
