/*
 * Defines the player's commands as lazily created static RoutedCommand objects, each exposed
 * through a read-only static property. Each property checks its own private backing field, builds
 * a RoutedCommand from a name string and the PlayerCommands type on first read, stores it, and
 * returns the stored object on later reads. No command is constructed until something reads its
 * property. The fields are assigned only inside their own getters and never set back to null, so
 * once a command exists, every later read returns that same object.
 */
using Renmevik.Windows.Input;

namespace Renmevik.ViewModel {
	/// <summary>
	/// Holds only static members, so code reaches the commands through the type, for example
	/// PlayerCommands.PlayCommand, and never needs an instance.
	/// </summary>
	public class PlayerCommands {
		/// <summary>
		/// Each backing field stays null until its property is first read. Only the matching getter
		/// assigns it, which keeps exactly one writer per field.
		/// </summary>
		static RoutedCommand m_TestCommand;
		static RoutedCommand m_CopyEmbedCodeCommand;
		static RoutedCommand m_PreviewEmbeddedPlayerCommand;
		static RoutedCommand m_WriteNewCommentCommand;
		/// <summary>
		/// Paired fields on one line still back separate properties. A save and a discard command
		/// are distinct objects, so a handler bound to one never fires for the other.
		/// </summary>
		static RoutedCommand m_SaveNewCommentCommand, m_DiscardNewCommentCommand;
		static RoutedCommand m_SaveEditedCommentCommand, m_DiscardEditedCommentCommand;
		static RoutedCommand m_EditCommentCommand;
		static RoutedCommand m_DeleteCommentCommand;
		static RoutedCommand m_InstallRenmevikPlayerCommand;
		static RoutedCommand m_LearnMoreCommand;
		static RoutedCommand m_DownloadViaRenmevikPlayerCommand;
		/// <summary>
		/// Attachment add and delete follow the same pairing as the comment fields: two fields, two
		/// getters, two independent objects.
		/// </summary>
		static RoutedCommand m_AddAttachmentCommand, m_DeleteAttachmentCommand;		
		static RoutedCommand m_CopyLinkCodeCommand;
		static RoutedCommand m_SendMailCommand;
		/// <summary>
		/// The three sharing commands are declared together but created separately. Reading
		/// ShareViaTwitterCommand leaves the Facebook and MySpace fields null.
		/// </summary>
		static RoutedCommand m_ShareViaTwitterCommand, m_ShareViaFacebookCommand, m_ShareViaMySpaceCommand;
		static RoutedCommand m_SaveEditedContentCommand, m_DiscardEditedContentCommand;

		/// <summary>
		/// This field and the next start with a lowercase letter, unlike the rest. When copying the
		/// pattern, use the field name exactly as declared in all three places of its getter.
		/// </summary>
		static RoutedCommand m_playCommand;
		static RoutedCommand m_pauseCommand;
		static RoutedCommand m_TogglePlayPauseCommand;
		static RoutedCommand m_StopCommand;
		static RoutedCommand m_StepPrevFrameCommand;
		static RoutedCommand m_StepNextFrameCommand;
		static RoutedCommand m_GotoFirstSectionCommand;
		static RoutedCommand m_GotoPrevSectionCommand;
		static RoutedCommand m_GotoNextSectionCommand;
		static RoutedCommand m_GotoPrevSectorCommand;
		static RoutedCommand m_GotoNextSectorCommand;
		/// <summary>
		/// SetVideoPosition is created like the others; the command object itself carries no
		/// position, only a name and owner type.
		/// </summary>
		static RoutedCommand m_SetVideoPositionCommand;
		static RoutedCommand m_ToggleMultiPlayCommand;
		static RoutedCommand m_ToggleMuteCommand;
		static RoutedCommand m_AddNormalSegmentCommand, m_AddAnnotationSegmentCommand;
		static RoutedCommand m_SetMatchThumbnailCommand;
		static RoutedCommand m_ToggleEmbeddedMatchPanelCommand, m_ToggleFullscreenMatchPanelCommand;
		static RoutedCommand m_ToggleAudioPlayStopCommand;
		static RoutedCommand m_ReplayCommand;
		
