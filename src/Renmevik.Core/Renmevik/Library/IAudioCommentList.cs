using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Renmevik.Library
{
    /// <summary>
    /// The audio comments of a document, scene, segment or marker.
    /// </summary>
    public interface IAudioCommentList : IList<IAudioComment>, INotifyPropertyChanged, INotifyCollectionChanged
    {
    }
}
