/*
 * Coordinates a match browser and an optional filter editor, and exposes a single mode for
 * binding. The internal mode has three states: browsing matches, managing filters and defining
 * filters. The public Mode folds the two filter states into Assign. Editing mode, the current
 * match's channel rights and the login state decide which filter state an Assign request picks.
 * The filter editor is created only by Init, and only outside embedded mode. Until then, filter
 * states change the flags and panels but activate nothing. Every state change ends in RaiseAll,
 * which refreshes all mode-dependent properties and the three routed commands together.
 */
using System.ComponentModel;
using System.Windows.Input;
using Renmevik.ViewModel.Presenter.Resources;
using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.DCPSecurity.Base;

namespace Renmevik.ViewModel.Presenter
{
    /// <summary>
    /// Switches between browsing matches and editing filters. Whether the filter editor offers
    /// managing or defining depends on the user's keyword rights on the match's channel.
    /// </summary>
    public class MatchNavigatorAndFilterViewModel : PresenterCommonViewModelBase, IMatchNavigatorAndFilterViewModel
    {
        /// <summary>
        /// Created in the constructor and never reassigned, so it is never null.
        /// </summary>
        private IMatchNavigatorViewModel m_matchNavigatorViewModel;
        /// <summary>
        /// Null until Init runs, and also afterwards in embedded mode.
        /// </summary>
        private IFilterEditSetViewModel m_filterEditSetViewModel;

        public MatchNavigatorAndFilterViewModel(IPresenterContext presenterContext)
            : base(presenterContext)
        {
            m_matchNavigatorViewModel = new MatchNavigatorViewModel(presenterContext);
            // Written to the field rather than through InternalMode, so no activation or change
            // notification runs during construction.
            m_internalMode = InternalMatchNavigatorAndFilterModeEnum.MatchNavigator;

            this.InitCommandBindings();
        }

        /// <summary>
        /// Must be called after construction before any filter mode can activate the editor.
        /// </summary>
        public void Init()
        {
            // In embedded mode no filter editor is created, so m_filterEditSetViewModel stays
            // null, and every use of it is checked for null.
            if (!PresenterContext.IsEmbedded)
            {
                m_filterEditSetViewModel = new FilterEditSetViewModel();
                m_filterEditSetViewModel.Init(FilterEditSetEnum.PlayerSet, this.PresenterContext, PresenterContext.KeywordManagerHolder, PresenterContext.PresenterItemRetrieverFactory, PresenterContext.DataUpdaterFactory);
            }
        }

        #region IEditableViewModel Members
        private bool m_isInEditingMode;
        public bool IsInEditingMode
        {
            get { return m_isInEditingMode; }
            // Entering editing mode opens the manage or define panel according to the user's rights,
            // while leaving editing mode returns to match browsing.
            private set
            {
                // The field is stored before Mode is set, because the Assign branch reads
                // IsInEditingMode through the availability properties. Storing it afterwards would
                // make the Assign request be ignored.
                m_isInEditingMode = value;
                if (m_isInEditingMode)
                {
                    m_matchNavigatorViewModel.EnterEditingMode();
                    // Example: a logged-in user whose channel rights allow defining keywords gets
                    // FilterDefine; without that right, or with no channel, the user gets
                    // FilterManage.
                    this.Mode = MatchNavigatorAndFilterModeEnum.Assign;
                }
                else
                {
                    m_matchNavigatorViewModel.LeaveEditingMode();
                    // Returning to browsing also deactivates the filter editor, if one exists.
                    this.EnterSelectingMode();
                }

                // Raised here as well, because the Assign request can be ignored and leave
                // InternalMode unset, yet IsInEditingMode and the availability flags have still
                // changed.
                this.RaiseAll();
            }
        }

        public void EnterEditingMode()
        {
            this.IsInEditingMode = true;
        }

        public void LeaveEditingMode()
        {
            this.IsInEditingMode = false;
        }
        #endregion

