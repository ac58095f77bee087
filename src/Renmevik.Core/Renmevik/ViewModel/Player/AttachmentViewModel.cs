using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;
using Renmevik.DCPSecurity.Base;
using Renmevik.Library.Base;
using System.Diagnostics.CodeAnalysis;
using Renmevik.Common;

using Renmevik.ViewModel.Player.Resources;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// Main view model for the attachments
	/// </summary>
	public class AttachmentViewModel : PlayerViewModelBase, IAttachmentViewModel
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="presenterContext"></param>
		public AttachmentViewModel(IPresenterContext presenterContext, ISettingsManager settingsManager)
			: base(presenterContext, settingsManager)
		{
			m_matchEx = new ExpandableItem<IPresenterItemMatch>();

			InitCommandBindings();

			PresenterContext.SessionManager.PropertyChanged += new PropertyChangedEventHandler(SessionManager_PropertyChanged);
			PresenterContext.ErrorManager.ErrorRaised += new PresenterErrorHandler(ErrorManager_ErrorRaised);
			PresenterContext.FreezeManager.FreezeContextChanged += new FreezeContextChangedHandler(PresenterContext_FreezeContextChanged);
		}

		/// <summary>
		/// Sizes are shown in whole megabytes using integer division; for example 5,500,000 bytes
		/// shows as 5.
		/// </summary>
		void ErrorManager_ErrorRaised(object sender, Exception ex)
		{
			if (ex is UploadException)
			{
				// inform the user the error arose from size exceeding
				UploadException uplEx = ex as UploadException;
				SystemUIHandler.LocalShellHandler.Alert(string.Format(PlayerViewModelStrings.IDS_WarningFileSize, (uplEx.MaxFileSize / 1024L / 1024L), (uplEx.FileSize / 1024L / 1024L)));
			}
		}

		#region IExpandable Members

		/// <summary>
		/// Passing the value on to MatchEx keeps the action list expansion in step with the panel,
		/// and AttachedFileList and the command states depend on IsExpanded.
		/// </summary>
		public override bool IsExpanded
		{
			get
			{
				return base.IsExpanded;
			}
			set
			{
				base.IsExpanded = value;
				// when isExpanded changes, attachment list changes...
				// cascade to the inner view model managing the attachments
				MatchEx.IsExpanded = value;

				RaiseAllPropertyChanged();
			}
		}

		#endregion

		#region IMatchPanelSubViewModel Members

		/// <summary>
		/// Get & set the current match
		/// </summary>
		public IPresenterItemMatch Match
		{
			get { return m_match; }
			// Handlers are removed from the old match and collection before the fields are
			// replaced, so events from a previous match never refresh this view model.
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
			set
			{
				// cleanup previous attached handlers
				// cleanup some depending attached handlers
				//
				if (m_match != null)
				{
					m_match.PropertyChanged -= new PropertyChangedEventHandler(m_match_PropertyChanged);

				}
				if (m_collection != null)
				{
					m_collection.PropertyChanged -= new PropertyChangedEventHandler(m_collection_PropertyChanged);
				}

				m_match = value;
				m_matchEx.Item = value;

				// attach new handlers

				if (m_match != null)
				{
					// The collection is always taken from the new match, so rights and download
					// policy follow the match rather than being set on their own.
					m_collection = m_match.ParentCollection;
					// => the handlers are attached for when
					//    the attachment list is updated, after content is retrieved
					m_match.PropertyChanged += new PropertyChangedEventHandler(m_match_PropertyChanged);
				}
				else
				{
					m_collection = null;
				}

				if (m_collection != null)
				{
					// => the handlers are attached for when
					//    the user gains/loses rights to download
					m_collection.PropertyChanged += new PropertyChangedEventHandler(m_collection_PropertyChanged);
				}

				// raise match property changed
				RaisePropertyChanged("Match");

				// raise some dependent property changed
				RaiseAllPropertyChanged();
			}
		}

		#endregion

		#region IAttachmentViewModel Members

		/// <summary>
		/// Expandable version of the IPresenterItemMatch
		/// This is further used to have expand/collapse behavior on action lists
		/// under presenter item categories
		/// </summary>
		public IExpandableItem<IPresenterItemMatch> MatchEx
		{
			get { return m_matchEx; }
		}

		/// <summary>
		/// Number of attachments under current match
		/// </summary>
		public int AttachedFileCount
		{
			// Counts the filtered list, so clip files the user may not download are left out;
			// returns 0 while content or rights are not ready.
			get
			{
				if (m_match == null)
					return 0;

				if (m_match.AttachedFileCount == 0)
					return 0;

				ObservableCollection<DownloadFileInfo> attachedFileList = GetAttachedFileList();
				if (attachedFileList == null)
					return 0;
				return attachedFileList.Count;
			}
		}

		/// <summary>
		/// Main element to bind to the attachment list
		/// </summary>
		public ICollection AttachedFileList
		{
			// Returns null when collapsed, when there is no match, when the match reports no
			// attachments, or while data is still loading; bindings must accept null.
			get
			{
				// only if expanded
				if (IsExpanded)
				{
					// check if we plan something or not
					if (m_match == null)
						return null;
					if (m_match.AttachedFileCount == 0)
						return null;

					ObservableCollection<DownloadFileInfo> attachedFileList = GetAttachedFileList();
					return attachedFileList;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Convenience checking method
		/// </summary>
		public bool HasAttachments
		{
			get
			{
				ICollection attachedFileList = AttachedFileList;
				return attachedFileList != null && attachedFileList.Count > 0;
			}
		}

		/// <summary>
		/// Is an attachment list about to be updated?
		/// This indicates whether we wait for the server to give us feedback on attachment list
		/// Or we already have what we need
		/// After content has been retrieved => attachment list changed
		/// </summary>
		public bool IsRetrieving
		{
			// Returns true when collapsed or without a match or collection, and false only once
			// the list is loaded and, for a logged-in user, the rights are known.
			get
			{
				if (IsExpanded)
				{
					if (m_match != null && m_collection != null)
					{
						// check if we need or not to wait for content retrieved => RawPresenterItemMatch.BeginRetrieveContent
						if (m_match.AttachedFileCount == 0)
							return false;
						ObservableCollection<DownloadFileInfo> tempAttachedFileList = m_match.AttachedFileList;
						bool isUserLoggedIn = IsUserLoggedIn;
						UserCollectionRights rights = null;
						if (isUserLoggedIn)
							rights = m_collection.UserCollectionBond;
						if (tempAttachedFileList != null
							&& (!isUserLoggedIn || rights != null))
						{
							return false;
						}
					}
				}

				return true;
			}
		}

		public bool IsInEditingMode
		{
			get { return m_isInEditingMode; }
			private set
			{
				m_isInEditingMode = value;
				// cascade to dependent properties
				RaiseAllPropertyChanged();
			}
		}

		#endregion

		#region IEditableViewModel Members

		public void EnterEditingMode()
		{
			IsInEditingMode = true;
		}

		public void LeaveEditingMode()
		{
			IsInEditingMode = false;
		}

		#endregion

		#region Private Utilities

		private bool IsUserLoggedIn
		{
			get { return PresenterContext.SessionManager.IsUserLoggedIn; }
		}

		/// <summary>
		/// Returns false for guests and while rights are not yet loaded.
		/// </summary>
		private bool CanUserEditMatch
		{
			get
			{
				if (m_collection != null && IsUserLoggedIn)
				{
					UserCollectionRights rights = m_collection.UserCollectionBond;

					if (rights != null)
						return rights.CanEditMatch;
				}

				return false;
			}
		}

		#endregion

		#region AddAttachment Command

		/// <summary>
		/// Command for adding an attachment
		/// </summary>
		public ICommand AddAttachmentCommand
		{
			get { return PlayerCommands.AddAttachmentCommand; }
		}

		/// <summary>
		/// Command handler for adding an attachment
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AddAttachment_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			// get the info
			FileInfo localFile = SystemUIHandler.LocalShellHandler.FileDialog(false, null);
			// check valid
			if (localFile != null)
			{
				// attach it
				AddAttachment(localFile);
			}
		}

		/// <summary>
		/// Command validator for adding an attachment
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AddAttachment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanAddAttachment;
		}

		/// <summary>
		/// Append a new attachment to the attachment list
		/// </summary>
		/// <param name="localFile"></param>
		public void AddAttachment(FileInfo localFile)
		{
			// add new attached file
			if (m_match != null)
			{
				m_match.AddAttachedFile(localFile);
				// raising property changed is not required, thanks to the list of attachments being observable itself
			}
		}

		/// <summary>
		/// Check if an attachment can be added
		/// </summary>
		public bool CanAddAttachment
		{
			// Add and delete share the same conditions; a change to either rule here should also
			// be made in CanDeleteAttachment.
			get
			{
				return
					IsExpanded
					&& IsInEditingMode
					&& m_match != null
					&& IsUserLoggedIn
					&& CanUserEditMatch
					;
			}
		}


		#endregion

		#region DeleteAttachment Command

		/// <summary>
		/// Command for deleting an attachment
		/// </summary>
		public ICommand DeleteAttachmentCommand
		{
			get { return PlayerCommands.DeleteAttachmentCommand; }
		}

		/// <summary>
		/// Command handler for deleting an attachment
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DeleteAttachment_Execute(object sender, ExecutedRoutedEventArgs e)
		{
			// A command parameter that is not a DownloadFileInfo is ignored without prompting.
			DownloadFileInfo fileInfo = e.Parameter as DownloadFileInfo;
			if (fileInfo != null)
			{
				// ask for confirmation
				string filename = String.Format(PlayerViewModelStrings.IDS_ConfirmAttachmentDeletion, fileInfo.OriginalFilename);
				bool result = SystemUIHandler.LocalShellHandler.Confirm(filename);
				if (result)
				{
					DeleteAttachment(fileInfo);
				}
			}
		}

		/// <summary>
		/// Command validator for deleting an attachment
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DeleteAttachment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanDeleteAttachment;
		}

		/// <summary>
		/// Attachment deletion
		/// </summary>
		/// <param name="fileInfo"></param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public void DeleteAttachment(DownloadFileInfo fileInfo)
		{
			if (m_match != null)
			{
				// Removal goes through the match's own observable list, so bound views update
				// without a property notification here.
				m_match.RemoveAttachedFile(fileInfo, true);
				// raising property changed is not required, thanks to the list of attachments being observable itself
			}
		}
		
		/// <summary>
		/// Check if an attachment can be deleted
		/// </summary>
		public bool CanDeleteAttachment
		{
			get
			{
				return
					IsExpanded
					&& IsInEditingMode
					&& m_match != null
					&& IsUserLoggedIn
					&& CanUserEditMatch
					;
			}
		}

		#endregion

		#region Command Bindings

		/// <summary>
		/// Register callbacks for commands & validators for commands
		/// </summary>
		private void InitCommandBindings()
		{
			// Actions
			AddLocalCommandBinding(PlayerCommands.AddAttachmentCommand, AddAttachment_Execute, AddAttachment_CanExecute);
			AddLocalCommandBinding(PlayerCommands.DeleteAttachmentCommand, DeleteAttachment_Execute, DeleteAttachment_CanExecute);
		}
		#endregion

		#region Private Utilities

		/// <summary>
		/// Convenience method
		/// </summary>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		private ObservableCollection<DownloadFileInfo> GetAttachedFileList()
		{
			// Builds a new collection on each call, so callers get a filtered copy; changes to it
			// do not reach the match.
			if (m_match != null && m_collection != null)
			{
				// get the current up-to-date list if content is already retrieved
				ObservableCollection<DownloadFileInfo> tempAttachedFileList = m_match.AttachedFileList;

				bool isUserLoggedIn = IsUserLoggedIn;

				// we need the rights to compare correctly
				UserCollectionRights rights = null;
				if (isUserLoggedIn)
					rights = m_collection.UserCollectionBond;

				// A guest is filtered at once, but for a logged-in user the list waits for the
				// rights so clips are not shown before permission is known.
				if (tempAttachedFileList != null
					// if user rights are not ready yet, we stop
					&& (!isUserLoggedIn || rights != null))
				{
					// unless the user may download from the collection, clip files are filtered out

					// 1. Compute the condition
					bool filterClips =
						(!isUserLoggedIn || !m_collection.IsDownloadable || rights == null || !rights.CanDownload);

					// 2. Make the filtering
					ObservableCollection<DownloadFileInfo> attachedFileList = new ObservableCollection<DownloadFileInfo>();
					foreach (DownloadFileInfo tempFileInfo in tempAttachedFileList)
					{
						// The suffix check is case-sensitive, so a name ending in ".DARTCLIP" is
						// not filtered.
						if (!tempFileInfo.SaveAsUrl.EndsWith(".dartclip")
							|| !filterClips)
						{
							attachedFileList.Add(tempFileInfo);
						}
					}

					return attachedFileList;
				}
			}
			return null;
		}

		/// <summary>
		/// convenience method
		/// </summary>
		private void RaiseAllPropertyChanged()
		{
			RaisePropertyChanged("IsRetrieving");

			RaisePropertyChanged("AttachedFileCount");
			RaisePropertyChanged("AttachedFileList");
			RaisePropertyChanged("HasAttachments");

			RaisePropertyChanged("CanAddAttachment");
			RaisePropertyChanged("CanDeleteAttachment");

			// Command states are refreshed along with the properties so bound buttons enable or
			// disable when rights or expansion change.
			RaiseCanExecuteChanged(AddAttachmentCommand);
			RaiseCanExecuteChanged(DeleteAttachmentCommand);
		}

		/// <summary>
		/// Adapt to changes on SessionManager state
		/// May come from an attached collection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SessionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsUserLoggedIn"))
			{
				// we don't track when the user counts are updated

				// we need to refresh the canEdit and canDownload properties
				RaiseAllPropertyChanged();
			}
		}

		/// <summary>
		/// Adapt to changes on Match
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_match_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "AttachedFileCount"))
			{
				RaiseAllPropertyChanged();
			}
			else if (BindableObject.IsProperty(sender, e, "AttachedFileList"))
			{
				RaiseAllPropertyChanged();
			}
		}

		/// <summary>
		/// Adapt to changes on Collection Rights & Download policy
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_collection_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "UserCollectionBond"))
			{
				RaiseAllPropertyChanged();
			}
			else if (BindableObject.IsProperty(sender, e, "IsDownloadable"))
			{
				RaiseAllPropertyChanged();
			}
		}

		#endregion

		// remotely freeze the file sending (download or upload)
		private void PresenterContext_FreezeContextChanged(object sender, FreezeContextChangedArgs e)
		{
			// Both flags are tested against the combined context; for example 384 (128 + 256) or
			// either bit alone freezes file transfer.
			int fc = PresenterContext.FreezeManager.CombinedFreezeContext;
			this.IsFrozen = (fc & DownloadFreezeFlag) != 0 || (fc & UploadFreezeFlag) != 0;
		}

		#region Data

		private const int DownloadFreezeFlag = 128;
		private const int UploadFreezeFlag = 256;

		private IPresenterItemMatch m_match = null;
		/// <summary>
		/// reference to the underlying collection
		/// </summary>
		private IPresenterItemCollection m_collection = null;

		private ExpandableItem<IPresenterItemMatch> m_matchEx;

		bool m_isInEditingMode = false;

		#endregion
	}
}
