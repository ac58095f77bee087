using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Renmevik.Library
{
    /// <summary>
    /// The scenes of a document.
    /// </summary>
    public interface ISceneList : IList<IScene>, INotifyPropertyChanged, INotifyCollectionChanged
    {
    }
}