        #region IActivatableViewModel Members
        private bool m_isActivated;
        public bool IsActivated
        {
            get { return m_isActivated; }
            private set
            {
                m_isActivated = value;
                // Only the match browser is told. The filter editor's activation follows
                // InternalMode instead.
                m_matchNavigatorViewModel.Activate(value);
            }
        }

        public void Activate(bool isActive)
        {
            this.IsActivated = isActive;
        }
        #endregion

        #region IMatchNavigatorAndFilterViewModel Members
        public IMatchNavigatorViewModel MatchNavigatorViewModel
        {
            get
            {
                return m_matchNavigatorViewModel;
            }
        }

        public IFilterEditSetViewModel FilterEditSetViewModel
        {
            get { return m_filterEditSetViewModel; }
        }

        /// <summary>
        /// Tracked so that the rights handler can be detached later. It is null whenever the match
        /// or its parent collection is null.
        /// </summary>
        private IPresenterItemChannel m_channel = null;
        public IPresenterItemMatch Match
        {
            get
            {
                return m_matchNavigatorViewModel.Match;
            }
            // The handler is moved from the old channel to the new one, so that rights changes on
            // any channel other than the current match's channel stop refreshing this view.
            set
            {
                // unsubscribe old channel
                if (m_channel != null)
                    m_channel.PropertyChanged -= new PropertyChangedEventHandler(m_channel_PropertyChanged);

                // The old channel must be detached while m_channel still refers to it. Reassigning
                // the field first would leave the handler on the old channel.
                m_matchNavigatorViewModel.Match = value;

                // The channel is reached through the match's parent collection. A match without a
                // collection therefore counts as having no rights.
                if (value != null && value.ParentCollection != null)
                    m_channel = value.ParentCollection.ParentChannel;
                else
                    m_channel = null;

                // subscribe new channel
                if (m_channel != null)
                    m_channel.PropertyChanged += new PropertyChangedEventHandler(m_channel_PropertyChanged);

                RaisePropertyChanged("Match");

                // Only notifications are raised here. The current internal mode is not switched,
                // even if the new channel's rights would now offer the other filter mode.
                RaiseAll();
            }
        }

