/*
 * Gives each editor mode and editor action one shared command object, built on first read and
 * reused for the rest of the run. Every property follows the same pattern: a private static field
 * starts out null, the getter builds the command from a name string and the owner type the first
 * time it finds null, and every later read returns that stored object. No property reads another,
 * so they can be used in any order, and a command that is never read is never built. Most commands
 * come in Enter and Leave pairs for a mode, while a few name a single action such as marking,
 * toggling, adding, deleting or assigning.
 */
using System.Windows;

using Renmevik.Windows.Input;

namespace Renmevik.ViewModel
{
  /// <summary>
  /// Holds one shared command object per editor mode or action. Views and view models must reach
  /// each command through these static properties, so every binding and every sender refers to the
  /// same instance. RoutedCommand here comes from the Renmevik.Windows.Input import, not from
  /// System.Windows.Input. Whatever it does with the name and owner type is defined there.
  /// </summary>
  public class EasyNoteCommands
  {
    /// <summary>
    /// Backing field for the command below. It stays null until the getter first runs, and nothing
    /// in this class sets it back to null, so once filled it holds the one instance for the rest of
    /// the run.
    /// </summary>
    private static RoutedCommand m_EnterTaggerModeCommand;
    public static RoutedCommand EnterTaggerModeCommand
    {
      get
      {
        // This null test is what keeps the instance unique. The constructor runs only on the first
        // read, so a binding set up early and a sender that reads the property later get the very
        // same object. Code that compares commands by reference therefore sees them as equal.
        if (m_EnterTaggerModeCommand == null)
        {
          // The first argument is the name string and the second is the declaring class. Both are
          // fixed literals, so every first read builds the same kind of command no matter which
          // caller triggers it.
          m_EnterTaggerModeCommand = new RoutedCommand("EnterTaggerMode", typeof(EasyNoteCommands));

        }
        // Returns the stored field, not a new object, so every read after the first costs only the
        // null check.
        return m_EnterTaggerModeCommand;
      }
    }

    /// <summary>
    /// Counterpart of EnterTaggerModeCommand. The two are separate objects, so a handler attached
    /// to one is not reached through the other.
    /// </summary>
    private static RoutedCommand m_LeaveTaggerModeCommand;
    public  static RoutedCommand LeaveTaggerModeCommand
    {
      get
      {
        if (m_LeaveTaggerModeCommand == null)
        {
          m_LeaveTaggerModeCommand = new RoutedCommand("LeaveTaggerMode", typeof(EasyNoteCommands));
        }
        return m_LeaveTaggerModeCommand;
      }
    }

    /// <summary>
    /// Tagger edit mode has its own pair of commands, apart from the plain tagger pair above.
    /// Leaving edit mode and leaving tagger mode are therefore distinct commands.
    /// </summary>
    private static RoutedCommand m_EnterTaggerEditModeCommand;
    public static RoutedCommand EnterTaggerEditModeCommand
    {
      get
      {
        if (m_EnterTaggerEditModeCommand == null)
        {
          m_EnterTaggerEditModeCommand = new RoutedCommand("EnterTaggerEditMode", typeof(EasyNoteCommands));

        }
        return m_EnterTaggerEditModeCommand;
      }
    }

    private static RoutedCommand m_LeaveTaggerEditModeCommand;
    public static RoutedCommand LeaveTaggerEditModeCommand
    {
      get
      {
        if (m_LeaveTaggerEditModeCommand == null)
        {
          m_LeaveTaggerEditModeCommand = new RoutedCommand("LeaveTaggerEditMode", typeof(EasyNoteCommands));
        }
        return m_LeaveTaggerEditModeCommand;
      }
    }


