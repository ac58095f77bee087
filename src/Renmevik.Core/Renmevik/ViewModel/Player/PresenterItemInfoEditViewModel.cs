/*
 * Edits a presenter item's name, description and keyword list in local buffers on top of the
 * display view model, and writes them back to the item only when SaveEditedContent runs. Setting
 * PresenterItem copies the item's values into the buffers and hands its keyword list to the
 * drag-drop keyword editor. The sub editors, the item and its keyword list report back through
 * event handlers that refresh visibility flags and command states. IsDirty compares the buffers
 * with the item, SaveEditedContent pushes them back and reports which properties it wrote, and
 * DiscardEditedContent reloads them. A hyperlink editor works on the Description buffer and its
 * current selection.
 */
using System;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;

using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// View model that gathers the PresenterItemInfoViewModel features with the presenter item manipulation features.
	/// Manipulate a presenter item.
	/// </summary>
	public class PresenterItemInfoEditViewModel : PresenterItemInfoViewModel
		, IPresenterItemInfoEditViewModel
	{
		#region Constructors
		public PresenterItemInfoEditViewModel(IPresenterContext presenterContext, ISettingsManager settingsManager)
			: base(presenterContext, settingsManager)
		{
			// Recomputes IsFrozen whenever the combined freeze context changes.
			PresenterContext.FreezeManager.FreezeContextChanged += PresenterContext_FreezeContextChanged;

			// The sub view models are created once here and kept for the life of this instance, so
			// their event handlers are attached only once.
			m_keywordListManualEditViewModel = new KeywordListManualEditViewModel();
			m_keywordListDragDropEditViewModel = new KeywordListDragDropEditViewModel();
			m_hyperlinkEditorViewModel = new HyperlinkEditorViewModel();

			m_keywordListManualEditViewModel.PropertyChanged += m_keywordListManualEditViewModel_PropertyChanged;
			m_keywordListDragDropEditViewModel.PropertyChanged += m_keywordListDragDropEditViewModel_PropertyChanged;

			// Watches the drag-drop editor's keyword collection so the first keyword added to an
			// unnamed item can become its name.
			m_keywordListDragDropEditViewModel.KeywordViewModelList.CollectionChanged += KeywordViewModelList_CollectionChanged;

			m_hyperlinkEditorViewModel.HyperlinkSaved += m_hyperlinkEditorViewModel_HyperlinkSaved;
			m_hyperlinkEditorViewModel.HyperlinkDiscarded += m_hyperlinkEditorViewModel_HyperlinkDiscarded;
			// Keyword renames reported by the keyword managers are mirrored into the drag-drop
			// editor's list.
			this.PresenterContext.KeywordManagerHolder.KeywordUpdated += KeywordManagerHolder_KeywordUpdated;

			InitCommandBindings();
		}
		#endregion

		#region Public Properties
		public override bool IsExpanded
		{
			get { return base.IsExpanded; }
			set
			{
				base.IsExpanded = value;
				// Expansion is pushed to both keyword editors so they follow this panel.
				m_keywordListManualEditViewModel.IsExpanded = value;
				m_keywordListDragDropEditViewModel.IsExpanded = value;

				// Set the focus at creation since it is when it's expanded
				if (value)
				{
					// Expanding moves input focus to the Name field.
					FocusProperty = "Name";
				}
				RaiseCanExecuteChanged(PresenterCommands.TogglePromoteMatchCommand);
			}
		}
		#endregion

		#region IPresenterItemInfoEditViewModel implementation
		#region Business Logic
		public override IPresenterItem PresenterItem
		{
			get { return base.PresenterItem; }
			set
			{
				// Unregister from the previous item notifications
				if (m_presenterItem != null)
				{
					// Detached before base.PresenterItem replaces m_presenterItem; done
					// afterwards, it would detach from the new item and leave the old one still
					// calling in.
					m_presenterItem.PropertyChanged -= m_presenterItem_PropertyChanged;
				}
				// Any hyperlink edit in progress works on the old item's description, so it is
				// closed before switching.
				HyperlinkEditorViewModel.Close();

				base.PresenterItem = value;

				// Update the editable data
				if (value != null)
				{
					// The setters copy values into the edit buffers and raise change and
					// save-command notifications; a null item clears the buffers and hides both
					// keyword editors.
					Name = value.Name;
					Description = value.Description;
					SetKeywordList(value.KeywordList);
				}
				else
				{
					Name = string.Empty;
					Description = string.Empty;
					SetKeywordList(null);
				}
				// Re-register on the new item notifications
				if (m_presenterItem != null)
				{
					m_presenterItem.PropertyChanged += m_presenterItem_PropertyChanged;
				}

				// Start editing on the the name
				FocusProperty = "Name";

				// Tell the GUI the presenter item has change so it can show it
				RaisePropertyChanged("IsValidPresenterItem");

				// Queued on the dispatcher so the close command re-queries its state after the
				// current work finishes, not in the middle of this setter.
				Dispatcher.BeginInvoke(() =>
				{
					RaiseCanExecuteChanged(PresenterCommands.ClosePresenterItemCommand);
				});
			}
		}
		public string Name
		{
			get { return m_name; }
			// Each edit changes IsDirty, so the save command is asked to re-evaluate whether it
			// can run.
			set { m_name = value; RaisePropertyChanged("Name"); RaiseCanExecuteChanged(PlayerCommands.SaveEditedContentCommand); }
		}
		public string Description
		{
			get { return m_description; }
			set { m_description = value; RaisePropertyChanged("Description"); RaiseCanExecuteChanged(PlayerCommands.SaveEditedContentCommand); }
		}
		public IKeywordListManualEditViewModel KeywordListManualEditViewModel { get { return m_keywordListManualEditViewModel; } }
		public IKeywordListDragDropEditViewModel KeywordListDragDropEditViewModel { get { return m_keywordListDragDropEditViewModel; } }
		public IHyperlinkEditorViewModel HyperlinkEditorViewModel { get { return m_hyperlinkEditorViewModel; } }
		/// <summary>
		/// Caret position and selection length of the Description text, passed to the hyperlink
		/// editor when it opens and moved to the end of the inserted link after a save.
		/// </summary>
		public int DescriptionSelectionStart
		{
			get { return m_descriptionSelectionStart; }
			set
			{
				m_descriptionSelectionStart = value;
				RaisePropertyChanged("DescriptionSelectionStart");
			}
		}
		public int DescriptionSelectionLength
		{
			get { return m_descriptionSelectionLength; }
			set
			{
				m_descriptionSelectionLength = value;
				RaisePropertyChanged("DescriptionSelectionLength");
			}
		}
		/// <summary>
		/// Visibility follows whichever editor currently holds a non-null keyword list;
		/// SetKeywordListToEditViewModel gives a non-null list to the drag-drop editor and clears
		/// the manual one.
		/// </summary>
		public bool IsKeywordManualEditVisible { get { return m_keywordListManualEditViewModel.KeywordList != null; } }
		public bool IsKeywordDragDropEditVisible { get { return m_keywordListDragDropEditViewModel.KeywordList != null; } }
		/// <summary>
		/// True only when an item is set and a buffer differs from it or the visible keyword editor
		/// reports changes. Example: item Name "Goal" with buffer "Goal 2" gives true; with no item
		/// the result is false whatever the buffers hold.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				if (m_presenterItem != null)
				{
					if (m_presenterItem.Name != m_name
						|| m_presenterItem.Description != m_description
						|| (IsKeywordManualEditVisible && m_keywordListManualEditViewModel.IsDirty) 
						|| (IsKeywordDragDropEditVisible && m_keywordListDragDropEditViewModel.IsDirty))
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Requires a non-null item with a non-null KeywordList. The ref parameter is overwritten
		/// with Name|Description, and KeywordList and MatchInEditMode are OR-ed in when they
		/// apply.
		/// </summary>
		public void SaveEditedContent(ref PresenterItemPropertyEnum presenterItemProperties)
		{
			// A null or empty name is stored as "-", so clearing the name box saves "-" instead of
			// an empty name.
			if (string.IsNullOrEmpty(m_name))
			{
				m_presenterItem.Name = "-";
			}
			else
			{
				m_presenterItem.Name = m_name;
			}
			m_presenterItem.Description = m_description;
			presenterItemProperties = PresenterItemPropertyEnum.Name | PresenterItemPropertyEnum.Description;

			// Transfer the keywords
			KeywordList oldKeywordList = new KeywordList();
			m_presenterItem.KeywordList.DeepCopyTo(oldKeywordList);

			// While the editors write into the item's keyword list and it is sorted, Reset
			// notifications from that list are ignored so the editor is not rebuilt mid-save; the
			// editor is refreshed explicitly after sorting.
			m_ignoreKeywordListNotifications = true;

			if (IsKeywordManualEditVisible)
			{
				m_keywordListManualEditViewModel.SaveEditedContent();
			}
			else
			{
				m_keywordListDragDropEditViewModel.SaveEditedContent();
			}
			// Post Process Keyword List 
			if (m_presenterItem.KeywordList != null)
			{
				// Sort
				m_presenterItem.KeywordList.Sort();
				// Refresh Keywords in KeywordList GUI
				SetKeywordListToEditViewModel(m_presenterItem.KeywordList);
			}

			m_ignoreKeywordListNotifications = false;
			// Update the Keyword Manager
			if (!oldKeywordList.Equals(m_presenterItem.KeywordList))
			{
				presenterItemProperties |= PresenterItemPropertyEnum.KeywordList;
				UpdateKeywordManager(oldKeywordList, m_presenterItem.KeywordList);
				PresenterContext.FilterManager.NotifyFiltersModified();
			}

			// Apply the Edit mode if it's a match
			if (m_presenterItem is IPresenterItemMatch)
			{
				presenterItemProperties |= PresenterItemPropertyEnum.MatchInEditMode;
			}
		}
		public void DiscardEditedContent()
		{
			// Resets the buffers through their setters so bindings and command states update, then
			// reloads the item's keyword list into the editors, dropping unsaved keyword edits.
			// Needs a non-null item.
			Name = m_presenterItem.Name;
			Description = m_presenterItem.Description;

			//Keywords
			SetKeywordListToEditViewModel(m_presenterItem.KeywordList);
		}
		public bool IsValidPresenterItem { get { return m_presenterItem != null; } }
		/// <summary>
		/// Moves the CollectionChanged subscription from the previous keyword list to the new one,
		/// so only the current item's list can trigger editor refreshes, then loads it into the
		/// editors.
		/// </summary>
		private void SetKeywordList(KeywordList keywordList)
		{
			// Unregister from previous item notifications
			if (m_keywordList != null)
			{
				m_keywordList.CollectionChanged -= m_keywordList_CollectionChanged;
			}

			m_keywordList = keywordList;

			// Register on new item notifications
			if (m_keywordList != null)
				m_keywordList.CollectionChanged += m_keywordList_CollectionChanged;

			SetKeywordListToEditViewModel(keywordList);
		}
		/// <summary>
		/// Null clears both editors; any other list goes to the drag-drop editor while the manual
		/// editor is cleared, so after this call only the drag-drop editor can be visible.
		/// </summary>
		private void SetKeywordListToEditViewModel(KeywordList keywordList)
		{
			if (keywordList == null)
			{
				m_keywordListManualEditViewModel.KeywordList = null;
				m_keywordListDragDropEditViewModel.KeywordList = null;
			}
			else
			{
				m_keywordListManualEditViewModel.KeywordList = null;
				m_keywordListDragDropEditViewModel.KeywordList = keywordList;
			}
			// Both visibility flags and editor references are re-raised because each depends on
			// the lists just assigned.
			RaisePropertyChanged("IsKeywordManualEditVisible");
			RaisePropertyChanged("IsKeywordDragDropEditVisible");
			RaisePropertyChanged("KeywordListManualEditViewModel");
			RaisePropertyChanged("KeywordListDragDropEditViewModel");

			RaiseCanExecuteChanged(PlayerCommands.SaveEditedContentCommand);
			RaiseCanExecuteChanged(PlayerCommands.DiscardEditedContentCommand);
		}
		#endregion

		#region Open Hyperlink Editor Command
		public ICommand OpenHyperlinkEditorCommand { get { return PresenterCommands.OpenHyperlinkEditorCommand; } }
		private void OpenHyperlinkEditor_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			OpenHyperlinkEditor(e.Parameter as string);
			e.Handled = true;
		}
		private void OpenHyperlinkEditor_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanOpenHyperlinkEditor;
		}
		public void OpenHyperlinkEditor(string propertyName)
		{
			// Only Description opens the hyperlink editor; any other name is ignored. The property
			// name is also the id returned by the saved and discarded events.
			if (propertyName == "Description")
			{
				m_hyperlinkEditorViewModel.Open(propertyName, Description, DescriptionSelectionStart, DescriptionSelectionLength);
			}
			// Else do nothing
		}
		public bool CanOpenHyperlinkEditor
		{
			get
			{
				// Returns true unconditionally, so the command is always enabled.
				return true;
			}
		}
		#endregion
		#endregion

		#region Private Methods
		private void InitCommandBindings()
		{
			AddLocalCommandBinding(PresenterCommands.OpenHyperlinkEditorCommand, OpenHyperlinkEditor_Execute, OpenHyperlinkEditor_CanExecute);
		}
		private void UpdateKeywordManager(KeywordList oldKeywordList, KeywordList newKeywordList)
		{
			Renmevik.Model.Session.KeywordManager keywordMgr = null;
			// Segment items are counted in the segment keyword manager and all other items in the
			// document keyword manager; a null manager skips the count update.
			if (m_presenterItem is IPresenterItemSegment)
			{
				keywordMgr = PresenterContext.KeywordManagerHolder.SegmentKeywordManager;
			}
			else
			{
				keywordMgr = PresenterContext.KeywordManagerHolder.DocumentKeywordManager;
			}

			if (keywordMgr != null)
			{
				keywordMgr.UpdateCount(oldKeywordList, newKeywordList);
			}
		}
		#endregion

		#region Private Event Callbacks
		private void PresenterContext_FreezeContextChanged(object sender, FreezeContextChangedArgs e)
		{
			// IsFrozen is true when any of the four lowest bits of the combined context is set.
			// Example: 6 gives true, 16 gives false.
			int flags = PresenterContext.FreezeManager.CombinedFreezeContext;
			IsFrozen = ((flags & 1) != 0)
					   || ((flags & 2) != 0)
					   || ((flags & 4) != 0)
					   || ((flags & 8) != 0);
		}
		private void m_presenterItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// When the item's keyword list is replaced, the subscription moves to the new list and
			// the editors reload.
			if (BindableObject.IsProperty(sender, e, "KeywordList") 
				&& m_presenterItem != null)
			{
				SetKeywordList(m_presenterItem.KeywordList);
			}
		}
		private void m_keywordListManualEditViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only IsDirty changes of a sub editor matter here, since they feed this IsDirty and
			// the save command.
			if(BindableObject.IsProperty(sender, e, "IsDirty"))
			{
				RaiseCanExecuteChanged(PlayerCommands.SaveEditedContentCommand);
			}
		}
		private void m_keywordListDragDropEditViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsDirty"))
			{
				RaiseCanExecuteChanged(PlayerCommands.SaveEditedContentCommand);
			}
		}
		private void KeywordViewModelList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// When the item has no name yet, the first keyword added in the drag-drop editor names
			// it. Example: with Name empty, adding a keyword sets Name to its formatted text;
			// later additions leave the name alone because it is no longer empty.
			if (e.Action == NotifyCollectionChangedAction.Add &&
				string.IsNullOrEmpty(Name) &&
				e.NewItems.Count > 0)
			{
				Keyword keyword = e.NewItems[0] as Keyword;
				if (keyword != null)
				{
					Name = KeywordFormatter.FormatKeyword(keyword);
				}
			}
		}

		private void m_keywordList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Only Reset notifications rebuild the editors, and never during SaveEditedContent,
			// which refreshes them itself.
			if (!m_ignoreKeywordListNotifications
				&& e.Action == NotifyCollectionChangedAction.Reset)
			{
				// Update view model
				SetKeywordListToEditViewModel(m_keywordList);
			}
		}
		private void m_hyperlinkEditorViewModel_HyperlinkSaved(string id, string newText, int endOfLinkIndex)
		{
			// Replaces the Description buffer with the linked text and collapses the selection to
			// a caret at endOfLinkIndex; the item itself changes only on a later save.
			if (id == "Description")
			{
				Description = newText;
				DescriptionSelectionStart = endOfLinkIndex;
				DescriptionSelectionLength = 0;

			}
			// Focus returns to the edited property whether the link was saved or discarded.
			FocusProperty = id;
		}
		private void m_hyperlinkEditorViewModel_HyperlinkDiscarded(string id)
		{
			FocusProperty = id;
		}
		private void KeywordManagerHolder_KeywordUpdated(KeywordManagerType keywordManagerType, Keyword oldPrefix, Keyword newPrefix)
		{
			// The manager type is not checked, so a rename in either manager rewrites matching
			// keywords in the drag-drop editor's list.
			if (IsKeywordDragDropEditVisible)
			{
				UpdatePresenterItemKeywordVisitor.UpdateKeywordList(m_keywordListDragDropEditViewModel.KeywordViewModelList, oldPrefix, newPrefix);
			}
		}
		#endregion

		#region Private members
		/// <summary>
		/// Edit buffers for name and description, written to the item only by SaveEditedContent.
		/// </summary>
		string m_name;
		string m_description;
		int m_descriptionSelectionStart;
		int m_descriptionSelectionLength;
		IKeywordListManualEditViewModel m_keywordListManualEditViewModel;
		IKeywordListDragDropEditViewModel m_keywordListDragDropEditViewModel;
		IHyperlinkEditorViewModel m_hyperlinkEditorViewModel;
		/// <summary>
		/// Keyword list whose CollectionChanged event is currently subscribed.
		/// </summary>
		KeywordList m_keywordList;
		/// <summary>
		/// Set to true only inside SaveEditedContent while keywords are written and sorted.
		/// </summary>
		bool m_ignoreKeywordListNotifications;
		#endregion
	}
}