		/// <summary>
		/// The fields from here on back navigation, selection and zoom commands. They use the same
		/// lazy getter shape as the playback group above.
		/// </summary>
		static RoutedCommand m_OpenDownloadTabCommand;
		static RoutedCommand m_LeaveSingleSectorCommand;
		static RoutedCommand m_SelectXXCommand;
		static RoutedCommand m_ZoomRangeZoomInCommand, m_ZoomRangeZoomOutCommand;

		/// <summary>
		/// Declared alone, this is the last backing field. Its getter sits at the end of the class.
		/// </summary>
		static RoutedCommand m_TogglePresentationModeCommand;

		/// <summary>
		/// The getter shape used throughout is a null check, then construct and store, then return
		/// the field. On the first read m_TestCommand is null, so a command named "Test" is built
		/// and kept. On the second read the field is non-null and the same object comes back.
		/// </summary>
		public static RoutedCommand TestCommand {
			get {
				if (m_TestCommand == null) {
					// The first argument is the command's name and the second ties it to
					// PlayerCommands as owner. Both are fixed literals, so repeated construction
					// could only happen if the field were cleared, and nothing here does that.
					m_TestCommand = new RoutedCommand("Test", typeof(PlayerCommands));
				}
				return m_TestCommand;
			}
		}

		/// <summary>
		/// The name string follows the property name with the trailing "Command" dropped:
		/// CopyEmbedCodeCommand becomes "CopyEmbedCode". Adding a command means adding a field, a
		/// getter like this one, and a name in that form.
		/// </summary>
		public static RoutedCommand CopyEmbedCodeCommand {
			get {
				if (m_CopyEmbedCodeCommand == null) {
					m_CopyEmbedCodeCommand = new RoutedCommand("CopyEmbedCode", typeof(PlayerCommands));
				}
				return m_CopyEmbedCodeCommand;
			}
		}

		public static RoutedCommand PreviewEmbeddedPlayerCommand {
			get {
				if (m_PreviewEmbeddedPlayerCommand == null) {
					m_PreviewEmbeddedPlayerCommand = new RoutedCommand("PreviewEmbeddedPlayer", typeof(PlayerCommands));
				}
				return m_PreviewEmbeddedPlayerCommand;
			}
		}

		/// <summary>
		/// This starts the comment workflow: write, save or discard a new comment, then edit, save
		/// or discard the edit, and delete. The commands are created independently, so none depends
		/// on another having been read first.
		/// </summary>
		public static RoutedCommand WriteNewCommentCommand {
			get {
				if (m_WriteNewCommentCommand == null) {
					m_WriteNewCommentCommand = new RoutedCommand("WriteNewComment", typeof(PlayerCommands));
				}
				return m_WriteNewCommentCommand;
			}
		}

		/// <summary>
		/// Save and discard for a new comment are two separate commands. Each appears only once its
		/// own property is first read.
		/// </summary>
		public static RoutedCommand SaveNewCommentCommand {
			get {
				if (m_SaveNewCommentCommand == null) {
					m_SaveNewCommentCommand = new RoutedCommand("SaveNewComment", typeof(PlayerCommands));
				}
				return m_SaveNewCommentCommand;
			}
		}

		public static RoutedCommand DiscardNewCommentCommand {
			get {
				if (m_DiscardNewCommentCommand == null) {
					m_DiscardNewCommentCommand = new RoutedCommand("DiscardNewComment", typeof(PlayerCommands));
				}
				return m_DiscardNewCommentCommand;
			}
		}		
		
		/// <summary>
		/// These edited-comment commands are distinct from the new-comment pair above. Their names
		/// differ ("SaveEditedComment" against "SaveNewComment"), and each is stored in its own
		/// field.
		/// </summary>
		public static RoutedCommand SaveEditedCommentCommand {
			get {
				if (m_SaveEditedCommentCommand == null) {
					m_SaveEditedCommentCommand = new RoutedCommand("SaveEditedComment", typeof(PlayerCommands));
				}
				return m_SaveEditedCommentCommand;
			}
		}

