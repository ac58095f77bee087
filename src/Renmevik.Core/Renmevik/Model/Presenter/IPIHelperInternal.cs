/*
 * Declares one lookup that resolves a content reference against a given presenter item.
 */
using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    public interface IPIHelperInternal
    {
        IPresenterItem FindPresenterItem(DCPReference contentReference, IPresenterItem item);
    }
}
