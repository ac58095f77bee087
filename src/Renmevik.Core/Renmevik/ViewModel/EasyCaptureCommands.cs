/*
 * Groups navigation and mode commands, all of them RoutedCommand objects from
 * Renmevik.Windows.Input with this class as owner. Some choose a navigation root: all videos,
 * collections, favorites, subscriptions or branded channel. Others enter and leave modes such as
 * live recorder, tagger, match hub, publish, share, settings, introduction, split screen, move to
 * collection and manage cloud. The rest act on collections, show content, or move forward, back
 * and to the root. Each property lazily creates its command on first read into a private static
 * field and returns that stored object afterwards. Entering and leaving a mode are therefore
 * separate objects, not one command with a flag.
 */
using Renmevik.Windows.Input;

namespace Renmevik.ViewModel
{
    public class EasyCaptureCommands
    {
        /// <summary>
        /// The field stays null until the getter below first runs, so code that reads the field
        /// directly instead of the property would see null.
        /// </summary>
        private static RoutedCommand m_SwitchNavigationRootCommand;
        public static RoutedCommand SwitchNavigationRootCommand
        {
            get
            {
                // The name given here keeps the Command suffix, as nearly every name in this class
                // does; only NavigateForward, NavigateBack and NavigateRoot at the end leave it
                // off.
                if (m_SwitchNavigationRootCommand == null)
                    m_SwitchNavigationRootCommand = new RoutedCommand("SwitchNavigationRootCommand", typeof(EasyCaptureCommands));

                // Later reads skip the creation branch and return this stored object, so repeated
                // reads give back the same reference.
                return m_SwitchNavigationRootCommand;
            }
        }

        /// <summary>
        /// Each NavigateBy command is a separate object in its own field, so comparing against
        /// SwitchNavigationRootCommand by reference will not match any of them.
        /// </summary>
        private static RoutedCommand m_NavigateByAllVideosCommand;
        public static RoutedCommand NavigateByAllVideosCommand
        {
            get
            {
                // Creation is per property: reading all five NavigateBy properties once builds
                // five objects, and reading them a second time builds none.
                if (m_NavigateByAllVideosCommand == null)
                    m_NavigateByAllVideosCommand = new RoutedCommand("NavigateByAllVideosCommand", typeof(EasyCaptureCommands));
                return m_NavigateByAllVideosCommand;
            }
        }

        private static RoutedCommand m_NavigateByCollectionsCommand;
        public static RoutedCommand NavigateByCollectionsCommand
        {
            get
            {
                if (m_NavigateByCollectionsCommand == null)
                    m_NavigateByCollectionsCommand = new RoutedCommand("NavigateByCollectionsCommand", typeof(EasyCaptureCommands));
                return m_NavigateByCollectionsCommand;
            }
        }

        /// <summary>
        /// Favorites gets its own command object rather than sharing one with collections; the two
        /// differ only in their name and field.
        /// </summary>
        private static RoutedCommand m_NavigateByFavoritesCommand;
        public static RoutedCommand NavigateByFavoritesCommand
        {
            get
            {
                if (m_NavigateByFavoritesCommand == null)
                    m_NavigateByFavoritesCommand = new RoutedCommand("NavigateByFavoritesCommand", typeof(EasyCaptureCommands));
                return m_NavigateByFavoritesCommand;
            }
        }

        private static RoutedCommand m_NavigateBySubscriptionsCommand;
        public static RoutedCommand NavigateBySubscriptionsCommand
        {
            get
            {
                if (m_NavigateBySubscriptionsCommand == null)
                    m_NavigateBySubscriptionsCommand = new RoutedCommand("NavigateBySubscriptionsCommand", typeof(EasyCaptureCommands));
                return m_NavigateBySubscriptionsCommand;
            }
        }

        /// <summary>
        /// The branded channel root is the last of the five NavigateBy commands; its content has a
        /// Show command further down but no Leave command.
        /// </summary>
        private static RoutedCommand m_NavigateByBrandedChannelCommand;
        public static RoutedCommand NavigateByBrandedChannelCommand
        {
            get
            {
                if (m_NavigateByBrandedChannelCommand == null)
                    m_NavigateByBrandedChannelCommand = new RoutedCommand("NavigateByBrandedChannelCommand", typeof(EasyCaptureCommands));
                return m_NavigateByBrandedChannelCommand;
            }
        }