		public static RoutedCommand DiscardEditedCommentCommand {
			get {
				if (m_DiscardEditedCommentCommand == null) {
					m_DiscardEditedCommentCommand = new RoutedCommand("DiscardEditedComment", typeof(PlayerCommands));
				}
				return m_DiscardEditedCommentCommand;
			}
		}


		/// <summary>
		/// Reading EditCommentCommand does not create the save or discard commands for an edit.
		/// Those fields stay null until their own getters run.
		/// </summary>
		public static RoutedCommand EditCommentCommand {
			get {
				if (m_EditCommentCommand == null) {
					m_EditCommentCommand = new RoutedCommand("EditComment", typeof(PlayerCommands));
				}
				return m_EditCommentCommand;
			}
		}

		public static RoutedCommand DeleteCommentCommand {
			get {
				if (m_DeleteCommentCommand == null) {
					m_DeleteCommentCommand = new RoutedCommand("DeleteComment", typeof(PlayerCommands));
				}
				return m_DeleteCommentCommand;
			}
		}

		/// <summary>
		/// This getter and the next two only construct and return their commands. The install,
		/// learn-more and download behaviour lives wherever the commands are handled.
		/// </summary>
		public static RoutedCommand InstallRenmevikPlayerCommand {
			get {
				if (m_InstallRenmevikPlayerCommand == null) {
					m_InstallRenmevikPlayerCommand = new RoutedCommand("InstallRenmevikPlayer", typeof(PlayerCommands));
				}
				return m_InstallRenmevikPlayerCommand;
			}
		}

		public static RoutedCommand LearnMoreCommand {
			get {
				if (m_LearnMoreCommand == null) {
					m_LearnMoreCommand = new RoutedCommand("LearnMore", typeof(PlayerCommands));
				}
				return m_LearnMoreCommand;
			}
		}

		/// <summary>
		/// The constructed name is "DownloadViaRenmevikPlayer", which matches the property name
		/// minus its suffix, like the rest.
		/// </summary>
		public static RoutedCommand DownloadViaRenmevikPlayerCommand {
			get {
				if (m_DownloadViaRenmevikPlayerCommand == null) {
					m_DownloadViaRenmevikPlayerCommand = new RoutedCommand("DownloadViaRenmevikPlayer", typeof(PlayerCommands));
				}
				return m_DownloadViaRenmevikPlayerCommand;
			}
		}

		/// <summary>
		/// Attachment commands are created with the same owner type as every other command here.
		/// </summary>
		public static RoutedCommand AddAttachmentCommand {
			get {
				if (m_AddAttachmentCommand == null) {
					m_AddAttachmentCommand = new RoutedCommand("AddAttachment", typeof(PlayerCommands));
				}
				return m_AddAttachmentCommand;
			}
		}

		public static RoutedCommand DeleteAttachmentCommand {
			get {
				if (m_DeleteAttachmentCommand == null) {
					m_DeleteAttachmentCommand = new RoutedCommand("DeleteAttachment", typeof(PlayerCommands));
				}
				return m_DeleteAttachmentCommand;
			}
		}

		/// <summary>
		/// This is built in the same lazy way as CopyEmbedCodeCommand but stored in a separate
		/// field, so the two copy commands never share an object.
		/// </summary>
		public static RoutedCommand CopyLinkCodeCommand {
			get {
				if (m_CopyLinkCodeCommand == null) {
					m_CopyLinkCodeCommand = new RoutedCommand("CopyLinkCode", typeof(PlayerCommands));
				}
				return m_CopyLinkCodeCommand;
			}
		}


		public static RoutedCommand SendMailCommand {
			get {
				if (m_SendMailCommand == null) {
					m_SendMailCommand = new RoutedCommand("SendMail", typeof(PlayerCommands));
				}
				return m_SendMailCommand;
			}
		}

