/*
 * Declares a storyboard editor bound to a match container. It is opened from a container or loaded
 * from a file, and edited by adding, removing and moving items by index and by adding or removing
 * stillshots. It is then saved to a file. CanActivate sits beside Activate as its guard.
 */
namespace Renmevik.ViewModel.Tagger
{
	public interface IStoryboardViewModel
	{
		Renmevik.Model.Presenter.IPresenterItemMatch Container
		{
			get;
		}
		Renmevik.Model.Presenter.IStoryboard Storyboard
		{
			get;
		}
		void Activate(bool activate);
		bool CanActivate
		{
			get;
		}
		void OpenDocument(Renmevik.Model.Presenter.IPresenterItemMatch container);
		void LoadDocument(string filename);
		void SaveDocument(string filename);
		void ClearDocument();
		void AddStoryboardItem(Renmevik.Model.Presenter.IPresenterItem presenterItem);
		void RemoveStoryboardItem(int index);
		void MoveStoryboardItem(int oldIndex, int newIndex);
		void AddStillshot(long composerPosition);
		void RemoveStillshot(Renmevik.Model.Presenter.IPresenterItemSector sector);
	}
}
