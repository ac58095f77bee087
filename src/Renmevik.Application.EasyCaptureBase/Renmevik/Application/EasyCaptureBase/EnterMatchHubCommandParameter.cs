/*
 * Bundles the presenter item to enter with the lister view model it came from into one command
 * parameter; both values are set only by the constructor and are read-only outside this class.
 */
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Application.EasyCaptureBase
{
    public class EnterMatchHubCommandParameter
    {
        public EnterMatchHubCommandParameter(IPresenterItem presenterItem, IPresenterItemListerViewModel presenterItemListerViewModel)
        {
            PresenterItem = presenterItem;
            PresenterItemListerViewModel = presenterItemListerViewModel;
        }

        public IPresenterItem PresenterItem { get; private set; }
        public IPresenterItemListerViewModel PresenterItemListerViewModel { get; private set; }
    }
}
