/*
 * Extends the session location manager with change notification. It redeclares the current-channel
 * and current-collection getters with new, so callers get presenter-level item types.
 */
using System.ComponentModel;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{
    public interface ILocationManager : Renmevik.Model.Session.ILocationManager, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// GetCurrentChannel
        /// </summary>
        /// <returns></returns>
        new IPresenterItemChannel GetCurrentChannel();

        /// <summary>
        /// GetCurrentCollection
        /// </summary>
        /// <returns></returns>
        new IPresenterItemCollection GetCurrentCollection();
    }
}
