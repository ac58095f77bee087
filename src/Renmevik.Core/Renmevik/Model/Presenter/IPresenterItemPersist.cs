/*
 * Declares saving of selected properties, passed as one combined PresenterItemPropertyEnum value,
 * optionally with a fast-update hint.
 */
namespace Renmevik.Model.Presenter
{
    public interface IPresenterItemPersist
    {
        void UpdateDB( PresenterItemPropertyEnum presenterItemPropertyEnumCombination );
        
        void UpdateDB( PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint );
    }
}