        public MatchNavigatorAndFilterModeEnum Mode
        {
            get
            {
                // Example: both FilterManage and FilterDefine read back as Assign, so the getter
                // cannot tell them apart.
                switch (m_internalMode)
                {
                    case InternalMatchNavigatorAndFilterModeEnum.MatchNavigator:
                        return MatchNavigatorAndFilterModeEnum.Select;
                    default:
                        return MatchNavigatorAndFilterModeEnum.Assign;
                }
            }
            set
            {
                switch (value)
                {
                    case MatchNavigatorAndFilterModeEnum.Select:
                        this.InternalMode = InternalMatchNavigatorAndFilterModeEnum.MatchNavigator;
                        break;
                    case MatchNavigatorAndFilterModeEnum.Assign:
                        // If neither mode is available, for example when not editing, the request
                        // for Assign is ignored and the current mode stays as it is.
                        if (IsManagingModeAvailable)
                        {
                            this.InternalMode = InternalMatchNavigatorAndFilterModeEnum.FilterManage;
                        }
                        else if (IsDefiningModeAvailable)
                        {
                            this.InternalMode = InternalMatchNavigatorAndFilterModeEnum.FilterDefine;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Backing state for Mode and all the Is* flags. It holds one of three values:
        /// MatchNavigator, FilterManage or FilterDefine.
        /// </summary>
        private InternalMatchNavigatorAndFilterModeEnum m_internalMode;
        private InternalMatchNavigatorAndFilterModeEnum InternalMode
        {
            get
            {
                return m_internalMode;
            }
            set
            {
                m_internalMode = value;

                // Without a filter editor, as in embedded mode, any filter mode only changes the
                // flag and the panels it controls; nothing is activated.
                if (m_internalMode == InternalMatchNavigatorAndFilterModeEnum.MatchNavigator
                    || m_filterEditSetViewModel == null)
                {
                    // Switching back to browsing only deactivates the editor. It does not tell the
                    // editor to leave managing or defining.
                    if (m_filterEditSetViewModel != null)
                        m_filterEditSetViewModel.Activate(false);
                }
                else if (m_internalMode == InternalMatchNavigatorAndFilterModeEnum.FilterManage)
                {
                    m_filterEditSetViewModel.Activate(true);
                    m_filterEditSetViewModel.EnterManagingMode();
                }
                else if (m_internalMode == InternalMatchNavigatorAndFilterModeEnum.FilterDefine)
                {
                    m_filterEditSetViewModel.Activate(true);
                    m_filterEditSetViewModel.EnterDefiningMode();
                }
                // Raised on every assignment, even when the value is unchanged.
                this.RaiseAll();
            }
        }

        public bool IsMatchNavigatorVisible
        {
            get
            {
                // Same test as IsInSelectingMode. One drives panel visibility and the other the
                // mode indicator.
                return m_internalMode == InternalMatchNavigatorAndFilterModeEnum.MatchNavigator;
            }
        }

        public bool IsFilterEditSetVisible
        {
            get
            {
                // Without a filter editor this can still be true, showing an empty or absent
                // editor panel.
                return m_internalMode == InternalMatchNavigatorAndFilterModeEnum.FilterManage
                    || m_internalMode == InternalMatchNavigatorAndFilterModeEnum.FilterDefine;
            }
        }

        public bool IsInSelectingMode
        {
            get
            {
                return m_internalMode == InternalMatchNavigatorAndFilterModeEnum.MatchNavigator;
            }
        }

        public bool IsInManagingMode
        {
            get
            {
                return m_internalMode == InternalMatchNavigatorAndFilterModeEnum.FilterManage;
            }
        }

        public bool IsInDefiningMode
        {
            get
            {
                return m_internalMode == InternalMatchNavigatorAndFilterModeEnum.FilterDefine;
            }
        }

        /// <summary>
        /// Managing and defining are mutually exclusive: a user who may define keywords is offered
        /// only defining, and any other user is offered only managing.
        /// </summary>
        public bool IsManagingModeAvailable
        {
            get
            {
                // Example: when editing with CanDefineKeyword false, this is true and
                // IsDefiningModeAvailable is false. When not editing, both are false.
                return this.IsInEditingMode && !this.CanUserDefineKeywords;
            }
        }

        public bool IsDefiningModeAvailable
        {
            get
            {
                return this.IsInEditingMode && this.CanUserDefineKeywords;
            }
        }

        public void SetFilterSource(FilterSourceEnum filterSource)
        {
            // Silently ignored before Init or in embedded mode. Both the manage and the define
            // sets receive the same source.
            if (m_filterEditSetViewModel != null)
            {
                m_filterEditSetViewModel.FilterManageSetViewModel.FilterSource = filterSource;
                m_filterEditSetViewModel.FilterDefineSetViewModel.FilterSource = filterSource;
            }
        }
        #endregion

        #region EnterSelectingModeCommand
        public ICommand EnterSelectingModeCommand
        {
            get { return PresenterCommands.EnterSelectingModeCommand; }
        }

        private void EnterSelectingMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.EnterSelectingMode();

            // Marking the event handled stops the routed command from travelling further up the
            // element tree.
            e.Handled = true;
        }

        private void EnterSelectingMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanEnterSelectingMode;
        }

        public void EnterSelectingMode()
        {
            this.InternalMode = InternalMatchNavigatorAndFilterModeEnum.MatchNavigator;
        }

        public bool CanEnterSelectingMode
        {
            get
            {
                // Disabled only while already browsing, and independent of editing mode.
                return this.InternalMode != InternalMatchNavigatorAndFilterModeEnum.MatchNavigator;
            }
        }
        #endregion

        #region EnterManageModeCommand
        public ICommand EnterManagingModeCommand
        {
            get { return PresenterCommands.EnterManagingModeCommand; }
        }

        private void EnterManagingMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.EnterManagingMode();

            e.Handled = true;
        }

        private void EnterManagingMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanEnterManagingMode;
        }

