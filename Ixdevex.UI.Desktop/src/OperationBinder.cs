/*
 * Fills WinForms menus with one item per operation found on an object class and its base classes,
 * and runs the matching operation when an item is clicked. Each item's Tag holds the operation's
 * fully qualified name, which ClearOperations, CheckPresence and OperationSelected use to look the
 * operation up again. The class, form and grid builders each fill items, trim a trailing separator
 * and hook DropDownOpening. That handler recomputes visibility and enabled state against the last
 * active window every time a menu opens. Presence is checked recursively through submenus, and a
 * menu is cancelled when none of its items would show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Ixdevex;

namespace Ixdevex.UI.Desktop
{
  /// <summary>
  /// Populates menu strips with operations and executes them when clicked.
  /// </summary>
  public static class OperationBinder
  {
    private const string classMenuName = "classMenu";
    /// <summary>
    /// One shared delegate serves every generated item, so all clicks go to OperationSelected.
    /// </summary>
    private static EventHandler clickHandler = new EventHandler(OperationSelected);
    private static OperationVisibility classMenuVisibility = OperationVisibility.Menu | OperationVisibility.TopValue;

    internal static ToolStripMenuItem CreateClassMenu(ObjectClass objectClass, PWindow window)
    {
      // No class menu is built for a missing class or for one whose flags include Primary.
      if (objectClass == null || objectClass.ClassFlagSet.AllSet(FlagSet.Primary))
        return null;

      string text = Utl.TitleCase(objectClass.FriendlyName);
      ToolStripMenuItem classMenu = new ToolStripMenuItem(text);
      classMenu.Name = classMenuName;

      ToolStripItemCollection items = classMenu.DropDownItems;

      FillItems(objectClass, items, false, false, true);
      CheckForTrailingSeparator(items);

      // A menu with no operations, or with none present for the given window, is disposed and null
      // is returned, so the caller adds nothing.
      if (items.Count == 0 || !CheckPresence(items, window))
      { classMenu.Dispose();
        return null;
      }

      classMenu.DropDown.Opening += new CancelEventHandler(DropDownOpening);
      return classMenu;
    }

    /// <summary>
    /// Returns null when no item has this name; the cast requires the named item to be a
    /// ToolStripMenuItem.
    /// </summary>
    internal static ToolStripMenuItem FindClassMenu(MenuStrip menuStrip)
    { return (ToolStripMenuItem)menuStrip.Items[classMenuName];
    }

    internal static void PopulateFormMenu(ToolStripDropDown menu, Persistent target)
    {
      if (menu == null || target == null || target.Class == null)
        return;

      menu.Tag = target;
      // Removes operation items from an earlier call while keeping the menu's own items that come
      // before them.
      ClearOperations(menu.Items);
      FillItems(target.Class, menu.Items, true, false, false);
      CheckForTrailingSeparator(menu.Items);
      // Removing before adding keeps exactly one Opening subscription when the menu is
      // repopulated, since delegates to the same static method compare equal.
      menu.Opening -= new CancelEventHandler(DropDownOpening);
      menu.Opening += new CancelEventHandler(DropDownOpening);
    }

    internal static void PopulateGridMenu(ToolStripDropDown menu, BindingSource target)
    { if (menu == null || target == null)
        return;

      menu.Tag = target;
      ClearOperations(menu.Items);

      // The grid's data source must implement IIxdevexList, or the cast throws.
      ObjectClass targetClass = ((IIxdevexList)target.DataSource).Class;

      // Grid menus are the only ones that pass collective as true, so only they list collective
      // operations.
      FillItems(targetClass, menu.Items, true, true, false);
      CheckForTrailingSeparator(menu.Items);
      menu.Opening -= new CancelEventHandler(DropDownOpening);
      menu.Opening += new CancelEventHandler(DropDownOpening);
    }

    /// <summary>
    /// Recursing to the base class first places inherited operations above the class's own, with
    /// each contributing class's group preceded by a separator.
    /// </summary>
    private static void FillItems(ObjectClass targetClass, ToolStripItemCollection items, bool contextual, bool collective, bool classMenu)
    { if (!targetClass.IsRootClass)
        FillItems(targetClass.BaseObjectClass, items, contextual, collective, classMenu);

      if (targetClass.OperationCount() == 0)
        return;

      int lastItemIndex = items.Count;
      // A class whose operations are all filtered out still leaves this separator; the next group
      // reuses it, and CheckForTrailingSeparator drops it at the end.
      if (lastItemIndex > 0 && !(items[lastItemIndex - 1] is ToolStripSeparator))
        items.Add("-");

      foreach (Member member in targetClass.Members)
      { OperationGroup operations = member as OperationGroup;
        if (operations != null)
        { foreach (Operation operation in operations.Operations)
          {
            if
            ( (contextual && !operation.IsVisibleIn(OperationVisibility.Context)) ||
              (classMenu && !operation.IsVisibleIn(classMenuVisibility)) ||
              (!collective && operation.Collective)
            )
            { continue;
            }

            ToolStripMenuItem menuItem = new ToolStripMenuItem(operation.FriendlyName, null, clickHandler);
            // The name is stored instead of the Operation, and it is resolved with FindOperation
            // whenever the item is checked or clicked.
            menuItem.Tag = operation.FullyQualifiedName;
            menuItem.Image = PWindow.StandardImageList.Images[operation.Name];
            menuItem.ShortcutKeys = operation.ShortcutKeys.KeysValue;
          
            items.Add(menuItem);
          }
        }
      }
    }

    private static void CheckForTrailingSeparator(ToolStripItemCollection items)
    { int lastItemIndex = items.Count - 1;
      if (lastItemIndex >= 0 && items[lastItemIndex] is ToolStripSeparator)
        items.RemoveAt(lastItemIndex);
    }
    
    private static void ClearOperations(ToolStripItemCollection items)
    { for (int n = items.Count - 1; n >= 0; n--)
      { ToolStripItem item = items[n];
        // Working from the end, each operation item or separator is removed, and the first other
        // item stops the loop. Example: for [Copy, -, OpA, OpB], OpB, OpA and the separator go,
        // and the loop stops at Copy.
        if (!(item.Tag is string) || Operation.FindOperation((string) item.Tag) == null)
        { if (!(item is ToolStripSeparator))
            break;
        }

        items.RemoveAt(n);
        item.Text = null; // Prevent double dispose of image through reference.
        item.Dispose();
      }
    }

    private static void DropDownOpening(object sender, EventArgs e)
    {
      ToolStripDropDown menu = (ToolStripDropDown)sender;
      // State is taken from the last active window, not from the window that owns the menu.
      PWindow window = PWindow.LastActive;

      bool presence = CheckPresence(menu.Items, window);
      ((CancelEventArgs)e).Cancel = !presence;
    }

    public static bool CheckPresence(ToolStripItemCollection items, PWindow window)
    { if (window == null)
        return false;

      bool presence = false;

      for (int n = items.Count - 1; n >= 0; n--)
      { ToolStripItem item = items[n];

        string id = item.Tag as string;
        bool visible = false;

        // Items without an operation name, separators included, are hidden unless they have a
        // drop-down item that is present.
        Operation operation = String.IsNullOrEmpty(id) ? null : Operation.FindOperation(id);
        if (operation != null)
        { Persistent persistent = operation.SingletonTarget(window.UI.Session);
          IIxdevexList plist = null;

          IPContainer activeContainer = window.ActiveContainer;
          if (persistent == null && activeContainer != null)
          { persistent = activeContainer.ActiveObject;
            plist = activeContainer.ActiveCollection;
          }

          try
          { OperationPresence presence2 = operation.Presence(window.UI.Session, persistent, plist);
            visible = presence2.IsVisible;
            item.Enabled = presence2.IsEnabled;
            item.ToolTipText = presence2.Tooltip;
          }
          catch (Exception ex)
          { visible = true;
            // When Presence throws, the item stays visible but is disabled, and the exception
            // message appears as its tooltip.
            item.Enabled = false;
            item.ToolTipText = "Error enabling item!  " + ex.Message;
          }
        }

        ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
        // A submenu item shows if any of its children shows, even when it has no operation of its
        // own.
        bool dropDownPresence = dropDownItem == null ? false : CheckPresence(dropDownItem.DropDownItems, window);

        bool setVisible = visible || dropDownPresence;
        item.Visible = setVisible;

        if (setVisible)
          presence = true;
      }

      return presence;
    }

    public static void OperationSelected(object sender, EventArgs e)
    { ToolStripItem item = (ToolStripItem)sender;
      PWindow window = PWindow.LastActive;

      if (window == null)
        return;

      Persistent targetObject = null;
      IIxdevexList targetCollection = null;
      IPContainer context = window.ActiveContainer;
      if (context != null)
      { targetObject = context.ActiveObject;
        targetCollection = context.ActiveCollection;

        // With an active collection, editing in the container's grid is ended before the operation
        // runs; otherwise focus is cleared through SetFocusTo(null).
        if (targetCollection != null)
        { PContainer pContext = context as PContainer;
          if (pContext != null)
            pContext.FindGrid().EndEdit();
        }
        else
          context.SetFocusTo(null);
      }

      Operation operation = Operation.FindOperation((string)item.Tag);
      if (operation == null)
        return;

      // A singleton target replaces the container's object and drops the collection.
      Persistent targetSingleton = operation.SingletonTarget(window.UI.Session);
      if (targetSingleton != null)
      { targetObject = targetSingleton;
        targetCollection = null;
      }

      // Exceptions are reported through the window's UI, except those from executing
      // Operation.Exit.
      try
      { ExecutionResultHandler handler = window.HandleExecutionResult;
        operation.Execute(handler, targetObject, targetCollection, new object[0]);
      }
      catch (Exception ex)
      { if (operation != Operation.Exit)
          window.UI.ReportError("Problem attempting to execute operation " + operation.Name, Utl.ExceptionText(ex, true));
      }
    }
  }
}