        private static RoutedCommand m_ToggleFlyOutCommand;
        /// <summary>
        /// This toggle is owned by this class and is a different object from
        /// ApplicationCommands.ToggleFlyoutMenuCommand, so one does not stand in for the other in a
        /// reference comparison.
        /// </summary>
        public static RoutedCommand ToggleFlyOutCommand
        {
            get
            {
                if (m_ToggleFlyOutCommand == null)
                    m_ToggleFlyOutCommand = new RoutedCommand("ToggleFlyOutCommand", typeof(EasyCaptureCommands));
                return m_ToggleFlyOutCommand;
            }
        }

        /// <summary>
        /// Entering and leaving live recorder mode use two fields and two objects with different
        /// names, rather than one command switched by a flag.
        /// </summary>
        private static RoutedCommand m_EnterLiveRecorderModeCommand;
        public static RoutedCommand EnterLiveRecorderModeCommand
        {
            get
            {
                if (m_EnterLiveRecorderModeCommand == null)
                    m_EnterLiveRecorderModeCommand = new RoutedCommand("EnterLiveRecorderModeCommand", typeof(EasyCaptureCommands));
                return m_EnterLiveRecorderModeCommand;
            }
        }

        private static RoutedCommand m_LeaveLiveRecorderModeCommand;
        public static RoutedCommand LeaveLiveRecorderModeCommand
        {
            get
            {
                // This Leave command is built only on the first read of its own property, which
                // can happen before or long after its Enter counterpart is built.
                if (m_LeaveLiveRecorderModeCommand == null)
                    m_LeaveLiveRecorderModeCommand = new RoutedCommand("LeaveLiveRecorderModeCommand", typeof(EasyCaptureCommands));
                return m_LeaveLiveRecorderModeCommand;
            }
        }

        private static RoutedCommand m_EnterTaggerModeCommand;
        /// <summary>
        /// Tagger mode has two entry commands, this one and the playlist variant below, plus one
        /// Leave command: three distinct objects in all.
        /// </summary>
        public static RoutedCommand EnterTaggerModeCommand
        {
            get
            {
                if (m_EnterTaggerModeCommand == null)
                    m_EnterTaggerModeCommand = new RoutedCommand("EnterTaggerModeCommand", typeof(EasyCaptureCommands));
                return m_EnterTaggerModeCommand;
            }
        }

        private static RoutedCommand m_LeaveTaggerModeCommand;
        public static RoutedCommand LeaveTaggerModeCommand
        {
            get
            {
                if (m_LeaveTaggerModeCommand == null)
                    m_LeaveTaggerModeCommand = new RoutedCommand("LeaveTaggerModeCommand", typeof(EasyCaptureCommands));
                return m_LeaveTaggerModeCommand;
            }
        }

        /// <summary>
        /// The playlist variant is built with only a name and an owner type, so the command object
        /// itself holds no playlist.
        /// </summary>
        private static RoutedCommand m_EnterTaggerModeWithPlaylistCommand;
        public static RoutedCommand EnterTaggerModeWithPlaylistCommand
        {
            get
            {
                if (m_EnterTaggerModeWithPlaylistCommand == null)
                    m_EnterTaggerModeWithPlaylistCommand = new RoutedCommand("EnterTaggerModeWithPlaylistCommand", typeof(EasyCaptureCommands));
                return m_EnterTaggerModeWithPlaylistCommand;
            }
        }

        private static RoutedCommand m_EnterMatchHubModeCommand;
        /// <summary>
        /// Reading LeaveMatchHubModeCommand does not create this command; each command of the pair
        /// is filled independently on its own first read.
        /// </summary>
        public static RoutedCommand EnterMatchHubModeCommand
        {
            get
            {
                if (m_EnterMatchHubModeCommand == null)
                    m_EnterMatchHubModeCommand = new RoutedCommand("EnterMatchHubModeModeCommand", typeof(EasyCaptureCommands));
                return m_EnterMatchHubModeCommand;
            }
        }

        private static RoutedCommand m_LeaveMatchHubModeCommand;
        public static RoutedCommand LeaveMatchHubModeCommand
        {
            get
            {
                if (m_LeaveMatchHubModeCommand == null)
                    m_LeaveMatchHubModeCommand = new RoutedCommand("LeaveMatchHubModeCommand", typeof(EasyCaptureCommands));
                return m_LeaveMatchHubModeCommand;
            }
        }

        /// <summary>
        /// Publish, share and settings each pair an Enter command with a Leave command, which makes
        /// six objects once all six properties have been read.
        /// </summary>
        private static RoutedCommand m_EnterPublishModeCommand;
        public static RoutedCommand EnterPublishModeCommand
        {
            get
            {
                if (m_EnterPublishModeCommand == null)
                    m_EnterPublishModeCommand = new RoutedCommand("EnterPublishModeCommand", typeof(EasyCaptureCommands));
                return m_EnterPublishModeCommand;
            }
        }

