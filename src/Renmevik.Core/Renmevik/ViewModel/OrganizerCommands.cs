/*
 * Gives the organizer view one shared command for each navigation, paging, layout, sorting and
 * removal action, using the RoutedCommand type from System.Windows.Input. Each property builds its
 * command on first read, stores it in a private static field and returns that same object
 * afterwards, so every sender and every handler registration deals with one instance. No property
 * depends on another.
 */
using System.Windows;
using System.Windows.Input;

namespace Renmevik.ViewModel
{
  /// <summary>
  /// All members are static and the class declares no constructor. The compiler's default public
  /// constructor still allows an instance, but an instance holds nothing.
  /// </summary>
  public class OrganizerCommands
  {
    private static RoutedCommand m_EnterOrganizerModeCommand;
    public static RoutedCommand EnterOrganizerModeCommand
    {
      get
      {
        // Lazy creation means the command object first exists when this getter is read. From then
        // on, the field keeps it for the rest of the run.
        if (m_EnterOrganizerModeCommand == null)
        {
          // RoutedCommand from System.Windows.Input throws on a null or empty name or a null owner
          // type. Both arguments here are fixed non-empty literals, so construction does not hit
          // those checks.
          m_EnterOrganizerModeCommand = new RoutedCommand("EnterOrganizerMode", typeof(OrganizerCommands));

        }
        return m_EnterOrganizerModeCommand;
      }
    }

    private static RoutedCommand m_LeaveCollectionContextCommand;
    public static RoutedCommand LeaveCollectionContextCommand
    {
      get
      {
        if (m_LeaveCollectionContextCommand == null)
        {
          // The name string keeps the Command suffix, unlike the other names in this class.
          m_LeaveCollectionContextCommand = new RoutedCommand("LeaveCollectionContextCommand", typeof(OrganizerCommands));
        }
        return m_LeaveCollectionContextCommand;
      }
    }

    private static RoutedCommand m_DisplayListLayoutCommand;
    public static RoutedCommand DisplayContentListLayoutCommand
    {
      get
      {
        if (m_DisplayListLayoutCommand == null)
        {
          // The field and the name string say DisplayListLayout, while the public property is
          // DisplayContentListLayoutCommand. Callers reach the command only through the property,
          // but its Name will read DisplayListLayout.
          m_DisplayListLayoutCommand = new RoutedCommand("DisplayListLayout", typeof(OrganizerCommands));
        }
        return m_DisplayListLayoutCommand;
      }
    }

    private static RoutedCommand m_SortCommand;
    public static RoutedCommand SortCommand
    {
      get
      {
        if (m_SortCommand == null)
        {
          // The command is built from a name and owner only. It holds no sort key or direction,
          // and this class stores none either.
          m_SortCommand = new RoutedCommand("Sort", typeof(OrganizerCommands));
        }
        return m_SortCommand;
      }
    }

    private static RoutedCommand m_NavigateForwardCommand;
    public static RoutedCommand NavigateForwardCommand
    {
      get
      {
        if (m_NavigateForwardCommand == null)
        {
          // Forward, back and root navigation are three distinct objects, so a handler for one
          // direction is not reached through another.
          m_NavigateForwardCommand = new RoutedCommand("NavigateForward", typeof(OrganizerCommands));
        }
        return m_NavigateForwardCommand;
      }
    }

    private static RoutedCommand m_NavigateBackCommand;
    public static RoutedCommand NavigateBackCommand
    {
      get
      {
        if (m_NavigateBackCommand == null)
        {
          m_NavigateBackCommand = new RoutedCommand("NavigateBack", typeof(OrganizerCommands));
        }
        return m_NavigateBackCommand;
      }
    }
    
    private static RoutedCommand m_NavigateRootCommand;
    public static RoutedCommand NavigateRootCommand
    {
      get
      {
        if (m_NavigateRootCommand == null)
        {
          m_NavigateRootCommand = new RoutedCommand("NavigateRoot", typeof(OrganizerCommands));
        }
        return m_NavigateRootCommand;
      }
    }

