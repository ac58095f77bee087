/*
 * Manages the panel for a match: it holds the current match and presenter item, decides which of
 * six tab sub-view-models is open and expanded, and routes saving or discarding of edits through
 * an injected content persister. Setting Match pushes the match into the sub-view-models and then
 * into PresenterItem, whose setter checks for unsaved edits, flags item view-models as current,
 * picks a tab and calls OpenTab. Every tab change goes through OpenTab, which falls back through
 * the user's tab and the two info tabs whenever the requested tab's visibility getter returns
 * false. Those getters read editing mode, fullscreen state and flags on the match's parent
 * collection, and editing-mode, fullscreen, collection and item-removal events can re-run this tab
 * validation. The chosen tab is kept in a browser cookie between SaveContext and RestoreContext.
 */
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Library.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Media;
using Renmevik.ViewModel.Presenter;
using Renmevik.ViewModel.Session;
using System;
using System.Windows;
using System.Windows.Input;

namespace Renmevik.ViewModel.Player
{
    public class MatchPanelViewModel : PlayerViewModelBase, IMatchPanelViewModel
    {
        #region Constants
        /// <summary>
        /// Cookie name under which SaveContext stores the open tab and from which RestoreContext
        /// reads it and then clears it.
        /// </summary>
        private const String MENU_TAB_INDEX = "MenuTabIndex";
        #endregion

        #region Private Members
        /// <summary>
        /// Sub-view-model of the open tab; OpenTab keeps this one expanded and collapses the
        /// previous one when the tab changes. Null until the first OpenTab call.
        /// </summary>
        private IMatchPanelSubViewModel m_currentSubViewModel;

        /// <summary>
        /// Match whose parent collection and channel events this panel is subscribed to; the Match
        /// setter swaps those subscriptions.
        /// </summary>
        private IPresenterItemMatch m_match = null;
        /// <summary>
        /// Item shown in the info tabs, either the match itself or another item such as a segment;
        /// while it is held here, its Extension view-model, if it is an IPresenterItemViewModel, is
        /// flagged IsCurrent.
        /// </summary>
        private IPresenterItem m_presenterItem = null;

        /// <summary>
        /// Tab actually shown; it can differ from the requested tab when OpenTab had to fall back
        /// to a visible one.
        /// </summary>
        private MatchPanelTabEnum m_tabIndex = MatchPanelTabEnum.PresenterItemInfo;
        /// <summary>
        /// Tab last chosen through TabIndex or through OpenTab with setUserTabIndex; it is
        /// OpenTab's first fallback and decides in the PresenterItem setter whether the info tabs
        /// follow editing mode.
        /// </summary>
        private MatchPanelTabEnum m_userTabIndex = MatchPanelTabEnum.PresenterItemInfo;
        /// <summary>
        /// Tab that RestoreContext asked for but could not show yet; only IsCommentViewVisible
        /// reads it, so it takes effect only when it is Comments, and it returns to None once acted
        /// on.
        /// </summary>
        private MatchPanelTabEnum m_pendingTabIndex = MatchPanelTabEnum.None;

        // Tabs
        private IPresenterItemInfoViewModel m_presenterItemInfoViewModel;
        private IPresenterItemInfoEditViewModel m_presenterItemInfoEditViewModel;
        private ICommentViewModel m_commentViewModel;
        private IDownloadViewModel m_downloadViewModel;
        private IAttachmentViewModel m_attachmentViewModel;
        private IEmbedViewModel m_embedViewModel;
        
        // Share
        private MatchShareItem m_matchShareItem;

        /// <summary>
        /// Receives all save, discard and unsaved-content checks without a null check, so it must
        /// be assigned before PresenterItem changes, editing mode is left, the panel is deactivated
        /// or the save commands are queried.
        /// </summary>
        private IContentPersister m_contentPersister;

        private bool m_isInEditingMode;
        private bool m_isActivated;

        private bool m_isMatchNavigatorActive;
        #endregion

