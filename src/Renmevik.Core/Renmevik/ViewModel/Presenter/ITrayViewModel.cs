/*
 * Contract for a tray of presenter items, held both as a flat list and as scene groups. Items are
 * added or removed by content reference, and can also be removed by item. Every add and remove
 * method takes a flag saying whether segments go along, and each has a Can check.
 */
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Renmevik.ViewModel.Presenter
{
	public interface ITrayViewModel : INotifyPropertyChanged, IServiceViewModel, IFreezableViewModel
	{
		ICommand AddPresenterItemCommand { get; }
		ICommand RemovePresenterItemCommand { get; }

		ObservableCollection<ITraySceneSegmentListViewModel> TraySceneList { get; }
		ObservableCollection<IPresenterItem> PresenterItemList { get; }

		void AddPresenterItem(DCPReference contentReference, bool withSegments);
		bool CanAddPresenterItem(DCPReference contentReference, bool withSegments);

		bool CanRemovePresenterItem(DCPReference contentReference, bool withSegments);
		void RemovePresenterItem(DCPReference contentReference, bool withSegments);
		bool CanRemovePresenterItem(IPresenterItem presenterItem, bool withSegments);
		void RemovePresenterItem(IPresenterItem presenterItem, bool withSegments);
	}
}