        public void EnterManagingMode()
        {
            // Neither editing mode nor rights are checked here. Only the command's CanExecute
            // guards this path, so direct callers can enter managing in any state.
            this.InternalMode = InternalMatchNavigatorAndFilterModeEnum.FilterManage;
        }

        public bool CanEnterManagingMode
        {
            get
            {
                // Rights are not consulted, so while editing this command is enabled even for a
                // user who is offered only defining.
                return this.IsInEditingMode && this.InternalMode != InternalMatchNavigatorAndFilterModeEnum.FilterManage;
            }
        }
        #endregion

        #region EnterDefiningModeCommand
        public ICommand EnterDefiningModeCommand
        {
            get { return PresenterCommands.EnterDefiningModeCommand; }
        }

        private void EnterDefiningMode_Execute(object sender, ExecutedRoutedEventArgs e)
        {
            this.EnterDefiningMode();

            e.Handled = true;
        }

        private void EnterDefiningMode_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CanEnterDefiningMode;
        }

        public void EnterDefiningMode()
        {
            this.InternalMode = InternalMatchNavigatorAndFilterModeEnum.FilterDefine;
        }

        public bool CanEnterDefiningMode
        {
            get
            {
                // Like managing, this ignores CanUserDefineKeywords and only requires editing mode
                // and a different current state.
                return this.IsInEditingMode && this.InternalMode != InternalMatchNavigatorAndFilterModeEnum.FilterDefine;
            }
        }
        #endregion


        /// <summary>
        /// Raises every mode-dependent property and command state together, because editing mode,
        /// the internal mode and the channel rights each affect several of them.
        /// </summary>
        private void RaiseAll()
        {
            this.RaisePropertyChanged("IsInEditingMode");
            this.RaisePropertyChanged("Mode");
            this.RaisePropertyChanged("IsMatchNavigatorVisible");
            this.RaisePropertyChanged("IsFilterEditSetVisible");
            this.RaisePropertyChanged("IsInSelectingMode");
            this.RaisePropertyChanged("IsInManagingMode");
            this.RaisePropertyChanged("IsInDefiningMode");
            this.RaisePropertyChanged("IsManagingModeAvailable");
            this.RaisePropertyChanged("IsDefiningModeAvailable");
            // Routed commands re-query their CanExecute handlers, so buttons bound to them update
            // their enabled state.
            this.RaiseCanExecuteChanged(EnterSelectingModeCommand);
            this.RaiseCanExecuteChanged(EnterManagingModeCommand);
            this.RaiseCanExecuteChanged(EnterDefiningModeCommand);
        }

        private void InitCommandBindings()
        {
            // Local bindings attach each shared routed command to this instance's handlers. They
            // are set up in the constructor, before Init.
            this.AddLocalCommandBinding(PresenterCommands.EnterSelectingModeCommand, EnterSelectingMode_Execute, EnterSelectingMode_CanExecute);
            this.AddLocalCommandBinding(PresenterCommands.EnterManagingModeCommand, EnterManagingMode_Execute, EnterManagingMode_CanExecute);
            this.AddLocalCommandBinding(PresenterCommands.EnterDefiningModeCommand, EnterDefiningMode_Execute, EnterDefiningMode_CanExecute);
        }

        /// <summary>
        /// False when no user is logged in, when the match has no channel, or when the channel has
        /// no rights object.
        /// </summary>
        private bool CanUserDefineKeywords
        {
            get
            {
                // Evaluated on every read, with no caching, so it reflects the login state and
                // channel rights at the moment RaiseAll triggers the bindings.
                var session = PresenterContext.SessionManager.IsUserLoggedIn;
                UserChannelRights userChannelBond = null;
                if (session) {
                    if (m_channel != null)
                        userChannelBond = m_channel.UserChannelBond;
                }
                return userChannelBond != null && userChannelBond.CanDefineKeyword;
            }
        }

        void m_channel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the channel rights affects which modes are available.
            if (Renmevik.Common.BindableObject.IsProperty(sender, e, "UserChannelBond"))
                this.RaiseAll();
        }
    }
}