        #region Constructor, Dispose
        /// <summary>
        /// Initializes a new instance of the <see cref="MatchPanelViewModel"/> class.
        /// </summary>
        public MatchPanelViewModel(IPresenterContext presenterContext, ISettingsManager settingsManager,
            IVideoPlayerViewModel videoPlayerViewModel, IPlayerContextFactory playerContextFactory)
            : base(presenterContext, settingsManager)
        {
            // All six tab view-models are built once from the same context and settings; they live
            // as long as the panel, and OpenTab only switches which one is current and expanded.
            m_presenterItemInfoViewModel = new PresenterItemInfoViewModel(presenterContext, settingsManager);
            m_presenterItemInfoEditViewModel = new PresenterItemInfoEditViewModel(presenterContext, settingsManager);
            m_commentViewModel = new CommentViewModel(presenterContext, settingsManager);
            m_downloadViewModel = new DownloadViewModel(presenterContext, settingsManager);
            m_attachmentViewModel = new AttachmentViewModel(presenterContext, settingsManager);
            m_embedViewModel = new EmbedViewModel(presenterContext, settingsManager);

            // Create share item
            m_matchShareItem = new MatchShareItem(videoPlayerViewModel, playerContextFactory);

            // Events
            IPresenterDataGlobalCache globalCache = presenterContext.GlobalCacheManager.PresenterDataGlobalCache;
            // The removed-item handler clears PresenterItem when the shown item leaves the global
            // cache.
            globalCache.PresenterItemAdded += new PresenterItemAddedHandler(globalCache_PresenterItemAdded);
            globalCache.PresenterItemRemoved += new PresenterItemRemovedHandler(globalCache_PresenterItemRemoved);

            // Only the download tab can ask for the panel's context to be saved; the request is
            // forwarded to RequestSaveContext.
            m_downloadViewModel.ContextSaveRequested += new ContextSaveHandler(m_subViewModel_ContextSaveRequested);

            // Freeze changes recompute IsFrozen from the combined freeze flags; fullscreen changes
            // revalidate the open tab and refresh visibility.
            PresenterContext.FreezeManager.FreezeContextChanged += new FreezeContextChangedHandler(PresenterContext_FreezeContextChanged);
            SystemUIHandler.FullscreenHandler.FullscreenChanged += new FullscreenChangedHandler(SystemUIHandler_FullscreenChanged);

            // Init commands
            InitCommandBindings();
        }
        #endregion

        #region IMatchPanelParent Members
        #region EditingMode
        /// <summary>
        /// Tab visibility depends on this flag, so the setter raises change notifications for every
        /// visibility property, and leaving editing mode first lets the content persister handle
        /// unsaved edits.
        /// </summary>
        public bool IsInEditingMode
        {
            get { return m_isInEditingMode; }
            private set
            {
                // If we are leaving the editing mode, we have to check if there are unsaved changes 
                if (m_isInEditingMode && value == false)
                {
                    CheckForUnsavedEditedContent();
                }

                m_isInEditingMode = value;
                RaiseAllPropertyChanged();
            }
        }

        /// <summary>
        /// Setting the flag first hides the read-only info tab outside fullscreen, so the
        /// revalidation moves away from it; for example, with Info open and the user tab also Info,
        /// OpenTab falls through to PresenterItemInfoEdit.
        /// </summary>
        public void EnterEditingMode()
        {
            IsInEditingMode = true;
            m_attachmentViewModel.EnterEditingMode();

            LeaveUnavailableViewIfRequired();
        }

        /// <summary>
        /// Attachments leave editing first, then clearing the flag runs the unsaved-content check;
        /// the final revalidation moves off PresenterItemInfoEdit, which is visible only while
        /// editing outside fullscreen, to the user tab or PresenterItemInfo.
        /// </summary>
        public void LeaveEditingMode()
        {
            m_attachmentViewModel.LeaveEditingMode();
            IsInEditingMode = false;

            LeaveUnavailableViewIfRequired();
        }
        #endregion

        #region Active
        /// <summary>
        /// IsActivated
        /// </summary>
        public bool IsActivated
        {
            get { return m_isActivated; }
        }

        /// <summary>
        /// Repeating the current state does nothing, so no unsaved-content check runs and no
        /// notification is raised.
        /// </summary>
        public void Activate(bool isActivated)
        {
            if (isActivated == m_isActivated)
            {
                return;
            }

            m_isActivated = isActivated;

            // If we are being deactivated, we have to check if there are unsaved changes 
            if (!m_isActivated)
            {
                CheckForUnsavedEditedContent();
            }

            RaisePropertyChanged("IsActivated");
        }
        #endregion