        private static RoutedCommand m_LeavePublishModeCommand;
        public static RoutedCommand LeavePublishModeCommand
        {
            get
            {
                if (m_LeavePublishModeCommand == null)
                    m_LeavePublishModeCommand = new RoutedCommand("LeavePublishModeCommand", typeof(EasyCaptureCommands));
                return m_LeavePublishModeCommand;
            }
        }

        /// <summary>
        /// Share mode follows the same pattern as publish: the Enter and Leave objects are
        /// unrelated apart from sharing this owner type.
        /// </summary>
        private static RoutedCommand m_EnterShareModeCommand;
        public static RoutedCommand EnterShareModeCommand
        {
            get
            {
                if (m_EnterShareModeCommand == null)
                    m_EnterShareModeCommand = new RoutedCommand("EnterShareModeCommand", typeof(EasyCaptureCommands));
                return m_EnterShareModeCommand;
            }
        }

        private static RoutedCommand m_LeaveShareModeCommand;
        public static RoutedCommand LeaveShareModeCommand
        {
            get
            {
                if (m_LeaveShareModeCommand == null)
                    m_LeaveShareModeCommand = new RoutedCommand("LeaveShareModeCommand", typeof(EasyCaptureCommands));
                return m_LeaveShareModeCommand;
            }
        }

        /// <summary>
        /// Settings mode entry, like every command here, is registered with EasyCaptureCommands as
        /// its owner type rather than with a settings class.
        /// </summary>
        private static RoutedCommand m_EnterSettingsModeCommand;
        public static RoutedCommand EnterSettingsModeCommand
        {
            get
            {
                if (m_EnterSettingsModeCommand == null)
                    m_EnterSettingsModeCommand = new RoutedCommand("EnterSettingsModeCommand", typeof(EasyCaptureCommands));
                return m_EnterSettingsModeCommand;
            }
        }

        private static RoutedCommand m_LeaveSettingsModeCommand;
        /// <summary>
        /// Leaving settings mode is the last of the six publish, share and settings commands, and
        /// its name string matches its property name exactly.
        /// </summary>
        public static RoutedCommand LeaveSettingsModeCommand
        {
            get
            {
                if (m_LeaveSettingsModeCommand == null)
                    m_LeaveSettingsModeCommand = new RoutedCommand("LeaveSettingsModeCommand", typeof(EasyCaptureCommands));
                return m_LeaveSettingsModeCommand;
            }
        }

        private static RoutedCommand m_ShowLoginDialogCommand;
        /// <summary>
        /// Showing the login dialog has no Hide or Leave counterpart in this class.
        /// </summary>
        public static RoutedCommand ShowLoginDialogCommand
        {
            get
            {
                if (m_ShowLoginDialogCommand == null)
                    m_ShowLoginDialogCommand = new RoutedCommand("ShowLoginDialogCommand", typeof(EasyCaptureCommands));
                return m_ShowLoginDialogCommand;
            }
        }

        private static RoutedCommand m_EnterIntroductionModeCommand;
        /// <summary>
        /// The matching Leave command for introduction mode is declared after
        /// ShowLimitedAccessCommand; declaration order has no effect, since each field is set only
        /// on its own first read.
        /// </summary>
        public static RoutedCommand EnterIntroductionModeCommand
        {
            get
            {
                if (m_EnterIntroductionModeCommand == null)
                    m_EnterIntroductionModeCommand = new RoutedCommand("EnterIntroductionModeCommand", typeof(EasyCaptureCommands));
                return m_EnterIntroductionModeCommand;
            }
        }

        private static RoutedCommand m_ShowLimitedAccessCommand;
        /// <summary>
        /// Like ShowLoginDialogCommand, this is a show-only command with no counterpart that hides
        /// it.
        /// </summary>
        public static RoutedCommand ShowLimitedAccessCommand
        {
            get
            {
                if (m_ShowLimitedAccessCommand == null)
                    m_ShowLimitedAccessCommand = new RoutedCommand("ShowLimitedAccessCommand", typeof(EasyCaptureCommands));
                return m_ShowLimitedAccessCommand;
            }
        }

        private static RoutedCommand m_LeaveIntroductionModeCommand;
        public static RoutedCommand LeaveIntroductionModeCommand
        {
            get
            {
                if (m_LeaveIntroductionModeCommand == null)
                    m_LeaveIntroductionModeCommand = new RoutedCommand("LeaveIntroductionModeCommand", typeof(EasyCaptureCommands));
                return m_LeaveIntroductionModeCommand;
            }
        }

