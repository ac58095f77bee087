/*
 * Edits a keyword list through one KeywordManualEditViewModel child per keyword. Each child wraps
 * the same Keyword instance that the original list holds. SaveEditedContent has each child write
 * its edits into that keyword, then rebuilds the original list from the keywords that are not
 * empty. The parent listens to every child's PropertyChanged so that a child's IsDirty change is
 * reported as its own IsDirty. The handler is attached whenever a child is created and detached
 * whenever a child is removed or the children are rebuilt. The commands are gated by IsExpanded,
 * and adding an empty row also needs an assigned list.
 */
namespace Renmevik.ViewModel.Session
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Windows.Input;

	using Renmevik.Common;
	using Renmevik.Library.Base;
	using Renmevik.ViewModel;

	public class KeywordListManualEditViewModel : ViewModelBase, IKeywordListManualEditViewModel, IExpandable
	{
		#region Ctor

		public KeywordListManualEditViewModel()
		{
			// Binds the three shared PresenterCommands to this instance's handlers.
			InitCommandBindings();
		}


		#endregion

		public bool IsExpanded
		{
			get
			{
				return m_isExpanded;
			}
			set
			{
				m_isExpanded = value;
				RaisePropertyChanged("IsExpanded");
				RaiseCanExecuteChanged(AddKeywordCommand);
				RaiseCanExecuteChanged(AddEmptyKeywordCommand);
				RaiseCanExecuteChanged(RemoveKeywordCommand);
			}
		}
		private bool m_isExpanded;

		/// <summary>
		/// Allows access to the original keyword list
		/// </summary>
		public KeywordList KeywordList
		{
			get
			{
				return m_keywordList;
			}
			set
			{
				m_keywordList = value;
				IsDirty = false;

				// Runs after the field is set, because the rebuild reads m_keywordList.
				UpdateKeywordViewModelList();

				RaisePropertyChanged("KeywordList");
				RaisePropertyChanged("KeywordViewModelList");
				RaiseCanExecuteChanged(AddKeywordCommand);
				RaiseCanExecuteChanged(AddEmptyKeywordCommand);
				RaiseCanExecuteChanged(RemoveKeywordCommand);
			}
		}
		private KeywordList m_keywordList;

		/// <summary>
		/// Allows access to the list of keyword ViewModels being edited
		/// </summary>
		public ObservableCollection<IKeywordManualEditViewModel> KeywordViewModelList
		{
			get
			{
				return m_keywordViewModelList;
			}
		}
		/// <summary>
		/// Cleared and refilled but never replaced, so bindings stay attached to the same
		/// collection.
		/// </summary>
		private ObservableCollection<IKeywordManualEditViewModel> m_keywordViewModelList = new ObservableCollection<IKeywordManualEditViewModel>();

		public bool IsDirty
		{
			get
			{
				if (m_keywordList == null)
					return false;
				// Dirty means either this list changed (an add or remove) or any child has unsaved
				// edits; for example, if only one child's Head was edited, this still returns
				// true.
				if (m_isDirty)
					return true;

				foreach (IKeywordManualEditViewModel keywordViewModel in m_keywordViewModelList)
				{
					if (keywordViewModel.IsDirty)
						return true;
				}

				return false;
			}
			private set
			{
				m_isDirty = value;
				RaisePropertyChanged("IsDirty");
			}
		}
		private bool m_isDirty;

		/// <summary>
		/// Applies changes to the keyword list
		/// </summary>
		public void SaveEditedContent()
		{
			// The children's Keyword objects survive this Clear and are added back after they
			// save.
			m_keywordList.Clear();
			foreach (IKeywordManualEditViewModel keywordViewModel in m_keywordViewModelList)
			{
				keywordViewModel.SaveEditedContent();
				Keyword keyword = keywordViewModel.Keyword;
				// A keyword left with no elements, because its head and tail are both empty, is
				// dropped; for example, three children with one blanked produce two keywords.
				if (keyword.Count > 0)
					m_keywordList.Add(keyword);
			}

			// When a keyword was dropped, the children are rebuilt so the blank row disappears; in
			// the example above, 2 < 3 triggers the rebuild.
			if (m_keywordList.Count < m_keywordViewModelList.Count)
				UpdateKeywordViewModelList();

			IsDirty = false;
		}

		#region Command bindings

		public ICommand AddEmptyKeywordCommand =>
			PresenterCommands.AddEmptyKeywordCommand;

		private void AddEmptyKeyword_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			AddEmptyKeyword();
			e.Handled = true;
		}

		private void AddEmptyKeyword_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanAddEmptyKeyword;
		}

		public void AddEmptyKeyword()
		{
			// The new empty keyword is not in the original list until saved, and it is dropped
			// then if it is still empty.
			KeywordManualEditViewModel keywordViewModel = new KeywordManualEditViewModel(new Keyword());
			keywordViewModel.PropertyChanged += keywordViewModel_PropertyChanged;
			m_keywordViewModelList.Add(keywordViewModel);
			IsDirty = true;
			FocusProperty = "LastKeyword";
		}

		public bool CanAddEmptyKeyword => IsExpanded && m_keywordList != null;

		public ICommand AddKeywordCommand =>
			PresenterCommands.AddKeywordCommand;

		private void AddKeyword_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			AddKeyword(sender as Keyword);
			e.Handled = true;
		}

		private void AddKeyword_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanAddKeyword(sender as Keyword);
		}

		public void AddKeyword(Keyword keyword)
		{
			// Only marks the list dirty; the keyword argument is not used.
			IsDirty = true;
		}

		public bool CanAddKeyword(Keyword keyword)
		{
			return IsExpanded;
		}

		public ICommand RemoveKeywordCommand =>
			PresenterCommands.RemoveKeywordCommand;

		private void RemoveKeyword_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			RemoveKeyword(e.Parameter as IKeywordManualEditViewModel);
			e.Handled = true;
		}

		private void RemoveKeyword_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanRemoveKeyword(e.Parameter as IKeywordManualEditViewModel);
		}

		public void RemoveKeyword(IKeywordManualEditViewModel keywordViewModel)
		{
			// The handler is detached before removal so the removed child no longer raises this
			// list's IsDirty.
			keywordViewModel.PropertyChanged -= keywordViewModel_PropertyChanged;
			m_keywordViewModelList.Remove(keywordViewModel);
			IsDirty = true;
		}

		public bool CanRemoveKeyword(IKeywordManualEditViewModel keywordViewModel)
		{
			return IsExpanded;
		}

		#endregion

		#region Command bindings

		private void InitCommandBindings()
		{
			AddLocalCommandBinding(PresenterCommands.AddEmptyKeywordCommand, AddEmptyKeyword_Execute, AddEmptyKeyword_CanExecute);
			AddLocalCommandBinding(PresenterCommands.AddKeywordCommand, AddKeyword_Execute, AddKeyword_CanExecute);
			AddLocalCommandBinding(PresenterCommands.RemoveKeywordCommand, RemoveKeyword_Execute, RemoveKeyword_CanExecute);
		}

		#endregion

		#region Private methods and attributes

		// Utility method for construction
		private void UpdateKeywordViewModelList()
		{
			// Handlers are detached from the old children before they are discarded.
			foreach (IKeywordManualEditViewModel keywordViewModel in m_keywordViewModelList)
				keywordViewModel.PropertyChanged -= keywordViewModel_PropertyChanged;

			m_keywordViewModelList.Clear();
			if (m_keywordList != null)
			{
				foreach (Keyword keyword in m_keywordList)
				{
					// The child edits the very keyword from the original list, so saving the child
					// changes that entry in place.
					var keywordViewModel = new KeywordManualEditViewModel(keyword);
					keywordViewModel.PropertyChanged += keywordViewModel_PropertyChanged;
					m_keywordViewModelList.Add(keywordViewModel);
				}
			}
		}

		private void keywordViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only IsDirty changes from children are forwarded; other child property changes are
			// ignored.
			if (BindableObject.IsProperty(sender, e, "IsDirty"))
				RaisePropertyChanged("IsDirty");
		}
		#endregion
	}
}