        #region Presenter Items
        /// <summary>
        /// Match
        /// </summary>
        public IPresenterItemMatch Match
        {
            get { return m_match; }
            // No equality shortcut here: assigning the same match again detaches and reattaches
            // its collection and channel handlers and pushes it to the tabs again. The -= lines
            // work with new delegate instances because delegates compare equal by target and
            // method.
            set
            {
                // Identify changes of the parent
                // Match
                if (m_match != null && m_match.ParentCollection != null)
                {
                    m_match.ParentCollection.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ParentCollection_PropertyChanged);
                }

                // Match channel
                if (m_match != null && m_match.ParentCollection != null && m_match.ParentCollection.ParentChannel != null)
                {
                    m_match.ParentCollection.ParentChannel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ParentChannel_PropertyChanged);
                }

                m_match = value;
                // Routing through PresenterItem runs its unsaved check, IsCurrent flagging and tab
                // choice; that setter returns early when the match is already the shown item.
                PresenterItem = m_match;
                m_downloadViewModel.Match = m_match;
                m_attachmentViewModel.Match = m_match;
                m_embedViewModel.Match = m_match;
                m_matchShareItem.Match = value;

                // Add event for the new Match
                // Match
                if (m_match != null && m_match.ParentCollection != null)
                {
                    m_match.ParentCollection.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ParentCollection_PropertyChanged);

                    // Check PresenterView rights
                    if (m_match.ParentCollection.State == PresenterItemStateEnum.Inaccessible ||
                        m_match.ParentCollection.State == PresenterItemStateEnum.Temporary)
                    {
                        LeaveUnavailableViewIfRequired();
                    }
                }

                // Match channel
                if (m_match != null && m_match.ParentCollection != null && m_match.ParentCollection.ParentChannel != null)
                {
                    // Events
                    m_match.ParentCollection.ParentChannel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ParentChannel_PropertyChanged);