        private static RoutedCommand m_EnterSplitScreenModeCommand;
        /// <summary>
        /// Split screen entry and exit are separate objects, and neither command object holds any
        /// record of whether the mode is active.
        /// </summary>
        public static RoutedCommand EnterSplitScreenModeCommand
        {
            get
            {
                if (m_EnterSplitScreenModeCommand == null)
                    m_EnterSplitScreenModeCommand = new RoutedCommand("EnterSplitScreenModeCommand", typeof(EasyCaptureCommands));
                return m_EnterSplitScreenModeCommand;
            }
        }

        private static RoutedCommand m_LeaveSplitScreenModeCommand;
        public static RoutedCommand LeaveSplitScreenModeCommand
        {
            get
            {
                if (m_LeaveSplitScreenModeCommand == null)
                    m_LeaveSplitScreenModeCommand = new RoutedCommand("LeaveSplitScreenModeCommand", typeof(EasyCaptureCommands));
                return m_LeaveSplitScreenModeCommand;
            }
        }

        private static RoutedCommand m_EnterOrganizerModeCommand;
        /// <summary>
        /// Organizer mode has an Enter command but, unlike the neighbouring modes, no Leave command
        /// in this class.
        /// </summary>
        public static RoutedCommand EnterOrganizerModeCommand
        {
            get
            {
                if (m_EnterOrganizerModeCommand == null)
                    m_EnterOrganizerModeCommand = new RoutedCommand("EnterOrganizerModeCommand", typeof(EasyCaptureCommands));
                return m_EnterOrganizerModeCommand;
            }
        }

        private static RoutedCommand m_EnterMoveToCollectionModeCommand;
        /// <summary>
        /// Move-to-collection mode pairs this Enter command with LeaveMoveToCollectionModeCommand
        /// just below, each built lazily and independently of the other.
        /// </summary>
        public static RoutedCommand EnterMoveToCollectionModeCommand
        {
            get
            {
                if (m_EnterMoveToCollectionModeCommand == null)
                    m_EnterMoveToCollectionModeCommand = new RoutedCommand("EnterMoveToCollectionModeCommand", typeof(EasyCaptureCommands));
                return m_EnterMoveToCollectionModeCommand;
            }
        }

        private static RoutedCommand m_LeaveMoveToCollectionModeCommand;
        public static RoutedCommand LeaveMoveToCollectionModeCommand
        {
            get
            {
                if (m_LeaveMoveToCollectionModeCommand == null)
                    m_LeaveMoveToCollectionModeCommand = new RoutedCommand("LeaveMoveToCollectionModeCommand", typeof(EasyCaptureCommands));
                return m_LeaveMoveToCollectionModeCommand;
            }
        }

        private static RoutedCommand m_EditCollectionCommand;
        /// <summary>
        /// Editing and deleting a collection are separate commands, and neither object is built
        /// with a collection, so which collection is meant is not part of the command itself.
        /// </summary>
        public static RoutedCommand EditCollectionCommand
        {
            get
            {
                if (m_EditCollectionCommand == null)
                    m_EditCollectionCommand = new RoutedCommand("EditCollectionCommand", typeof(EasyCaptureCommands));
                return m_EditCollectionCommand;
            }
        }

        private static RoutedCommand m_DeleteCollectionCommand;
        public static RoutedCommand DeleteCollectionCommand
        {
            get
            {
                if (m_DeleteCollectionCommand == null)
                    m_DeleteCollectionCommand = new RoutedCommand("DeleteCollectionCommand", typeof(EasyCaptureCommands));
                return m_DeleteCollectionCommand;
            }
        }

        private static RoutedCommand m_EnterManageCloudModeCommand;
        /// <summary>
        /// ShowAttachmentCommand sits between this command and LeaveManageCloudModeCommand but is
        /// unrelated to either; all three are independent fields.
        /// </summary>
        public static RoutedCommand EnterManageCloudModeCommand
        {
            get
            {
                if (m_EnterManageCloudModeCommand == null)
                    m_EnterManageCloudModeCommand = new RoutedCommand("EnterManageCloudModeCommand", typeof(EasyCaptureCommands));
                return m_EnterManageCloudModeCommand;
            }
        }

        private static RoutedCommand m_ShowAttachmentCommand;
        /// <summary>
        /// Attachments have only a Show command here; nothing in this class hides them.
        /// </summary>
        public static RoutedCommand ShowAttachmentCommand
        {
            get
            {
                if (m_ShowAttachmentCommand == null)
                    m_ShowAttachmentCommand = new RoutedCommand("ShowAttachmentCommand", typeof(EasyCaptureCommands));
                return m_ShowAttachmentCommand;
            }
        }

