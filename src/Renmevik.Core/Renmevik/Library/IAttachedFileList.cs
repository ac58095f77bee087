using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Renmevik.Library
{
    /// <summary>
    /// The files attached to a document.
    /// </summary>
    public interface IAttachedFileList : IList<IAttachedFile>, INotifyPropertyChanged, INotifyCollectionChanged
    {
    }
}