                    // Some initialization depend on the match channel
                    if (m_match.ParentCollection.ParentChannel.UserChannelBond != null)
                    {
                        // Define whether user can define keywords
                        m_presenterItemInfoEditViewModel.KeywordListDragDropEditViewModel.CanDefineKeywords = m_match.ParentCollection.ParentChannel.UserChannelBond.CanDefineKeyword;
                    }
                }

                // Comment and embed visibility read this match's collection, so both are announced
                // again after every assignment.
                base.RaisePropertyChanged("Match");

                // Comments
                base.RaisePropertyChanged("IsCommentViewVisible");

                // Embed
                base.RaisePropertyChanged("IsEmbedViewVisible");
            }
        }

        /// <summary>
        /// PresenterItem
        /// </summary>
        public IPresenterItem PresenterItem 
        {
            get { return m_presenterItem; }
            set
            {
                // Reference check: assigning the item already shown skips the unsaved check, the
                // tab choice and all notifications.
                if (value == m_presenterItem)
                {
                    return;
                }

                // Runs while m_presenterItem still holds the outgoing item.
                CheckForUnsavedEditedContent();

                // Set old item as not current 
                if (m_presenterItem != null && m_presenterItem.Extension is IPresenterItemViewModel)
                {
                    IPresenterItemViewModel oldPiViewModel = m_presenterItem.Extension as IPresenterItemViewModel;
                    oldPiViewModel.IsCurrent = false;
                }

                m_presenterItem = value;

                // Set new item as current
                if (m_presenterItem != null && m_presenterItem.Extension is IPresenterItemViewModel)
                {
                    IPresenterItemViewModel piViewModel = m_presenterItem.Extension as IPresenterItemViewModel;
                    piViewModel.IsCurrent = true;
                }

                // Identify the init tab if there is a change
                MatchPanelTabEnum newTabIndex = this.m_tabIndex;
                // Non-segments and Normal segments are shown in both info tabs; other segment
                // types clear them. Example: with the user tab on PresenterItemInfo and not
                // editing, selecting a segment of another type opens Comments; while editing, or
                // with the user on Downloads, m_tabIndex is kept and OpenTab only revalidates it.
                IPresenterItemSegment segment = m_presenterItem as IPresenterItemSegment;
                if (segment == null || segment.SegmentType == SegmentTypeEnum.Normal)
                {
                    this.m_presenterItemInfoViewModel.PresenterItem = this.m_presenterItem;
                    this.m_presenterItemInfoEditViewModel.PresenterItem = this.m_presenterItem;
                    if (this.m_userTabIndex == MatchPanelTabEnum.PresenterItemInfo || this.m_userTabIndex == MatchPanelTabEnum.PresenterItemInfoEdit)
                    {
                        // The info tabs follow editing mode: a user who chose either info tab gets
                        // the edit tab while editing and the read-only tab otherwise.
                        newTabIndex = m_isInEditingMode ? MatchPanelTabEnum.PresenterItemInfoEdit : MatchPanelTabEnum.PresenterItemInfo;
                    }
                }
                else
                {
                    this.m_presenterItemInfoViewModel.PresenterItem = null;
                    this.m_presenterItemInfoEditViewModel.PresenterItem = null;
                    if (!m_isInEditingMode && this.m_userTabIndex == MatchPanelTabEnum.PresenterItemInfo)
                    {
                        newTabIndex = MatchPanelTabEnum.Comments;
                    }
                }

                // Only matches and segments are passed to the comment tab; any other item, or
                // null, clears it.
                this.m_commentViewModel.AnnotatableItem = (value is IPresenterItemMatch || value is IPresenterItemSegment) ? value as IAnnotatableItem : null;

                // Not recorded as the user's choice, so a later item can still return to the tab
                // the user picked.
                this.OpenTab(newTabIndex, false, false);

                // Raise the change events
                this.RaisePropertyChanged("PresenterItem");
                // Save and discard availability depend on the edit tab's item, which was just
                // replaced.
                this.RaiseCanExecuteChanged(SaveEditedContentCommand);
                this.RaiseCanExecuteChanged(DiscardEditedContentCommand);
                this.RaiseCanExecuteChanged(PlayerCommands.SetMatchThumbnailCommand);

                // This has to happen after the property change has finished (eventual selection change)
                BindableObject.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.RaiseCanExecuteChanged(PresenterCommands.DeleteCommand);
                }));
            }
        }
        #endregion

        #region Share
        /// <summary>
        /// Match IShareItem
        /// </summary>
        public IShareItem MatchShareItem
        {
            get { return m_matchShareItem; }
        }
        #endregion

        #region TabControl
        /// <summary>
        /// TabIndex
        /// </summary>
        public Int32 TabIndex
        {
            // Integer view of m_tabIndex for binding; the setter counts as a user choice and never
            // records a pending tab.
            get { return (Int32)m_tabIndex; }
            set { OpenTab((MatchPanelTabEnum)value, true, false); }
        }

        /// <summary>
        /// OpenTab
        /// </summary>
        public void OpenTab(MatchPanelTabEnum tabIndex, Boolean setUserTabIndex, Boolean setPendingTabIndex)
        {
            /// Keep the original tab
            MatchPanelTabEnum originalTab = tabIndex;

            IMatchPanelSubViewModel oldSubViewModel = m_currentSubViewModel;
            // m_tabIndex first takes the requested value and is then replaced by fallbacks until
            // IsViewVisible accepts one.
            m_tabIndex = tabIndex;

            if (setUserTabIndex)
            {
                m_userTabIndex = tabIndex;
            }

            // Fallback order is requested tab, user tab, PresenterItemInfo, PresenterItemInfoEdit,
            // Comments. Example: in fullscreen, not editing, the user sets TabIndex to Downloads;
            // Downloads is hidden, the user tab is now Downloads too, so PresenterItemInfo opens.
            if (!IsViewVisible(m_tabIndex))
            {
                m_tabIndex = m_userTabIndex;
                if (!IsViewVisible(m_tabIndex))
                {
                    m_tabIndex = MatchPanelTabEnum.PresenterItemInfo;
                    if (!IsViewVisible(m_tabIndex))
                    {
                        m_tabIndex = MatchPanelTabEnum.PresenterItemInfoEdit;
                        if (!IsViewVisible(m_tabIndex))
                        {
                            m_tabIndex = MatchPanelTabEnum.Comments;
                        }                       
                    }
                }
            }

            // Maps the chosen tab onto its sub-view-model.
            if (m_tabIndex == MatchPanelTabEnum.PresenterItemInfo)
            {
                m_currentSubViewModel = m_presenterItemInfoViewModel;
            }
            else if (m_tabIndex == MatchPanelTabEnum.PresenterItemInfoEdit)
            {
                m_currentSubViewModel = m_presenterItemInfoEditViewModel;
            }
            else if (m_tabIndex == MatchPanelTabEnum.Comments)
            {
                m_currentSubViewModel = m_commentViewModel;
            }
            else if (m_tabIndex == MatchPanelTabEnum.Downloads)
            {
                m_currentSubViewModel = m_downloadViewModel;
            }
            else if (m_tabIndex == MatchPanelTabEnum.Attachments)
            {
                m_currentSubViewModel = m_attachmentViewModel;
            }
            else if (m_tabIndex == MatchPanelTabEnum.Embed)
            {
                m_currentSubViewModel = m_embedViewModel;
            }
            else
            {
                throw new ArgumentException("unexpected tabIndex");
            }

            // Expansion and the TabIndex notification change only when the sub-view-model changes;
            // reopening the same tab raises nothing.
            if (m_currentSubViewModel != oldSubViewModel)
            {
                if (oldSubViewModel != null)
                {
                    oldSubViewModel.IsExpanded = false;
                }

                if (m_currentSubViewModel != null)
                {
                    m_currentSubViewModel.IsExpanded = true;
                }
                
                RaisePropertyChanged("TabIndex");
            }

            // If we want to jump to a panel that cannot be visual right now we
            // use the pending switching
            if ((setPendingTabIndex) && (m_tabIndex != originalTab))
            {
                // Keeps the requested tab, not the fallback. Example: RestoreContext asks for
                // Comments before a commentable match is set, PresenterItemInfo opens and Comments
                // waits here.
                m_pendingTabIndex = originalTab;
            }
        }

        /// <summary>
        /// IsViewVisible
        /// </summary>
        public Boolean IsViewVisible(MatchPanelTabEnum tabIndex)
        {
            // Each tab is tested against its own visibility property, and None or any other value
            // returns false; because && short-circuits, IsCommentViewVisible, which has side
            // effects, is read only when Comments is tested.
            if (tabIndex == MatchPanelTabEnum.PresenterItemInfo && IsPresenterItemInfoViewVisible)
            {
                return true;
            }
            if (tabIndex == MatchPanelTabEnum.PresenterItemInfoEdit && IsPresenterItemInfoEditViewVisible)
            {
                return true;
            }
            if (tabIndex == MatchPanelTabEnum.Comments && IsCommentViewVisible)
            {
                return true;
            }
            if (tabIndex == MatchPanelTabEnum.Downloads && IsDownloadViewVisible)
            {
                return true;
            }
            if (tabIndex == MatchPanelTabEnum.Attachments && IsAttachmentViewVisible)
            {
                return true;
            }
            if (tabIndex == MatchPanelTabEnum.Embed && IsEmbedViewVisible)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// SaveContext
        /// </summary>
        public void SaveContext()
        {
            // Stored as the enum's integer text, which RestoreContext parses back.
            SystemUIHandler.BrowserManager.SetCookie(MENU_TAB_INDEX, TabIndex.ToString(), 1);
        }

        /// <summary>
        /// RestoreContext
        /// </summary>
        public void RestoreContext()
        {
            // Reads, applies and then always clears the cookie, so a saved tab is restored at most
            // once.
            String tabIndex = SystemUIHandler.BrowserManager.GetCookie(MENU_TAB_INDEX);
            if (!String.IsNullOrEmpty(tabIndex))
            {
                // Text that is not a valid integer, including an overflowing one, and any
                // exception from OpenTab are caught and ignored, leaving the current tab open.
                try
                {
                    MatchPanelTabEnum match = (MatchPanelTabEnum)Int32.Parse(tabIndex);
                    // Counts as the user's choice and records a pending tab if the restored one is
                    // not visible yet.
                    OpenTab(match, true, true);
                }
                catch (Exception)
                {
                }
            }
            SystemUIHandler.BrowserManager.ClearCookie(MENU_TAB_INDEX);
        }
        #endregion

        #region Tabs
        /// <summary>
        /// PresenterItemInfoViewModel
        /// </summary>
        public IPresenterItemInfoViewModel PresenterItemInfoViewModel
        {
            get { return m_presenterItemInfoViewModel; }
        }

        /// <summary>
        /// PresenterItemInfoEditViewModel
        /// </summary>
        public IPresenterItemInfoEditViewModel PresenterItemInfoEditViewModel
        {
            get { return m_presenterItemInfoEditViewModel; }
        }

        /// <summary>
        /// CommentViewModel
        /// </summary>
        public ICommentViewModel CommentViewModel
        {
            get { return m_commentViewModel; }
        }

        /// <summary>
        /// DownloadViewModel
        /// </summary>
        public IDownloadViewModel DownloadViewModel
        {
            get { return m_downloadViewModel; }
        }

        /// <summary>
        /// AttachmentViewModel
        /// </summary>
        public IAttachmentViewModel AttachmentViewModel
        {
            get { return m_attachmentViewModel; }
        }

        /// <summary>
        /// EmbedViewModel
        /// </summary>
        public IEmbedViewModel EmbedViewModel
        {
            get { return m_embedViewModel; }
        }
        #endregion
        #endregion

        #region IMatchPanelEdit
        public IContentPersister ContentPersister
        {
            get { return m_contentPersister; }
            set { m_contentPersister = value; }
        }
	    #endregion

        #region IExpandable Members
        public Boolean IsMatchNavigatorActive
        {
            get { return m_isMatchNavigatorActive; }
            set
            {
                // Notifies on every assignment, even when the value is unchanged.
                m_isMatchNavigatorActive = value;
                RaisePropertyChanged("IsMatchNavigatorActive");
            }
        }
        #endregion

        #region Tab Visible
        /// <summary>
        /// IsPresenterItemInfoViewVisible
        /// </summary>
        public Boolean IsPresenterItemInfoViewVisible
        {
            get
            {
                // For a given editing mode and fullscreen state this is the exact complement of
                // the edit-tab getter below, so one of the two info tabs is always visible and
                // OpenTab's fallback always finds one of them.
                return !m_isInEditingMode ||
                    SystemUIHandler.FullscreenHandler.IsFullscreen;
            }
        }

        /// <summary>
        /// IsPresenterItemInfoEditViewVisible
        /// </summary>
        public Boolean IsPresenterItemInfoEditViewVisible
        {
            get
            {
                // True only while editing outside fullscreen.
                return m_isInEditingMode &&
                   !SystemUIHandler.FullscreenHandler.IsFullscreen;
            }
        }

        /// <summary>
        /// IsCommentViewVisible
        /// </summary>
        public Boolean IsCommentViewVisible
        {
            get
            {
                // Hidden when the presenter is embedded, while editing, without a match or parent
                // collection, or when the collection is not commentable.
                Boolean isCommentVisible =
                    !PresenterContext.IsEmbedded &&
                    !m_isInEditingMode &&
                    m_match != null &&
                    m_match.ParentCollection != null &&
                    m_match.ParentCollection.IsCommentable;

                // Reading this getter consumes a pending Comments request: once comments are
                // visible, the tab is opened as the user's choice and the pending value is reset
                // so it fires only once.
                if (isCommentVisible && m_pendingTabIndex == MatchPanelTabEnum.Comments)
                {
                    MatchPanelTabEnum savedTabIndex = m_pendingTabIndex;
                    // Deferred through the dispatcher because this getter is also read from inside
                    // OpenTab through IsViewVisible, where a direct call would re-enter OpenTab
                    // mid-update.
                    BindableObject.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        OpenTab(savedTabIndex,true,false);
                    }));

                    m_pendingTabIndex = MatchPanelTabEnum.None;
                }

                return isCommentVisible;
            }
        }

        /// <summary>
        /// IsDownloadViewVisible
        /// </summary>
        public Boolean IsDownloadViewVisible
        {
            get
            {
                // Downloads and sharing use the same rule: hidden while editing or in fullscreen.
                return
                    !m_isInEditingMode &&
                    !SystemUIHandler.FullscreenHandler.IsFullscreen;
            }
        }

        /// <summary>
        /// IsAttachmentViewVisible
        /// </summary>
        public Boolean IsAttachmentViewVisible
        {
            get
            {
                // Attachments stay visible in editing mode and hide only in fullscreen.
                return !this.SystemUIHandler.FullscreenHandler.IsFullscreen;
            }
        }

        /// <summary>
        /// IsShareViewVisible
        /// </summary>
        public Boolean IsShareViewVisible
        {
            get
            {
                return
                    !m_isInEditingMode &&
                    !SystemUIHandler.FullscreenHandler.IsFullscreen;
            }
        }

        /// <summary>
        /// IsEmbedViewVisible
        /// </summary>
        public Boolean IsEmbedViewVisible
        {
            get
            {
                // Embedding also needs a match whose parent collection is embeddable.
                return
                    !m_isInEditingMode &&
                    !SystemUIHandler.FullscreenHandler.IsFullscreen &&
                    m_match != null &&
                    m_match.ParentCollection != null &&
                    m_match.ParentCollection.IsEmbeddable;
            }
        }
        #endregion

        #region Commands
        #region Save
        /// <summary> 
        /// SaveEditedContent Command
        /// </summary> 
        public ICommand SaveEditedContentCommand
        {
            // Exposes the shared PlayerCommands instance; this view-model handles it through the
            // local binding made in InitCommandBindings.
            get { return PlayerCommands.SaveEditedContentCommand; }
        }

        /// <summary>
        /// SaveEditedContent_Execute
        /// </summary>
        private void SaveEditedContent_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            SaveEditedContent();
        }

        /// <summary>
        /// SaveEditedContent_CanExecute
        /// </summary>
        private void SaveEditedContent_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanSaveEditedContent;
        }

        /// <summary>
        /// SaveEditedContent
        /// </summary>
        public void SaveEditedContent()
        {
            // MustUpdateDB returns true, so the persister is always asked to save with updateDB
            // set.
            Boolean updateDB = MustUpdateDB();
            this.m_contentPersister.SaveEditedContent(updateDB);
        }

        /// <summary>
        /// CanSaveEditedContent
        /// </summary>
        public Boolean CanSaveEditedContent
        {
            get
            {
                // Requires an item in the edit tab, a non-empty name, a keyword list and dirty
                // content; the persister is read last, so a missing item or an empty name returns
                // false before it is touched.
                return
                    (m_presenterItemInfoEditViewModel.PresenterItem != null) &&
                    (!String.IsNullOrEmpty(m_presenterItemInfoEditViewModel.Name)) &&
                    (m_presenterItemInfoEditViewModel.PresenterItem.KeywordList != null) &&
                    (this.m_contentPersister.IsDirty);
            }
        }
        #endregion

        #region Cancel
        /// <summary> 
        /// DiscardEditedContentCommand 
        /// </summary> 
        public ICommand DiscardEditedContentCommand
        {
            get { return PlayerCommands.DiscardEditedContentCommand; }
        }

        /// <summary>
        /// DiscardEditedContent_Execute
        /// </summary>
        private void DiscardEditedContent_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            DiscardEditedContent();
        }

        /// <summary>
        /// DiscardEditedContent_CanExecute
        /// </summary>
        private void DiscardEditedContent_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanDiscardEditedContent;
        }

        /// <summary>
        /// DiscardEditedContent
        /// </summary>
        public void DiscardEditedContent()
        {
            // Discarding is left entirely to the persister.
            this.m_contentPersister.DiscardEditedContent();
        }

        /// <summary>
        /// CanDiscardEditedContent
        /// </summary>
        public Boolean CanDiscardEditedContent
        {
            // Allowed whenever the edit tab has an item with a keyword list, whether or not
            // anything has changed.
            get { return (m_presenterItemInfoEditViewModel.PresenterItem != null) && (m_presenterItemInfoEditViewModel.PresenterItem.KeywordList != null); }
        }
        #endregion
        #endregion

        #region Private Methods
        /// <summary>
        /// InitCommandBindings
        /// </summary>
        private void InitCommandBindings()
        {
            // Save edited content
            AddLocalCommandBinding(PlayerCommands.SaveEditedContentCommand, SaveEditedContent_Execute, SaveEditedContent_CanExecute);

            // Discard edited content
            AddLocalCommandBinding(PlayerCommands.DiscardEditedContentCommand, DiscardEditedContent_Execute, DiscardEditedContent_CanExecute);
        }

        /// <summary>
        /// MustUpdateDB
        /// </summary>
        private Boolean MustUpdateDB()
        {
            // Always true; every save and unsaved-content check passes this value on.
            Boolean updateDB = true;
            return updateDB;
        }

        /// <summary>
        /// CheckForUnsavedEditedContent
        /// </summary> 
        private void CheckForUnsavedEditedContent()
        {
            Boolean updateDB = MustUpdateDB();
            // Called before the shown item changes, when editing mode is left and when the panel
            // is deactivated.
            m_contentPersister.CheckForUnsavedEditedContent(false/*show dialog*/, updateDB);
        }

        /// <summary>
        /// Reopens the current tab without touching the user or pending tab, so OpenTab's fallback
        /// moves the panel off a tab that has just become hidden; a still-visible tab stays open
        /// and raises nothing.
        /// </summary>
        public void LeaveUnavailableViewIfRequired()
        {
            OpenTab(m_tabIndex, false, false);
        }

        /// <summary>
        /// RaiseAllPropertyChanged
        /// </summary>
        private void RaiseAllPropertyChanged()
        {
            // Editing mode and fullscreen feed most visibility getters, so all of them are
            // announced together; a reader of IsCommentViewVisible can then also act on a pending
            // Comments tab.
            RaisePropertyChanged("IsInEditingMode");
            RaisePropertyChanged("IsPresenterItemInfoViewVisible");
            RaisePropertyChanged("IsPresenterItemInfoEditViewVisible");
            RaisePropertyChanged("IsCommentViewVisible");
            RaisePropertyChanged("IsDownloadViewVisible");
            RaisePropertyChanged("IsAttachmentViewVisible");
            RaisePropertyChanged("IsShareViewVisible");
            RaisePropertyChanged("IsEmbedViewVisible");
        }
        #endregion

        #region Events
        void ParentChannel_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Channel rights can change after the match is set, so CanDefineKeywords is refreshed
            // through the same null-guarded path the Match setter uses.
            if (BindableObject.IsProperty(sender, e, "UserChannelBond"))
            {
                if (m_match != null && m_match.ParentCollection != null && m_match.ParentCollection.ParentChannel != null && m_match.ParentCollection.ParentChannel.UserChannelBond != null)
                {
                    // Define whether user can define keywords
                    m_presenterItemInfoEditViewModel.KeywordListDragDropEditViewModel.CanDefineKeywords = m_match.ParentCollection.ParentChannel.UserChannelBond.CanDefineKeyword;
                }
            }
        }

        void ParentCollection_PropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Comment
            if (BindableObject.IsProperty(sender, e, "IsCommentable"))
            {
                // Announces the new visibility and revalidates, so a panel showing Comments moves
                // to another tab when the collection stops allowing comments.
                RaisePropertyChanged("IsCommentViewVisible");
                LeaveUnavailableViewIfRequired();
            }
            // Embed
            else if (BindableObject.IsProperty(sender, e, "IsEmbeddable"))
            {
                // Same for embedding: an open Embed tab is left when the collection is no longer
                // embeddable.
                RaisePropertyChanged("IsEmbedViewVisible");
                LeaveUnavailableViewIfRequired();
            }
            // Download
            else if (BindableObject.IsProperty(sender, e, "IsDownloadable"))
            {
            }
        }

        void m_subViewModel_ContextSaveRequested(Object sender)
        {
            // Forwards the download tab's request to RequestSaveContext.
            this.RequestSaveContext();
        }

        void PresenterContext_FreezeContextChanged(Object sender, FreezeContextChangedArgs e)
        {
            Int32 flags = PresenterContext.FreezeManager.CombinedFreezeContext;
            // IsFrozen is true when any of bits 1, 2, 4, 8, 16, 32, 64 or 4096 is set, that is
            // when flags & 4223 is non-zero; all other bits are ignored. Example: flags 4224 (4096
            // + 128) gives true, while 128 alone gives false.
            this.IsFrozen = (flags & 1) != 0 ||
                (flags & 2) != 0 ||
                (flags & 4) != 0 ||
                (flags & 8) != 0 ||
                (flags & 16) != 0 ||
                (flags & 64) != 0 ||
                (flags & 32) != 0 ||
                (flags & 4096) != 0;
        }

        /// <summary> 
        /// globalCache_PresenterItemAdded
        /// </summary> 
        private void globalCache_PresenterItemAdded(IPresenterItem presenterItem) 
        {
        }

        /// <summary>
        /// globalCache_PresenterItemRemoved
        /// </summary>
        private void globalCache_PresenterItemRemoved(IPresenterItem presenterItem, int index)
        {
            // Reference comparison with the shown item; clearing it through the setter runs the
            // unsaved check, clears IsCurrent on its view-model and revalidates the tab.
            if (presenterItem == this.PresenterItem)
            {
                this.PresenterItem = null;
            }
        }

        /// <summary> 
        /// Handle the fullscreen change event
        /// </summary> 
        private void SystemUIHandler_FullscreenChanged(bool newStateIsFullscreen)
        {
            // Entering fullscreen hides several tabs, so the tab is revalidated; leaving
            // fullscreen in edit mode hides the read-only info tab, so it is revalidated too.
            if (newStateIsFullscreen || m_isInEditingMode)
            {
                LeaveUnavailableViewIfRequired();
            }
            // Raised after any tab move in both branches, including leaving fullscreen outside
            // editing, where tabs only become visible and no revalidation is needed.
            RaiseAllPropertyChanged();
        }
        #endregion
    }
}