        private static RoutedCommand m_LeaveManageCloudModeCommand;
        public static RoutedCommand LeaveManageCloudModeCommand
        {
            get
            {
                if (m_LeaveManageCloudModeCommand == null)
                    m_LeaveManageCloudModeCommand = new RoutedCommand("LeaveManageCloudModeCommand", typeof(EasyCaptureCommands));
                return m_LeaveManageCloudModeCommand;
            }
        }

        private static RoutedCommand m_ShowCollectionContentCommand;
        /// <summary>
        /// Collection content uses Show and Leave rather than Enter and Leave; both names keep the
        /// Command suffix.
        /// </summary>
        public static RoutedCommand ShowCollectionContentCommand
        {
            get
            {
                if (m_ShowCollectionContentCommand == null)
                    m_ShowCollectionContentCommand = new RoutedCommand("ShowCollectionContentCommand", typeof(EasyCaptureCommands));
                return m_ShowCollectionContentCommand;
            }
        }

        private static RoutedCommand m_LeaveCollectionContentCommand;
        public static RoutedCommand LeaveCollectionContentCommand
        {
            get
            {
                if (m_LeaveCollectionContentCommand == null)
                    m_LeaveCollectionContentCommand = new RoutedCommand("LeaveCollectionContentCommand", typeof(EasyCaptureCommands));
                return m_LeaveCollectionContentCommand;
            }
        }

        private static RoutedCommand m_ShowSubscriptionContentCommand;
        /// <summary>
        /// Subscription content follows the same Show and Leave pairing as collection content, with
        /// two separate objects.
        /// </summary>
        public static RoutedCommand ShowSubscriptionContentCommand
        {
            get
            {
                if (m_ShowSubscriptionContentCommand == null)
                    m_ShowSubscriptionContentCommand = new RoutedCommand("ShowSubscriptionContentCommand", typeof(EasyCaptureCommands));
                return m_ShowSubscriptionContentCommand;
            }
        }

        private static RoutedCommand m_LeaveSubscriptionContentCommand;
        public static RoutedCommand LeaveSubscriptionContentCommand
        {
            get
            {
                if (m_LeaveSubscriptionContentCommand == null)
                    m_LeaveSubscriptionContentCommand = new RoutedCommand("LeaveSubscriptionContentCommand", typeof(EasyCaptureCommands));
                return m_LeaveSubscriptionContentCommand;
            }
        }


        private static RoutedCommand m_ShowBrandedChannelContentCommand;
        /// <summary>
        /// Branded channel content has a Show command only; unlike collection and subscription
        /// content, it has no Leave counterpart.
        /// </summary>
        public static RoutedCommand ShowBrandedChannelContentCommand
        {
            get
            {
                if (m_ShowBrandedChannelContentCommand == null)
                    m_ShowBrandedChannelContentCommand = new RoutedCommand("ShowBrandedChannelContentCommand", typeof(EasyCaptureCommands));
                return m_ShowBrandedChannelContentCommand;
            }
        }


        private static RoutedCommand m_NavigateForwardCommand;
        /// <summary>
        /// From here on the names passed in drop the Command suffix, so this command is named
        /// NavigateForward while its property is NavigateForwardCommand.
        /// </summary>
        public static RoutedCommand NavigateForwardCommand
        {
            get
            {
                if (m_NavigateForwardCommand == null)
                    m_NavigateForwardCommand = new RoutedCommand("NavigateForward", typeof(EasyCaptureCommands));
                return m_NavigateForwardCommand;
            }
        }

        private static RoutedCommand m_NavigateBackCommand;
        /// <summary>
        /// Back and forward are two objects, and reading one property never creates the other.
        /// </summary>
        public static RoutedCommand NavigateBackCommand
        {
            get
            {
                if (m_NavigateBackCommand == null)
                    m_NavigateBackCommand = new RoutedCommand("NavigateBack", typeof(EasyCaptureCommands));
                return m_NavigateBackCommand;
            }
        }

        private static RoutedCommand m_NavigateRootCommand;
        /// <summary>
        /// NavigateRoot is a different object from SwitchNavigationRootCommand at the top of the
        /// class and has a different name, so the two cannot be used interchangeably by reference.
        /// </summary>
        public static RoutedCommand NavigateRootCommand
        {
            get
            {
                if (m_NavigateRootCommand == null)
                    m_NavigateRootCommand = new RoutedCommand("NavigateRoot", typeof(EasyCaptureCommands));
                // After the first read this getter only returns the stored field and allocates
                // nothing.
                return m_NavigateRootCommand;
            }
        }
    }
}
