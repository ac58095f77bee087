/*
 * Drives the comment panel for one annotatable item. Setting AnnotatableItem moves the
 * property-change subscriptions to the new item and its parent collection, rebuilds the list of
 * comment item view models and announces every derived property. Writing, editing, saving,
 * discarding and deleting textual annotations run through routed command bindings. Their
 * can-execute checks combine login state, the collection's user rights, fullscreen state and the
 * current edit mode. The list is built lazily: while the panel is collapsed, changes only set a
 * dirty flag, and the rebuild happens on the next expand. One shared hyperlink editor works on
 * either the new or the edited comment text, keyed by a property name that it echoes back on save
 * or discard.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using System.Windows.Input;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Player.Resources;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.ViewModel.Player
{
    /// <summary>
    /// This is a view model for the game t match comment view
    /// </summary>
    public class CommentViewModel :
        DisposablePlayerViewModelBase,
        ICommentViewModel
    {
        #region constructor
        /// <summary>
        /// The collections and the hyperlink editor are created before any handler can fire. The
        /// three external subscriptions made here are the ones DisposeDerived detaches, so any new
        /// subscription must be added in both places.
        /// </summary>
        public CommentViewModel(IPresenterContext presenterContext, ISettingsManager settingsManager) :
            base(presenterContext, settingsManager)
        {
            m_annotatableItemEx = new ExpandableItem<IAnnotatableItem>();
            m_commentItemList = new ObservableCollection<ICommentItemViewModel>();
            InitCommandBindings();

            m_hyperlinkEditorViewModel = new HyperlinkEditorViewModel();
            m_hyperlinkEditorViewModel.HyperlinkSaved += m_hyperlinkEditorViewModel_HyperlinkSaved;
            m_hyperlinkEditorViewModel.HyperlinkDiscarded += m_hyperlinkEditorViewModel_HyperlinkDiscarded;

            PresenterContext.SessionManager.PropertyChanged += SessionManager_PropertyChanged;
            PresenterContext.FreezeManager.FreezeContextChanged += PresenterContext_FreezeContextChanged;
            SystemUIHandler.FullscreenHandler.FullscreenChanged += SystemUIHandler_FullscreenChanged;
        }

        /// <summary>
        /// Detaches every handler attached by the constructor and by the AnnotatableItem setter. It
        /// then disposes the comment item view models, and only after that lets the base class run
        /// its own cleanup.
        /// </summary>
        protected override void DisposeDerived()
        {
            PresenterContext.SessionManager.PropertyChanged -= SessionManager_PropertyChanged;
            PresenterContext.FreezeManager.FreezeContextChanged -= PresenterContext_FreezeContextChanged;
            SystemUIHandler.FullscreenHandler.FullscreenChanged -= SystemUIHandler_FullscreenChanged;

            m_hyperlinkEditorViewModel.HyperlinkSaved -= m_hyperlinkEditorViewModel_HyperlinkSaved;
            m_hyperlinkEditorViewModel.HyperlinkDiscarded -= m_hyperlinkEditorViewModel_HyperlinkDiscarded;

            // The collection and item handlers exist only when an item with those links was set,
            // hence the null guards.
            if (m_collection != null)
                m_collection.PropertyChanged -= m_collection_PropertyChanged;

            if (m_annotatableItem != null)
                m_annotatableItem.PropertyChanged -= m_annotatableItem_PropertyChanged;

            DestroyCommentItemList();

            base.DisposeDerived();
        }
        #endregion


        #region public methods and properties

        #region general stuff

        /// <summary>
        /// Expanding also expands the wrapped item and flushes any pending list rebuild. Collapsing
        /// only records the state, because UpdateCommentItemList returns early while collapsed and
        /// CommentItemList then reports null.
        /// </summary>
        public override bool IsExpanded
        {
            get { return base.IsExpanded; }
            set
            {
                base.IsExpanded = value;
                AnnotatableItemEx.IsExpanded = value;

                if (value)
                {
                    // Passes false because any pending change is already held in
                    // m_annotationListHasChanged. The scroll to the newest comment is requested
                    // only on the first expand after a new item was set, since the flag is cleared
                    // right after.
                    UpdateCommentItemList(false, m_bScrollToEndOnFirstExpand);
                    m_bScrollToEndOnFirstExpand = false;
                }

                // Several can-execute checks depend on IsExpanded, so every command state is
                // refreshed on each toggle.
                RaiseAllPropertyChanged();
            }
        }


        public IHyperlinkEditorViewModel HyperlinkEditorViewModel
        {
            get { return this.m_hyperlinkEditorViewModel; }
        }


        public IAnnotatableItem AnnotatableItem
        {
            get { return m_annotatableItem; }

            set
            {
                // Assigning the same item again does nothing: the user is not prompted about
                // unsaved text and the list is not rebuilt.
                if (value == m_annotatableItem)
                    return;

                // Offers to save pending text while m_annotatableItem still points to the old
                // item. Any edit mode still open afterwards is discarded, so no mode carries over
                // to the new item.
                CheckForUnsavedComment();
                HyperlinkEditorViewModel.Close();

                if (IsEditingComment)
                    DiscardEditedComment();

                if (IsWritingNewComment)
                    DiscardNewComment();

                // Handlers are detached from the old collection and item before the fields are
                // overwritten; otherwise the old objects would keep notifying this view model.
                if (m_collection != null)
                    m_collection.PropertyChanged -= m_collection_PropertyChanged;

                if (m_annotatableItem != null)
                    m_annotatableItem.PropertyChanged -= m_annotatableItem_PropertyChanged;


                m_annotatableItem = value;
                m_annotatableItemEx.Item = value;

                // Only presenter items have a parent collection, found by walking up from the item
                // through its content reference. For any other annotatable item, or when no parent
                // is found, m_collection stays null, and CanWriteNewComment and CanSaveNewComment
                // then return false.
                IPresenterItem value_as_PresenterItem = m_annotatableItem as IPresenterItem;
                if (value_as_PresenterItem != null)
                    m_collection = PIHelper.FindParentPresenterItem(value_as_PresenterItem.ContentReference.CollectionOf(), value_as_PresenterItem) as IPresenterItemCollection;
                else
                    m_collection = null;

                if (m_collection != null)
                    m_collection.PropertyChanged += m_collection_PropertyChanged;

                if (m_annotatableItem != null)
                    m_annotatableItem.PropertyChanged += m_annotatableItem_PropertyChanged;


                // Marks the list dirty and asks for a scroll; if the panel is collapsed, nothing
                // is built yet. Both scroll flags are set after the call, so the next
                // AnnotationList change and the first expand also bring the first shown comment
                // into focus.
                UpdateCommentItemList(true, true);
                m_bScrollToEndOnNextUpdate = true;
                m_bScrollToEndOnFirstExpand = true;

                // Every property derived from the item is announced, since the item change can
                // alter any of them.
                RaisePropertyChanged("AnnotatableItem");
                RaisePropertyChanged("PresenterItem");
                RaisePropertyChanged("UserInfo");
                RaisePropertyChanged("HasAnnotatableItem");
                RaisePropertyChanged("IsMatch");
                RaisePropertyChanged("IsMatchAndHasSegmentAnnotations");
                RaisePropertyChanged("IsNormalSegment");
                RaisePropertyChanged("IsAnnotationSegment");
                RaisePropertyChanged("TotalSegmentAnnotationCount");
                RaisePropertyChanged("AnnotationCountString");

            }
        }

        public IExpandableItem<IAnnotatableItem> AnnotatableItemEx
        {
            get { return m_annotatableItemEx; }
        }

        public IPresenterItem PresenterItem
        {
            get { return m_annotatableItem as IPresenterItem; }
        }

        /// <summary>
        /// Returns null while collapsed, so bindings show no items until the panel is expanded.
        /// </summary>
        public ObservableCollection<ICommentItemViewModel> CommentItemList
        {
            get
            {
                if (IsExpanded)
                    return m_commentItemList;
                return null;
            }
        }
        public UserInfo UserInfo
        {
            get
            {
                return this.PresenterContext.SessionManager.UserInfo;
            }
        }

        public bool HasAnnotatableItem
        {
            get
            {
                return m_annotatableItem != null;
            }
        }

        public bool IsMatch
        {
            get
            {
                return m_annotatableItem is IPresenterItemMatch;
            }
        }

        /// <summary>
        /// True only for a match that has segment annotations by TotalSegmentAnnotationCount, and
        /// only outside fullscreen. SystemUIHandler_FullscreenChanged raises a notice for it on
        /// every toggle.
        /// </summary>
        public bool IsMatchAndHasSegmentAnnotations
        {
            get
            {
                if (IsMatch && TotalSegmentAnnotationCount > 0 && SystemUIHandler.FullscreenHandler.IsFullscreen == false)
                    return true;

                return false;
            }
        }

        public bool IsNormalSegment
        {
            get
            {
                IPresenterItemSegment t = m_annotatableItem as IPresenterItemSegment;
                return t != null && t.SegmentType == SegmentTypeEnum.Normal;
            }
        }

        public bool IsAnnotationSegment
        {
            get
            {
                IPresenterItemSegment t = m_annotatableItem as IPresenterItemSegment;
                return t != null && t.SegmentType == SegmentTypeEnum.Annotation;
            }
        }

        /// <summary>
        /// Computed as the item's AnnotationCount minus the size of its own AnnotationList; for
        /// example, a count of 7 with 2 entries in the list gives 5. Non-matches and a null list
        /// give 0.
        /// </summary>
        public int TotalSegmentAnnotationCount
        {
            get
            {
                if (m_annotatableItem != null && IsMatch && m_annotatableItem.AnnotationList != null)
                    return m_annotatableItem.AnnotationCount - m_annotatableItem.AnnotationList.Count;

                return 0;
            }
        }

        /// <summary>
        /// A match shows its AnnotationCount, while a segment shows the size of its own list. The
        /// leading space and parentheses are part of the result, as in " (3)", and every other case
        /// gives " (0)".
        /// </summary>
        public string AnnotationCountString
        {
            get
            {
                if (m_annotatableItem is IPresenterItemMatch)
                    return " (" + m_annotatableItem.AnnotationCount + ")";

                if (m_annotatableItem is IPresenterItemSegment && m_annotatableItem.AnnotationList != null)
                    return " (" + m_annotatableItem.AnnotationList.Count + ")";

                return " (0)";
            }
        }

        public bool IsUserLoggedIn
        {
            get { return this.PresenterContext.SessionManager.IsUserLoggedIn; }
        }


        /// <summary>
        /// Hides the name, description and statistics while either edit mode is active.
        /// </summary>
        public bool ShowNameAndDescriptionAndStats
        {
            get
            {
                return !IsWritingNewComment && !IsEditingComment;
            }
        }

        /// <summary>
        /// Setting either mode flag moves focus to the matching text box through FocusProperty. It
        /// also refreshes the commands that depend on the mode, including entering fullscreen.
        /// Notices are raised even when the value does not change.
        /// </summary>
        public bool IsWritingNewComment
        {
            get { return m_isWritingNewComment; }
            set
            {
                m_isWritingNewComment = value;
                FocusProperty = "NewComment";
                RaisePropertyChanged("IsWritingNewComment");
                RaisePropertyChanged("CanWriteNewComment");
                RaisePropertyChanged("ShowNameAndDescriptionAndStats");
                RaiseCanExecuteChanged(EditCommentCommand);
                RaiseCanExecuteChanged(DeleteCommentCommand);
                RaiseCanExecuteChanged(PresenterCommands.EnterFullscreenCommand);
            }
        }

        public bool IsEditingComment
        {
            get { return m_isEditingComment; }
            set
            {
                m_isEditingComment = value;
                FocusProperty = "EditedComment";
                RaisePropertyChanged("IsEditingComment");
                RaisePropertyChanged("CanWriteNewComment");
                RaisePropertyChanged("ShowNameAndDescriptionAndStats");
                RaiseCanExecuteChanged(EditCommentCommand);
                RaiseCanExecuteChanged(DeleteCommentCommand);
                RaiseCanExecuteChanged(PresenterCommands.EnterFullscreenCommand);
            }
        }


        #endregion

        #region commands

        #region WriteNewCommentCommand

        public ICommand WriteNewCommentCommand
        {
            get { return PlayerCommands.WriteNewCommentCommand; }
        }

        private void WriteNewComment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            WriteNewComment();
        }

        private void WriteNewComment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanWriteNewComment;
        }

        /// <summary>
        /// Starts from empty text so no earlier draft reappears. The NewComment setter also
        /// re-queries SaveNewCommentCommand, which stays disabled until text is typed.
        /// </summary>
        public void WriteNewComment()
        {
            this.NewComment = string.Empty;
            this.IsWritingNewComment = true;
        }

        /// <summary>
        /// Requires all of the following: no active edit mode, an expanded panel, a parent
        /// collection with a rights object, a commentable collection, a logged-in user with
        /// UserInfo, and either the match-edit or the own-comment-edit right. A missing collection
        /// or rights object gives false.
        /// </summary>
        public bool CanWriteNewComment
        {
            get
            {
                if (m_isWritingNewComment || m_isEditingComment)
                    return false;

                if (this.IsExpanded && m_collection != null)
                {
                    var bond = m_collection.UserCollectionBond;

                    if (bond != null)
                        return (!IsEditingComment && !IsWritingNewComment && m_collection.IsCommentable && IsUserLoggedIn && UserInfo != null && (bond.CanEditMatch || bond.CanEditMyComment));
                }

                return false;
            }
        }

        #endregion

        #region SaveNewCommentCommand

        public ICommand SaveNewCommentCommand
        {
            get { return PlayerCommands.SaveNewCommentCommand; }
        }

        private void SaveNewComment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            SaveNewComment();
        }

        private void SaveNewComment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSaveNewComment;
        }

        /// <summary>
        /// Builds the annotation from the current text and user and attaches it to the item. It
        /// then leaves writing mode, notifies listeners and sets the scroll flag for the next list
        /// update.
        /// </summary>
        public void SaveNewComment()
        {
            TextualAnnotation annotation = new TextualAnnotation();

            annotation.Id = -1; // not from database
            annotation.Comment = m_newComment;
            // Without UserInfo, the signature's user fields are left as TextualAnnotation set
            // them.
            UserInfo userInfo = this.UserInfo;
            if (userInfo != null)
            {
                annotation.Signature.UserId = userInfo.AccountId;
                annotation.Signature.UserName = userInfo.UserName;
            }
            // Both dates get the same value, read once from the clock.
            annotation.Signature.CreationDate = DateTime.UtcNow;
            annotation.Signature.ModifiedDate = annotation.Signature.CreationDate;

            IPresenterItemSegment annotatableItem_as_Segment = m_annotatableItem as IPresenterItemSegment;
            if (annotatableItem_as_Segment != null && annotatableItem_as_Segment.IsTemporary)
            {
                // Special case workaround: Comments in the Quick Segments panel.
                // Normally, a temporary segment would not be allowed to have a comment.
                // Here it is able to hold 1 comment, until it is saved due to a trick 
                // (necessary since the UI does not allow to open a Comment dialog for
                // a segment that is not saved in the database, but has to be saved due to having a comment).

                // Don't add it to the database because it is only added due to a comment.
                annotatableItem_as_Segment.Parent = null; // preventing update to database
                // Unlike the normal path, this call passes false. The segment, with its parent
                // cleared, is then registered in the global presenter data cache.
                m_annotatableItem.AddAnnotation(annotation, false);
                PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(annotatableItem_as_Segment, true);
            }
            else
            {
                m_annotatableItem.AddAnnotation(annotation, true);
            }

            IsWritingNewComment = false;

            if (NewCommentSaved != null)
                NewCommentSaved(m_annotatableItem);

            // Sets the flag so that the next AnnotationList change rebuilds the list with the
            // first shown comment in focus.
            m_bScrollToEndOnNextUpdate = true;
        }

        /// <summary>
        /// Uses the same rights checks as CanWriteNewComment, without the mode checks, and also
        /// requires non-empty text. The NewComment setter re-queries this on every change.
        /// </summary>
        public bool CanSaveNewComment
        {
            get
            {
                if (this.IsExpanded && m_collection != null)
                {
                    var bond = m_collection.UserCollectionBond;

                    if (bond != null)
                        return (m_newComment.Length > 0 && m_collection.IsCommentable && IsUserLoggedIn && UserInfo != null && (bond.CanEditMatch || bond.CanEditMyComment));
                }

                return false;
            }
        }

        #endregion

        #region DiscardNewCommentCommand

        public ICommand DiscardNewCommentCommand
        {
            get { return PlayerCommands.DiscardNewCommentCommand; }
        }

        private void DiscardNewComment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            DiscardNewComment();
        }

        private void DiscardNewComment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanDiscardNewComment;
        }

        /// <summary>
        /// Clears the draft before leaving writing mode. The event fires only when an item is set.
        /// </summary>
        public void DiscardNewComment()
        {
            NewComment = string.Empty;
            IsWritingNewComment = false;

            if (NewCommentDiscarded != null && m_annotatableItem != null)
                NewCommentDiscarded(m_annotatableItem);
        }

        public bool CanDiscardNewComment
        {
            get { return true; }
        }

        #endregion

        #region SaveEditedCommentCommand

        public ICommand SaveEditedCommentCommand
        {
            get { return PlayerCommands.SaveEditedCommentCommand; }
        }

        private void SaveEditedComment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            SaveEditedComment();
        }

        private void SaveEditedComment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanSaveEditedComment;
        }

        /// <summary>
        /// Copies the edited text into the annotation held since EditComment, updates its
        /// modification time and passes it to the item. The reference is then cleared, so a later
        /// edit starts fresh. Edit mode ends and listeners are notified even when no annotation was
        /// held.
        /// </summary>
        public void SaveEditedComment()
        {
            if (m_editedAnnotation != null)
            {
                m_editedAnnotation.Comment = m_editedComment;
                m_editedAnnotation.Signature.ModifiedDate = DateTime.UtcNow;

                m_annotatableItem.UpdateAnnotation(m_editedAnnotation, true);
                m_editedAnnotation = null;
            }

            IsEditingComment = false;

            if (EditedCommentSaved != null)
                EditedCommentSaved(m_annotatableItem);
        }

        /// <summary>
        /// Needs only an expanded panel and non-empty text; the rights were checked when editing
        /// began, through CanEditComment.
        /// </summary>
        public bool CanSaveEditedComment
        {
            get
            {
                return (this.IsExpanded && m_editedComment.Length > 0);
            }
        }

        #endregion

        #region DiscardEditedCommentCommand

        public ICommand DiscardEditedCommentCommand
        {
            get { return PlayerCommands.DiscardEditedCommentCommand; }
        }

        private void DiscardEditedComment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            DiscardEditedComment();
        }

        private void DiscardEditedComment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanDiscardEditedComment;
        }

        /// <summary>
        /// Clears the held annotation and the text before leaving edit mode. The event fires only
        /// when an item is set.
        /// </summary>
        public void DiscardEditedComment()
        {
            m_editedAnnotation = null;
            EditedComment = string.Empty;
            IsEditingComment = false;

            if (EditedCommentDiscarded != null && m_annotatableItem != null)
                EditedCommentDiscarded(m_annotatableItem);
        }

        public bool CanDiscardEditedComment
        {
            get { return true; }
        }

        #endregion

        #region EditCommentCommand

        public ICommand EditCommentCommand
        {
            get { return PlayerCommands.EditCommentCommand; }
        }

        private void EditComment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            EditComment(e.Parameter as TextualAnnotation);
        }

        private void EditComment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanEditComment(e.Parameter as TextualAnnotation);
        }

        /// <summary>
        /// Holds the annotation object itself and copies its text into EditedComment, so typing
        /// changes only EditedComment until SaveEditedComment writes it back. A null argument, such
        /// as a command parameter that is not a TextualAnnotation, stores null and leaves edit mode
        /// as it was.
        /// </summary>
        public void EditComment(TextualAnnotation annotation)
        {
            m_editedAnnotation = annotation;

            if (m_editedAnnotation != null)
            {
                EditedComment = m_editedAnnotation.Comment;
                IsEditingComment = true;
            }
        }

        /// <summary>
        /// Refused while writing a new comment, in fullscreen, for non-presenter or temporary
        /// items, or when there is no parent collection. Otherwise the user must be logged in with
        /// UserInfo, the rights must allow match or own-comment editing, and the annotation must be
        /// signed by the current account. So a user holding CanEditMatch still cannot edit another
        /// account's comment.
        /// </summary>
        public bool CanEditComment(TextualAnnotation annotation)
        {
            if (IsWritingNewComment || SystemUIHandler.FullscreenHandler.IsFullscreen)
                return false;
            IPresenterItem presenterItem = m_annotatableItem as IPresenterItem;
            if (presenterItem == null)
                return false;
            if (presenterItem.IsTemporary)
                return false;

            IPresenterItemCollection collection = PIHelper.FindParentPresenterItem(presenterItem.ContentReference.CollectionOf(), presenterItem) as IPresenterItemCollection;
            if (collection == null)
                return false;

            bool isUserLoggedIn = IsUserLoggedIn;
            UserCollectionRights collectionBond = null;
            // The rights object is read only for a logged-in user; otherwise it stays null and the
            // result is false.
            if (isUserLoggedIn)
                collectionBond = collection.UserCollectionBond;

            var result = (isUserLoggedIn && this.PresenterContext.SessionManager.UserInfo != null && collectionBond != null &&
                                (collectionBond.CanEditMatch || collectionBond.CanEditMyComment) &&
                                this.PresenterContext.SessionManager.UserInfo != null && annotation != null && annotation.Signature != null && annotation.Signature.UserId == this.PresenterContext.SessionManager.UserInfo.AccountId);

            return result;
        }

        #endregion

        #region DeleteCommentCommand

        public ICommand DeleteCommentCommand
        {
            get { return PlayerCommands.DeleteCommentCommand; }
        }

        private void DeleteComment_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            DeleteComment(e.Parameter as TextualAnnotation);
        }

        private void DeleteComment_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanDeleteComment(e.Parameter as TextualAnnotation);
        }

        /// <summary>
        /// Does nothing when no item is set. Any AnnotationList notice the item then raises
        /// rebuilds the shown list.
        /// </summary>
        public void DeleteComment(TextualAnnotation annotation)
        {
            if (m_annotatableItem != null)
                m_annotatableItem.RemoveAnnotation(annotation, true);
        }

        /// <summary>
        /// Has the same preconditions as CanEditComment, but CanEditMatch alone allows deleting any
        /// comment. With only CanEditMyComment, the result is true for a comment signed by the
        /// current account id and false for any other.
        /// </summary>
        public bool CanDeleteComment(TextualAnnotation annotation)
        {
            if (IsWritingNewComment || SystemUIHandler.FullscreenHandler.IsFullscreen)
                return false;

            IPresenterItem presenterItem = m_annotatableItem as IPresenterItem;
            if (presenterItem == null)
                return false;
            if (presenterItem.IsTemporary)
                return false;

            IPresenterItemCollection collection = PIHelper.FindParentPresenterItem(presenterItem.ContentReference.CollectionOf(), presenterItem) as IPresenterItemCollection;
            if (collection == null)
                return false;

            bool isUserLoggedIn = IsUserLoggedIn;
            UserCollectionRights collectionBond = null;
            if (isUserLoggedIn)
                collectionBond = collection.UserCollectionBond;

            var result = (isUserLoggedIn && this.PresenterContext.SessionManager.UserInfo != null && collectionBond != null &&
                                (collectionBond.CanEditMatch || (collectionBond.CanEditMyComment && this.PresenterContext.SessionManager.UserInfo != null && annotation != null && annotation.Signature != null && annotation.Signature.UserId == this.PresenterContext.SessionManager.UserInfo.AccountId)));

            return result;
        }

        #endregion

        #region OpenHyperLinkEditorCommand

        public ICommand OpenHyperlinkEditorCommand
        {
            get { return PresenterCommands.OpenHyperlinkEditorCommand; }
        }

        /// <summary>
        /// The parameter names which text to edit. Marking the routed event handled stops it from
        /// routing further.
        /// </summary>
        private void OpenHyperlinkEditor_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            OpenHyperlinkEditor(e.Parameter as string);
            e.Handled = true;
        }

        private void OpenHyperlinkEditor_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CanOpenHyperlinkEditor;
        }

        /// <summary>
        /// Hands the chosen text and its current selection to the shared editor. The property name
        /// travels along as the id that HyperlinkSaved and HyperlinkDiscarded return. Any other
        /// name opens nothing.
        /// </summary>
        public void OpenHyperlinkEditor(string propertyName)
        {
            if (propertyName == "NewComment")
            {
                m_hyperlinkEditorViewModel.Open(propertyName, this.NewComment, this.NewCommentSelectionStart, this.NewCommentSelectionLength);
            }
            else if (propertyName == "EditedComment")
            {
                m_hyperlinkEditorViewModel.Open(propertyName, this.EditedComment, this.EditedCommentSelectionStart, this.EditedCommentSelectionLength);
            }
        }

        public bool CanOpenHyperlinkEditor
        {
            get { return true; }
        }

        #endregion
        #endregion



        #region binding properties

        private string m_newComment = String.Empty;
        /// <summary>
        /// Re-queries SaveNewCommentCommand on every change, so the save command follows whether
        /// the text is empty.
        /// </summary>
        public string NewComment
        {
            get { return m_newComment; }
            set
            {
                m_newComment = value;
                RaisePropertyChanged("NewComment");
                RaiseCanExecuteChanged(SaveNewCommentCommand);
            }
        }


        private string m_editedComment = String.Empty;
        /// <summary>
        /// Re-queries SaveEditedCommentCommand on every change, since CanSaveEditedComment requires
        /// non-empty text.
        /// </summary>
        public string EditedComment
        {
            get { return m_editedComment; }
            set
            {
                m_editedComment = value;
                RaisePropertyChanged("EditedComment");
                RaiseCanExecuteChanged(SaveEditedCommentCommand);
            }
        }


        /// <summary>
        /// The selection values go to the hyperlink editor when it opens. After a hyperlink is
        /// saved, they place the caret at the end of the link.
        /// </summary>
        public int NewCommentSelectionStart
        {
            get { return m_newCommentSelectionStart; }
            set { m_newCommentSelectionStart = value; RaisePropertyChanged("NewCommentSelectionStart"); }
        }


        public int NewCommentSelectionLength
        {
            get { return m_newCommentSelectionLength; }
            set { m_newCommentSelectionLength = value; RaisePropertyChanged("NewCommentSelectionLength"); }
        }


        public int EditedCommentSelectionStart
        {
            get { return m_editedCommentSelectionStart; }
            set { m_editedCommentSelectionStart = value; RaisePropertyChanged("EditedCommentSelectionStart"); }
        }


        public int EditedCommentSelectionLength
        {
            get { return m_editedCommentSelectionLength; }
            set { m_editedCommentSelectionLength = value; RaisePropertyChanged("EditedCommentSelectionLength"); }
        }
        #endregion

        #endregion


        #region public events

        /// <summary>
        /// Raised with the item after a new comment has been added to it and writing mode has
        /// ended.
        /// </summary>
        public event CommentSavedHandler NewCommentSaved;

        public event CommentSavedHandler EditedCommentSaved;

        /// <summary>
        /// The discard events are raised only when an item is set.
        /// </summary>
        public event CommentDiscardedHandler NewCommentDiscarded;

        public event CommentDiscardedHandler EditedCommentDiscarded;

        #endregion


        #region private methods

        /// <summary>
        /// Each item view model is disposed before the list is cleared, so every removed item has
        /// its Dispose run.
        /// </summary>
        private void DestroyCommentItemList()
        {
            foreach (ICommentItemViewModel item in m_commentItemList)
            {
                item.Dispose();
            }

            m_commentItemList.Clear();
        }

        /// <summary>
        /// The first argument only marks the list dirty; the rebuild waits until the panel is
        /// expanded, so many changes while collapsed cost one rebuild. Scrolling is requested
        /// through FocusProperty even when no rebuild was needed.
        /// </summary>
        private void UpdateCommentItemList(bool annotationListHasChanged, bool scrollToEnd)
        {
            if (annotationListHasChanged)
                m_annotationListHasChanged = true;

            if (!IsExpanded)
                return;

            if (m_annotationListHasChanged)
            {
                DestroyCommentItemList();

                if (m_annotatableItem != null && m_annotatableItem.AnnotationList != null)
                {
                    bool editedAnnotationInList = false;

                    // Walks AnnotationList from last to first, so the shown order is reversed: a
                    // list A, B, C yields items C, B, A, and "FirstComment" refers to C.
                    for (int i = m_annotatableItem.AnnotationList.Count - 1; i >= 0; i--)
                    {
                        TextualAnnotation annotation = m_annotatableItem.AnnotationList[i];
                        ICommentItemViewModel item = new CommentItemViewModel(PresenterContext, SettingsManager, annotation, m_collection);
                        m_commentItemList.Add(item);

                        // Checks by Id whether the comment under edit is still in the list. If it
                        // is gone, the open edit is discarded.
                        if (m_editedAnnotation != null && annotation.Id == m_editedAnnotation.Id)
                            editedAnnotationInList = true;
                    }

                    if (!editedAnnotationInList && IsEditingComment)
                        DiscardEditedComment();
                }

                m_annotationListHasChanged = false;
                RaisePropertyChanged("CommentItemList");
            }

            if (scrollToEnd)
                FocusProperty = "FirstComment";
        }

        #region command bindings

        /// <summary>
        /// Each command property returns the same command object that is bound here, so the view
        /// and these handlers refer to the same command.
        /// </summary>
        private void InitCommandBindings()
        {
            AddLocalCommandBinding(PlayerCommands.WriteNewCommentCommand, WriteNewComment_Execute, WriteNewComment_CanExecute);
            AddLocalCommandBinding(PlayerCommands.SaveNewCommentCommand, SaveNewComment_Execute, SaveNewComment_CanExecute);
            AddLocalCommandBinding(PlayerCommands.DiscardNewCommentCommand, DiscardNewComment_Execute, DiscardNewComment_CanExecute);
            AddLocalCommandBinding(PlayerCommands.SaveEditedCommentCommand, SaveEditedComment_Execute, SaveEditedComment_CanExecute);
            AddLocalCommandBinding(PlayerCommands.DiscardEditedCommentCommand, DiscardEditedComment_Execute, DiscardEditedComment_CanExecute);
            AddLocalCommandBinding(PlayerCommands.EditCommentCommand, EditComment_Execute, EditComment_CanExecute);
            AddLocalCommandBinding(PlayerCommands.DeleteCommentCommand, DeleteComment_Execute, DeleteComment_CanExecute);
            AddLocalCommandBinding(PresenterCommands.OpenHyperlinkEditorCommand, OpenHyperlinkEditor_Execute, OpenHyperlinkEditor_CanExecute);
        }
        #endregion

        /// <summary>
        /// Before the item switches, asks the user whether to keep pending text. A new draft counts
        /// when it is non-empty. An edit counts only when its text differs from the annotation's
        /// stored comment, so an edit opened and left untouched asks nothing. When the user
        /// declines, nothing is saved here, and the setter then discards the text.
        /// </summary>
        private void CheckForUnsavedComment()
        {
            if (m_annotatableItem != null)
            {
                if (IsWritingNewComment && !string.IsNullOrEmpty(m_newComment))
                {
                    var result = SystemUIHandler.LocalShellHandler.Confirm(PlayerViewModelStrings.IDS_ConfirmSaveNewComment);
                    if (result)
                        SaveNewComment();
                }
                else if (IsEditingComment && m_editedAnnotation != null && m_editedComment != m_editedAnnotation.Comment)
                {
                    var result = SystemUIHandler.LocalShellHandler.Confirm(PlayerViewModelStrings.IDS_ConfirmSaveEditedComment);
                    if (result)
                        SaveEditedComment();
                }
            }
        }

        /// <summary>
        /// Refreshes the login-dependent properties and the can-execute state of the
        /// rights-dependent commands in one place. It is called on expand and on login, user and
        /// collection-rights changes.
        /// </summary>
        private void RaiseAllPropertyChanged()
        {
            RaisePropertyChanged("IsUserLoggedIn");
            RaisePropertyChanged("CanWriteNewComment");
            RaisePropertyChanged("CanSaveNewComment");

            RaiseCanExecuteChanged(WriteNewCommentCommand);
            RaiseCanExecuteChanged(SaveNewCommentCommand);
            RaiseCanExecuteChanged(SaveEditedCommentCommand);
            RaiseCanExecuteChanged(EditCommentCommand);
            RaiseCanExecuteChanged(DeleteCommentCommand);
        }

        /// <summary>
        /// A new UserInfo changes which comments match the current account. So, besides the
        /// refresh, the list is marked dirty and rebuilt when expanded, without scrolling.
        /// </summary>
        private void SessionManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "IsUserLoggedIn"))
            {
                RaiseAllPropertyChanged();
            }
            else if (BindableObject.IsProperty(sender, e, "UserInfo"))
            {
                RaisePropertyChanged("AnnotatableItemEx");
                RaiseAllPropertyChanged();
                UpdateCommentItemList(true, false);
            }
        }

        /// <summary>
        /// Changes to the parent collection's rights or commentability feed the command checks, so
        /// both trigger a full refresh.
        /// </summary>
        private void m_collection_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "UserCollectionBond"))
            {
                RaiseAllPropertyChanged();
            }
            else if (BindableObject.IsProperty(sender, e, "IsCommentable"))
            {
                RaiseAllPropertyChanged();
            }
        }

        private void m_annotatableItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // An AnnotationList change rebuilds the shown list and uses up the one-time scroll
            // flag. AnnotationCount changes only refresh the counts, and State changes only
            // refresh edit and delete availability.
            if (BindableObject.IsProperty(sender, e, "AnnotationList"))
            {
                UpdateCommentItemList(true, m_bScrollToEndOnNextUpdate);
                m_bScrollToEndOnNextUpdate = false;
                RaisePropertyChanged("TotalSegmentAnnotationCount");
                RaisePropertyChanged("IsMatchAndHasSegmentAnnotations");
                RaisePropertyChanged("AnnotationCountString");
                RaiseCanExecuteChanged(PlayerCommands.EditCommentCommand);
                RaiseCanExecuteChanged(PlayerCommands.DeleteCommentCommand);
            }
            else if (BindableObject.IsProperty(sender, e, "AnnotationCount"))
            {
                RaisePropertyChanged("TotalSegmentAnnotationCount");
                RaisePropertyChanged("IsMatchAndHasSegmentAnnotations");
                RaisePropertyChanged("AnnotationCountString");
                RaiseCanExecuteChanged(PlayerCommands.EditCommentCommand);
                RaiseCanExecuteChanged(PlayerCommands.DeleteCommentCommand);
            }
            else if (BindableObject.IsProperty(sender, e, "State"))
            {
                RaiseCanExecuteChanged(PlayerCommands.EditCommentCommand);
                RaiseCanExecuteChanged(PlayerCommands.DeleteCommentCommand);
            }
        }

        /// <summary>
        /// Reads the combined freeze mask and sets IsFrozen when any of five flags is set. For
        /// example, a mask holding only FreezeCurrentSegment is enough, while any other flags on
        /// their own leave IsFrozen false.
        /// </summary>
        private void PresenterContext_FreezeContextChanged(object sender, FreezeContextChangedArgs e)
        {
            int freezeContext = this.PresenterContext.FreezeManager.CombinedFreezeContext;

            this.IsFrozen = ((freezeContext & (int)FreezeContextFlags.FreezeTemporarySegments) != 0 ||
                              (freezeContext & (int)FreezeContextFlags.FreezeCurrentSegment) != 0 ||
                              (freezeContext & (int)FreezeContextFlags.FreezeCurrentOperationMode) != 0 ||
                              (freezeContext & (int)FreezeContextFlags.FreezeConfigurationViewsTimeChange) != 0 ||
                              (freezeContext & (int)FreezeContextFlags.FreezeGeometricItem) != 0);
        }

        /// <summary>
        /// The id is the property name given to OpenHyperlinkEditor. The whole text is replaced,
        /// the caret collapses to the end of the inserted link, and focus returns to that text box.
        /// </summary>
        void m_hyperlinkEditorViewModel_HyperlinkSaved(string id, string newText, int endOfLinkIndex)
        {
            if (id == "NewComment")
            {
                NewComment = newText;
                NewCommentSelectionStart = endOfLinkIndex;
                NewCommentSelectionLength = 0;
            }
            else if (id == "EditedComment")
            {
                EditedComment = newText;
                EditedCommentSelectionStart = endOfLinkIndex;
                EditedCommentSelectionLength = 0;
            }
            FocusProperty = id;
        }

        /// <summary>
        /// Only returns focus to the text box that the editor was opened from.
        /// </summary>
        void m_hyperlinkEditorViewModel_HyperlinkDiscarded(string id)
        {
            FocusProperty = id;
        }

        /// <summary>
        /// Edit, delete and the segment-annotation hint all depend on fullscreen, so they are
        /// refreshed whenever it toggles.
        /// </summary>
        void SystemUIHandler_FullscreenChanged(bool newStateIsFullscreen)
        {
            RaiseCanExecuteChanged(EditCommentCommand);
            RaiseCanExecuteChanged(DeleteCommentCommand);
            RaisePropertyChanged("IsMatchAndHasSegmentAnnotations");
        }

        #endregion


        #region private members

        private IHyperlinkEditorViewModel m_hyperlinkEditorViewModel;

        private IAnnotatableItem m_annotatableItem = null;
        /// <summary>
        /// Parent collection of the current item, which supplies the user's rights and
        /// commentability. It is null when the item is not a presenter item or has no such parent.
        /// </summary>
        private IPresenterItemCollection m_collection = null;
        /// <summary>
        /// Wrapper whose Item and IsExpanded follow this view model's values.
        /// </summary>
        private ExpandableItem<IAnnotatableItem> m_annotatableItemEx;

        private ObservableCollection<ICommentItemViewModel> m_commentItemList;

        private bool m_isWritingNewComment = false;
        private bool m_isEditingComment = false;

        /// <summary>
        /// The annotation being edited. Its Comment stays unchanged until SaveEditedComment, so
        /// CheckForUnsavedComment can compare EditedComment against it.
        /// </summary>
        private TextualAnnotation m_editedAnnotation = null;

        private int m_newCommentSelectionStart = 0;
        private int m_newCommentSelectionLength = 0;

        private int m_editedCommentSelectionStart = 0;
        private int m_editedCommentSelectionLength = 0;

        /// <summary>
        /// One-time flags: the first scrolls on the next AnnotationList change, the second on the
        /// next expand. Both are set whenever a new item is assigned.
        /// </summary>
        private bool m_bScrollToEndOnNextUpdate = false;
        private bool m_bScrollToEndOnFirstExpand = false;

        /// <summary>
        /// Dirty marker for the comment list; it is kept while the panel is collapsed until the
        /// next expand rebuilds the list.
        /// </summary>
        private bool m_annotationListHasChanged = false;
        #endregion
    }
}
