using Renmevik.Common;
using Renmevik.Library;
using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// PresenterItemExtension ( Extension for the MVVM terminology )
    /// </summary>
    public interface IPresenterItemExtensionFactory
    {
        /// <summary>
        /// Creates an extension that will attach itself onto the preenteritem
        /// </summary>
        /// <param name="presenterItem">the item you would like an extension for</param>
        /// <returns></returns>
        IAggregatedObject CreateExtension( IPresenterItem presenterItem );
    }
}