		/// <summary>
		/// Each social-sharing getter creates its own command on demand. Reading one leaves the
		/// others null.
		/// </summary>
		public static RoutedCommand ShareViaTwitterCommand {
			get {
				if (m_ShareViaTwitterCommand == null) {
					m_ShareViaTwitterCommand = new RoutedCommand("ShareViaTwitter", typeof(PlayerCommands));
				}
				return m_ShareViaTwitterCommand;
			}
		}

		public static RoutedCommand ShareViaFacebookCommand {
			get {
				if (m_ShareViaFacebookCommand == null) {
					m_ShareViaFacebookCommand = new RoutedCommand("ShareViaFacebook", typeof(PlayerCommands));
				}
				return m_ShareViaFacebookCommand;
			}
		}

		public static RoutedCommand ShareViaMySpaceCommand {
			get {
				if (m_ShareViaMySpaceCommand == null) {
					m_ShareViaMySpaceCommand = new RoutedCommand("ShareViaMySpace", typeof(PlayerCommands));
				}
				return m_ShareViaMySpaceCommand;
			}
		}

			/// <summary>
			/// This getter is indented differently from its neighbours but behaves the same. It is
			/// paired with DiscardEditedContentCommand below.
			/// </summary>
			public static RoutedCommand SaveEditedContentCommand {
			get {
				if (m_SaveEditedContentCommand == null) {
					m_SaveEditedContentCommand = new RoutedCommand("SaveEditedContent", typeof(PlayerCommands));
				}
				return m_SaveEditedContentCommand;
			}
		}

		public static RoutedCommand DiscardEditedContentCommand {
			get {
				if (m_DiscardEditedContentCommand == null) {
					m_DiscardEditedContentCommand = new RoutedCommand("DiscardEditedContent", typeof(PlayerCommands));
				}
				return m_DiscardEditedContentCommand;
			}
		}

		/// <summary>
		/// This getter starts the playback group, and it reads and writes the lowercase field
		/// m_playCommand. If those three references disagreed, the getter would rebuild the command
		/// on every read or return null.
		/// </summary>
		public static RoutedCommand PlayCommand {
			get {
				if (m_playCommand == null) {
					m_playCommand = new RoutedCommand("Play", typeof(PlayerCommands));
				}
				return m_playCommand;
			}
		}

		public static RoutedCommand PauseCommand {
			get {
				if (m_pauseCommand == null) {
					m_pauseCommand = new RoutedCommand("Pause", typeof(PlayerCommands));
				}
				return m_pauseCommand;
			}
		}

		/// <summary>
		/// The toggle is a separate command from Play and Pause. Reading it creates neither of
		/// those.
		/// </summary>
		public static RoutedCommand TogglePlayPauseCommand {
			get {
				if (m_TogglePlayPauseCommand == null) {
					m_TogglePlayPauseCommand = new RoutedCommand("TogglePlayPause", typeof(PlayerCommands));
				}
				return m_TogglePlayPauseCommand;
			}
		}

		public static RoutedCommand StopCommand {
			get {
				if (m_StopCommand == null) {
					m_StopCommand = new RoutedCommand("Stop", typeof(PlayerCommands));
				}
				return m_StopCommand;
			}
		}

		/// <summary>
		/// The frame-step commands come as a previous and next pair with distinct names, so each
		/// direction is a separate object.
		/// </summary>
		public static RoutedCommand StepPrevFrameCommand {
			get {
				if (m_StepPrevFrameCommand == null) {
					m_StepPrevFrameCommand = new RoutedCommand("StepPrevFrame", typeof(PlayerCommands));
				}
				return m_StepPrevFrameCommand;
			}
		}

		public static RoutedCommand StepNextFrameCommand {
			get {
				if (m_StepNextFrameCommand == null) {
					m_StepNextFrameCommand = new RoutedCommand("StepNextFrame", typeof(PlayerCommands));
				}
				return m_StepNextFrameCommand;
			}
		}

		/// <summary>
		/// Section navigation has a first, a previous and a next command. Sector navigation below
		/// has only previous and next.
		/// </summary>
		public static RoutedCommand GotoFirstSectionCommand {
			get {
				if (m_GotoFirstSectionCommand == null) {
					m_GotoFirstSectionCommand = new RoutedCommand("GotoFirstSection", typeof(PlayerCommands));
				}
				return m_GotoFirstSectionCommand;
			}
		}