    private static RoutedCommand m_EnterTaggingPanelEditModeCommand;
    public static RoutedCommand EnterTaggingPanelEditModeCommand
    {
      get
      {
        if (m_EnterTaggingPanelEditModeCommand == null)
        {
          // This name string keeps the Command suffix, which most other names here drop, as
          // EnterTaggerMode above does. The string goes to the constructor unchanged, so it
          // differs from its neighbours' style.
          m_EnterTaggingPanelEditModeCommand = new RoutedCommand("EnterTaggingPanelEditModeCommand", typeof(EasyNoteCommands));
        }
        return m_EnterTaggingPanelEditModeCommand;
      }
    }

    private static RoutedCommand m_LeaveTaggingPanelEditModeCommand;
    public static RoutedCommand LeaveTaggingPanelEditModeCommand
    {
      get
      {
        if (m_LeaveTaggingPanelEditModeCommand == null)
        {
          // Uses the same suffixed naming as its Enter counterpart above, so the pair stays
          // consistent with each other.
          m_LeaveTaggingPanelEditModeCommand = new RoutedCommand("LeaveTaggingPanelEditModeCommand", typeof(EasyNoteCommands));
        }
        return m_LeaveTaggingPanelEditModeCommand;
      }
    }

    /// <summary>
    /// Opens the new-document pair. Its Leave counterpart is declared further down, after
    /// LeaveDocumentEditModeCommand, because the members here are not grouped strictly by pair.
    /// Declaration order has no effect, since each property builds its command on its own.
    /// </summary>
    private static RoutedCommand m_EnterNewDocumentModeCommand;
    public static RoutedCommand EnterNewDocumentModeCommand
    {
      get
      {
        if (m_EnterNewDocumentModeCommand == null)
        {
          m_EnterNewDocumentModeCommand = new RoutedCommand("EnterNewDocumentMode", typeof(EasyNoteCommands));
        }
        return m_EnterNewDocumentModeCommand;
      }
    }

    private static RoutedCommand m_EnterDocumentEditModeCommand;
    public static RoutedCommand EnterDocumentEditModeCommand
    {
      get
      {
        if (m_EnterDocumentEditModeCommand == null)
        {
          m_EnterDocumentEditModeCommand = new RoutedCommand("EnterDocumentEditMode", typeof(EasyNoteCommands));
        }
        return m_EnterDocumentEditModeCommand;
      }
    }

    private static RoutedCommand m_LeaveDocumentEditModeCommand;
    public static RoutedCommand LeaveDocumentEditModeCommand
    {
      get
      {
        if (m_LeaveDocumentEditModeCommand == null)
        {
          // The name string keeps the Command suffix, unlike EnterDocumentEditMode just above, so
          // the two halves of this pair were given names in different styles.
          m_LeaveDocumentEditModeCommand = new RoutedCommand("LeaveDocumentEditModeCommand", typeof(EasyNoteCommands));
        }
        return m_LeaveDocumentEditModeCommand;
      }
    }

    private static RoutedCommand m_LeaveNewDocumentModeCommand;
    public static RoutedCommand LeaveNewDocumentModeCommand
    {
      get
      {
        if (m_LeaveNewDocumentModeCommand == null)
        {
          m_LeaveNewDocumentModeCommand = new RoutedCommand("LeaveNewDocumentMode", typeof(EasyNoteCommands));
        }
        return m_LeaveNewDocumentModeCommand;
      }
    }



    /// <summary>
    /// The Leave half of this pair is declared before its Enter half. That is harmless, because
    /// neither getter touches the other's field.
    /// </summary>
    private static RoutedCommand m_LeaveNewDocumentPropertiesModeCommand;
    public static RoutedCommand LeaveNewDocumentPropertiesModeCommand
    {
      get
      {
        if (m_LeaveNewDocumentPropertiesModeCommand == null)
        {
          m_LeaveNewDocumentPropertiesModeCommand = new RoutedCommand("LeaveNewDocumentPropertiesMode", typeof(EasyNoteCommands));
        }
        return m_LeaveNewDocumentPropertiesModeCommand;
      }
    }