    private static RoutedCommand m_SelectPageCommand;
    public static RoutedCommand SelectPageCommand
    {
      get
      {
        if (m_SelectPageCommand == null)
        {
          // Page selection, stepping and jumping to the ends are separate commands. This class
          // stores no page index, so none of them know the current page.
          m_SelectPageCommand = new RoutedCommand("SelectPage", typeof(OrganizerCommands));
        }
        return m_SelectPageCommand;
      }
    }    
    
    private static RoutedCommand m_IncrementPageIndexCommand;
    public static RoutedCommand IncrementPageIndexCommand
    {
      get
      {
        if (m_IncrementPageIndexCommand == null)
        {
          // Increment and decrement are not one command with a sign; each direction is its own
          // object.
          m_IncrementPageIndexCommand = new RoutedCommand("IncrementPageIndex", typeof(OrganizerCommands));
        }
        return m_IncrementPageIndexCommand;
      }
    }

    private static RoutedCommand m_DecrementPageIndexCommand;
    public static RoutedCommand DecrementPageIndexCommand
    {
      get
      {
        if (m_DecrementPageIndexCommand == null)
        {
          m_DecrementPageIndexCommand = new RoutedCommand("DecrementPageIndex", typeof(OrganizerCommands));
        }
        return m_DecrementPageIndexCommand;
      }
    }    
    
    private static RoutedCommand m_GoToFirstPageCommand;
    public static RoutedCommand GoToFirstPageCommand
    {
      get
      {
        if (m_GoToFirstPageCommand == null)
        {
          m_GoToFirstPageCommand = new RoutedCommand("GoToFirstPage", typeof(OrganizerCommands));
        }
        return m_GoToFirstPageCommand;
      }
    }
    
    private static RoutedCommand m_GoToLastPageCommand;
    public static RoutedCommand GoToLastPageCommand
    {
      get
      {
        if (m_GoToLastPageCommand == null)
        {
          // Paired with GoToFirstPageCommand above. Neither property reads the other's field.
          m_GoToLastPageCommand = new RoutedCommand("GoToLastPage", typeof(OrganizerCommands));
        }
        return m_GoToLastPageCommand;
      }
    }

    private static RoutedCommand m_ChangeItemPerPageCommand;
    public static RoutedCommand ChangeItemPerPageCommand
    {
      get
      {
        if (m_ChangeItemPerPageCommand == null)
        {
          // The command carries only its name and owner type. Any new page size comes from outside
          // this class.
          m_ChangeItemPerPageCommand = new RoutedCommand("ChangeItemPerPage", typeof(OrganizerCommands));
        }
        return m_ChangeItemPerPageCommand;
      }
    }


    private static RoutedCommand m_RemoveFromCollectionCommand;
    public static RoutedCommand RemoveFromCollectionCommand
    {
      get
      {
        if (m_RemoveFromCollectionCommand == null)
        {
          // Removing from a collection and deleting from the pool are distinct commands. A handler
          // bound to RemoveFromCollectionCommand does not run for DeleteFromPoolCommand.
          m_RemoveFromCollectionCommand = new RoutedCommand("RemoveFromCollection", typeof(OrganizerCommands));
        }
        return m_RemoveFromCollectionCommand;
      }
    }

    private static RoutedCommand m_DeleteFromPoolCommand;
    public static RoutedCommand DeleteFromPoolCommand
    {
      get
      {
        if (m_DeleteFromPoolCommand == null)
        {
          // This is the last property in the class and follows the same lazy pattern, so the
          // command is built on the first read of DeleteFromPoolCommand.
          m_DeleteFromPoolCommand = new RoutedCommand("DeleteFromPool", typeof(OrganizerCommands));
        }
        return m_DeleteFromPoolCommand;
      }
    }
  }
}
