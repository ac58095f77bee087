using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Renmevik.Library
{
    /// <summary>
    /// The media of a document.
    /// </summary>
    public interface IMediaList : IList<IMedia>, INotifyPropertyChanged, INotifyCollectionChanged
    {
    }
}
