using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

using Renmevik.Common;
using Renmevik.ViewModel.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;

using Renmevik.ViewModel.Player.Resources;

namespace Renmevik.ViewModel.Player
{
	public delegate void PresenterItemSavedHandler(IPresenterItem item);
	public delegate void PresenterItemDiscardedHandler(IPresenterItem item);

	/// <summary>
	/// Management of the save/discard scenario of blue screen content (clip, sector or match)
	/// </summary>
	public class ContentPersister : PlayerViewModelBase, IContentPersister
	{
		/// <summary>
		/// notified whenever an item is saved in edition mode
		/// </summary>
		public event PresenterItemSavedHandler PresenterItemSaved;

		/// <summary>
		/// notified whenever an item is discarded in edition mode
		/// </summary>
		public event PresenterItemDiscardedHandler PresenterItemDiscarded;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="presenterContext"></param>
		public ContentPersister(IPresenterContext presenterContext, ISettingsManager settingsManager, IPlayerViewModel playerViewModel)
			: base(presenterContext, settingsManager)
		{
			m_playerViewModel = playerViewModel;
		}

		#region IContentPersister Members

		/// <summary>
		/// Any modifications?
		/// </summary>
		public bool IsDirty
		{
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
			get
			{
				return m_playerViewModel.MatchPanelViewModel.PresenterItemInfoEditViewModel.IsDirty
					|| m_playerViewModel.VideoPlayerViewModel.SectorTimelineViewModel.IsDirty;
			}
		}

		/// <summary>
		/// Does anything only when a match is loaded and the match panel is in editing mode;
		/// otherwise neither event is raised.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public void CheckForUnsavedEditedContent(bool bNotifyDiscardedIfSavedOrNotDirty, bool updateDB)
		{
			if (m_playerViewModel.MatchPanelViewModel.PresenterItem != null &&
				m_playerViewModel.MatchPanelViewModel.IsInEditingMode)
			{
				// Holds whether PresenterItemDiscarded is still owed when the method ends; a
				// discard clears it because DiscardEditedContent has already raised that event.
				bool bNotifyDiscardedOnExit = bNotifyDiscardedIfSavedOrNotDirty;
				if (IsDirty)
				{
					bool result = base.SystemUIHandler.LocalShellHandler.Confirm(PlayerViewModelStrings.IDS_ConfirmSaveMatch);
					if (result)
					{
						// save it
						SaveEditedContent(updateDB);
					}
					else
					{
						// discard it => we don't save
						DiscardEditedContent();
						// we already notified
						bNotifyDiscardedOnExit = false;
					}
				}

				// notify if was in edition mode and no longer (saved or discarded or not dirty from the very beginning)
				if (bNotifyDiscardedOnExit && PresenterItemDiscarded != null)
					PresenterItemDiscarded(m_playerViewModel.MatchPanelViewModel.PresenterItem);
			}
		}

		#endregion

		#region Content Manipulation

		/// <summary>
		/// The edit view model saves first and the sector timeline second, both adding flags to the
		/// same sectorModifications value, so the Name check below sees changes from both.
		/// </summary>
		public void SaveEditedContent(bool updateDB)
		{
			IPresenterItem item = m_playerViewModel.MatchPanelViewModel.PresenterItemInfoEditViewModel.PresenterItem;

			PresenterItemPropertyEnum sectorModifications = PresenterItemPropertyEnum.None;
			m_playerViewModel.MatchPanelViewModel.PresenterItemInfoEditViewModel.SaveEditedContent(ref sectorModifications);
			m_playerViewModel.VideoPlayerViewModel.SectorTimelineViewModel.SaveEditedContent(ref sectorModifications);

			// A temporary item is detached from its parent and handed to the global cache as a new
			// item, so it gets no modified date and no sector repositioning.
			if (item.IsTemporary)
			{
				item.Parent = null;
				PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(item, updateDB);
			}
			else
			{

				DateTime now = DateTime.UtcNow;
				item.ModifiedDate = now;

				// Items that are not IPresenterItemPersist keep only the new modified date;
				// nothing is written to the database.
				IPresenterItemPersist persistentItem = item as IPresenterItemPersist;
				if (persistentItem != null)
				{
					if (updateDB)
						persistentItem.UpdateDB(sectorModifications);
				}

				// for sectors only,
				// check if the sector should move to another place in the parent section if name updated
				if ((sectorModifications & PresenterItemPropertyEnum.Name) != 0)
				{
					IPresenterItemSector sector = m_playerViewModel.VideoPlayerViewModel.SectorTimelineViewModel.Sector;
					if (sector != null)
					{
						if (sector.ParentSection != null)
							sector.ParentSection.RepositionSector(sector);
					}
				}
			}

			// then notify
			if (PresenterItemSaved != null)
				PresenterItemSaved(item);
		}

		/// <summary>
		/// The temporary item is detached before the sub view models discard, and the event is
		/// raised with the item read before the discard.
		/// </summary>
		public void DiscardEditedContent()
		{
			IPresenterItem item = m_playerViewModel.MatchPanelViewModel.PresenterItemInfoEditViewModel.PresenterItem;
			if (item.IsTemporary)
			{
				item.Parent = null;
			}

			m_playerViewModel.MatchPanelViewModel.PresenterItemInfoEditViewModel.DiscardEditedContent();
			m_playerViewModel.VideoPlayerViewModel.SectorTimelineViewModel.DiscardEditedContent();

			// notify
			if (PresenterItemDiscarded != null)
				PresenterItemDiscarded(item);
		}


		#endregion

		#region Data

		private IPlayerViewModel m_playerViewModel;

		#endregion
	}
}
