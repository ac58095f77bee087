/*
 * Contract for editing matches: removing from a collection, deleting from the pool, promoting and
 * unpromoting, each with a command and a Can check, plus Show flags for the tools.
 */
using Renmevik.Model.Presenter;
using System.Collections.Generic;
using System.Windows.Input;

namespace Renmevik.ViewModel.Presenter
{
	public interface IPresenterItemMatchEditionViewModel
	{
		ICommand DeleteFromPoolCommand { get; }
		ICommand RemoveFromCollectionCommand { get; }
		ICommand PromoteCommand { get; }
		ICommand UnpromoteCommand { get; }

		bool CanRemoveFromCollection { get; }
		bool CanPromote { get; }
		bool CanUnpromote { get; }
		bool ShowPromoteTool { get; }
		bool ShowDeleteFromPoolTool { get; }
		bool ShowRemoveFromCollectionTool { get; }

		void RemoveFromCollection();

		void DeleteFromPool();
		/// <summary>
		/// Deletes several matches in one call; CanDeleteFromPool has the same two forms.
		/// </summary>
		void DeleteFromPool(List<IPresenterItemMatch> presenterItemMatchList);

		bool CanDeleteFromPool();
		bool CanDeleteFromPool(List<IPresenterItemMatch> presenterItemMatchList);

		void Promote();
		void Unpromote();
	}
}