    private static RoutedCommand m_EnterNewDocumentPropertiesModeCommand;
    public static RoutedCommand EnterNewDocumentPropertiesModeCommand
    {
      get
      {
        if (m_EnterNewDocumentPropertiesModeCommand == null)
        {
          m_EnterNewDocumentPropertiesModeCommand = new RoutedCommand("EnterNewDocumentPropertiesMode", typeof(EasyNoteCommands));
        }
        return m_EnterNewDocumentPropertiesModeCommand;
      }
    }

    /// <summary>
    /// EnterDocumentModeCommand is a separate object from EnterDocumentEditModeCommand and
    /// EnterNewDocumentModeCommand, so handling one of these three does not handle the others.
    /// </summary>
    private static RoutedCommand m_EnterDocumentModeCommand;
    public static RoutedCommand EnterDocumentModeCommand
    {
      get
      {
        if (m_EnterDocumentModeCommand == null)
        {
          m_EnterDocumentModeCommand = new RoutedCommand("EnterDocumentMode", typeof(EasyNoteCommands));
        }
        return m_EnterDocumentModeCommand;
      }
    }

    private static RoutedCommand m_LeaveDocumentModeCommand;
    public static RoutedCommand LeaveDocumentModeCommand
    {
      get
      {
        if (m_LeaveDocumentModeCommand == null)
        {
          m_LeaveDocumentModeCommand = new RoutedCommand("LeaveDocumentMode", typeof(EasyNoteCommands));
        }
        return m_LeaveDocumentModeCommand;
      }
    }

    /// <summary>
    /// Sharing mode gets its own Enter and Leave pair, built the same way as the document pairs.
    /// </summary>
    private static RoutedCommand m_EnterSharingModeCommand;
    public static RoutedCommand EnterSharingModeCommand
    {
      get
      {
        if (m_EnterSharingModeCommand == null)
        {
          m_EnterSharingModeCommand = new RoutedCommand("EnterSharingMode", typeof(EasyNoteCommands));
        }
        return m_EnterSharingModeCommand;
      }
    }

    private static RoutedCommand m_LeaveSharingModeCommand;
    public static RoutedCommand LeaveSharingModeCommand
    {
      get
      {
        if (m_LeaveSharingModeCommand == null)
        {
          // The name string keeps the Command suffix, unlike EnterSharingMode above.
          m_LeaveSharingModeCommand = new RoutedCommand("LeaveSharingModeCommand", typeof(EasyNoteCommands));
        }
        return m_LeaveSharingModeCommand;
      }
    }

    /// <summary>
    /// This command has no Leave counterpart in this class. It names a one-off action on a segment
    /// rather than a mode switch.
    /// </summary>
    private static RoutedCommand m_MarkSegmentAsFavoriteCommand;
    public static RoutedCommand MarkSegmentAsFavoriteCommand
    {
      get
      {
        if (m_MarkSegmentAsFavoriteCommand == null)
        {
          m_MarkSegmentAsFavoriteCommand = new RoutedCommand("MarkSegmentAsFavorite", typeof(EasyNoteCommands));
        }
        return m_MarkSegmentAsFavoriteCommand;
      }
    }

    /// <summary>
    /// A single command covers both directions of the toggle. Nothing in this class records whether
    /// an item is selected, so the command object itself carries no selection state.
    /// </summary>
    private static RoutedCommand m_TogglePresenterItemSelectionCommand;
    public static RoutedCommand TogglePresenterItemSelectionCommand
    {
      get
      {
        if (m_TogglePresenterItemSelectionCommand == null)
        {
          m_TogglePresenterItemSelectionCommand = new RoutedCommand("TogglePresenterItemSelection", typeof(EasyNoteCommands));
        }
        return m_TogglePresenterItemSelectionCommand;
      }
    }