		public static RoutedCommand GotoPrevSectionCommand {
			get {
				if (m_GotoPrevSectionCommand == null) {
					m_GotoPrevSectionCommand = new RoutedCommand("GotoPrevSection", typeof(PlayerCommands));
				}
				return m_GotoPrevSectionCommand;
			}
		}

		public static RoutedCommand GotoNextSectionCommand {
			get {
				if (m_GotoNextSectionCommand == null) {
					m_GotoNextSectionCommand = new RoutedCommand("GotoNextSection", typeof(PlayerCommands));
				}
				return m_GotoNextSectionCommand;
			}
		}

		/// <summary>
		/// The sector commands use "Sector" in both field and name, separate from the "Section"
		/// commands above. Mixing the two words up would create a different command.
		/// </summary>
		public static RoutedCommand GotoPrevSectorCommand {
			get {
				if (m_GotoPrevSectorCommand == null) {
					m_GotoPrevSectorCommand = new RoutedCommand("GotoPrevSector", typeof(PlayerCommands));
				}
				return m_GotoPrevSectorCommand;
			}
		}

		public static RoutedCommand GotoNextSectorCommand {
			get {
				if (m_GotoNextSectorCommand == null) {
					m_GotoNextSectorCommand = new RoutedCommand("GotoNextSector", typeof(PlayerCommands));
				}
				return m_GotoNextSectorCommand;
			}
		}

		/// <summary>
		/// On first read the name becomes "SetVideoPosition"; later reads return the stored object.
		/// </summary>
		public static RoutedCommand SetVideoPositionCommand {
			get {
				if (m_SetVideoPositionCommand == null) {
					m_SetVideoPositionCommand = new RoutedCommand("SetVideoPosition", typeof(PlayerCommands));
				}
				return m_SetVideoPositionCommand;
			}
		}

		/// <summary>
		/// The toggle commands from here on each carry their own name, for example
		/// "ToggleMultiPlay" and "ToggleMute", so they stay separate despite the shared Toggle
		/// prefix.
		/// </summary>
		public static RoutedCommand ToggleMultiPlayCommand {
			get {
				if (m_ToggleMultiPlayCommand == null) {
					m_ToggleMultiPlayCommand = new RoutedCommand("ToggleMultiPlay", typeof(PlayerCommands));
				}
				return m_ToggleMultiPlayCommand;
			}
		}

		public static RoutedCommand ToggleMuteCommand {
			get {
				if (m_ToggleMuteCommand == null) {
					m_ToggleMuteCommand = new RoutedCommand("ToggleMute", typeof(PlayerCommands));
				}
				return m_ToggleMuteCommand;
			}
		}

		/// <summary>
		/// The normal and annotation segment commands share a declaration line but are built by
		/// separate getters with different names.
		/// </summary>
		public static RoutedCommand AddNormalSegmentCommand {
			get {
				if (m_AddNormalSegmentCommand == null) {
					m_AddNormalSegmentCommand = new RoutedCommand("AddNormalSegment", typeof(PlayerCommands));
				}
				return m_AddNormalSegmentCommand;
			}
		}

		public static RoutedCommand AddAnnotationSegmentCommand {
			get {
				if (m_AddAnnotationSegmentCommand == null) {
					m_AddAnnotationSegmentCommand = new RoutedCommand("AddAnnotationSegment", typeof(PlayerCommands));
				}
				return m_AddAnnotationSegmentCommand;
			}
		}

		public static RoutedCommand SetMatchThumbnailCommand {
			get {
				if (m_SetMatchThumbnailCommand == null) {
					m_SetMatchThumbnailCommand = new RoutedCommand("SetMatchThumbnail", typeof(PlayerCommands));
				}
				return m_SetMatchThumbnailCommand;
			}
		}

