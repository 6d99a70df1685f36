/*
 * Drives a desktop window on the shared started session much as a user would, and checks what
 * reaches the objects and the database. The constructor opens a fresh window for each test, and
 * Dispose gets rid of it without closing the session. Every touch of a control goes through OnUi,
 * which runs the work on the window's thread and waits for it. WaitFor polls for things that
 * happen later. Keyboard and mouse input is raised through reflection on the protected handlers
 * that real input would reach, for example ProcessDialogKey and OnMouseDown. Saved values are
 * checked by reading the tables with StartedSession.Scalar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;
using Xunit;

namespace Ixdevex.Tests
{
    /// <summary>
    /// The desktop framework as the program joins it: a DesktopUserInterface on the started
    /// session opens the program's "ixdevex" workspace in a window on a UI thread of its own, shows
    /// the generated forms of the starter domain in it, and is driven as a user drives it. The
    /// operations run through the session, whose own user interface answers their questions.
    /// </summary>
    [Collection("Started session")]
    public class UiFrameworkTests : IDisposable
    {
        readonly StartedSession started;
        readonly DesktopUserInterface ui = new DesktopUserInterface();
        readonly PWindow window;

        public UiFrameworkTests(StartedSession started)
        {
            this.started = started;
            started.Use();
            ui.SetSession(started.Session);
            // Opens the program's "ixdevex" workspace; the window runs on its own UI thread.
            window = (PWindow)ui.CreateWindow("ixdevex", "UI framework");
            ui.ShowWindow(window);
            // Polls until the window reports that it is visible, giving up after about 10 s.
            WaitFor(() => OnUi(() => window.Visible));
        }

        public void Dispose()
        {
            // disposed rather than closed: closing the last window exits the session
            Thread uiThread = OnUi(() => Thread.CurrentThread);
            OnUi(() =>
            {
                window.Dispose();
                return true;
            });
            // The window's thread ends once its only window is disposed, and the test fails if it
            // is still running after 10 s.
            Assert.True(uiThread.Join(10000), "the window's thread goes on");
        }

        T OnUi<T>(Func<T> work)
        {
            // Invoke blocks until the work has run on the window's thread and passes back its
            // result as an object. An exception thrown in the work surfaces on the calling thread.
            return (T)window.Invoke(work);
        }

        static void WaitFor(Func<bool> condition)
        {
            // Up to 100 tries 100 ms apart, about 10 s; the last check is repeated so that Assert
            // reports a failure.
            for (int i = 0; !condition() && i < 100; i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        internal static IEnumerable<Control> Descendants(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }

        // The container that shows the named pane's content.
        PContainer Shown(string paneName)
        {
            Pane pane = window.GetPane(paneName);
            // Takes the container that belongs to the pane and shows the pane's current content,
            // which leaves out containers from earlier contents. First throws if there is none.
            return Descendants(window).OfType<PContainer>().First(c => c.Pane == pane && c.DataSource == pane.Content);
        }

        static T Named<T>(Control container, string name) where T : Control
        {
            // Searches every descendant. Single throws when no control or more than one control
            // has the name.
            return (T)container.Controls.Find(name, true).Single();
        }

        // The index of the grid's column of this header.
        internal static int ColumnIndex(DataGridView grid, string header)
        {
            // Single requires exactly one column with this header.
            return grid.Columns.Cast<DataGridViewColumn>().Single(c => c.HeaderText == header).Index;
        }

        static Pane AddPane(Pane parent, string name, PaneType paneType)
        {
            Pane pane = new Pane { Name = name, PaneType = paneType, Closable = true };
            parent.Panes.Add(pane);
            return pane;
        }

        static Workspace StoredWorkspace(string name)
        {
            Workspace workspace = new Workspace(name);
            // The add runs inside an execution, and EndExecution must report no exception, so the
            // workspace is stored and has a database id.
            Execution execution = Session.ActiveSession.StartExecution();
            Session.ActiveSession.ParentPrincipal.Workspaces.Add(workspace);
            Assert.False(Session.ActiveSession.EndExecution(execution).IsException);
            return workspace;
        }

        // As a user types into a text box.
        internal static void Type(TextBox textBox, string text)
        {
            textBox.Focus();
            textBox.Text = text;
            // Setting Text clears Modified, so it is set afterwards, which marks the text as
            // typed.
            textBox.Modified = true;
        }

        [Fact]
        public void WindowMapsSplitAndTabPanesAndShowsAnObjectInANamedPane()
        {
            Workspace workspace = new Workspace("framework");
            // A left pane holding two tab panes, a centre pane and a right pane: three panes split
            // side by side at the root.
            Pane tabs = AddPane(workspace.RootPane, "tabs", PaneType.Left);
            AddPane(tabs, "first", PaneType.Tab);
            AddPane(tabs, "second", PaneType.Tab);
            AddPane(workspace.RootPane, "centre", PaneType.Centre);
            AddPane(workspace.RootPane, "right", PaneType.Right);
            Database database = The.Domain.HoldingDatabase;

            window.Workspace = workspace;
            window.Show(database, "second");

            OnUi(() =>
            {
                PTwoSplitContainer split = Descendants(window).OfType<PTwoSplitContainer>().Single();
                PTabContainer tabControl = Descendants(split.Panel1).OfType<PTabContainer>().Single();
                Assert.Equal(new[] { "first", "second" }, tabControl.TabPages.Cast<PTabPage>().Select(p => p.Pane.Name));
                PContainer form = Shown("second");
                Assert.Equal("DatabaseForm", form.GetType().Name);
                // The form sits on the second tab page, the one for the "second" pane.
                Assert.Same(tabControl.TabPages[1], form.Parent);
                Assert.Equal(database.Name, Named<PTextBox>(form, "txtName").Text);
                return true;
            });
            // the window saves the sizes of the three-way split into its panes
            Assert.All(OnUi(() => window.Workspace).RootPane.Panes, pane => Assert.True(pane.PaneSize > 0, pane.Name));
        }

        [Fact]
        public void ARestoredWorkspaceShowsWhatItsPanesShowed()
        {
            window.Show(The.Domain.Databases, "content");

            // a stored workspace, whose panes keep no content
            window.Workspace = Session.ActiveSession.RunningPackage.FindWorkspace("ixdevex");

            // Replacing the workspace shows the Databases collection again in the new content
            // pane.
            Assert.Same(The.Domain.Databases, OnUi(() => Shown("content").DataSource));
        }

        [Fact]
        public void BoundTextBoxAndCheckBoxWriteAnEditBackToTheObject()
        {
            Workspace workspace = StoredWorkspace("bound workspace");

            // Uses the workspace's layout named "WorkspaceSaveDialogue" rather than its default
            // form.
            window.Show(workspace, Workspace.ItsObjectClass.Layouts[Layout.NameKey, "WorkspaceSaveDialogue"], "content");
            OnUi(() =>
            {
                PContainer form = Shown("content");
                Type(Named<PTextBox>(form, "txtName"), "edited workspace");
                PCheckBox startup = Named<PCheckBox>(form, "chkStartupWorkspace");
                // The box is focused first, as a click would focus it, and only then checked.
                startup.Focus();
                startup.Checked = true;
                return true;
            });

            // Read after OnUi returned, so the bound controls wrote the edit back with no further
            // step.
            Assert.Equal("edited workspace", workspace.Name);
            Assert.True(workspace.StartupWorkspace);
        }

        [Fact]
        public void AnEditCommittedInAGridIsKeptAndSaved()
        {
            Workspace workspace = StoredWorkspace("grid workspace");
            // A second row so that Enter has a row below to move to.
            StoredWorkspace("the row below");
            window.Show(Session.ActiveSession.ParentPrincipal.Workspaces, "content");

            OnUi(() =>
            {
                PGrid grid = Shown("content").FindGrid();
                Assert.True(grid.SetCurrent(workspace));
                int row = grid.CurrentCell.RowIndex;
                grid.CurrentCell = grid.CurrentRow.Cells[ColumnIndex(grid, "Name")];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "edited in a grid";
                // Enter, which commits the edit and moves down a row
                typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { Keys.Enter });
                Assert.Equal(row + 1, grid.CurrentCell.RowIndex);
                return true;
            });

            Assert.Equal("edited in a grid", workspace.Name);
            // Save runs with no object and no collection, and must report no exception.
            Assert.False(Operation.FindOperation("Ixdevex.Persistent.File.Save").Execute(null, null).IsException);
            // Reads the stored Name, which shows the edit reached the database.
            Assert.Equal("edited in a grid", StartedSession.Scalar("SELECT Name FROM Workspace WHERE id = " + workspace.ToReference().ToDatabaseParameter()));
        }

        [Fact]
        public void AChoiceMadeInAGridsComboColumnIsStoredInItsRow()
        {
            PackageGrant grant = new PackageGrant();
            Execution execution = Session.ActiveSession.StartExecution();
            Session.ActiveSession.ParentPrincipal.PackageGrants.Add(grant);
            // Stored first, so the grant has an id for the SQL check below.
            Assert.False(Session.ActiveSession.EndExecution(execution).IsException);
            window.Show(Session.ActiveSession.ParentPrincipal.PackageGrants, "content");

            // an environment, then one of its packages, each chosen as a click in the cell's list does
            Persistent[] chosen = OnUi(() =>
            {
                PGrid grid = Shown("content").FindGrid();
                Assert.True(grid.SetCurrent(grant));
                // Environment comes first because the Package list is checked below against that
                // environment's AvailablePackages.
                return new[] { "Environment", "Package" }.Select(column =>
                {
                    grid.CurrentCell = grid.CurrentRow.Cells[ColumnIndex(grid, column)];
                    grid.BeginEdit(true);
                    ComboBox combo = (ComboBox)grid.EditingControl;
                    // Picks the last entry in the list.
                    combo.SelectedIndex = combo.Items.Count - 1;
                    Assert.True(grid.EndEdit());
                    return (Persistent)combo.SelectedValue;
                }).ToArray();
            });

            // The two picks appear in the grant's properties in the same order.
            Assert.Equal(chosen, new Persistent[] { grant.Environment, grant.Package });
            Assert.Contains((Package)chosen[1], grant.Environment.AvailablePackages);
            Assert.False(Operation.FindOperation("Ixdevex.Persistent.File.Save").Execute(null, null).IsException);
            // The Package column holds the chosen package's id.
            Assert.Equal(chosen[1].ToReference().ToDatabaseParameter(), Convert.ToInt64(StartedSession.Scalar(
                "SELECT Package FROM PackageGrant WHERE id = " + grant.ToReference().ToDatabaseParameter())));

            // an edit begun on a cell with a value and ended, as a click and a click elsewhere do, leaves the row as it is
            Assert.True(OnUi(() =>
            {
                PGrid grid = Shown("content").FindGrid();
                grid.CurrentCell = grid.CurrentRow.Cells[ColumnIndex(grid, "Environment")];
                grid.BeginEdit(true);
                return grid.EndEdit();
            }));
            Assert.Same(chosen[0], grant.Environment);
            // IsModified is still false, so the row was not written to by the edit that changed
            // nothing.
            Assert.False(grant.IsModified);
        }

        [Fact]
        public void AComboBoxLeftWithoutAChoiceLeavesItsObjectUnchanged()
        {
            Database database = The.Domain.HoldingDatabase;
            window.Show(database, "content");

            OnUi(() =>
            {
                PContainer form = Shown("content");
                Named<PComboBox>(form, "cboDatabaseType").Focus();
                // Moving the focus to the name box leaves the combo box without a choice, and
                // Validate runs the form's validation.
                Named<PTextBox>(form, "txtName").Focus();
                return form.Validate();
            });

            Assert.False(database.IsModified);
        }

        [Fact]
        public void AChoiceMadeInAComboBoxIsWrittenToItsObject()
        {
            // A new environment that is not stored, shown in its "NewEnvironmentForm" layout.
            Environment environment = new Environment { Name = "chosen" };
            window.Show(environment, Environment.ItsObjectClass.Layouts[Layout.NameKey, "NewEnvironmentForm"], "content");

            OnUi(() =>
            {
                PComboBox combo = Named<PComboBox>(Shown("content"), "cboHoldingDatabase");
                // as a click in the list does
                combo.SelectedIndex = combo.Items.Count - 1;
                // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
                // handler that a user's click reaches is called directly.
                typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { EventArgs.Empty });
                return true;
            });

            Assert.NotNull(environment.HoldingDatabase);
        }

        [Fact]
        public void RefreshAllShowsWhatIsStored()
        {
            IndexedList<Format> formats = The.Domain.Formats;
            window.Show(formats, "content");
            // The number of rows shown before the refresh.
            int shown = OnUi(() => Shown("content").FindGrid().Rows.Count);

            // on the window's thread, as its menu runs it
            Assert.False(OnUi(() => Operation.FindOperation("Ixdevex.Persistent.Collection.RefreshAll").Execute(null, formats).IsException));

            // A collection with no rows would prove nothing, so at least one row is required.
            Assert.True(shown > 0);
            Assert.Equal(shown, OnUi(() => Shown("content").FindGrid().Rows.Count));
        }

        [Fact]
        public void RefreshShowsTheStoredValuesAndWritesNothing()
        {
            Workspace workspace = StoredWorkspace("refreshed workspace");
            long id = workspace.ToReference().ToDatabaseParameter();
            window.Show(workspace, Workspace.ItsObjectClass.Layouts[Layout.NameKey, "WorkspaceSaveDialogue"], "content");
            // Another writer renames the workspace and raises its version, as a save from another
            // session would.
            StartedSession.Scalar("UPDATE Workspace SET Name = 'stored elsewhere', versionNumber = versionNumber + 1 WHERE id = " + id);
            // The version after that outside change; it must be the same after the refresh.
            object version = StartedSession.Scalar("SELECT versionNumber FROM Workspace WHERE id = " + id);

            Assert.False(Operation.FindOperation("Ixdevex.Persistent.Object.Refresh").Execute(workspace, null).IsException);

            Assert.Equal("stored elsewhere", OnUi(() => Named<PTextBox>(Shown("content"), "txtName").Text));
            // An unchanged version means the refresh wrote nothing back.
            Assert.Equal(version, StartedSession.Scalar("SELECT versionNumber FROM Workspace WHERE id = " + id));
        }

        [Fact]
        public void GridOperationColumnAndMenuItemRunTheirOperation()
        {
            window.Show(The.Domain.Databases, "content");
            Database shown = OnUi(() =>
            {
                PGrid grid = Shown("content").FindGrid();
                DataGridViewColumn show = grid.Columns.OfType<PGridOperationColumn>().Single(c => c.OperationName == "Ixdevex.Persistent.Object.Show");
                // The display rectangle of the Show operation's cell in the first row; the click
                // goes to its centre.
                System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(show.Index, 0, false);
                MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                // Down, up, then click, in the order the mouse raises them.
                foreach (string raise in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(DataGridView).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { click });
                return (Database)grid.GetRowObject(0);
            });
            // The session's own user interface records shown objects and may do so after the click
            // returns, so this is polled.
            WaitFor(() => started.UI.Shown.Contains(shown));

            Server server = new Server { HostName = "menu deleted host" };
            Execution execution = Session.ActiveSession.StartExecution();
            The.Domain.Servers.Add(server);
            // Stored first, so there is a database row for the delete to remove.
            Assert.False(Session.ActiveSession.EndExecution(execution).IsException);
            window.Show(The.Domain.Servers, "content");
            long id = server.ToReference().ToDatabaseParameter();
            OnUi(() =>
            {
                PGrid grid = Shown("content").FindGrid();
                Assert.True(grid.SetCurrent(server));
                // The context menu is shown before its Delete item is clicked, as a right-click
                // shows it.
                grid.ContextMenuStrip.Show(grid, new System.Drawing.Point(5, 5));
                grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => "Ixdevex.Persistent.Collection.Delete".Equals(i.Tag)).PerformClick();
                return true;
            });
            Assert.DoesNotContain(server, The.Domain.Servers);
            // The row count for the server's id shows that the delete reached the database.
            Assert.Equal(0L, Convert.ToInt64(StartedSession.Scalar("SELECT COUNT(*) FROM Server WHERE id = " + id)));
        }

        [Fact]
        public void ModalFormReturnsItsResultAndCancelLeavesTheObjectUnchanged()
        {
            Workspace workspace = StoredWorkspace("modal workspace");
            Layout dialogue = Workspace.ItsObjectClass.Layouts[Layout.NameKey, "WorkspaceSaveDialogue"];

            ModalResult cancelled = ShowModal(workspace, dialogue, "cancelled name", false);
            Assert.True(cancelled.IsNegative);
            // After Escape the name is still the stored one, even though a new name was typed.
            Assert.Equal("modal workspace", workspace.Name);

            ModalResult accepted = ShowModal(workspace, dialogue, "accepted name", true);
            Assert.True(accepted.IsPositive);
            Assert.Equal("accepted name", workspace.Name);
        }

        // Shows the object modally with OK and Cancel, types the name into its form and clicks OK
        // or presses Esc.
        ModalResult ShowModal(Workspace workspace, Layout layout, string name, bool ok)
        {
            // The session context is taken on the test thread and set on the task's thread, so the
            // modal call there runs in the same session.
            SessionThreadContext context = started.Context;
            Task<ModalResult> modal = Task.Run(() =>
            {
                Session.SessionThreadContext = context;
                // ShowModalOkCancel waits until its dialog closes, so it runs on a task while this
                // thread answers the dialog.
                return ui.ShowModalOkCancel(workspace, layout, "Workspace");
            });
            DialogContainer dialog = null;
            // The assignment inside the condition keeps the form found by the last poll.
            WaitFor(() => (dialog = OnUi(() => Application.OpenForms.OfType<DialogContainer>().FirstOrDefault(d => d.Visible))) != null);
            dialog.Invoke(new MethodInvoker(() =>
            {
                Type(Named<PTextBox>(dialog, "txtName"), name);
                if (ok)
                {
                    Button button = (Button)dialog.AcceptButton;
                    // Focused before the click, so the text box loses focus first, as a mouse
                    // click on the button would make it.
                    button.Focus();
                    button.PerformClick();
                }
                else
                    typeof(Form).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { Keys.Escape });
            }));
            // The modal call must return within 10 s of the answer.
            Assert.True(modal.Wait(10000));
            return modal.Result;
        }

        [Fact]
        public void CloseAllButThisLeavesOneTab()
        {
            // AddTab returns the name of the tab pane it added to "content", so there are four
            // tabs.
            string[] tabs = { window.AddTab("content"), window.AddTab("content"), window.AddTab("content"), window.AddTab("content") };
            window.Show(The.Domain.Databases, tabs[1]);

            OnUi(() =>
            {
                PTabContainer tabControl = Descendants(window).OfType<PTabContainer>().Single();
                tabControl.SelectedIndex = 1;
                // The tab menu is a private field, so it is read through reflection.
                ContextMenuStrip menu = (ContextMenuStrip)typeof(PTabContainer).GetField("contextMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tabControl);
                menu.Items["closeAllButThis"].PerformClick();

                Assert.Equal(tabs[1], ((PTabPage)tabControl.TabPages.Cast<TabPage>().Single()).Pane.Name);
                // Only the kept tab's pane is left in the content pane, and the tab pages match.
                Assert.Equal(tabs[1], window.GetPane("content").Panes.Single().Name);
                return true;
            });
        }

        [Fact]
        public void TabsAreDrawnInTheirStyleAndByTheControlWithoutOne()
        {
            window.Show(The.Domain.Databases, window.AddTab("content"));

            OnUi(() =>
            {
                PTabContainer styled = Descendants(window).OfType<PTabContainer>().Single();
                System.Drawing.Color background = styled.LayoutStyle.FormTextStyle.BackgroundColour;
                using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(styled.Width, styled.Height))
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    // Draws the selected first tab into a bitmap. The bottom-right pixel, which
                    // lies outside the tab, must be the style's background colour.
                    typeof(PTabContainer).GetMethod("OnDrawItem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(styled, new object[]
                        { new DrawItemEventArgs(graphics, styled.Font, styled.GetTabRect(0), 0, DrawItemState.Selected | DrawItemState.Focus) });
                    Assert.Equal(background.ToArgb(), bitmap.GetPixel(styled.Width - 1, styled.Height - 1).ToArgb());
                }

                PTabContainer plain = new PTabContainer { UseAppliedStyles = false };
                plain.TabPages.Add(new PTabPage(new Pane { Name = "plain", PaneType = PaneType.Tab, Closable = true }));
                styled.Parent.Controls.Add(plain);
                System.Drawing.Rectangle tab = plain.GetTabRect(0);
                // A mouse move inside the tab, 8 px from its right edge, on a tab control that
                // uses no styles.
                typeof(PTabContainer).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plain, new object[]
                    { new MouseEventArgs(MouseButtons.None, 0, tab.Right - 8, tab.Top + tab.Height / 2, 0) });
                // The control without styles keeps Normal drawing, so the control itself draws its
                // tabs.
                Assert.Equal(TabDrawMode.Normal, plain.DrawMode);
                return true;
            });
        }

        [Fact]
        public void ASingleSelectionHoldsNoObjectWhenNothingIsSelected()
        {
            OnUi(() =>
            {
                ObjectSelectionBox box = new ObjectSelectionBox(Database.ItsObjectClass, false, false);
                // The inner list box is private and is read through reflection.
                ListBox list = (ListBox)typeof(ObjectSelectionBox).GetField("selectableObjectsBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                // Added to the window before its list is bound, so the list has a binding context.
                window.Controls.Add(box);
                list.DataSource = The.Domain.Databases;
                // Binding selects the first database, and the selection holds just that one.
                Assert.Same(The.Domain.Databases[0], box.SelectedObjects.Single());
                list.SelectedIndex = -1;
                Assert.Empty(box.SelectedObjects);
                // Disposing removes the box from the window again.
                box.Dispose();
                return true;
            });
        }
    }
}