    /// <summary>
    /// Template creation has its own Enter and Leave pair, separate from the button template pairs
    /// further down.
    /// </summary>
    private static RoutedCommand m_EnterNewTemplateModeCommand;
    public  static RoutedCommand EnterNewTemplateModeCommand
    {
      get
      {
        if (m_EnterNewTemplateModeCommand == null)
        {
          m_EnterNewTemplateModeCommand = new RoutedCommand("EnterNewTemplateMode", typeof(EasyNoteCommands));
        }
        return m_EnterNewTemplateModeCommand;
      }
    }

    private static RoutedCommand m_LeaveNewTemplateModeCommand;
    public  static RoutedCommand LeaveNewTemplateModeCommand
    {
      get
      {
        if (m_LeaveNewTemplateModeCommand == null)
        {
          m_LeaveNewTemplateModeCommand = new RoutedCommand("LeaveNewTemplateMode", typeof(EasyNoteCommands));
        }
        return m_LeaveNewTemplateModeCommand;
      }
    }

    /// <summary>
    /// The event editor pair follows the same lazy pattern; reading one of these two properties
    /// does not build the other.
    /// </summary>
    private static RoutedCommand m_EnterEventEditorModeCommand;
    public static RoutedCommand EnterEventEditorModeCommand
    {
      get
      {
        if (m_EnterEventEditorModeCommand == null)
        {
          m_EnterEventEditorModeCommand = new RoutedCommand("EnterEventEditorMode", typeof(EasyNoteCommands));
        }
        return m_EnterEventEditorModeCommand;
      }
    }

    private static RoutedCommand m_LeaveEventEditorModeCommand;
    public static RoutedCommand LeaveEventEditorModeCommand
    {
      get
      {
        if (m_LeaveEventEditorModeCommand == null)
        {
          m_LeaveEventEditorModeCommand = new RoutedCommand("LeaveEventEditorMode", typeof(EasyNoteCommands));
        }
        return m_LeaveEventEditorModeCommand;
      }
    }

    /// <summary>
    /// Adding and deleting a tagging button are two separate commands. Each is built from only a
    /// name and this owner type, so neither holds a reference to any particular button.
    /// </summary>
    private static RoutedCommand m_AddTaggingButtonCommand;
    public static RoutedCommand AddTaggingButtonCommand
    {
      get
      {
        if (m_AddTaggingButtonCommand == null)
        {
          m_AddTaggingButtonCommand = new RoutedCommand("AddTaggingButton", typeof(EasyNoteCommands));
        }
        return m_AddTaggingButtonCommand;
      }
    }

    /// <summary>
    /// Separate from AddTaggingButtonCommand, so a handler for one is not reached through the
    /// other.
    /// </summary>
    private static RoutedCommand m_DeleteTaggingButtonCommand;
    public static RoutedCommand DeleteTaggingButtonCommand
    {
      get
      {
        if (m_DeleteTaggingButtonCommand == null)
        {
          m_DeleteTaggingButtonCommand = new RoutedCommand("DeleteTaggingButton", typeof(EasyNoteCommands));
        }
        return m_DeleteTaggingButtonCommand;
      }
    }

    
    /// <summary>
    /// The tagging tool properties editor has its own pair, distinct from the tagging panel edit
    /// pair above.
    /// </summary>
    private static RoutedCommand m_EnterTaggingToolPropertiesEditorModeCommand;
    public static RoutedCommand EnterTaggingToolPropertiesEditorModeCommand
    {
      get
      {
        if (m_EnterTaggingToolPropertiesEditorModeCommand == null)
        {
          m_EnterTaggingToolPropertiesEditorModeCommand = new RoutedCommand("EnterTaggingToolPropertiesEditorMode", typeof(EasyNoteCommands));
        }
        return m_EnterTaggingToolPropertiesEditorModeCommand;
      }
    }
    
    private static RoutedCommand m_LeaveTaggingToolPropertiesEditorModeCommand;
    public static RoutedCommand LeaveTaggingToolPropertiesEditorModeCommand
    {
      get
      {
        if (m_LeaveTaggingToolPropertiesEditorModeCommand == null)
        {
          m_LeaveTaggingToolPropertiesEditorModeCommand = new RoutedCommand("LeaveTaggingToolPropertiesEditorMode", typeof(EasyNoteCommands));
        }
        return m_LeaveTaggingToolPropertiesEditorModeCommand;
      }
    }

