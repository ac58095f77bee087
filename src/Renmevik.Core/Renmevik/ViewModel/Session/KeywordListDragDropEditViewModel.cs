/*
 * Keeps an editable working copy of a keyword list: assigning KeywordList deep-copies it into
 * KeywordViewModelList, the add and remove commands change only that copy, and SaveEditedContent
 * deep-copies the copy back into the original. Keywords to add arrive either as a command
 * parameter or from typed text, which is mirrored into the one-element ManualKeyword. Both
 * commands need IsExpanded, so every setter that changes their outcome re-raises
 * CanExecuteChanged. The dirty flag is set by edits and cleared by assigning a list or saving.
 */
namespace Renmevik.ViewModel.Session
{
	using System;
	using System.Collections.Generic;

	using Renmevik.Library.Base;
	using Renmevik.ViewModel;

	using System.Windows.Input;

	public class KeywordListDragDropEditViewModel : ViewModelBase, IKeywordListDragDropEditViewModel, IExpandable
	{
		#region Ctor

		public KeywordListDragDropEditViewModel()
		{
			// m_manualKeyword must exist before any text is set, because the ManualKeywordText
			// setter clears it.
			m_manualKeywordText = string.Empty;
			m_manualKeyword = new Keyword();

			// Binds the shared PresenterCommands add and remove commands to this instance's
			// handlers.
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
				// Adding and removing both require IsExpanded, so the command state has to be
				// re-queried when it changes.
				RaiseCanExecuteChanged(AddKeywordCommand);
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
				// The field is set before the working copy is rebuilt, because
				// UpdateKeywordViewModelList reads it; a new list always starts clean.
				m_keywordList = value;
				IsDirty = false;

				UpdateKeywordViewModelList();

				RaisePropertyChanged("KeywordList");
				RaisePropertyChanged("KeywordViewModelList");
				RaiseCanExecuteChanged(AddKeywordCommand);
				RaiseCanExecuteChanged(RemoveKeywordCommand);
				RaiseCanExecuteChanged(Renmevik.ViewModel.PresenterCommands.FilterKeywordCommand);
			}
		}
		private KeywordList m_keywordList;

		/// <summary>
		/// Allows access to the list of keywords being edited
		/// </summary>
		public KeywordList KeywordViewModelList
		{
			get
			{
				return m_keywordViewModelList;
			}
		}
		/// <summary>
		/// This instance is cleared and refilled but never replaced, so anything bound to
		/// KeywordViewModelList keeps seeing the same list.
		/// </summary>
		private KeywordList m_keywordViewModelList = new KeywordList();

		public bool IsDirty
		{
			get
			{
				// With no list assigned, the stored flag is ignored and the list reports clean.
				if (m_keywordList == null)
					return false;
				return m_isDirty;
			}
			private set
			{
				m_isDirty = value;
				RaisePropertyChanged("IsDirty");
			}
		}
		private bool m_isDirty;

		public bool IsDropTargetVisible
		{
			get
			{
				return m_isDropTargetVisible;
			}
			set
			{
				m_isDropTargetVisible = value;
				RaisePropertyChanged("IsDropTargetVisible");
				// Both derived visibility properties read this flag and CanDefineKeywords, so both
				// setters notify them.
				RaisePropertyChanged("IsDropTargetOrAddKeywordLinkVisible");
				RaisePropertyChanged("IsManualKeywordTextBoxVisible");
			}
		}
		private bool m_isDropTargetVisible;

		public bool CanDefineKeywords
		{
			get
			{
				return m_canDefineKeywords;
			}
			set
			{
				m_canDefineKeywords = value;
				RaisePropertyChanged("CanDefineKeywords");
				RaisePropertyChanged("IsDropTargetOrAddKeywordLinkVisible");
				RaisePropertyChanged("IsManualKeywordTextBoxVisible");
			}
		}
		private bool m_canDefineKeywords;

		public bool IsDropTargetOrAddKeywordLinkVisible
		{
			get
			{
				// This is exactly the negation of IsManualKeywordTextBoxVisible, so only one of
				// the two is shown; for example, CanDefineKeywords true with the drop target
				// hidden shows the text box and hides this.
				return IsDropTargetVisible || !CanDefineKeywords;
			}
		}

		public bool IsManualKeywordTextBoxVisible
		{
			get
			{
				return (!IsDropTargetVisible && CanDefineKeywords);
			}
		}

		/// <summary>
		/// The keyword created manually.
		/// </summary>
		public Keyword ManualKeyword
		{
			get
			{
				return m_manualKeyword;
			}
		}

