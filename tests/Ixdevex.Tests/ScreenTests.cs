/*
 * Opens each of the generator's desktop screens on an object or collection of the started domain
 * and checks that its bound controls show that data's values. The screen test logs in and adds a
 * server, a permit and a server grid layout. Reach then walks the domain's owned members breadth
 * first to collect an object and a collection per class. Each layout is shown in the window's
 * content pane and checked on the window's thread, and failures are gathered so that every screen
 * is tried before the single final assertion. CollectionPresenceTests ask the Collection
 * operations as menus do and compare them with the standard presences.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;
using Xunit;

namespace Ixdevex.Tests
{
    /// <summary>
    /// The generator's own screens (Ixdevex.Desktop), each opened through the desktop user interface with its
    /// layout from the starter data on an object (or collection) of the started domain.
    /// </summary>
    [Collection("Started session")]
    public class ScreenTests
    {
        public ScreenTests(StartedSession started)
        {
            // Binds this test's thread to the session that the collection fixture started, before
            // anything here uses Session.ActiveSession or The.
            Session.SessionThreadContext = started.Context;
        }

        [Fact]
        public void EachScreenOpensOnItsObjectAndShowsItsValues()
        {
            // Later steps need a logged-in session, so the login must commit.
            Assert.Equal(ResultAction.Commit, Operation.Login.Execute(null, null, new object[] { Credentials.CurrentUserCredentials() }).ResultAction);
            // of the classes the starter domain holds none of, one each, added as New adds them
            The.Domain.Servers.Add(new Server { HostName = "screen host" });
            The.Domain.SystemEnvironment.Permits.Add(new Permit { Name = "screen permit" });
            Layout placed = new Layout { FriendlyName = "Server screen grid", LayoutType = LayoutType.Grid };
            Server.ItsObjectClass.Layouts.Add(placed);
            // Placements are generated after the layout has been added to the Server class.
            placed.GeneratePlacements();
            Dictionary<ObjectClass, Persistent> instances = new Dictionary<ObjectClass, Persistent>();
            Dictionary<ObjectClass, IIxdevexList> collections = new Dictionary<ObjectClass, IIxdevexList>();
            Reach(instances, collections);
            DesktopUserInterface ui = new DesktopUserInterface();
            ui.SetSession(Session.ActiveSession);
            PWindow.AddResourceImages(Desktop.Properties.Resources.ResourceManager);
            // ShowWindow may return before the window becomes the main window, so the loop polls
            // up to 100 times at 100 ms, about ten seconds, and continues even if it never does.
            PWindow window = (PWindow)ui.CreateWindow("ixdevex", "Screens");
            ui.ShowWindow(window);
            for (int i = 0; ui.MainWindow != window && i < 100; i++)
                System.Threading.Thread.Sleep(100);
            List<string> failures = new List<string>();
            // Only the layouts of the package's object classes whose name is a type in the
            // Ixdevex.Desktop namespace are tried.
            foreach (Layout layout in The.Domain.IxdevexPackage.PersistentClasses.OfType<ObjectClass>().SelectMany(oc => oc.Layouts)
                .Where(l => typeof(Desktop.InitialiseUserInterface).Assembly.GetType("Ixdevex.Desktop." + l.Name) != null))
            {
                ObjectClass oc = layout.ParentObjectClass;
                Persistent instance;
                IIxdevexList collection;
                collections.TryGetValue(oc, out collection);
                // A class that Reach did not reach gets one new object, which is added to that
                // class's known collection when there is one, so grid screens show it; later
                // layouts of the class reuse it.
                if (!instances.TryGetValue(oc, out instance))
                {
                    instance = (Persistent)Activator.CreateInstance(((PersistentClass)oc).TargetType);
                    if (collection != null)
                        collection.Add(instance);
                    instances[oc] = instance;
                }
                // Grid and lookup layouts show the class's collection and the others a single
                // object; a grid on a class with no collection gets null and fails the next check.
                IClassified shown = layout.LayoutType == LayoutType.Grid || layout.LayoutType == LayoutType.Lookup ? collection : (IClassified)instance;
                try
                {
                    Assert.True(shown != null, "nothing of class " + layout.ParentObjectClass.Name);
                    ui.Show(shown, layout, "content");
                    // The controls belong to the window's thread, so the checks run there through
                    // Invoke.
                    window.Invoke(new MethodInvoker(() =>
                    {
                        // The screen is the first control anywhere under the window whose type
                        // name equals the layout name.
                        Control screen = Descendants(window).FirstOrDefault(c => c.GetType().Name == layout.Name);
                        Assert.True(screen != null && window.GetPane("content").Content == shown, "not opened");
                        if (screen is IPContainer)
                        {
                            Assert.True(Same(((IPContainer)screen).DataSource, shown), "shows another object");
                            if (layout.LayoutType != LayoutType.Lookup)     // a lookup's grid shows its search's choices
                                CheckShows(screen, shown);
                        }
                    }));
                }
                catch (Exception e)
                {
                    // A failure is recorded and the loop goes on; a TargetInvocationException is
                    // unwrapped to its inner message.
                    failures.Add(layout.Name + ": " + (e is System.Reflection.TargetInvocationException ? e.InnerException : e).Message);
                }
            }
            window.Invoke(new MethodInvoker(() => { window.ClearPane(window.GetPane("content")); window.Dispose(); }));
            // Run after the window is gone and before the final assertion, so it runs whether or
            // not any screen failed.
            Operation.FindOperation("Ixdevex.Persistent.File.Revert").Execute(null, null);
            Assert.True(failures.Count == 0, string.Join("\n", failures));
        }

        // An object of each class reached from the domain through owned object members, and a
        // collection of each, a non-empty one where there is one.
        static void Reach(Dictionary<ObjectClass, Persistent> instances, Dictionary<ObjectClass, IIxdevexList> collections)
        {
            // The seen set stops cycles, and because the walk is breadth first, each class keeps
            // the first object dequeued, the one nearest the domain.
            HashSet<Persistent> seen = new HashSet<Persistent> { The.Domain };
            Queue<Persistent> queue = new Queue<Persistent>(seen);
            while (queue.Count > 0)
            {
                Persistent persistent = queue.Dequeue();
                if (!instances.ContainsKey(persistent.Class))
                    instances[persistent.Class] = persistent;
                // Members are gathered up the base class chain, taking owned object members only:
                // associated members and operation groups are left out.
                for (ObjectClass oc = persistent.Class; oc != null; oc = oc.BaseObjectClass)
                    foreach (Member member in oc.Members.Where(m => m.IsObjectMember && !m.IsAssociated && !(m is OperationGroup)))
                    {
                        object value = member.GetMemberValueFor(persistent);
                        IIxdevexList list = value as IIxdevexList;
                        IIxdevexList known;
                        // A collection replaces a known one only if the known one is empty, so
                        // once a non-empty collection is found it is kept.
                        if (list != null && (!collections.TryGetValue(member.MemberObjectClass, out known) || known.Count == 0))
                            collections[member.MemberObjectClass] = list;
                        // A single value is treated as a one-item list, and a null one is skipped
                        // by the check below.
                        foreach (Persistent item in list != null ? list.Cast<Persistent>() : new[] { value as Persistent })
                            if (item != null && seen.Add(item))
                                queue.Enqueue(item);
                    }
            }
        }

        // The bound controls within a container show the values of its data source's members.
        static void CheckShows(Control control, object source)
        {
            foreach (Control child in control.Controls)
            {
                IPControl bound = child as IPControl;
                string name = bound == null ? null : bound.DataPropertyName;
                // Controls that are unbound, bound through a "/" path, or have no name without
                // being a container, grid or tree are not checked; the search goes on into their
                // children.
                if (bound == null || name != null && name.Contains("/") || string.IsNullOrEmpty(name) && !(child is IPContainer || child is PGrid || child is PTreeView))
                {
                    CheckShows(child, source);
                    continue;
                }
                // A container bound to a master grid takes its values from the current row of the
                // main grid of its grandparent, not from the source.
                PContainer master = child is PContainer && ((PContainer)child).BoundToMasterGrid ? (PContainer)child.Parent.Parent : null;
                object from = master == null ? source : ((BindingSource)master.MainGrid().DataSource).Current;
                // An empty name means the control shows its source itself; otherwise the property
                // is read by reflection, and a null source gives null.
                object value = string.IsNullOrEmpty(name) ? from : from == null ? null : from.GetType().GetProperty(name).GetValue(from, null);
                string what = child.Name + " (" + name + ")";
                if (child is IPContainer)
                {
                    Assert.True(Same(((IPContainer)child).DataSource, value), what + " shows another object");
                    if (value != null)
                        CheckShows(child, value);
                }
                else if (child is PGrid)
                    Assert.True(Same(value, ((PGrid)child).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.DataBoundItem)),
                        what + " shows other rows");
                else if (child is PTreeView)
                    Assert.True(((PTreeNode)((PTreeView)child).Nodes[0]).BoundItem == value, what + " shows another object");
                else if (child is PAccessButton)
                    Assert.True(child.Enabled == (value != null), what + " is enabled " + child.Enabled);
                else
                {
                    Assert.True(child.DataBindings.Count > 0, what + " is not bound");
                    Binding binding = child.DataBindings[0];
                    object shown = child.GetType().GetProperty(binding.PropertyName).GetValue(child, null);
                    // A string shown is compared with the value formatted by the binding's format;
                    // an empty FormatString gives "{0:}", the plain ToString.
                    object expected = shown is string ? string.Format("{0:" + binding.FormatString + "}", value) : value;
                    Assert.True(Equals(expected, shown), what + " shows " + shown + " for " + value);
                }
            }
        }

        // The same object, or a collection with the same objects in the same order.
        static bool Same(object shown, object value)
        {
            // If both are enumerable, the items are compared in order, so two strings compare by
            // character; otherwise only the same reference passes.
            return shown is IEnumerable && value is IEnumerable
                ? ((IEnumerable)shown).Cast<object>().SequenceEqual(((IEnumerable)value).Cast<object>()) : shown == value;
        }

        static IEnumerable<Control> Descendants(Control control)
        {
            // Children are listed depth first, each before its own descendants.
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in Descendants(child))
                    yield return grandChild;
            }
        }
    }

    /// <summary>
    /// The desktop module's own rules on top of the standard presences of the Collection group,
    /// asked through the operations as the menus and toolbar ask them.
    /// </summary>
    [Collection("Started session")]
    public class CollectionPresenceTests
    {
        public CollectionPresenceTests(StartedSession started)
        {
            Session.SessionThreadContext = started.Context;
        }

        static OperationPresence Presence(string operation, Persistent target, IIxdevexList collection)
        {
            // The operation is asked for its presence with the session, target and collection, as
            // the menus and toolbar ask it.
            return Operation.FindOperation("Ixdevex.Persistent.Collection." + operation).Presence(Session.ActiveSession, target, collection);
        }

        [Fact]
        public void SystemMaintainedObjectsAreNeitherCreatedNorDeleted()
        {
            Session session = Session.ActiveSession;
            IIxdevexList members = Server.ItsObjectClass.Members;
            // This needs the Server class to have at least one member, and the starter domain to
            // have at least one principal.
            Persistent member = (Persistent)members[0];
            IIxdevexList principals = The.Domain.Principals;
            Persistent principal = (Persistent)principals[0];

            Assert.True(StandardOperations.NewPresence(session, null, members).IsEnabled);
            Assert.True(StandardOperations.DeletePresence(session, member, members).IsEnabled);
            // The standard presences allow New and Delete on a class's members, but the desktop
            // module's operations hide them; principals stay enabled.
            Assert.False(Presence("New", null, members).IsVisible);
            Assert.False(Presence("Delete", member, members).IsVisible);
            Assert.True(Presence("New", null, principals).IsEnabled);
            Assert.True(Presence("Delete", principal, principals).IsEnabled);
        }

        [Fact]
        public void RunningServerIsNotDeletedAndNoDatabaseIsInserted()
        {
            // the status the service inspector reads from the host's service manager, which none answers here
            Server server = new Server { HostName = "running host" };
            System.Reflection.FieldInfo status = typeof(Server).GetField("serviceControllerStatus", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Database root = The.Domain.HoldingDatabase;
            // The domain's databases as an ordered collection, on which the standard Insert is
            // enabled.
            IIxdevexList ordered = Database.Collection(The.Domain, new FlagSet(FlagSet.Ordered), The.Domain.Databases.Slot, false);

            // Before any status is set, the field holds its default, the state where nothing was
            // read.
            OperationPresence unknown = Presence("Delete", server, The.Domain.Servers);
            status.SetValue(server, Enum.ToObject(status.FieldType, 1));   // Stopped
            OperationPresence stopped = Presence("Delete", server, The.Domain.Servers);
            status.SetValue(server, Enum.ToObject(status.FieldType, 4));   // Running
            OperationPresence running = Presence("Delete", server, The.Domain.Servers);

            // Delete stays enabled with the status unknown or stopped and is disabled only while
            // running, with the tooltip saying why.
            Assert.True(unknown.IsEnabled && stopped.IsEnabled);
            Assert.False(running.IsEnabled);
            Assert.Equal("Disabled - you cannot delete a server unless it is stopped or unavailable", running.Tooltip);
            Assert.True(StandardOperations.InsertPresence(Session.ActiveSession, root, ordered).IsEnabled);
            // The standard presence enables Insert, but the module's operation hides it.
            Assert.False(Presence("Insert", root, ordered).IsVisible);
        }
    }
}