    /// <summary>
    /// The properties editor pair for button templates is distinct from the button template picker
    /// pair below; the two are separate objects with separate names.
    /// </summary>
    private static RoutedCommand m_EnterButtonTemplatePropertiesEditorModeCommand;
    public static RoutedCommand EnterButtonTemplatePropertiesEditorModeCommand
    {
      get
      {
        if (m_EnterButtonTemplatePropertiesEditorModeCommand == null)
        {
          m_EnterButtonTemplatePropertiesEditorModeCommand = new RoutedCommand("EnterButtonTemplatePropertiesEditorMode", typeof(EasyNoteCommands));
        }
        return m_EnterButtonTemplatePropertiesEditorModeCommand;
      }
    }

    private static RoutedCommand m_LeaveButtonTemplatePropertiesEditorModeCommand;
    public static RoutedCommand LeaveButtonTemplatePropertiesEditorModeCommand
    {
      get
      {
        if (m_LeaveButtonTemplatePropertiesEditorModeCommand == null)
        {
          m_LeaveButtonTemplatePropertiesEditorModeCommand = new RoutedCommand("LeaveButtonTemplatePropertiesEditorMode", typeof(EasyNoteCommands));
        }
        return m_LeaveButtonTemplatePropertiesEditorModeCommand;
      }
    }

    /// <summary>
    /// The lexicon entry picker pair is one of several lexicon groups: picking, creating, deleting,
    /// assigning and merging entries each have their own commands.
    /// </summary>
    private static RoutedCommand m_EnterLexiconEntryPickerModeCommand;
    public static RoutedCommand EnterLexiconEntryPickerModeCommand
    {
      get
      {
        if (m_EnterLexiconEntryPickerModeCommand == null)
        {
          m_EnterLexiconEntryPickerModeCommand = new RoutedCommand("EnterLexiconEntryPickerMode", typeof(EasyNoteCommands));
        }
        return m_EnterLexiconEntryPickerModeCommand;
      }
    }

    private static RoutedCommand m_LeaveLexiconEntryPickerModeCommand;
    public static RoutedCommand LeaveLexiconEntryPickerModeCommand
    {
      get
      {
        if (m_LeaveLexiconEntryPickerModeCommand == null)
        {
          m_LeaveLexiconEntryPickerModeCommand = new RoutedCommand("LeaveLexiconEntryPickerMode", typeof(EasyNoteCommands));
        }
        return m_LeaveLexiconEntryPickerModeCommand;
      }
    }

    private static RoutedCommand m_EnterButtonTemplatePickerModeCommand;
    public static RoutedCommand EnterButtonTemplatePickerModeCommand
    {
      get
      {
        if (m_EnterButtonTemplatePickerModeCommand == null)
        {
          m_EnterButtonTemplatePickerModeCommand = new RoutedCommand("EnterButtonTemplatePickerMode", typeof(EasyNoteCommands));
        }
        return m_EnterButtonTemplatePickerModeCommand;
      }
    }

    private static RoutedCommand m_LeaveButtonTemplatePickerModeCommand;
    public static RoutedCommand LeaveButtonTemplatePickerModeCommand
    {
      get
      {
        if (m_LeaveButtonTemplatePickerModeCommand == null)
        {
          m_LeaveButtonTemplatePickerModeCommand = new RoutedCommand("LeaveButtonTemplatePickerMode", typeof(EasyNoteCommands));
        }
        return m_LeaveButtonTemplatePickerModeCommand;
      }
    }

