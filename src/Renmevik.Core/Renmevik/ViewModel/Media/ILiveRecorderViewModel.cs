/*
 * Extends the live media view model contract with a settable destination collection value and the
 * current library match.
 */
namespace Renmevik.ViewModel.Media
{
    public interface ILiveRecorderViewModel : System.IDisposable, System.ComponentModel.INotifyPropertyChanged, ILiveMediaViewModel
    {
        long DestinationCollection { get; set; }

        Renmevik.Model.Presenter.IPresenterItemMatch CurrentLibraryDocument { get; }
    }
}