		/// <summary>
		/// The manual keyword text.
		/// </summary>
		public string ManualKeywordText
		{
			get
			{
				return m_manualKeywordText;
			}
			set
			{
				m_manualKeywordText = value;
				// Null or empty text leaves ManualKeyword with no elements, which CanAddKeyword
				// rejects because it needs Count > 0.
				m_manualKeyword.Clear();
				if (!string.IsNullOrEmpty(m_manualKeywordText))
					m_manualKeyword.Add(m_manualKeywordText);

				RaisePropertyChanged("ManualKeywordText");
				RaisePropertyChanged("ManualKeyword");
				RaisePropertyChanged("HasManualKeywordTextHint");
				RaiseCanExecuteChanged(AddKeywordCommand);
			}
		}
		private string m_manualKeywordText;
		private Keyword m_manualKeyword;

		public bool HasManualKeywordTextHint
		{
			get
			{
				// The hint shows only while the box is unfocused and has no text.
				return !IsManualKeywordTextBoxFocused && string.IsNullOrEmpty(ManualKeywordText);
			}

		}

		public bool IsManualKeywordTextBoxFocused
		{
			get
			{
				return m_isManualKeywordTextBoxFocused;
			}
			set
			{
				m_isManualKeywordTextBoxFocused = value;
				RaisePropertyChanged("HasManualKeywordTextHint");
			}
		}
		private bool m_isManualKeywordTextBoxFocused;

		/// <summary>
		/// Applies changes to the keyword list
		/// </summary>
		public void SaveEditedContent()
		{
			m_keywordViewModelList.DeepCopyTo(m_keywordList);
			// Cleared after the copy-back, since the original now matches the working copy.
			IsDirty = false;
		}

		#region Command bindings

		public ICommand AddKeywordCommand
		{
			get { return Renmevik.ViewModel.PresenterCommands.AddKeywordCommand; }
		}

		private void AddKeyword_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			// A parameter that is not a Keyword becomes null, and CanAddKeyword then refuses it.
			AddKeyword(e.Parameter as Keyword);
			e.Handled = true;
		}

		private void AddKeyword_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanAddKeyword(e.Parameter as Keyword);
		}

		public void AddKeyword(Keyword keyword)
		{
			if (CanAddKeyword(keyword))
			{
				// A copy is added, not the argument itself; if the argument is ManualKeyword, the
				// next line would clear it and empty the added entry.
				Keyword keywordToAdd = new Keyword();
				keyword.DeepCopyTo(keywordToAdd);
				m_keywordViewModelList.Add(keywordToAdd);
				// Resetting the text also re-raises the add command state.
				ManualKeywordText = String.Empty;
				IsDirty = true;
				FocusProperty = "LastKeyword";
			}
		}

		public bool CanAddKeyword(Keyword keyword)
		{
			// Duplicates are judged by value, so a new keyword with the same elements as an entry
			// already in the list is refused.
			return IsExpanded && (keyword != null) && (keyword.Count > 0) && !m_keywordViewModelList.ContainsSameValue(keyword);
		}

		public ICommand RemoveKeywordCommand
		{
			get { return Renmevik.ViewModel.PresenterCommands.RemoveKeywordCommand; }
		}

		private void RemoveKeyword_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			RemoveKeyword(e.Parameter as Keyword);
			e.Handled = true;
		}

		private void RemoveKeyword_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanRemoveKeyword(e.Parameter as Keyword);
		}

		public void RemoveKeyword(Keyword keyword)
		{
			m_keywordViewModelList.Remove(keyword);
			IsDirty = true;
			// Removing an entry can make a keyword that was refused as a duplicate addable again.
			RaiseCanExecuteChanged(AddKeywordCommand);
		}

		public bool CanRemoveKeyword(Keyword keyword)
		{
			// Only expansion matters; the keyword argument is not checked.
			return IsExpanded;
		}

		#endregion


		#region Bind commands

		private void InitCommandBindings()
		{
			AddLocalCommandBinding(PresenterCommands.AddKeywordCommand, AddKeyword_Execute, AddKeyword_CanExecute);
			AddLocalCommandBinding(PresenterCommands.RemoveKeywordCommand, RemoveKeyword_Execute, RemoveKeyword_CanExecute);
		}

		#endregion

		#region Private methods and attributes

		// Utility method for construction
		private void UpdateKeywordViewModelList()
		{
			// With no list assigned, the working copy is left empty.
			m_keywordViewModelList.Clear();
			if (m_keywordList != null)
			{
				m_keywordList.DeepCopyTo(m_keywordViewModelList);
			}
		}

		#endregion
	}
}