    /// <summary>
    /// Creating a lexicon entry uses its own Enter and Leave pair, apart from the picker pair
    /// above.
    /// </summary>
    private static RoutedCommand m_EnterNewLexiconEntryModeCommand;
    public static RoutedCommand EnterNewLexiconEntryModeCommand
    {
      get
      {
        if (m_EnterNewLexiconEntryModeCommand == null)
        {
          m_EnterNewLexiconEntryModeCommand = new RoutedCommand("EnterNewLexiconEntryMode", typeof(EasyNoteCommands));
        }
        return m_EnterNewLexiconEntryModeCommand;
      }
    }

    private static RoutedCommand m_LeaveNewLexiconEntryModeCommand;
    public static RoutedCommand LeaveNewLexiconEntryModeCommand
    {
      get
      {
        if (m_LeaveNewLexiconEntryModeCommand == null)
        {
          m_LeaveNewLexiconEntryModeCommand = new RoutedCommand("LeaveNewLexiconEntryMode", typeof(EasyNoteCommands));
        }
        return m_LeaveNewLexiconEntryModeCommand;
      }
    }

    private static RoutedCommand m_DeleteLexiconEntryModeCommand;
    public static RoutedCommand DeleteLexiconEntryModeCommand
    {
      get
      {
        if (m_DeleteLexiconEntryModeCommand == null)
        {
          // The name string keeps the Command suffix. This command has no Leave counterpart in
          // this class, even though its name ends in Mode.
          m_DeleteLexiconEntryModeCommand = new RoutedCommand("DeleteLexiconEntryModeCommand", typeof(EasyNoteCommands));
        }
        return m_DeleteLexiconEntryModeCommand;
      }
    }

    private static RoutedCommand m_AssignLexiconEntryModeCommand;
    public static RoutedCommand AssignLexiconEntryModeCommand
    {
      get
      {
        if (m_AssignLexiconEntryModeCommand == null)
        {
          // Like the delete command above, it keeps the Command suffix in its name string and has
          // no Leave counterpart here.
          m_AssignLexiconEntryModeCommand = new RoutedCommand("AssignLexiconEntryModeCommand", typeof(EasyNoteCommands));
        }
        return m_AssignLexiconEntryModeCommand;
      }
    }

    /// <summary>
    /// The merge pair is separate from SelectTemplateToMergeLexiconCommand at the end of the class.
    /// Handling the merge mode switch does not handle the template selection step.
    /// </summary>
    private static RoutedCommand m_EnterMergeLexiconEntriesModeCommand;
    public static RoutedCommand EnterMergeLexiconEntriesModeCommand
    {
      get
      {
        if (m_EnterMergeLexiconEntriesModeCommand == null)
        {
          m_EnterMergeLexiconEntriesModeCommand = new RoutedCommand("EnterMergeLexiconEntriesMode", typeof(EasyNoteCommands));
        }
        return m_EnterMergeLexiconEntriesModeCommand;
      }
    }

    private static RoutedCommand m_LeaveMergeLexiconEntriesModeCommand;
    public static RoutedCommand LeaveMergeLexiconEntriesModeCommand
    {
      get
      {
        if (m_LeaveMergeLexiconEntriesModeCommand == null)
        {
          m_LeaveMergeLexiconEntriesModeCommand = new RoutedCommand("LeaveMergeLexiconEntriesMode", typeof(EasyNoteCommands));
        }
        return m_LeaveMergeLexiconEntriesModeCommand;
      }
    }

    private static RoutedCommand m_SelectTemplateToMergeLexiconCommand;
    public static RoutedCommand SelectTemplateToMergeLexiconCommand
    {
      get
      {
        if (m_SelectTemplateToMergeLexiconCommand == null)
        {
          // The last command in the class. Its name string keeps the Command suffix and is built
          // from the same owner type as every other command here.
          m_SelectTemplateToMergeLexiconCommand = new RoutedCommand("SelectTemplateToMergeLexiconCommand", typeof(EasyNoteCommands));
        }
        return m_SelectTemplateToMergeLexiconCommand;
      }
    }

  }
}
