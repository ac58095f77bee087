/*
 * Provides a fixed set of named routed command objects that views and view models share for login,
 * mode switching, search, editing, item menus, match navigation, keyword definition, hyperlinks,
 * link sharing and player actions. Every public property follows one pattern: its getter tests a
 * private static backing field, and on the first read builds a RoutedCommand from a fixed name
 * string and an owner type, stores it, and returns it. Later reads find the field set and hand
 * back the stored instance without building another. The class keeps no other state and needs no
 * call order; reading a property is all it takes to create its command. The getters attach no
 * behaviour, so what runs when a command is invoked is decided wherever it is handled. No two
 * commands here share a name string.
 */
using Renmevik.Windows.Input;

namespace Renmevik.ViewModel
{
    /// <summary>
    /// Declares no instance members, so its properties are read through the type name, for example
    /// PresenterCommands.LoginCommand, and nothing needs an object of this class.
    /// </summary>
    public class PresenterCommands
    {
        #region Login

        /// <summary>
        /// Login to the account with the given login name and password
        /// </summary>
        public static RoutedCommand LoginCommand
        {
            // The getter is the only place m_LoginCommand is written, so callers can read the
            // command but never replace it. On the first read the field is null and a command
            // named "Login" is built and stored. On a second read the field is non-null, the
            // creation branch is skipped and that same object comes back.
            get
            {
                if (m_LoginCommand == null)
                {
                    // typeof(Renmevik.ViewModel.PresenterCommands) is the fully qualified name of
                    // this class; getters lower down write typeof(PresenterCommands), which
                    // resolves to the same type inside this namespace.
                    m_LoginCommand = new RoutedCommand("Login", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                // Handing back the cached field instead of a fresh object keeps the command's
                // identity stable, so code that compares or stores it by reference sees the same
                // object across reads.
                return m_LoginCommand;
            }
        }

        /// <summary>
        /// Starts null and is filled by the first read of LoginCommand. Nothing in this class
        /// resets it, so once set it stays set while the type is loaded.
        /// </summary>
        private static RoutedCommand m_LoginCommand = null;

        /// <summary>
        /// Logout of the current account
        /// </summary>
        public static RoutedCommand LogoutCommand
        {
            get
            {
                // Same lazy steps as LoginCommand but with the name "Logout" and its own backing
                // field, so reading one property never creates or returns the other's object.
                if (m_LogoutCommand == null)
                {
                    m_LogoutCommand = new RoutedCommand("Logout", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_LogoutCommand;
            }
        }

        private static RoutedCommand m_LogoutCommand = null;

        /// <summary>
        /// Login to the account with the given login name and password
        /// </summary>
        public static RoutedCommand TryLoginCommand
        {
            get
            {
                // TryLoginCommand shares its summary text with LoginCommand, but it is a separate
                // object named "TryLogin". Code that must tell the two apart can do so either by
                // reference or by name string.
                if (m_TryLoginCommand == null)
                {
                    m_TryLoginCommand = new RoutedCommand("TryLogin", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_TryLoginCommand;
            }
        }

        private static RoutedCommand m_TryLoginCommand = null;

        /// <summary>
        /// Cancel the login
        /// </summary>
        public static RoutedCommand CancelLoginCommand
        {
            get
            {
                // Built independently of the other login commands: reading CancelLoginCommand
                // creates only the "CancelLogin" object and leaves m_LoginCommand and
                // m_TryLoginCommand untouched.
                if (m_CancelLoginCommand == null)
                {
                    m_CancelLoginCommand = new RoutedCommand("CancelLogin", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_CancelLoginCommand;
            }
        }

        private static RoutedCommand m_CancelLoginCommand = null;

        /// <summary>
        /// Open the login view
        /// </summary>
        public static RoutedCommand OpenLoginViewCommand
        {
            get
            {
                // Once m_OpenLoginViewCommand holds the "OpenLoginView" command, this null test
                // fails and the assignment below is skipped on later reads.
                if (m_OpenLoginViewCommand == null)
                {
                    m_OpenLoginViewCommand = new RoutedCommand("OpenLoginView", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_OpenLoginViewCommand;
            }
        }

        private static RoutedCommand m_OpenLoginViewCommand = null;

        /// <summary>
        /// Open the share view
        /// </summary>
        public static RoutedCommand OpenShareViewCommand
        {
            get
            {
                // OpenShareViewCommand and CloseShareViewCommand below form a pair with the names
                // "OpenShareView" and "CloseShareView". Nothing here links their state, so whether
                // the share view is open is tracked outside this class.
                if (m_OpenShareViewCommand == null)
                {
                    m_OpenShareViewCommand = new RoutedCommand("OpenShareView", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_OpenShareViewCommand;
            }
        }

        private static RoutedCommand m_OpenShareViewCommand = null;

        /// <summary>
        /// Close the share view
        /// </summary>
        public static RoutedCommand CloseShareViewCommand
        {
            get
            {
                // Creates the "CloseShareView" command on first read. It does not depend on the
                // open command having been read first, so the two can be created in either order.
                if (m_CloseShareViewCommand == null)
                {
                    m_CloseShareViewCommand = new RoutedCommand("CloseShareView", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_CloseShareViewCommand;
            }
        }

        private static RoutedCommand m_CloseShareViewCommand = null;

        #endregion

        #region ModeSwitching

        /// <summary>
        /// Enter organizer mode.
        /// </summary>
        public static RoutedCommand EnterOrganizerModeCommand
        {
            // From this region on, most getters pass the owner as typeof(PresenterCommands), the
            // short form of the fully qualified type used in the login getters above.
            get
            {
                if (m_EnterOrganizerModeCommand == null)
                {
                    // The constructor call spans two lines for width only; the arguments are the
                    // name "EnterOrganizerMode" and this class as owner.
                    m_EnterOrganizerModeCommand = new RoutedCommand(
                        "EnterOrganizerMode", typeof(PresenterCommands));
                }

                return m_EnterOrganizerModeCommand;
            }
        }

        private static RoutedCommand m_EnterOrganizerModeCommand = null;

        /// <summary>
        /// Enter Player mode.
        /// </summary>
        public static RoutedCommand EnterPlayerModeCommand
        {
            get
            {
                // Organizer and player mode are two separate commands rather than one command with
                // a mode argument. Reading EnterPlayerModeCommand fills only
                // m_EnterPlayerModeCommand.
                if (m_EnterPlayerModeCommand == null)
                {
                    m_EnterPlayerModeCommand = new RoutedCommand(
                        "EnterPlayerMode", typeof(PresenterCommands));
                }

                return m_EnterPlayerModeCommand;
            }
        }

        private static RoutedCommand m_EnterPlayerModeCommand = null;

        /// <summary>
        /// Enter editing mode (organizer mode needs to be active)
        /// </summary>
        public static RoutedCommand EnterEditingModeCommand
        {
            get
            {
                // The summary's requirement that organizer mode be active is not checked here: the
                // getter builds and returns the command whatever the current mode. Any such check
                // belongs where the command is handled or where its availability is decided.
                if (m_EnterEditingModeCommand == null)
                {
                    m_EnterEditingModeCommand = new RoutedCommand(
                        "EnterEditingMode", typeof(PresenterCommands));
                }

                return m_EnterEditingModeCommand;
            }
        }

        private static RoutedCommand m_EnterEditingModeCommand = null;

        /// <summary>
        /// Leave editing mode (organizer mode needs to be active)
        /// </summary>
        public static RoutedCommand LeaveEditingModeCommand
        {
            get
            {
                // Paired with EnterEditingModeCommand. The two have separate backing fields, so
                // reading one does not create the other, and reading both yields two distinct
                // objects.
                if (m_LeaveEditingModeCommand == null)
                {
                    m_LeaveEditingModeCommand = new RoutedCommand(
                        "LeaveEditingMode", typeof(PresenterCommands));
                }

                return m_LeaveEditingModeCommand;
            }
        }

        private static RoutedCommand m_LeaveEditingModeCommand = null;

        /// <summary>
        /// Switches from enter to leave or vice-versa, depending on the current state.
        /// While a mode variable would be more readable this provides greater flexibility for dynamic
        /// pages where the same command might be passed to different sub-controls.
        /// </summary>
        public static RoutedCommand ToggleEditingModeCommand
        {
            get
            {
                // The getter holds no editing-state value. The enter-or-leave choice the summary
                // describes is made from state kept elsewhere, and this object is distinct from
                // both EnterEditingModeCommand and LeaveEditingModeCommand.
                if (m_ToggleEditingModeCommand == null)
                {
                    m_ToggleEditingModeCommand = new RoutedCommand(
                        "ToggleEditingMode", typeof(PresenterCommands));
                }

                return m_ToggleEditingModeCommand;
            }
        }

        private static RoutedCommand m_ToggleEditingModeCommand = null;

        /// <summary>
        /// Enter selecting mode (editing mode needs to be active)
        /// </summary>
        public static RoutedCommand EnterSelectingModeCommand
        {
            get
            {
                // Selecting, managing and defining modes (this getter and the next two) all name
                // editing mode as a precondition in their summaries. As with the other mode
                // commands, the getters themselves read no state and can be called at any time.
                if (m_EnterSelectingModeCommand == null)
                {
                    m_EnterSelectingModeCommand = new RoutedCommand(
                        "EnterSelectingMode", typeof(PresenterCommands));
                }

                return m_EnterSelectingModeCommand;
            }
        }

        private static RoutedCommand m_EnterSelectingModeCommand = null;

        /// <summary>
        /// Enter Managing mode (editing mode needs to be active)
        /// </summary>
        public static RoutedCommand EnterManagingModeCommand
        {
            get
            {
                if (m_EnterManagingModeCommand == null)
                {
                    // Builds the "EnterManagingMode" command; the extra indentation of the
                    // arguments has no effect on the call.
                    m_EnterManagingModeCommand = new RoutedCommand(
                            "EnterManagingMode", typeof(PresenterCommands));
                }

                return m_EnterManagingModeCommand;
            }
        }

        private static RoutedCommand m_EnterManagingModeCommand = null;

        /// <summary>
        /// Enter Defining mode (editing mode needs to be active)
        /// </summary>
        public static RoutedCommand EnterDefiningModeCommand
        {
            get
            {
                if (m_EnterDefiningModeCommand == null)
                {
                    // Last of the mode getters. The name "EnterDefiningMode" follows the same
                    // Enter...Mode scheme as its neighbours, so code that looks commands up by
                    // name can rely on that spelling for the mode group.
                    m_EnterDefiningModeCommand = new RoutedCommand(
                        "EnterDefiningMode", typeof(PresenterCommands));
                }

                return m_EnterDefiningModeCommand;
            }
        }

        private static RoutedCommand m_EnterDefiningModeCommand = null;
        #endregion

        #region Search

        /// <summary>
        /// Searches the current library. To be used with a SearchBoxPresenterView viewmodel instance as parameter.
        /// </summary>
        public static RoutedCommand SearchCommand
        {
            get
            {
                // The summary names a search-box view model as the expected parameter, but the
                // command object built here carries no parameter. The parameter is whatever the
                // invoking control supplies at invocation time.
                if (m_SearchCommand == null)
                {
                    m_SearchCommand = new RoutedCommand("Search", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_SearchCommand;
            }
        }

        private static RoutedCommand m_SearchCommand = null;

        /// <summary>
        /// Searches only in a specific segment defined by the FocusOn property value (for instance "[SEGMENT1]")
        /// </summary>
        public static RoutedCommand SearchInSegmentCommand
        {
            get
            {
                // The segment restriction in the summary comes from a FocusOn property held
                // elsewhere; this getter only builds the "SearchInSegment" command and stores no
                // filter value.
                if (m_SearchInSegmentCommand == null)
                {
                    m_SearchInSegmentCommand = new RoutedCommand("SearchInSegment", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_SearchInSegmentCommand;
            }
        }

        private static RoutedCommand m_SearchInSegmentCommand = null;

        #endregion

        #region Editing

        /// <summary>
        /// Subscribe to the given collection.
        /// </summary>
        public static RoutedCommand SubscribeToCollectionCommand
        {
            get
            {
                // Builds "SubscribeToCollection" on first read. The collection to subscribe to is
                // not stored with the command, so it has to arrive as the invocation parameter or
                // from the handler's own context.
                if (m_SubscribeToCollectionCommand == null)
                {
                    m_SubscribeToCollectionCommand = new RoutedCommand(
                        "SubscribeToCollection", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_SubscribeToCollectionCommand;
            }
        }

        private static RoutedCommand m_SubscribeToCollectionCommand = null;

        /// <summary>
        /// Unlike its neighbours, this property is typed as System.Windows.Input.ICommand while its
        /// backing field is a RoutedCommand. The getter returns the stored command widened to that
        /// interface, so callers that need members specific to RoutedCommand must cast it back.
        /// </summary>
        public static System.Windows.Input.ICommand EnterEditKeyPositionCommand
        {
            get
            {
                // The backing field is m_EnterEditKeyPositionModeCommand, which has a "Mode" the
                // property name lacks, and the name string is "EnterEditKeyPositionMode". When
                // searching for uses, look for all three spellings.
                if (m_EnterEditKeyPositionModeCommand == null)
                {
                    m_EnterEditKeyPositionModeCommand = new RoutedCommand("EnterEditKeyPositionMode", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_EnterEditKeyPositionModeCommand;
            }
        }

        private static RoutedCommand m_EnterEditKeyPositionModeCommand = null;

        #endregion

        #region PresenterItemMenuCommands

        /// <summary>
        /// Open presenter item info editor command
        /// </summary>
        public static RoutedCommand OpenPresenterItemInfoEditorCommand
        {
            get
            {
                // Open and close of the item info editor are two commands,
                // "OpenPresenterItemInfoEditor" here and "ClosePresenterItemInfoEditor" below,
                // each cached in its own field.
                if (m_OpenPresenterItemInfoEditorCommand == null)
                {
                    m_OpenPresenterItemInfoEditorCommand = new RoutedCommand("OpenPresenterItemInfoEditor", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_OpenPresenterItemInfoEditorCommand;
            }
        }

        private static RoutedCommand m_OpenPresenterItemInfoEditorCommand = null;

        /// <summary>
        /// Close presenter item info editor command
        /// </summary>
        public static RoutedCommand ClosePresenterItemInfoEditorCommand
        {
            get
            {
                // Reading this property does not require the open command to exist first; either
                // getter may run first.
                if (m_ClosePresenterItemInfoEditorCommand == null)
                {
                    m_ClosePresenterItemInfoEditorCommand = new RoutedCommand("ClosePresenterItemInfoEditor", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_ClosePresenterItemInfoEditorCommand;
            }
        }

        private static RoutedCommand m_ClosePresenterItemInfoEditorCommand = null;

        /// <summary>
        /// Add the selected presenter to the current presentation
        /// </summary>
        public static RoutedCommand AddPresenterItemToPresentationCommand
        {
            get
            {
                // Named "AddPresenterItemToPresentation". Which item and which presentation are
                // meant is not captured here; both have to come from the invocation parameter or
                // the handler's context.
                if (m_AddPresenterItemToPresentationCommand == null)
                {
                    m_AddPresenterItemToPresentationCommand = new RoutedCommand("AddPresenterItemToPresentation", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_AddPresenterItemToPresentationCommand;
            }
        }

        private static RoutedCommand m_AddPresenterItemToPresentationCommand = null;

        /// <summary>
        /// Present a synopsis, segment, scene or the match. To be used with a ViewPresenterItem viewmodel instance as parameter.
        /// </summary>
        public static RoutedCommand PresentCommand
        {
            get
            {
                // Present, PresentAndPlay and PresentAndPause are three separate objects, named
                // "Present", "PresentAndPlay" and "PresentAndPause". Nothing in this class links
                // them, so the play or pause behaviour their names suggest is decided by whoever
                // handles each one.
                if (m_PresentCommand == null)
                {
                    m_PresentCommand = new RoutedCommand("Present", typeof(PresenterCommands));
                }

                return m_PresentCommand;
            }
        }

        private static RoutedCommand m_PresentCommand = null;

        /// <summary>
        /// Present synopsis, segment, scene or match and automatically play it
        /// </summary>
        public static RoutedCommand PresentAndPlayCommand
        {
            get
            {
                // Own field and own name "PresentAndPlay"; reading it creates neither
                // PresentCommand nor PresentAndPauseCommand.
                if (m_PresentAndPlayCommand == null)
                {
                    m_PresentAndPlayCommand = new RoutedCommand("PresentAndPlay", typeof(PresenterCommands));
                }

                return m_PresentAndPlayCommand;
            }
        }

        private static RoutedCommand m_PresentAndPlayCommand = null;

        /// <summary>
        /// Present synopsis, segment, scene or match and automatically pause it.
        /// </summary>
        public static RoutedCommand PresentAndPauseCommand
        {
            get
            {
                if (m_PresentAndPauseCommand == null)
                {
                    // Uses the fully qualified owner type even though PresentCommand and
                    // PresentAndPlayCommand just above use the short form; both forms name this
                    // class.
                    m_PresentAndPauseCommand = new RoutedCommand(
                        "PresentAndPause", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_PresentAndPauseCommand;
            }
        }

        private static RoutedCommand m_PresentAndPauseCommand = null;

        /// <summary>
        /// Present Match command
        /// </summary>
        public static RoutedCommand PresentMatchCommand
        {
            get
            {
                // From here several name strings keep the "Command" suffix, for example
                // "PresentMatchCommand", unlike "Present" above. Code that looks a command up by
                // name must use the string exactly as written in the getter, not the property name
                // with its suffix removed.
                if (m_PresentMatchCommand == null)
                {
                    m_PresentMatchCommand = new RoutedCommand("PresentMatchCommand", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_PresentMatchCommand;
            }
        }

        private static RoutedCommand m_PresentMatchCommand = null;

        /// <summary>
        /// Present Scene command
        /// </summary>
        public static RoutedCommand PresentSceneCommand
        {
            get
            {
                // Named "PresentSceneCommand", suffix included. Match, scene and segment
                // presentation are separate commands rather than one command told what kind of
                // item to present.
                if (m_PresentSceneCommand == null)
                {
                    m_PresentSceneCommand = new RoutedCommand("PresentSceneCommand", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_PresentSceneCommand;
            }
        }

        private static RoutedCommand m_PresentSceneCommand = null;

        /// <summary>
        /// Present Segment command
        /// </summary>
        public static RoutedCommand PresentSegmentCommand
        {
            get
            {
                // Named "PresentSegmentCommand". It is distinct from PresentCurrentSegmentCommand
                // below, which has its own field and the name "PresentCurrentSegmentCommand".
                if (m_PresentSegmentCommand == null)
                {
                    m_PresentSegmentCommand = new RoutedCommand("PresentSegmentCommand", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_PresentSegmentCommand;
            }
        }

        private static RoutedCommand m_PresentSegmentCommand = null;

        /// <summary>
        /// PresentCurrentSegmentCommand
        /// </summary>
        public static RoutedCommand PresentCurrentSegmentCommand
        {
            get
            {
                // The summary only repeats the property name; the getter builds a command named
                // "PresentCurrentSegmentCommand" and nothing more.
                if (m_PresentCurrentSegmentCommand == null)
                {
                    m_PresentCurrentSegmentCommand = new RoutedCommand("PresentCurrentSegmentCommand", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_PresentCurrentSegmentCommand;
            }
        }

        private static RoutedCommand m_PresentCurrentSegmentCommand = null;

        /// <summary>
        /// Present next segment.
        /// </summary>
        public static RoutedCommand PresentNextSegmentCommand
        {
            get
            {
                // Next and previous segment are two commands rather than one with a direction
                // argument, named "PresentNextSegmentCommand" and "PresentPreviousSegmentCommand".
                // Each getter fills only its own field.
                if (m_PresentNextSegmentCommand == null)
                {
                    m_PresentNextSegmentCommand = new RoutedCommand("PresentNextSegmentCommand", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_PresentNextSegmentCommand;
            }
        }

        private static RoutedCommand m_PresentNextSegmentCommand = null;

        /// <summary>
        /// Present previous segment.
        /// </summary>
        public static RoutedCommand PresentPreviousSegmentCommand
        {
            get
            {
                // No segment index or position is stored with this command; what counts as the
                // previous segment is worked out where the command is handled.
                if (m_PresentPreviousSegmentCommand == null)
                {
                    m_PresentPreviousSegmentCommand = new RoutedCommand("PresentPreviousSegmentCommand", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_PresentPreviousSegmentCommand;
            }
        }

        private static RoutedCommand m_PresentPreviousSegmentCommand = null;

        /// <summary>
        /// Delete the currently selected item(s)
        /// </summary>
        public static RoutedCommand DeleteCommand
        {
            get
            {
                // Named plain "Delete", distinct from "DeleteDocumentCommand" and
                // "DeleteSegmentCommand" below, so a handler can treat general deletion apart from
                // document or segment deletion.
                if (m_DeleteCommand == null)
                {
                    m_DeleteCommand = new RoutedCommand("Delete", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_DeleteCommand;
            }
        }

        private static RoutedCommand m_DeleteCommand = null;

        /// <summary>
        /// Delete document command
        /// </summary>
        public static RoutedCommand DeleteDocumentCommand
        {
            get
            {
                // Named "DeleteDocumentCommand", suffix included. The field declaration follows
                // the property with no blank line; that spacing has no effect.
                if (m_DeleteDocumentCommand == null)
                {
                    m_DeleteDocumentCommand = new RoutedCommand("DeleteDocumentCommand", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_DeleteDocumentCommand;
            }
        }
        private static RoutedCommand m_DeleteDocumentCommand = null;

        /// <summary>
        /// Make media available offline
        /// </summary>
        public static RoutedCommand MakeMediaAvailableOfflineCommand
        {
            get
            {
                // Named "MakeMediaAvailableOfflineCommand". Which media is meant is not held by
                // the command object.
                if (m_MakeMediaAvailableOfflineCommand == null)
                {
                    m_MakeMediaAvailableOfflineCommand = new RoutedCommand("MakeMediaAvailableOfflineCommand", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_MakeMediaAvailableOfflineCommand;
            }
        }
        private static RoutedCommand m_MakeMediaAvailableOfflineCommand = null;

        /// <summary>
        /// Delete Segment command
        /// </summary>
        public static RoutedCommand DeleteSegmentCommand
        {
            get
            {
                // Named "DeleteSegmentCommand". It is separate from DeleteCommand, so invoking one
                // does not invoke the other.
                if (m_DeleteSegmentCommand == null)
                {
                    m_DeleteSegmentCommand = new RoutedCommand("DeleteSegmentCommand", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_DeleteSegmentCommand;
            }
        }

        private static RoutedCommand m_DeleteSegmentCommand = null;

        /// <summary>
        /// Close presenter item save confirm
        /// </summary>
        public static RoutedCommand ClosePresenterItemCommand
        {
            get
            {
                // The summary speaks of a save confirmation, but the getter only builds and caches
                // a command named "ClosePresenterItem"; any confirmation step lies with the
                // handler.
                if (m_ClosePresenterItemCommand == null)
                {
                    m_ClosePresenterItemCommand = new RoutedCommand("ClosePresenterItem", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_ClosePresenterItemCommand;
            }
        }

        private static RoutedCommand m_ClosePresenterItemCommand = null;

        /// <summary>
        /// Select all the available presenter items. The knowledge of how to select the presenter items is given to each presenter item
        /// </summary>
        public static RoutedCommand SelectAllCommand
        {
            get
            {
                // Per its summary, selecting is left to each presenter item. This getter supplies
                // one shared "SelectAll" object those items can respond to.
                if (m_SelectAllCommand == null)
                {
                    m_SelectAllCommand = new RoutedCommand("SelectAll", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_SelectAllCommand;
            }
        }

        private static RoutedCommand m_SelectAllCommand = null;

        /// <summary>
        /// Deselect all the available presenter items. The knowledge of how to deselect the presenter items is given to each presenter item
        /// </summary>
        public static RoutedCommand DeselectAllCommand
        {
            get
            {
                // Counterpart to SelectAllCommand with the name "DeselectAll" and its own field.
                if (m_DeselectAllCommand == null)
                {
                    m_DeselectAllCommand = new RoutedCommand("DeselectAll", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_DeselectAllCommand;
            }
        }

        private static RoutedCommand m_DeselectAllCommand = null;

        /// <summary>
        /// Promote the current selected element(s)
        /// </summary>
        public static RoutedCommand PromoteCommand
        {
            get
            {
                // Promote and unpromote are separate objects named "Promote" and "Unpromote".
                // Neither getter reads the current promotion state, so no toggling happens here.
                if (m_PromoteCommand == null)
                {
                    m_PromoteCommand = new RoutedCommand("Promote", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_PromoteCommand;
            }
        }

        private static RoutedCommand m_PromoteCommand = null;

        /// <summary>
        /// Unpromote the current selected element(s)
        /// </summary>
        public static RoutedCommand UnpromoteCommand
        {
            get
            {
                // Built on first read and cached in m_UnpromoteCommand, independent of whether
                // PromoteCommand has been read.
                if (m_UnpromoteCommand == null)
                {
                    m_UnpromoteCommand = new RoutedCommand("Unpromote", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_UnpromoteCommand;
            }
        }

        private static RoutedCommand m_UnpromoteCommand = null;


        /// <summary>
        /// DowloadCommand is used to download a ViewPresenterItemBase
        /// </summary>
        [System.Obsolete("DownloadMatchCommand is deprecated (only used in Silverlight). Use generic DownloadCommand instead.")]
        public static RoutedCommand DownloadMatchCommand
        {
            // The Obsolete attribute makes any reference to this property raise an obsolete-member
            // warning carrying its message. The getter still works and returns a command named
            // "DownloadMatch".
            get
            {
                if (m_DownloadMatchCommand == null)
                {
                    m_DownloadMatchCommand = new RoutedCommand("DownloadMatch", typeof(PresenterCommands));
                }

                return m_DownloadMatchCommand;
            }
        }

        /// <summary>
        /// DowloadCommand is used to download a ViewPresenterItemBase
        /// </summary>
        public static RoutedCommand DownloadCommand
        {
            // The property is DownloadCommand, but its name string is "DownloadSector". The two
            // download commands are separate objects, so code moving from DownloadMatchCommand to
            // this one also switches to a different instance and a different name.
            get
            {
                if (m_DownloadCommand == null)
                {
                    m_DownloadCommand = new RoutedCommand("DownloadSector", typeof(PresenterCommands));
                }

                return m_DownloadCommand;
            }
        }

        /// <summary>
        /// Both download backing fields come after both properties. Static field initializers
        /// finish before any static getter runs, so their position in the file does not change the
        /// null checks.
        /// </summary>
        private static RoutedCommand m_DownloadMatchCommand = null;

        private static RoutedCommand m_DownloadCommand = null;


        /// <summary>
        /// UserFavorite for the ViewPresenterItem
        /// </summary>
        public static RoutedCommand AddMatchFavoriteCommand
        {
            get
            {
                // Add, remove, log-in-to-add and toggle favourite are four separate commands,
                // "AddMatchFavorite", "RemoveMatchFavorite", "LoginToAddMatchFavorite" and
                // "ToggleMatchFavorite", each with its own field.
                if (m_AddMatchFavoriteCommand == null)
                {
                    m_AddMatchFavoriteCommand = new RoutedCommand("AddMatchFavorite", typeof(PresenterCommands));
                }

                return m_AddMatchFavoriteCommand;
            }
        }

        private static RoutedCommand m_AddMatchFavoriteCommand = null;

        /// <summary>
        /// Command for the removal from the user's favorite list of matches
        /// </summary>
        public static RoutedCommand RemoveMatchFavoriteCommand
        {
            get
            {
                // Counterpart to AddMatchFavoriteCommand. Neither getter records whether a match
                // is a favourite.
                if (m_RemoveMatchFavoriteCommand == null)
                {
                    m_RemoveMatchFavoriteCommand = new RoutedCommand("RemoveMatchFavorite", typeof(PresenterCommands));
                }

                return m_RemoveMatchFavoriteCommand;
            }
        }

        private static RoutedCommand m_RemoveMatchFavoriteCommand = null;

        /// <summary>
        /// Log in when favorite command is invoked for anonymous user
        /// </summary>
        public static RoutedCommand LoginToAddMatchFavoriteCommand
        {
            get
            {
                // Per its summary, this is the command to use when the user is anonymous. The
                // getter does not check login state; choosing between this and
                // AddMatchFavoriteCommand happens where the commands are offered or handled.
                if (m_LoginToAddMatchFavoriteCommand == null)
                {
                    m_LoginToAddMatchFavoriteCommand = new RoutedCommand("LoginToAddMatchFavorite", typeof(PresenterCommands));
                }

                return m_LoginToAddMatchFavoriteCommand;
            }
        }

        private static RoutedCommand m_LoginToAddMatchFavoriteCommand = null;

        /// <summary>
        /// Toggle the favorite status
        /// </summary>
        public static RoutedCommand ToggleMatchFavoriteCommand
        {
            get
            {
                // Holds no favourite state, so choosing between adding and removing on a toggle is
                // done where the command is handled, not here.
                if (m_ToggleMatchFavoriteCommand == null)
                {
                    m_ToggleMatchFavoriteCommand = new RoutedCommand("ToggleMatchFavorite", typeof(PresenterCommands));
                }

                return m_ToggleMatchFavoriteCommand;
            }
        }

        private static RoutedCommand m_ToggleMatchFavoriteCommand = null;

        /// <summary>
        /// Command to toggle the highlight property of a match
        /// </summary>
        public static RoutedCommand TogglePromoteMatchCommand
        {
            get
            {
                // The summary speaks of a highlight property while the name is
                // "TogglePromoteMatch". It is a separate object from PromoteCommand and
                // UnpromoteCommand above.
                if (m_TogglePromoteMatchCommand == null)
                {
                    m_TogglePromoteMatchCommand = new RoutedCommand("TogglePromoteMatch", typeof(PresenterCommands));
                }

                return m_TogglePromoteMatchCommand;
            }
        }

        private static RoutedCommand m_TogglePromoteMatchCommand = null;

        /// <summary>
        /// Add a headline associated to a channel
        /// </summary>
        public static RoutedCommand AddChannelHeadlineCommand
        {
            get
            {
                // Named "AddChannelHeadline". The channel and the headline text are not held by
                // the command and must come with the invocation.
                if (m_AddChannelHeadlineCommand == null)
                {
                    m_AddChannelHeadlineCommand = new RoutedCommand("AddChannelHeadline", typeof(PresenterCommands));
                }

                return m_AddChannelHeadlineCommand;
            }
        }

        private static RoutedCommand m_AddChannelHeadlineCommand = null;

        /// <summary>
        /// Print Match Command
        /// </summary>
        public static RoutedCommand PrintMatchCommand
        {
            get
            {
                // Named "PrintMatch"; like the other match commands, it holds no reference to a
                // match.
                if (m_PrintMatchCommand == null)
                {
                    m_PrintMatchCommand = new RoutedCommand("PrintMatch", typeof(PresenterCommands));
                }

                return m_PrintMatchCommand;
            }
        }

        private static RoutedCommand m_PrintMatchCommand = null;

        /// <summary>
        /// Share Match command
        /// </summary>
        public static RoutedCommand ShareCommand
        {
            get
            {
                // Named plain "Share". It is separate from OpenShareViewCommand in the login
                // region and from the ShareVia commands in the link code region.
                if (m_ShareCommand == null)
                {
                    m_ShareCommand = new RoutedCommand("Share", typeof(PresenterCommands));
                }

                return m_ShareCommand;
            }
        }

        private static RoutedCommand m_ShareCommand = null;

        #endregion

        #region MatchNavigator

        /// <summary>
        /// Clears the attributes from a filter.
        /// </summary>
        public static RoutedCommand ClearAllFilterCommand
        {
            get
            {
                // The summary speaks of one filter, but the name is "ClearAllFilter"; the getter
                // holds no filter, so which attributes get cleared is decided by the handler.
                if (m_ClearAllFilterCommand == null)
                {
                    m_ClearAllFilterCommand = new RoutedCommand("ClearAllFilter", typeof(PresenterCommands));
                }

                return m_ClearAllFilterCommand;
            }
        }

        private static RoutedCommand m_ClearAllFilterCommand = null;

        /// <summary>
        /// Clear the search box
        /// </summary>
        public static RoutedCommand ClearSearchCommand
        {
            get
            {
                // Separate from SearchCommand and SearchInSegmentCommand: clearing and searching
                // use different objects and fields.
                if (m_ClearSearchCommand == null)
                {
                    m_ClearSearchCommand = new RoutedCommand("ClearSearch", typeof(PresenterCommands));
                }

                return m_ClearSearchCommand;
            }
        }

        private static RoutedCommand m_ClearSearchCommand = null;

        /// <summary>
        /// Expand or collpase all MatchNavigatorFilter Items
        /// </summary>
        public static RoutedCommand ExpandCollapseAllFilterCommand
        {
            get
            {
                // One command covers both expanding and collapsing. The getter keeps no expanded
                // flag, so the direction is chosen where it is handled.
                if (m_ExpandCollapseAllFilterCommand == null)
                {
                    m_ExpandCollapseAllFilterCommand = new RoutedCommand("ExpandCollapseAllFilter", typeof(PresenterCommands));
                }

                return m_ExpandCollapseAllFilterCommand;
            }
        }

        private static RoutedCommand m_ExpandCollapseAllFilterCommand = null;

        /// <summary>
        /// Activate the Match Navigator
        /// </summary>
        public static RoutedCommand ActivateMatchNavigatorCommand
        {
            get
            {
                // Activate, deactivate and toggle navigator (this getter and the next two) are
                // three independent commands. None of them reads or records whether the navigator
                // is active.
                if (m_ActivateMatchNavigatorCommand == null)
                {
                    m_ActivateMatchNavigatorCommand = new RoutedCommand("ActivateMatchNavigator", typeof(PresenterCommands));
                }

                return m_ActivateMatchNavigatorCommand;
            }
        }

        private static RoutedCommand m_ActivateMatchNavigatorCommand = null;

        /// <summary>
        /// Deactivate the Match Navigator
        /// </summary>
        public static RoutedCommand DeactivateMatchNavigatorCommand
        {
            get
            {
                // Named "DeactivateMatchNavigator", paired with ActivateMatchNavigatorCommand but
                // cached in its own field.
                if (m_DeactivateMatchNavigatorCommand == null)
                {
                    m_DeactivateMatchNavigatorCommand = new RoutedCommand("DeactivateMatchNavigator", typeof(PresenterCommands));
                }

                return m_DeactivateMatchNavigatorCommand;
            }
        }

        private static RoutedCommand m_DeactivateMatchNavigatorCommand = null;

        /// <summary>
        /// Switch between the Match Navigator and the Filter Editor
        /// </summary>
        public static RoutedCommand ToggleMatchNavigatorCommand
        {
            get
            {
                // The summary describes switching between the navigator and the filter editor. The
                // getter keeps no record of which one is showing, so the switch depends on state
                // held elsewhere.
                if (m_ToggleMatchNavigatorCommand == null)
                {
                    m_ToggleMatchNavigatorCommand = new RoutedCommand("ToggleMatchNavigator", typeof(PresenterCommands));
                }

                return m_ToggleMatchNavigatorCommand;
            }
        }

        private static RoutedCommand m_ToggleMatchNavigatorCommand = null;

        #endregion

        #region KeywordDefinition

        /// <summary>
        /// Activate the filter manage tree
        /// </summary>
        public static RoutedCommand ActivateKeywordManageTreeCommand
        {
            get
            {
                // Opens the keyword definition region. Activation and deactivation of the manage
                // tree follow the same split as the navigator: two commands,
                // "ActivateKeywordManageTree" and "DeactivateKeywordManageTree".
                if (m_ActivateKeywordManageTreeCommand == null)
                {
                    m_ActivateKeywordManageTreeCommand = new RoutedCommand("ActivateKeywordManageTree", typeof(PresenterCommands));
                }

                return m_ActivateKeywordManageTreeCommand;
            }
        }

        private static RoutedCommand m_ActivateKeywordManageTreeCommand = null;

        /// <summary>
        /// Deactivate the filter manage tree
        /// </summary>
        public static RoutedCommand DeactivateKeywordManageTreeCommand
        {
            get
            {
                // Built on first read into m_DeactivateKeywordManageTreeCommand; it does not need
                // the activate command to exist.
                if (m_DeactivateKeywordManageTreeCommand == null)
                {
                    m_DeactivateKeywordManageTreeCommand = new RoutedCommand("DeactivateKeywordManageTree", typeof(PresenterCommands));
                }

                return m_DeactivateKeywordManageTreeCommand;
            }
        }

        private static RoutedCommand m_DeactivateKeywordManageTreeCommand = null;

        /// <summary>
        /// Switch to the filter selection mode.
        /// </summary>
        public static RoutedCommand EnterMatchNavigatorAndFilterSelectModeCommand
        {
            get
            {
                // Select mode and assign mode (next getter) are two commands with long names that
                // combine entering the navigator with a filter mode. No mode value is passed with
                // either.
                if (m_EnterMatchNavigatorAndFilterSelectModeCommand == null)
                {
                    m_EnterMatchNavigatorAndFilterSelectModeCommand = new RoutedCommand("EnterMatchNavigatorAndFilterSelectMode", typeof(PresenterCommands));
                }

                return m_EnterMatchNavigatorAndFilterSelectModeCommand;
            }
        }

        private static RoutedCommand m_EnterMatchNavigatorAndFilterSelectModeCommand = null;

        /// <summary>
        /// Switch to the filter assignment mode.
        /// </summary>
        public static RoutedCommand EnterMatchNavigatorAndFilterAssignModeCommand
        {
            get
            {
                // Named "EnterMatchNavigatorAndFilterAssignMode". It differs from the select-mode
                // command only by its name and field, so any difference in behaviour comes from
                // the handlers.
                if (m_EnterMatchNavigatorAndFilterAssignModeCommand == null)
                {
                    m_EnterMatchNavigatorAndFilterAssignModeCommand = new RoutedCommand("EnterMatchNavigatorAndFilterAssignMode", typeof(PresenterCommands));
                }

                return m_EnterMatchNavigatorAndFilterAssignModeCommand;
            }
        }

        private static RoutedCommand m_EnterMatchNavigatorAndFilterAssignModeCommand = null;

        /// <summary>
        /// Command for when a keyword in the matchnavigator is clicked, can be used to 
        /// update a status bar with additional information
        /// </summary>
        public static RoutedCommand FilterKeywordCommand
        {
            get
            {
                // Named "FilterKeyword". Per its summary, it is raised when a keyword is clicked,
                // so the clicked keyword has to arrive as the invocation parameter.
                if (m_FilterKeywordCommand == null)
                {
                    m_FilterKeywordCommand = new RoutedCommand("FilterKeyword", typeof(PresenterCommands));
                }

                return m_FilterKeywordCommand;
            }
        }

        private static RoutedCommand m_FilterKeywordCommand = null;

        /// <summary>
        /// Add a new filter tree definition to the editing list.
        /// </summary>
        public static RoutedCommand AddNavigationTreeDefinitionCommand
        {
            get
            {
                // The navigation tree definition commands that follow keep the "Command" suffix in
                // their names, for example "AddNavigationTreeDefinitionCommand"; name-based
                // lookups must match these strings exactly.
                if (m_AddNavigationTreeDefinitionCommand == null)
                {
                    m_AddNavigationTreeDefinitionCommand = new RoutedCommand("AddNavigationTreeDefinitionCommand", typeof(PresenterCommands));
                }

                return m_AddNavigationTreeDefinitionCommand;
            }
        }

        private static RoutedCommand m_AddNavigationTreeDefinitionCommand = null;

        /// <summary>
        /// Remove the selected filter tree definition from the editing list.
        /// </summary>
        public static RoutedCommand RemoveNavigationTreeDefinitionCommand
        {
            get
            {
                // Named "RemoveNavigationTreeDefinitionCommand". Which definition is selected is
                // not tracked by the command.
                if (m_RemoveNavigationTreeDefinitionCommand == null)
                {
                    m_RemoveNavigationTreeDefinitionCommand = new RoutedCommand("RemoveNavigationTreeDefinitionCommand", typeof(PresenterCommands));
                }

                return m_RemoveNavigationTreeDefinitionCommand;
            }
        }

        private static RoutedCommand m_RemoveNavigationTreeDefinitionCommand = null;

        /// <summary>
        /// Edit the selected filter tree definition item.
        /// </summary>
        public static RoutedCommand EditNavigationTreeDefinitionCommand
        {
            get
            {
                // Named "EditNavigationTreeDefinitionCommand", cached in its own field like the
                // add and remove commands around it.
                if (m_EditNavigationTreeDefinitionCommand == null)
                {
                    m_EditNavigationTreeDefinitionCommand = new RoutedCommand("EditNavigationTreeDefinitionCommand", typeof(PresenterCommands));
                }

                return m_EditNavigationTreeDefinitionCommand;
            }
        }

        private static RoutedCommand m_EditNavigationTreeDefinitionCommand = null;

        /// <summary>
        /// Move up the selected filter tree definition
        /// </summary>
        public static RoutedCommand MoveUpNavigationTreeDefinitionCommand
        {
            get
            {
                // Moving up and moving down are two commands instead of one with a direction,
                // named "MoveUpNavigationTreeDefinitionCommand" and
                // "MoveDownNavigationTreeDefinitionCommand".
                if (m_MoveUpNavigationTreeDefinitionCommand == null)
                {
                    m_MoveUpNavigationTreeDefinitionCommand = new RoutedCommand("MoveUpNavigationTreeDefinitionCommand", typeof(PresenterCommands));
                }

                return m_MoveUpNavigationTreeDefinitionCommand;
            }
        }

        private static RoutedCommand m_MoveUpNavigationTreeDefinitionCommand = null;

        /// <summary>
        /// Move down the selected filter tree definition
        /// </summary>
        public static RoutedCommand MoveDownNavigationTreeDefinitionCommand
        {
            get
            {
                // Like the move-up command, it carries no index, so bounds such as moving the last
                // entry further down are the handler's concern.
                if (m_MoveDownNavigationTreeDefinitionCommand == null)
                {
                    m_MoveDownNavigationTreeDefinitionCommand = new RoutedCommand("MoveDownNavigationTreeDefinitionCommand", typeof(PresenterCommands));
                }

                return m_MoveDownNavigationTreeDefinitionCommand;
            }
        }

        private static RoutedCommand m_MoveDownNavigationTreeDefinitionCommand = null;

        /// <summary>
        /// Save the filter tree definition list.
        /// </summary>
        public static RoutedCommand SaveNavigationTreeDefinitionListCommand
        {
            get
            {
                // Save and cancel of the definition list (next getter) are distinct objects, so a
                // caller can offer both at once and tell which was invoked by reference.
                if (m_SaveNavigationTreeDefinitionListCommand == null)
                {
                    m_SaveNavigationTreeDefinitionListCommand = new RoutedCommand("SaveNavigationTreeDefinitionListCommand", typeof(PresenterCommands));
                }

                return m_SaveNavigationTreeDefinitionListCommand;
            }
        }

        private static RoutedCommand m_SaveNavigationTreeDefinitionListCommand = null;

        /// <summary>
        /// Cancel the filter tree definition list.
        /// </summary>
        public static RoutedCommand CancelNavigationTreeDefinitionListCommand
        {
            get
            {
                // Named "CancelNavigationTreeDefinitionListCommand"; it stores nothing about
                // unsaved changes.
                if (m_CancelNavigationTreeDefinitionListCommand == null)
                {
                    m_CancelNavigationTreeDefinitionListCommand = new RoutedCommand("CancelNavigationTreeDefinitionListCommand", typeof(PresenterCommands));
                }

                return m_CancelNavigationTreeDefinitionListCommand;
            }
        }

        private static RoutedCommand m_CancelNavigationTreeDefinitionListCommand = null;

        /// <summary>
        /// Remove the selected level in the filter tree definition.
        /// </summary>
        public static RoutedCommand RemoveNavigationTreeLevelCommand
        {
            get
            {
                // The level commands mirror the definition commands above at the level scale:
                // remove, move up and move down, each with a name ending in "Command".
                if (m_RemoveNavigationTreeLevelCommand == null)
                {
                    m_RemoveNavigationTreeLevelCommand = new RoutedCommand("RemoveNavigationTreeLevelCommand", typeof(PresenterCommands));
                }

                return m_RemoveNavigationTreeLevelCommand;
            }
        }

        private static RoutedCommand m_RemoveNavigationTreeLevelCommand = null;

        /// <summary>
        /// Move up the selected level in the filter tree definition.
        /// </summary>
        public static RoutedCommand MoveUpNavigationTreeLevelCommand
        {
            get
            {
                // Named "MoveUpNavigationTreeLevelCommand". It is separate from the definition
                // move-up command, so moving a level and moving a definition never share an
                // object.
                if (m_MoveUpNavigationTreeLevelCommand == null)
                {
                    m_MoveUpNavigationTreeLevelCommand = new RoutedCommand("MoveUpNavigationTreeLevelCommand", typeof(PresenterCommands));
                }

                return m_MoveUpNavigationTreeLevelCommand;
            }
        }

        private static RoutedCommand m_MoveUpNavigationTreeLevelCommand = null;

        /// <summary>
        /// Move down the selected level in the filter tree definition.
        /// </summary>
        public static RoutedCommand MoveDownNavigationTreeLevelCommand
        {
            get
            {
                // Named "MoveDownNavigationTreeLevelCommand"; built on its first read only.
                if (m_MoveDownNavigationTreeLevelCommand == null)
                {
                    m_MoveDownNavigationTreeLevelCommand = new RoutedCommand("MoveDownNavigationTreeLevelCommand", typeof(PresenterCommands));
                }

                return m_MoveDownNavigationTreeLevelCommand;
            }
        }

        private static RoutedCommand m_MoveDownNavigationTreeLevelCommand = null;

        /// <summary>
        /// Add the given empty keyword to a container.
        /// </summary>
        public static RoutedCommand AddEmptyKeywordCommand
        {
            get
            {
                // The empty keyword and the container are not stored here; both come with the
                // invocation. The name is "AddEmptyKeyword", without a suffix.
                if (m_AddEmptyKeywordCommand == null)
                {
                    m_AddEmptyKeywordCommand = new RoutedCommand("AddEmptyKeyword", typeof(PresenterCommands));
                }

                return m_AddEmptyKeywordCommand;
            }
        }

        private static RoutedCommand m_AddEmptyKeywordCommand = null;

        /// <summary>
        /// Add the selected keyword to the filter tree level.
        /// </summary>
        public static RoutedCommand AddKeywordCommand
        {
            get
            {
                // Add and remove keyword (next getter) act on a filter tree level per their
                // summaries, but the getters hold no level or keyword.
                if (m_AddKeywordCommand == null)
                {
                    m_AddKeywordCommand = new RoutedCommand("AddKeyword", typeof(PresenterCommands));
                }

                return m_AddKeywordCommand;
            }
        }

        private static RoutedCommand m_AddKeywordCommand = null;

        /// <summary>
        /// Removed the selected keyword from the filter tree level.
        /// </summary>
        public static RoutedCommand RemoveKeywordCommand
        {
            get
            {
                // Named "RemoveKeyword". It is distinct from DeleteKeywordCommand below, so
                // removing a keyword from a level and deleting the keyword are separate actions.
                if (m_RemoveKeywordCommand == null)
                {
                    m_RemoveKeywordCommand = new RoutedCommand("RemoveKeyword", typeof(PresenterCommands));
                }

                return m_RemoveKeywordCommand;
            }
        }

        private static RoutedCommand m_RemoveKeywordCommand = null;

        /// <summary>
        /// Create the new keyword
        /// </summary>
        public static RoutedCommand CreateKeywordCommand
        {
            get
            {
                // Create, edit and delete keyword (this getter and the next two) use the short
                // names "CreateKeyword", "EditKeyword" and "DeleteKeyword".
                if (m_CreateKeywordCommand == null)
                {
                    m_CreateKeywordCommand = new RoutedCommand("CreateKeyword", typeof(PresenterCommands));
                }

                return m_CreateKeywordCommand;
            }
        }

        private static RoutedCommand m_CreateKeywordCommand = null;

        /// <summary>
        /// Change the name of the keyword
        /// </summary>
        public static RoutedCommand EditKeywordCommand
        {
            get
            {
                // Per the summary, this command covers renaming; the new name is not part of the
                // command object.
                if (m_EditKeywordCommand == null)
                {
                    m_EditKeywordCommand = new RoutedCommand("EditKeyword", typeof(PresenterCommands));
                }

                return m_EditKeywordCommand;
            }
        }

        private static RoutedCommand m_EditKeywordCommand = null;

        /// <summary>
        /// Delete the currently selected keyword
        /// </summary>
        public static RoutedCommand DeleteKeywordCommand
        {
            get
            {
                // Acts on the currently selected keyword per its summary. The getter tracks no
                // selection, so an empty selection has to be handled where the command is handled.
                if (m_DeleteKeywordCommand == null)
                {
                    m_DeleteKeywordCommand = new RoutedCommand("DeleteKeyword", typeof(PresenterCommands));
                }

                return m_DeleteKeywordCommand;
            }
        }

        private static RoutedCommand m_DeleteKeywordCommand = null;

        /// <summary>
        /// Make current keyword root
        /// </summary>
        public static RoutedCommand MoveKeywordToRootCommand
        {
            get
            {
                // Named "MoveKeywordToRoot". No tree position is held by the command.
                if (m_MoveKeywordToRootCommand == null)
                {
                    m_MoveKeywordToRootCommand = new RoutedCommand("MoveKeywordToRoot", typeof(PresenterCommands));
                }

                return m_MoveKeywordToRootCommand;
            }
        }

        private static RoutedCommand m_MoveKeywordToRootCommand = null;

        /// <summary>
        /// Switch whether the current keyword is part of the template
        /// </summary>
        public static RoutedCommand SwitchKeywordAsPartOfTemplateCommand
        {
            get
            {
                // A single command switches template membership both ways; the getter reads no
                // current flag, so the direction is chosen by the handler.
                if (m_SwitchKeywordAsPartOfTemplateCommand == null)
                {
                    m_SwitchKeywordAsPartOfTemplateCommand = new RoutedCommand("SwitchKeywordAsPartOfTemplate", typeof(PresenterCommands));
                }

                return m_SwitchKeywordAsPartOfTemplateCommand;
            }
        }

        private static RoutedCommand m_SwitchKeywordAsPartOfTemplateCommand = null;

        /// <summary>
        /// Delete all the unassigned keywords in a tree
        /// </summary>
        public static RoutedCommand DeleteUnassignedKeywordsCommand
        {
            get
            {
                // The property is DeleteUnassignedKeywordsCommand, while the field is
                // m_DeleteAllUnassignedKeywordsCommand and the name is
                // "DeleteAllUnassignedKeywords". Search for both spellings when tracing uses.
                if (m_DeleteAllUnassignedKeywordsCommand == null)
                {
                    m_DeleteAllUnassignedKeywordsCommand = new RoutedCommand("DeleteAllUnassignedKeywords", typeof(PresenterCommands));
                }

                return m_DeleteAllUnassignedKeywordsCommand;
            }
        }

        private static RoutedCommand m_DeleteAllUnassignedKeywordsCommand = null;

        /// <summary>
        /// Assign the selected filter tree item to the match.
        /// </summary>
        public static RoutedCommand AssignKeywordCommand
        {
            get
            {
                // Assign and unassign keyword (next getter) keep the suffix in their names,
                // "AssignKeywordCommand" and "UnassignKeywordCommand", unlike AddKeyword and
                // RemoveKeyword above.
                if (m_AssignKeywordCommand == null)
                {
                    m_AssignKeywordCommand = new RoutedCommand("AssignKeywordCommand", typeof(PresenterCommands));
                }

                return m_AssignKeywordCommand;
            }
        }

        private static RoutedCommand m_AssignKeywordCommand = null;

        /// <summary>
        /// Unassign the selected filter tree item to the match.
        /// </summary>
        public static RoutedCommand UnassignKeywordCommand
        {
            get
            {
                // Separate from AssignKeywordCommand; neither getter records which keywords are
                // assigned to a match.
                if (m_UnassignKeywordCommand == null)
                {
                    m_UnassignKeywordCommand = new RoutedCommand("UnassignKeywordCommand", typeof(PresenterCommands));
                }

                return m_UnassignKeywordCommand;
            }
        }

        private static RoutedCommand m_UnassignKeywordCommand = null;

        #endregion

        #region Hyperlink

        /// <summary>
        /// Open the hyperlink editor to let the user create or edit a hyperlink.
        /// </summary>
        public static RoutedCommand OpenHyperlinkEditorCommand
        {
            get
            {
                // Per its summary, one command covers both creating and editing a hyperlink.
                // Whether an existing link is loaded is decided by the handler, not by this
                // getter.
                if (m_OpenHyperlinkEditorCommand == null)
                {
                    m_OpenHyperlinkEditorCommand = new RoutedCommand("OpenHyperlinkEditor", typeof(Renmevik.ViewModel.PresenterCommands));
                }
                // Returned directly after the creation block; the missing blank line before it has
                // no effect.
                return m_OpenHyperlinkEditorCommand;
            }
        }

        /// <summary>
        /// RoutedCommand.
        /// </summary>
        private static RoutedCommand m_OpenHyperlinkEditorCommand = null;

        /// <summary>
        /// Save the currently loaded WebLink
        /// </summary>
        public static RoutedCommand SaveHyperlinkCommand
        {
            get
            {
                // Save and discard (next getter) are two distinct commands, "SaveHyperlink" and
                // "DiscardHyperlink". The link being edited is held elsewhere.
                if (m_SaveHyperlinkCommand == null)
                {
                    m_SaveHyperlinkCommand = new RoutedCommand("SaveHyperlink", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_SaveHyperlinkCommand;
            }
        }

        private static RoutedCommand m_SaveHyperlinkCommand = null;

        /// <summary>
        /// Named "DiscardHyperlink" and built lazily like the save command. It has no summary of
        /// its own, but its field and getter follow the same pattern.
        /// </summary>
        public static RoutedCommand DiscardHyperlinkCommand
        {
            get
            {
                if (m_DiscardHyperlinkCommand == null)
                {
                    m_DiscardHyperlinkCommand = new RoutedCommand("DiscardHyperlink", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_DiscardHyperlinkCommand;
            }
        }

        private static RoutedCommand m_DiscardHyperlinkCommand = null;

        /// <summary>
        /// Switch from the default Hyperlink viewer to a fullscreen one.
        /// </summary>
        public static RoutedCommand EnterFullscreenCommand
        {
            get
            {
                // Enter and leave fullscreen (next getter) are separate objects, and no fullscreen
                // flag is kept in this class.
                if (m_EnterFullscreenCommand == null)
                {
                    m_EnterFullscreenCommand = new RoutedCommand("EnterFullscreen", typeof(Renmevik.ViewModel.PresenterCommands));
                }
                return m_EnterFullscreenCommand;
            }
        }

        /// <summary>
        /// RoutedCommand.
        /// </summary>
        private static RoutedCommand m_EnterFullscreenCommand = null;

        /// <summary>
        /// Switch from the Hyperlink viewer in fullscreen mode to a non-fullsscreen one.
        /// </summary>
        public static RoutedCommand LeaveFullscreenCommand
        {
            get
            {
                // Named "LeaveFullscreen". It can be read whether or not EnterFullscreenCommand
                // has been read.
                if (m_LeaveFullscreenCommand == null)
                {
                    m_LeaveFullscreenCommand = new RoutedCommand("LeaveFullscreen", typeof(Renmevik.ViewModel.PresenterCommands));
                }
                return m_LeaveFullscreenCommand;
            }
        }

        /// <summary>
        /// RoutedCommand.
        /// </summary>
        private static RoutedCommand m_LeaveFullscreenCommand = null;
        #endregion

        #region Link Code

        /// <summary>
        /// Open the web page given the link of a presenter item
        /// </summary>
        public static RoutedCommand OpenLinkCodeCommand
        {
            get
            {
                // Named "OpenLinkCode". The item whose link is opened comes with the invocation,
                // not with the command.
                if (m_OpenLinkCodeCommand == null)
                {
                    m_OpenLinkCodeCommand = new RoutedCommand("OpenLinkCode", typeof(Renmevik.ViewModel.PresenterCommands));
                }


                // The two blank lines before this return have no effect; the cached command is
                // returned as in the other getters.
                return m_OpenLinkCodeCommand;
            }
        }

        private static RoutedCommand m_OpenLinkCodeCommand = null;

        /// <summary>
        /// Put the online view link of an item on the clipboard.
        /// </summary>
        public static RoutedCommand CopyLinkCodeCommand
        {
            get
            {
                // Named "CopyLinkCode". Putting the link on the clipboard, as the summary says, is
                // done by the handler; the getter only supplies the object.
                if (m_CopyLinkCodeCommand == null)
                {
                    m_CopyLinkCodeCommand = new RoutedCommand("CopyLinkCode", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_CopyLinkCodeCommand;
            }
        }

        private static RoutedCommand m_CopyLinkCodeCommand = null;

        /// <summary>
        /// Sends an email with the presenter item link embedded
        /// </summary>
        public static RoutedCommand SendMailCommand
        {
            get
            {
                if (m_SendMailCommand == null)
                {
                    // Named "SendMail". The mail content and the embedded link are built where the
                    // command is handled.
                    m_SendMailCommand = new RoutedCommand("SendMail", typeof(Renmevik.ViewModel.PresenterCommands));
                }


                return m_SendMailCommand;
            }
        }

        /// <summary>
        /// Field for SendMailCommand property.
        /// </summary>
        private static RoutedCommand m_SendMailCommand = null;


        /// <summary>
        /// Sends a tweet with the presenter item link embedded
        /// </summary>
        public static RoutedCommand ShareViaTwitterCommand
        {
            get
            {
                if (m_ShareViaTwitterCommand == null)
                {
                    // Named "ShareViaTwitter". It is separate from the general ShareCommand and
                    // from the other ShareVia command below.
                    m_ShareViaTwitterCommand = new RoutedCommand("ShareViaTwitter", typeof(Renmevik.ViewModel.PresenterCommands));
                }


                return m_ShareViaTwitterCommand;
            }
        }

        /// <summary>
        /// Field for ShareViaTwitterCommand property.
        /// </summary>
        private static RoutedCommand m_ShareViaTwitterCommand = null;

        /// <summary>
        /// Send a message on facebook
        /// </summary>
        public static RoutedCommand ShareViaFacebookCommand
        {
            get
            {
                if (m_ShareViaFacebookCommand == null)
                {
                    // Named "ShareViaFacebook". The getter's closing brace is followed by a blank
                    // line inside the property, which has no effect.
                    m_ShareViaFacebookCommand = new RoutedCommand("ShareViaFacebook", typeof(Renmevik.ViewModel.PresenterCommands));
                }

                return m_ShareViaFacebookCommand;
            }

        }

        /// <summary>
        /// Field for ShareViaFacebookCommand property.
        /// </summary>
        private static RoutedCommand m_ShareViaFacebookCommand = null;

        /// <summary>
        /// Send message(s)
        /// </summary>
        public static RoutedCommand SendMessageCommand
        {
            get
            {
                if (m_SendMessageCommand == null)
                {
                    // Named "SendMessage". The summary allows one or more messages, but the
                    // command object holds none.
                    m_SendMessageCommand = new RoutedCommand("SendMessage", typeof(Renmevik.ViewModel.PresenterCommands));
                }


                return m_SendMessageCommand;
            }
        }

        /// <summary>
        /// Field for SendMessageCommand property.
        /// </summary>
        private static RoutedCommand m_SendMessageCommand = null;

        #endregion
        
        #region Player

        /// <summary>
        /// Expand/Collapse Scene
        /// </summary>
        public static RoutedCommand ToggleExpandSceneCommand
        {
            get
            {
                if (m_ToggleExpandSceneCommand == null)
                {
                    // This getter and the next pass typeof(PlayerCommands) as the owner type
                    // instead of this class, even though the properties and their fields live
                    // here. Anything that reads a command's owner type will see PlayerCommands for
                    // these two.
                    m_ToggleExpandSceneCommand = new RoutedCommand(
                        "ToggleExpandScene", typeof(PlayerCommands));
                }

                return m_ToggleExpandSceneCommand;
            }
        }

        private static RoutedCommand m_ToggleExpandSceneCommand = null;

        /// <summary>
        /// Expand/Collapse All Scenes
        /// </summary>
        public static RoutedCommand ToggleExpandAllScenesCommand
        {
            get
            {
                if (m_ToggleExpandAllScenesCommand == null)
                {
                    // Named "ToggleExpandAllScenes" and owned by PlayerCommands like the
                    // single-scene command above. Neither getter keeps an expanded flag, so which
                    // way a toggle goes is decided by the handler.
                    m_ToggleExpandAllScenesCommand = new RoutedCommand(
                        "ToggleExpandAllScenes", typeof(PlayerCommands));
                }

                return m_ToggleExpandAllScenesCommand;
            }
        }

        private static RoutedCommand m_ToggleExpandAllScenesCommand = null;
        #endregion
    }
}