		/// <summary>
		/// The embedded and fullscreen panel toggles are two commands, "ToggleEmbeddedMatchPanel"
		/// and "ToggleFullscreenMatchPanel", each cached in its own field.
		/// </summary>
		public static RoutedCommand ToggleEmbeddedMatchPanelCommand {
			get {
				if (m_ToggleEmbeddedMatchPanelCommand == null) {
					m_ToggleEmbeddedMatchPanelCommand = new RoutedCommand("ToggleEmbeddedMatchPanel", typeof(PlayerCommands));
				}
				return m_ToggleEmbeddedMatchPanelCommand;
			}
		}

		public static RoutedCommand ToggleFullscreenMatchPanelCommand {
			get {
				if (m_ToggleFullscreenMatchPanelCommand == null) {
					m_ToggleFullscreenMatchPanelCommand = new RoutedCommand("ToggleFullscreenMatchPanel", typeof(PlayerCommands));
				}
				return m_ToggleFullscreenMatchPanelCommand;
			}
		}

		/// <summary>
		/// The audio toggle uses the name "ToggleAudioPlayStop", which is separate from the video
		/// TogglePlayPause command.
		/// </summary>
		public static RoutedCommand ToggleAudioPlayStopCommand {
			get {
				if (m_ToggleAudioPlayStopCommand == null) {
					m_ToggleAudioPlayStopCommand = new RoutedCommand("ToggleAudioPlayStop", typeof(PlayerCommands));
				}
				return m_ToggleAudioPlayStopCommand;
			}
		}


		/// <summary>
		/// Replay is its own command, with its own field and name, not an alias of Play.
		/// </summary>
		public static RoutedCommand ReplayCommand {
			get {
				if (m_ReplayCommand == null) {
					m_ReplayCommand = new RoutedCommand("Replay", typeof(PlayerCommands));
				}
				return m_ReplayCommand;
			}
		}

		/// <summary>
		/// The name is "OpenDownloadTab", constructed like every other command on first read.
		/// </summary>
		public static RoutedCommand OpenDownloadTabCommand {
			get {
				if (m_OpenDownloadTabCommand == null) {
					m_OpenDownloadTabCommand = new RoutedCommand("OpenDownloadTab", typeof(PlayerCommands));
				}
				return m_OpenDownloadTabCommand;
			}
		}

		public static RoutedCommand LeaveSingleSectorCommand {
			get {
				if (m_LeaveSingleSectorCommand == null) {
					m_LeaveSingleSectorCommand = new RoutedCommand("LeaveSingleSector", typeof(PlayerCommands));
				}
				return m_LeaveSingleSectorCommand;
			}
		}

		/// <summary>
		/// The name used is "SelectXX", matching the property as it stands.
		/// </summary>
		public static RoutedCommand SelectXXCommand {
			get {
				if (m_SelectXXCommand == null) {
					m_SelectXXCommand = new RoutedCommand("SelectXX", typeof(PlayerCommands));
				}
				return m_SelectXXCommand;
			}
		}


		/// <summary>
		/// The zoom-in and zoom-out commands each create and keep their own object on first read.
		/// </summary>
		public static RoutedCommand ZoomRangeZoomInCommand {
			get {
				if (m_ZoomRangeZoomInCommand == null) {
					m_ZoomRangeZoomInCommand = new RoutedCommand("ZoomRangeZoomIn", typeof(PlayerCommands));
				}
				return m_ZoomRangeZoomInCommand;
			}
		}

		public static RoutedCommand ZoomRangeZoomOutCommand {
			get {
				if (m_ZoomRangeZoomOutCommand == null) {
					m_ZoomRangeZoomOutCommand = new RoutedCommand("ZoomRangeZoomOut", typeof(PlayerCommands));
				}
				return m_ZoomRangeZoomOutCommand;
			}
		}

		/// <summary>
		/// This is the last lazily created command. It follows the same null check, construct,
		/// store and return sequence as every getter above.
		/// </summary>
		public static RoutedCommand TogglePresentationModeCommand {
			get {
				if (m_TogglePresentationModeCommand == null) {
					m_TogglePresentationModeCommand = new RoutedCommand("TogglePresentationModeCommand", typeof(PlayerCommands));
				}
				return m_TogglePresentationModeCommand;
			}
		}

	}
}
