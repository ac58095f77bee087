/*
 * Drives a share panel for one shared item. It exposes the item's share code, builds mailto,
 * Twitter and Facebook links, sends mail through the service host, and can post the code as a
 * channel headline. Assigning ShareItem is the central step: it swaps event subscriptions on the
 * item, its channel and its collections, then rebuilds the seated member list when any of these
 * changed. Login, channel-rights and collection events all lead back into that setter or into
 * UpdateSeatedMemberList, which defers the rebuild while the panel is collapsed or the user is
 * logged out. Member selection feeds both the displayed recipient names and the real mail
 * recipients.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;
using Renmevik.Common;
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;
using System.Linq;
using System.Collections.ObjectModel;
using Renmevik.ViewModel.Presenter.Resources;
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Presenter
{
    public class ShareViewModel : ShareViewModelBase, IShareViewModel
    {
        /// <summary>
        /// Current item, null until Open or the ShareItem setter supplies one; every member that
        /// dereferences it checks for null first.
        /// </summary>
        private IShareItem m_shareItem;
        /// <summary>
        /// Channel of the current item, cached when ShareItem is set so the setter can detect a
        /// channel change and detach from the old channel.
        /// </summary>
        private IPresenterItemChannel m_channel;
        private IPresenterContext m_presenterContext;
        /// <summary>
        /// Own copy of the collections this instance is subscribed to, so exactly these are
        /// detached later even if the item's CollectionList has changed meanwhile. It is filled
        /// only for logged-in seated users, so it stays empty otherwise.
        /// </summary>
        private IList<IPresenterItemCollection> m_collectionList;
        /// <summary>
        /// Member-name filter; an empty value means no filtering.
        /// </summary>
        private string m_searchText = string.Empty;
        /// <summary>
        /// Typed recipient addresses, validated by CanSendMail and merged with selected members'
        /// emails in GetEmailTo.
        /// </summary>
        private string m_sendTo = string.Empty;
        /// <summary>
        /// Comma-separated user names of selected members, for display only; the real recipients
        /// are rebuilt by GetEmailTo.
        /// </summary>
        private string m_sendToList = string.Empty;
        private string m_mailMessage = string.Empty;
        /// <summary>
        /// Sender email and name typed by the user, used when no logged-in user info is available.
        /// </summary>
        private string m_senderEmail = string.Empty;
        private string m_senderName = string.Empty;
        private bool m_isExpanded = false;
        /// <summary>
        /// Full member list built from the collections; its entries are disposed before each
        /// rebuild.
        /// </summary>
        private ObservableCollection<ISeatedMemberViewModel> m_seatedMemberList;
        /// <summary>
        /// Subset matching the search text, or null when no filter is set.
        /// </summary>
        private ObservableCollection<ISeatedMemberViewModel> m_filteredUserList;
        /// <summary>
        /// Feedback flags for the view, all cleared whenever IsExpanded is set.
        /// </summary>
        private bool m_isMailSent;
        private bool m_sendCopyToAuthor;
        private bool m_isAddingChannelHeadline;
        private bool m_isChannelHeadlineAdded;
        /// <summary>
        /// Dirty flag for the member list: it stays set while the panel is collapsed or the user is
        /// logged out, and it is cleared only after a rebuild, so the next expand performs the
        /// deferred rebuild.
        /// </summary>
        private bool m_seatedMemberListHasChanged;

        /// <summary>
        /// Starts with no share item and empty lists; nothing is shown until Open assigns an item.
        /// </summary>
        public ShareViewModel(IPresenterContext presenterContext)
        {
            this.m_presenterContext = presenterContext;
            this.m_seatedMemberList = new ObservableCollection<ISeatedMemberViewModel>();
            this.m_collectionList = new List<IPresenterItemCollection>();

            this.InitCommandBindings();
            // Login and user-info changes come in through SessionManager_PropertyChanged, which
            // rebuilds member data and refreshes command states.
            this.PresenterContext.SessionManager.PropertyChanged += new PropertyChangedEventHandler(SessionManager_PropertyChanged);
        }

        #region Public Methods

        public IPresenterContext PresenterContext
        {
            get { return this.m_presenterContext; }
        }

        /// <summary>
        /// IsExpanded must be set before ShareItem. The setter reads the item's collections only
        /// when IsUserLoggedAndSeated holds, which needs the panel expanded, so the reverse order
        /// would leave the collection and member lists empty.
        /// </summary>
        public void Open(IShareItem shareItem)
        {
            this.IsExpanded = true;
            this.ShareItem = shareItem;
        }

        /// <summary>
        /// Only collapses the panel. The item, the subscriptions and the member list remain, and
        /// SeatedMemberList returns null while collapsed.
        /// </summary>
        public void Close()
        {
            this.IsExpanded = false;
        }

        #endregion

        #region Public Properties

        public IShareItem ShareItem
        {
            get
            {
                return m_shareItem;
            }
            set
            {
                IPresenterItemChannel previousChannel = m_channel;
                if (m_shareItem != null)
                {
                    // Removing a newly created delegate detaches the earlier handler because
                    // delegate equality compares target and method.
                    m_shareItem.PropertyChanged -= new PropertyChangedEventHandler(m_shareItem_PropertyChanged);
                }

                if (m_channel != null)
                {
                    m_channel.PropertyChanged -= new PropertyChangedEventHandler(m_channel_PropertyChanged);
                }

                // Old collections come from the local copy, not from the old item, so the detached
                // set and the comparison set match what was subscribed.
                IList<IPresenterItemCollection> previousCollectionList = new List<IPresenterItemCollection>();
                foreach (IPresenterItemCollection pmc in m_collectionList)
                {
                    pmc.PropertyChanged -= new PropertyChangedEventHandler(collection_PropertyChanged);
                    previousCollectionList.Add(pmc);
                }

                m_shareItem = value;

                if (m_shareItem != null)
                {
                    // Update runs on every assignment, including when UpdateCollectionList
                    // re-assigns the same item.
                    m_shareItem.Update();
                }

                // m_channel must be updated before the collection step, because
                // IsUserLoggedAndSeated reads seated status from this channel.
                m_channel = m_shareItem != null ? m_shareItem.Channel : null;

                if (m_shareItem != null)
                {
                    m_shareItem.PropertyChanged += new PropertyChangedEventHandler(m_shareItem_PropertyChanged);
                }

                if (m_channel != null)
                {
                    m_channel.PropertyChanged += new PropertyChangedEventHandler(m_channel_PropertyChanged);
                }

                //
                // collection list
                //
                m_collectionList.Clear();
                // Collections are taken only when the panel is expanded, not embedded, and the
                // user is logged in and seated; otherwise the list stays empty.
                if (IsUserLoggedAndSeated && m_shareItem != null && m_shareItem.CollectionList != null)
                {
                    foreach (IPresenterItemCollection pmc in m_shareItem.CollectionList)
                    {
                        m_collectionList.Add(pmc);
                    }
                }

                // Counts the collections present both before and after. Example: before {A,B} and
                // after {A,C} gives 1, not 2, so a rebuild runs. Before {A} and after {A} gives 1
                // against sizes of 1 and 1, so no rebuild runs.
                int nSameCollectionCount = 0;
                foreach (IPresenterItemCollection pmc in m_collectionList)
                {
                    pmc.PropertyChanged += new PropertyChangedEventHandler(collection_PropertyChanged);
                    if (previousCollectionList.Contains(pmc))
                    {
                        nSameCollectionCount++;
                    }
                }

                // Re-assigning an unchanged item with the same channel keeps the member list and
                // the user's selections.
                if (m_channel != previousChannel || nSameCollectionCount != previousCollectionList.Count || nSameCollectionCount != m_collectionList.Count)
                {
                    //Reset the search text
                    SearchText = string.Empty;

                    // Marks the list dirty; the rebuild runs now if the panel is expanded and the
                    // user is logged in, otherwise on the next expand.
                    UpdateSeatedMemberList(true);
                }

                // Every derived property depends on the item, so all are announced, together with
                // the command states that read the code and the channel.
                RaisePropertyChanged("ShareItem");
                RaisePropertyChanged("ShareCode");
                RaisePropertyChanged("HasShareCode");
                RaisePropertyChanged("ExternalMailUrl");
                RaisePropertyChanged("HasSocialNetworkView");
                RaisePropertyChanged("IsSharingMenu");
                RaisePropertyChanged("IsSharingPlaylist");
                RaisePropertyChanged("IsSharingMatch");
                RaisePropertyChanged("IsSharingSegment");
                RaisePropertyChanged("ChannelHomeUrl");

                RaiseAllPropertyChanged();
                RaiseAllSharingCommandCanExecuteChange();
                RaiseCanExecuteChanged(this.AddChannelHeadlineCommand);
            }
        }

        public override bool CanShare
        {
            get
            {
                // An absent item gives an empty code, so sharing is off then too.
                return !string.IsNullOrEmpty(this.ShareCode);
            }
        }

        public ObservableCollection<ISeatedMemberViewModel> SeatedMemberList
        {
            get
            {
                // Returns null while collapsed or logged out; otherwise a non-null filtered list
                // takes precedence over the full list.
                if (this.IsExpanded && this.IsUserLoggedIn)
                {
                    if (m_filteredUserList != null)
                    {
                        return m_filteredUserList;
                    }

                    return m_seatedMemberList;
                }

                return null;
            }
        }

        public bool IsExpanded
        {
            get { return m_isExpanded; }
            set
            {
                // Every set, even to the same value, clears the feedback flags and reruns the
                // deferred member rebuild and the filter.
                m_isExpanded = value;

                // reset feedback messages
                IsMailSent = false;
                IsAddingChannelHeadline = false;
                IsChannelHeadlineAdded = false;

                RaiseAllPropertyChanged();
                // Passes false so the list is not marked dirty; this only performs a rebuild left
                // pending by a change made while collapsed or logged out.
                UpdateSeatedMemberList(false);
                UpdateFilteredList(m_searchText);
                RaisePropertyChanged("IsExpanded");
            }
        }


        public bool HasLoginView
        {
            get
            {
                return !this.PresenterContext.IsEmbedded;
            }
        }

        public bool HasNotLoggedView
        {
            get
            {
                // Reduces to: expanded, and either embedded or not logged in. In embedded mode
                // this view shows whenever the panel is expanded.
                return this.IsExpanded && (this.PresenterContext.IsEmbedded || (!this.PresenterContext.IsEmbedded && !this.IsUserLoggedIn));
            }
        }

        /// <summary>
        /// The four logged-in flags below all need the panel expanded, non-embedded mode and a
        /// login; they differ in seated status and in whether any collection was taken.
        /// </summary>
        public bool IsUserLoggedAndNotSeated
        {
            get
            {
                return this.IsExpanded && !this.PresenterContext.IsEmbedded && IsUserLoggedIn && !this.IsUserSeatedChannelMember;
            }
        }

        public bool IsUserLoggedAndSeated
        {
            get
            {
                return this.IsExpanded && !this.PresenterContext.IsEmbedded && IsUserLoggedIn && this.IsUserSeatedChannelMember;
            }
        }

        public bool IsUserLoggedAndNotSeatedOrCollectionListNull
        {
            get
            {
                // The collection count is zero whenever the user is not seated, since the setter
                // takes collections only for seated users. The OR therefore also covers seated
                // users whose item has no collections.
                return this.IsExpanded && !this.PresenterContext.IsEmbedded && IsUserLoggedIn && (!this.IsUserSeatedChannelMember || m_collectionList.Count == 0);
            }
        }

        public bool IsUserLoggedAndSeatedAndCollectionListNotNull
        {
            get
            {
                return this.IsUserLoggedAndSeated && m_collectionList.Count > 0;
            }
        }

        public bool HasSocialNetworkView
        {
            get
            {
                return this.IsExpanded && m_shareItem != null && m_shareItem.HasSocialNetworkView;
            }
        }

        public bool IsSharingMenu
        {
            get
            {
                // These type tests are all false when there is no item.
                return m_shareItem != null && m_shareItem.Type == ShareItemTypeEnum.Menu;
            }
        }

        public bool IsSharingPlaylist
        {
            get
            {
                return m_shareItem != null && m_shareItem.Type == ShareItemTypeEnum.Playlist;
            }
        }

        public bool IsSharingMatch
        {
            get
            {
                return m_shareItem != null && m_shareItem.Type == ShareItemTypeEnum.Match;
            }
        }

        public bool IsSharingSegment
        {
            get
            {
                return m_shareItem != null && m_shareItem.Type == ShareItemTypeEnum.Segment;
            }
        }

        public bool HasFilterResults
        {
            get
            {
                // False when collapsed, when logged out, or when the filter matched nobody.
                ObservableCollection<ISeatedMemberViewModel> userList = SeatedMemberList;

                return userList != null && userList.Count > 0;
            }
        }

        #endregion


        #region IShareViewModel Members

        public override bool IsSendingMail
        {
            get
            {
                return m_isSendingMail;
            }//get
            set
            {
                // CanSendMail is false while a send is in progress, so the send command is
                // re-queried on each change.
                m_isSendingMail = value;

                RaiseCanExecuteChanged(SendMailCommand);
                RaisePropertyChanged("IsSendingMail");

            }//set
        }

        public bool IsMailSent
        {
            get
            {
                return m_isMailSent;
            }//get
            set
            {
                m_isMailSent = value;

                RaisePropertyChanged("IsMailSent");

            }//set
        }

        public bool SendCopyToAuthor
        {
            get
            {
                return m_sendCopyToAuthor;
            }//get
            set
            {
                // Passed unchanged to the service host when mail is sent.
                m_sendCopyToAuthor = value;
                RaisePropertyChanged("SendCopyToAuthor");

            }//set
        }

        public bool HasAddChannelHeadlineView
        {
            get
            {
                // Needs non-embedded mode, a channel, a login and channel rights allowing a
                // headline; the rights are read only for a logged-in user.
                if (this.PresenterContext.IsEmbedded)
                {
                    return false;
                }

                if (m_channel == null)
                {
                    return false;
                }

                bool bIsUserLoggedIn = this.IsUserLoggedIn;
                UserChannelRights userChannelRights = null;

                if (bIsUserLoggedIn)
                {
                    userChannelRights = m_channel.UserChannelBond;
                }

                return bIsUserLoggedIn && userChannelRights != null && userChannelRights.CanAddHeadline;
                
            }//get
        }

        public bool IsAddingChannelHeadline
        {
            get
            {
                return m_isAddingChannelHeadline;
            }//get
            set
            {
                // Set by AddChannelHeadline and cleared once the channel leaves the Adding state.
                m_isAddingChannelHeadline = value;

                RaiseCanExecuteChanged(AddChannelHeadlineCommand);
                RaisePropertyChanged("IsAddingChannelHeadline");

            }//set
        }

        public bool IsChannelHeadlineAdded
        {
            get
            {
                return m_isChannelHeadlineAdded;
            }//get
            set
            {
                m_isChannelHeadlineAdded = value;

                RaisePropertyChanged("IsChannelHeadlineAdded");

            }//set
        }

        //CanExecuteChanged Indicators
        public bool HasShareCode
        {
            get
            {
                // Same test as CanShare, exposed for binding and re-announced when the item's Code
                // changes.
                return !string.IsNullOrEmpty(this.ShareCode);
            }
        }

        public string SearchText
        {
            get { return m_searchText; }
            set
            {
                m_searchText = value;

                // Each change rebuilds the filtered list from the full list at once.
                UpdateFilteredList(m_searchText);

                RaisePropertyChanged("SearchText");
            }
        }

        public string SendTo
        {
            get { return m_sendTo; }
            set
            {
                m_sendTo = value;
                RaisePropertyChanged("SendTo");
                // CanSendMail validates this text, so the send command is re-queried after each
                // edit.
                RaiseCanExecuteChanged(this.SendMailCommand);
            }
        }

        public string SendToList
        {
            get { return m_sendToList; }
            // Only selection handling and member rebuilds change this value.
            private set
            {
                m_sendToList = value;
                RaisePropertyChanged("SendToList");
            }
        }

        public string MailMessage
        {
            get { return m_mailMessage; }
            set
            {
                // Placed between the intro and the share code in the mail body; it is not
                // validated.
                m_mailMessage = value;
                RaisePropertyChanged("MailMessage");
            }
        }

        public string SenderEmail
        {
            get { return m_senderEmail; }
            set
            {
                m_senderEmail = value;
                RaisePropertyChanged("SenderEmail");
                // Used in CanSendMail's check for users who are not logged in, so the command is
                // re-queried.
                RaiseCanExecuteChanged(this.SendMailCommand);
            }
        }

        public string SenderName
        {
            get { return m_senderName; }
            set
            {
                m_senderName = value;
                RaisePropertyChanged("SenderName");
                RaiseCanExecuteChanged(this.SendMailCommand);
            }
        }

        public string ShareCode
        {
            get
            {
                // Empty string when no item is set.
                if (m_shareItem == null)
                {
                    return string.Empty;
                }

                return m_shareItem.Code;
            }
        }

        public string ExternalMailUrl
        {
            get
            {
                // Builds a mailto link with no recipient. The subject is escaped with
                // Uri.EscapeUriString, and the body with the browser manager's encoder. The
                // subject is singular only for matches and segments.
                string strSubject = this.IsSharingSingleItem ? PresenterCommonViewModelStrings.IDS_MailSubject : PresenterCommonViewModelStrings.IDS_MailSubjectMultiContent;
                strSubject = Uri.EscapeUriString(strSubject);

                string strBody = this.ShareCode;

                strBody = this.SystemUIHandler.BrowserManager.UrlEncode(strBody);

                return "mailto:?subject=" + strSubject + "&body=" + strBody;
            }
        }

        public string ChannelHomeUrl
        {
            get
            {
                // Null, not an empty string, when there is no channel.
                if (m_channel == null)
                {
                    return null;
                }
                else
                {
                    return m_channel.WebUrl;
                }
            }
        }

        #endregion

        #region Private Properties

        private bool IsSharingSingleItem
        {
            get
            {
                // Matches and segments count as one item; menus, playlists and any other type use
                // the multi-content wording.
                return this.m_shareItem != null && (this.m_shareItem.Type == ShareItemTypeEnum.Match || this.m_shareItem.Type == ShareItemTypeEnum.Segment);
            }
        }

        private bool IsUserLoggedIn
        {
            get
            {
                return this.PresenterContext.SessionManager.IsUserLoggedIn;
            }
        }

        private bool IsUserSeatedChannelMember
        {
            get
            {
                // False unless a channel exists, the user is logged in, and the channel's rights
                // mark the user as a logged-in member.
                if (m_channel != null && IsUserLoggedIn)
                {
                    UserChannelRights userChannelRights = m_channel.UserChannelBond;
                    if (userChannelRights != null)
                    {
                        return userChannelRights.IsLoggedInMember;
                    }
                }
                return false;
            }
        }

        #endregion

        #region Share Overrides

        protected override bool HasCopyLinkSupport
        {
            get
            {
                return true;
            }
        }

        protected override void CopyLinkCodeImp()
        {
            // A clipboard failure becomes a user alert instead of an exception.
            if (!this.SystemUIHandler.LocalShellHandler.SetClipboardText(this.ShareCode))
            {
                this.SystemUIHandler.LocalShellHandler.Alert(PresenterCommonViewModelStrings.IDS_MsgCantUseClipboard);
            }
                       
        }

        protected override bool HasShareOnTwitterSupport
        {
            get
            {
                return true;
            }
        }

        protected override void ShareViaTwitterImp()
        {
            // The status is built from an optional tag, then the link, then optionally the item
            // name. Example: a 40-character code and a 30-character tag plus a space make 71
            // characters. Then 140 - 71 - 3 leaves 66, and an 80-character name is cut to 63
            // characters plus "..." for exactly 140.
            string message = this.ShareCode;

            string strTwitterStatus = this.IsSharingSingleItem ? PresenterCommonViewModelStrings.IDS_TxtTwitterStatus : PresenterCommonViewModelStrings.IDS_TxtTwitterStatusMultiContent;
            // The space separates the tag from the link and counts toward the 140 limit. If tag
            // and link together exceed 140, the tag is dropped and the link is kept whole.
            strTwitterStatus = strTwitterStatus + " ";

            // is tag longer than the link?
            if (message.Length + strTwitterStatus.Length <= 140)
            {
                // NO - add the tag in front of the link
                message = strTwitterStatus + message;
            }


            if (m_shareItem != null && !string.IsNullOrEmpty(m_shareItem.Name))
            {
                // must leave space for the link
                int remainingChars = 140 - message.Length - " - ".Length;

                // The name is added only if at least 20 characters remain after the separator.
                if (remainingChars >= 20)
                {
                    // wow - that's a lot of space - lets add the presentation name

                    // cut the presentation name to fit
                    string presentationName = m_shareItem.Name;

                    if (presentationName.Length > remainingChars)
                    {
                        // Since remainingChars is at least 20 here, the cut keeps remainingChars -
                        // 3 characters, and the ellipsis brings the name back to exactly
                        // remainingChars.
                        presentationName = presentationName.Substring(0, System.Math.Max(0, remainingChars - "...".Length));
                        presentationName += "...";
                    }

                    message = message + " - " + presentationName;
                }

            }


            // The whole status is URL-encoded as a single query value and opened in an external
            // target.
            string url = "http://twitter.com/home?status=" + this.SystemUIHandler.BrowserManager.UrlEncode(message);

            this.SystemUIHandler.BrowserManager.Navigate(new Uri(url, UriKind.Absolute), NavigateTarget.External, 950, 650, true, false);
        }


        protected override bool HasShareOnFacebookSupport
        {
            get
            {
                return true;
            }
        }

        protected override void ShareViaFacebookImp()
        {
            string urlFormatString = "http://www.facebook.com/share.php?u={0}";
            // Only the share code is passed, encoded as the u parameter.
            string url = string.Format(urlFormatString, this.SystemUIHandler.BrowserManager.UrlEncode(this.ShareCode));

            this.SystemUIHandler.BrowserManager.Navigate(new Uri(url, UriKind.Absolute), NavigateTarget.External, 950, 500, true, false);
        }

        protected override bool HasShareOnMySpaceSupport
        {
            get
            {
                return true;
            }
        }

        protected override bool HasSendMailSupport
        {
            get
            {
                return true;
            }
        }
        protected override void SendMailImp()
        {
            // Any literal backslash-n sequence in the intro resource becomes a real line break.
            string strMessageIntro = (this.IsSharingSingleItem ? PresenterCommonViewModelStrings.IDS_MailMessageIntro : PresenterCommonViewModelStrings.IDS_MailMessageIntroMultiContent).Replace("\\n", Environment.NewLine);

            string strSubject = this.IsSharingSingleItem ? PresenterCommonViewModelStrings.IDS_MailSubject : PresenterCommonViewModelStrings.IDS_MailSubjectMultiContent;
            string strFrom = GetUserName();
            // Quotes are removed from the sender name before it is formatted into the intro as its
            // first argument.
            strFrom = strFrom.Replace("\"", "");

            //Create message
            string strNewMessage = string.Format(strMessageIntro, strFrom);
            // Body layout: intro, blank line, user message, blank line, share code, line break.
            strNewMessage = strNewMessage + Environment.NewLine + Environment.NewLine + m_mailMessage + Environment.NewLine + Environment.NewLine + this.ShareCode + Environment.NewLine;

            // Recipients are the normalized valid typed addresses plus selected members' emails
            // (for seated users); the displayed SendToList is not used. An empty result throws
            // instead of sending.
            string to = this.GetEmailTo(true, false);
            if (string.IsNullOrEmpty(to))
            {
                throw new Exception("ExecuteSendMail(): string.IsNullOrEmpty(to)");
            }

            string from = this.GetEmailFrom();
            
            // Without a service host this returns before subscribing or changing the sending
            // flags, so no feedback appears.
            if (PresenterContext == null || PresenterContext.ServiceHost == null)
            {
                return;
            }

			IServiceHost serviceHost = PresenterContext.ServiceHost;
            // The completion handler clears the sending flag and records success.
            serviceHost.SendMailCompleted += new SendMailCompletedHandler(serviceHost_SendMailCompleted);
			serviceHost.SendMail(from, to, strSubject, strNewMessage, true, m_sendCopyToAuthor, null);

			// Set after the request is issued; CanSendMail stays false until the completion
			// handler resets it.
			IsSendingMail = true;
            IsMailSent = false;
        }

        private void serviceHost_SendMailCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            IsSendingMail = false;
            // Any error counts as not sent.
            IsMailSent = e.Error == null;
        }

        public override bool CanSendMail
        {
            get
            {
                if (!this.CanShare)
                {
                    return false;
                }

                if (this.IsSendingMail)
                {
                    return false;
                }

                // Logged-in seated users can send to selected members; other logged-in users only
                // to typed addresses; users not logged in need typed addresses plus a valid sender
                // email and a non-empty name.
                if (this.IsUserLoggedIn)
                {
                    if (this.IsUserSeatedChannelMember)
                    {
                        // if a user has manually entered at lease one correct email
                        // address then enable the send mail command
                        if (!DataValidator.IsValidEmailAddressList(m_sendTo, false))
                        {
                            return false;
                        }

                        // Scans the full list, not the filtered one, so a selection hidden by the
                        // current filter still enables sending once the typed text passes the
                        // check above.
                        foreach (ISeatedMemberViewModel authorizedUser in m_seatedMemberList)
                        {
                            if (authorizedUser.IsSelected)
                            {
                                return true;
                            }
                        }

                        // With no member selected, the typed text must pass the check with true.
                        return DataValidator.IsValidEmailAddressList(m_sendTo, true);
                    }
                    else
                    {
                        return DataValidator.IsValidEmailAddressList(m_sendTo, true);
                    }
                }
                else
                {
                    if (DataValidator.IsValidEmailAddressList(m_sendTo, true) && DataValidator.IsValidEmailAddress(m_senderEmail))
                    {
                        return m_senderName.Length > 0;
                    }
                }

                return false;
            }
        }

        #endregion

        #region Social Network Commands Execution and Can Execute

        public ICommand AddChannelHeadlineCommand
        {
            get
            {
                // The command object is shared from PresenterCommands; this instance's bindings
                // decide what it does here.
                return PresenterCommands.AddChannelHeadlineCommand;
            }
        }

        private void AddChannelHeadline_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.AddChannelHeadline();
            // Marking the routed event handled stops it from routing further.
            e.Handled = true;
        }

        private void AddChannelHeadline_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanAddChannelHeadline;
        }

        public void AddChannelHeadline()
        {
            // Posts the share code as the headline. Completion is detected in
            // m_channel_PropertyChanged when the channel's State leaves Adding.
            if (CanAddChannelHeadline)
            {
                string unformattedHeadLineText = this.ShareCode;
                m_channel.AddHeadline(unformattedHeadLineText);

                // mark as adding
                IsAddingChannelHeadline = true;
                IsChannelHeadlineAdded = false;
                
            }
        }

        public bool CanAddChannelHeadline
        {
            get
            {
                // Blocks a second post while the channel is in the Adding state.
                return this.HasAddChannelHeadlineView &&  m_channel != null && m_channel.State != PresenterItemStateEnum.Adding;
            }
        }
    
        #endregion

        #region Private Methods

        private void InitCommandBindings()
        {
            // Binds the shared headline command to this instance's execute and can-execute
            // handlers.
            this.AddLocalCommandBinding(PresenterCommands.AddChannelHeadlineCommand, AddChannelHeadline_Execute, AddChannelHeadline_CanExecute);
        }

        private void UpdateCollectionList()
        {
            // Re-assigns the current item to itself to rerun the whole setter. Handlers are
            // detached and re-attached, the item is updated, its collections are re-read, and
            // members are rebuilt if anything changed.
            this.ShareItem = this.ShareItem;
        }

        private void UpdateSeatedMemberList(bool seatedMemberListHasChanged)
        {
            // True only raises the dirty flag; false never clears it, so a pending rebuild
            // survives calls made while collapsed or logged out.
            if (seatedMemberListHasChanged)
            {
                m_seatedMemberListHasChanged = true;
            }

            if (!IsExpanded)
            {
                return;
            }

            //Only proceed if the user is logged in
            if (!this.IsUserLoggedIn)
            {
                return;
            }

            //Proceed only if the seated members have changed
            if (m_seatedMemberListHasChanged)
            {
                //Cleanup currently bound UsersViewModels
                foreach (ISeatedMemberViewModel userInfoView in m_seatedMemberList)
                {
                    //disposed of the ViewModel
                    userInfoView.Dispose();
                }
                
                // Cleared after disposal so the list never holds disposed entries.
                m_seatedMemberList.Clear();

                //Only bother filling list if User is Seated
                if (IsUserSeatedChannelMember)
                {
                    // when more than one collection is defined in the shared item
                    // avoid listing the same member twice
                    bool bDisplayEmptyTooltip = (m_collectionList.Count > 1);

                    //Get an ordered list of the seated individual in the collection(s)
                    foreach (IPresenterItemCollection pmc in m_collectionList)
                    {
                        // Collections without a member list are skipped.
                        if (pmc.SeatedMemberList != null)
                        {
                            foreach (UserInfo seatedMember in pmc.SeatedMemberList)
                            {
                                ISeatedMemberViewModel seatedMemberViewModel = null;
                                // Duplicate account ids are looked up only when there is more than
                                // one collection. Example: collections {u1,u2} and {u2,u3} give
                                // u1, u2, u3. With a single collection no lookup is made.
                                if (bDisplayEmptyTooltip)
                                {
                                    //Check if User is not already listed
                                    seatedMemberViewModel = m_seatedMemberList.FirstOrDefault(delegate(ISeatedMemberViewModel smv)
                                    {
                                        return smv.UserInfo.AccountId == seatedMember.AccountId;
                                    });
                                }

                                if (seatedMemberViewModel == null)
                                {
                                    //Add missing entry
                                    SeatedMemberViewModel seatedMemberViewModelBase = new SeatedMemberViewModel(seatedMember);
                                    // Each new entry reports its property changes to
                                    // seatedMemberViewModel_PropertyChanged, which keeps
                                    // SendToList and the send command up to date.
                                    seatedMemberViewModelBase.PropertyChanged += new PropertyChangedEventHandler(seatedMemberViewModel_PropertyChanged);
                                    m_seatedMemberList.Add(seatedMemberViewModelBase);
                                }
                            }

                        }

                    }
                }

                //Empty values that could no longer be valid
                SendToList = string.Empty;

                //Update filter list too
                SearchText = string.Empty; // added to clear filter.
                UpdateFilteredList(m_searchText);

                // Cleared only after a rebuild; the early returns above leave it set.
                m_seatedMemberListHasChanged = false;

                RaisePropertyChanged("SeatedMemberList");
                RaisePropertyChanged("HasFilterResults");
            }
        }

        private void UpdateFilteredList(string filter)
        {
            // Keeps members whose user name starts with the filter, ignoring case through ToLower.
            // Example: filter "ad" keeps "Admin" and "ADMIN2" but not "sysadmin". A new collection
            // is built each time, so the view learns of it through the SeatedMemberList
            // notification, not through collection events.
            if (String.IsNullOrEmpty(filter))
            {
                // Null makes SeatedMemberList fall back to the full list.
                m_filteredUserList = null;
            }
            else
            {
                ObservableCollection<ISeatedMemberViewModel> userList = new ObservableCollection<ISeatedMemberViewModel>();

                foreach (ISeatedMemberViewModel user in m_seatedMemberList)
                {
                    if (user.UserInfo.UserName.ToLower().StartsWith(filter.ToLower()))
                    {
                        userList.Add(user);
                    }
                };

                m_filteredUserList = userList;
            }

            RaisePropertyChanged("SeatedMemberList");
            RaisePropertyChanged("HasFilterResults");
        }

        private void UpdateSendToList(ISeatedMemberViewModel item)
        {            
            if (item != null)
            {
                string seatedMemberUserName = item.UserInfo.UserName;

                string seatedMemberListText = this.SendToList;

                // Selecting appends the user name. Deselecting rebuilds the text from all selected
                // members in list order. Example: selecting A then B gives "A,B", and deselecting
                // A then gives "B".
                if (item.IsSelected)
                {
                    if (seatedMemberListText.Length == 0)
                    {
                        this.SendToList = seatedMemberUserName;
                    }
                    else
                    {
                        this.SendToList = seatedMemberListText + "," + seatedMemberUserName;
                    }
					
                }
                else
                {
                    string regenerateEmailTo = GetEmailTo(false, true);
                    // GetEmailTo returns null when nothing is selected, which is mapped to an
                    // empty string here.
                    this.SendToList = regenerateEmailTo != null ? regenerateEmailTo : string.Empty;
                }
            }
        }

        private string GetEmailTo(bool bIncludeManualEntries, bool bUserName)
        {
            // Joins with commas the normalized valid typed addresses (when requested), then each
            // selected member's name or email; members count only for logged-in seated users.
            // Returns null when nothing contributes.
            string to = null;
            if (bIncludeManualEntries)
            {
                to = DataValidator.GetNormalizedValidEmailAddressString(m_sendTo, false);
            }

            if (IsUserLoggedIn && IsUserSeatedChannelMember)
            {
                for (int i = 0; i < m_seatedMemberList.Count; i++)
                {
                    ISeatedMemberViewModel user = m_seatedMemberList[i];
                    if (user.IsSelected)
                    {
						string toadd = bUserName ? user.UserInfo.UserName : user.UserInfo.UserEmail;
                        if (String.IsNullOrEmpty(to))
                        {
                            to = toadd;
                        }
                        else
                        {
                            to = to + "," + toadd;
                        }
                    }
                }
            }

            return to;
        }
        private string GetEmailFrom()
        {
            // Logged-in users send from their account email; otherwise, or without user info, the
            // typed sender email is used.
            if (IsUserLoggedIn && this.PresenterContext.SessionManager.UserInfo != null)
            {
                return this.PresenterContext.SessionManager.UserInfo.UserEmail;
            }
            else
            {
                return m_senderEmail;
            }
        }
        private string GetUserName()
        {
            // Same rule as GetEmailFrom, applied to the sender name.
            if (IsUserLoggedIn && this.PresenterContext.SessionManager.UserInfo != null)
            {
                return this.PresenterContext.SessionManager.UserInfo.UserName;
            }
            else
            {
                return m_senderName;
            }
        }

        private void RaiseAllPropertyChanged()
        {
            // Announces the view-state flags that depend on expansion, login, seating, collections
            // and channel rights.
            RaisePropertyChanged("HasLoginView");
            RaisePropertyChanged("HasNotLoggedView");
            RaisePropertyChanged("IsUserLoggedAndSeated");
            RaisePropertyChanged("IsUserLoggedAndNotSeated");
            RaisePropertyChanged("IsUserLoggedAndSeatedAndCollectionListNotNull");
            RaisePropertyChanged("IsUserLoggedAndNotSeatedOrCollectionListNull");
            RaisePropertyChanged("HasSocialNetworkView");
            RaisePropertyChanged("HasAddChannelHeadlineView");
        }

        private void RaiseAllSharingCommandCanExecuteChange()
        {
            // Re-queries the sharing commands whose availability depends on the share code, the
            // login or the recipients.
            RaiseCanExecuteChanged(this.CopyLinkCodeCommand);
            RaiseCanExecuteChanged(this.SendMailCommand);
            RaiseCanExecuteChanged(this.ShareViaFacebookCommand);
            RaiseCanExecuteChanged(this.ShareViaTwitterCommand);
        }

        #endregion

        #region Listeners

        private void SessionManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "IsUserLoggedIn"))
            {
                // Login changes who may see members, so the list is marked dirty and rebuilt if
                // possible. The collections are re-read only while the panel is open: Open reads
                // them again, and re-assigning the share item updates it, which pauses a match.
                if (this.IsExpanded)
                {
                    this.UpdateCollectionList();
                }
                this.UpdateSeatedMemberList(true);

                this.RaiseAllPropertyChanged();
                this.RaiseAllSharingCommandCanExecuteChange();
                RaiseCanExecuteChanged(this.AddChannelHeadlineCommand);
            }
            else if (BindableObject.IsProperty(sender, e, "UserInfo"))
            {
                // User info feeds the sender address and name, so only notifications and command
                // states are refreshed.
                RaiseAllPropertyChanged();
                RaiseAllSharingCommandCanExecuteChange();
                RaiseCanExecuteChanged(this.AddChannelHeadlineCommand);
            }
        }

        private void m_shareItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "HasSocialNetworkView"))
            {
                this.RaiseAllPropertyChanged();
            }
            else if (BindableObject.IsProperty(sender, e, "CollectionList"))
            {
                // The item's collections changed; rerunning the setter resubscribes and rebuilds
                // when needed.
                this.UpdateCollectionList();
            }
            else if (BindableObject.IsProperty(sender, e, "Code"))
            {
                // A new code changes every link and whether sharing is possible.
                RaisePropertyChanged("ShareCode");
                RaisePropertyChanged("HasShareCode");
                RaisePropertyChanged("ExternalMailUrl");
                RaiseAllSharingCommandCanExecuteChange();
            }
        }

        private void m_channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "UserChannelBond"))
            {
                // A rights change can alter seated status, which controls which collections and
                // members are shown.
                if (this.IsExpanded)
                {
                    this.UpdateCollectionList();
                }
                this.UpdateSeatedMemberList(true);

                this.RaiseAllPropertyChanged();

                RaiseCanExecuteChanged(this.SendMailCommand);
                RaiseCanExecuteChanged(this.AddChannelHeadlineCommand);
            }
            else if (BindableObject.IsProperty(sender, e, "State"))
            {
                // A pending headline post counts as finished once the channel leaves Adding; the
                // outcome itself is not checked.
                if (this.IsAddingChannelHeadline && m_channel != null && m_channel.State != PresenterItemStateEnum.Adding)
                {
                    this.IsChannelHeadlineAdded = true;
                    this.IsAddingChannelHeadline = false;
                }

                RaiseCanExecuteChanged(this.AddChannelHeadlineCommand);
            }
        }

        private void collection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (BindableObject.IsProperty(sender, e, "SeatedMemberList"))
            {
                // A collection's members changed: the list is marked dirty and rebuilt if
                // possible, and the rebuild drops current selections.
                this.UpdateSeatedMemberList(true);

                this.RaiseAllPropertyChanged();

                RaiseCanExecuteChanged(this.SendMailCommand);
            }

        }

        private void seatedMemberViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Handles every property change of a member, not only selection changes.
            ISeatedMemberViewModel smv = sender as ISeatedMemberViewModel;
            if (smv != null)
            {
                //Add or remove smv from Send text
                UpdateSendToList(smv);

                //Needed to reflect state change during action execution(e.g. when you click a buddy email checkbox)
                RaiseCanExecuteChanged(this.SendMailCommand);
            }
        }

        #endregion

    }
}
