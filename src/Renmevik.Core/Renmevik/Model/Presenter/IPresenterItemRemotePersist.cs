/*
 * Declares a single call that puts an item into edit mode.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    public interface IPresenterItemRemotePersist
    {
        void EnterEditMode();
    }
}
