using System;
using System.Collections.Generic;
using Ixdevex.UI;

namespace Ixdevex
{
    public partial class Workspace
    {
        #region Internal

        // The size of a workspace made at run time, as of one declared without a size.
        private const int defaultWidth__ = 800;
        private const int defaultHeight__ = 600;

        // Adds the visible items of a pane and its child panes to the list.
        private static void AddVisibles(Pane pane, List<IClassified> visibles)
        {
            visibles.AddRange(pane.Visibles);
            foreach (Pane child in pane.Panes)
                AddVisibles(child, visibles);
        }

        /// <summary>
        /// Writes the number of items shown in this workspace's panes, then each item: a collection
        /// as its parent's reference, slot and version, an object as its reference and version.
        /// </summary>
        internal void AddVisiblesTo(Message message)
        {
            List<IClassified> visibles = new List<IClassified>();
            AddVisibles(RootPane, visibles);
            visibles.RemoveAll(v => !(v is Persistent) && (!(v is IIxdevexList) || v.Parent == null));

            message.Append(visibles.Count);
            foreach (IClassified visible in visibles)
            {
                IIxdevexList list = visible as IIxdevexList;
                message.Append(list != null);
                if (list != null)
                {
                    message.Append((IReference)list.Parent);
                    message.Append(list.Slot);
                    message.Append(list.Parent.VersionNumber);
                }
                else
                {
                    message.Append((IReference)visible);
                    message.Append(((Persistent)visible).VersionNumber);
                }
            }
        }

        /// <summary>
        /// Saves the layout of the main window as a workspace of the user for the running package,
        /// replacing the user's workspace of the same name.
        /// </summary>
        internal static ExecutionResult SaveWorkspace(Execution execution)
        {
            UserInterface ui = execution.UI;
            IPWindow window = ui.MainWindow;
            if (window == null)
                return ExecutionResult.NoActionResult;
            Session session = execution.Session;
            Principal principal = session.ParentPrincipal;

            Workspace toSave = window.Workspace.DeepClone();
            toSave.Package = session.RunningPackage;
            Layout dialogue = ItsObjectClass.Layouts[Layout.NameKey, "WorkspaceSaveDialogue"];
            if (ui.ShowModalOkCancel(toSave, dialogue, "Save Workspace").IsNotPositive)
                return ExecutionResult.NoActionResult;

            List<Workspace> replaced = new List<Workspace>();
            foreach (Workspace w in principal.Workspaces)
                if (w.Package == toSave.Package)
                {
                    if (w.Name == toSave.Name)
                        replaced.Add(w);
                    else if (toSave.StartupWorkspace && w.StartupWorkspace)
                        w.StartupWorkspace = false;
                }
            foreach (Workspace w in replaced)
                principal.Workspaces.Remove(w);
            principal.Workspaces.Add(toSave);

            return ExecutionResult.CommitResult;
        }

        /// <summary>
        /// Shows in the main window a workspace chosen among the user's and the running package's.
        /// </summary>
        internal static ExecutionResult RestoreWorkspace(Execution execution)
        {
            UserInterface ui = execution.UI;
            IPWindow window = ui.MainWindow;
            if (window == null)
                return ExecutionResult.NoActionResult;
            Session session = execution.Session;
            Package package = session.RunningPackage;

            List<Workspace> choices = new List<Workspace>();
            foreach (Workspace w in session.ParentPrincipal.Workspaces)
                if (w.Package == package)
                    choices.Add(w);
            foreach (Workspace w in package.Workspaces)
                choices.Add(w);
            if (choices.Count == 0)
                return new ExecutionResult(ResultAction.Warning, "There is no saved workspace to restore");

            Workspace chosen = (Workspace)ui.ChooseOne("Select the workspace that you want to restore.", choices);
            if (chosen != null)
                window.Workspace = chosen;
            return ExecutionResult.NoActionResult;
        }

        #endregion

        #region Public

        public Workspace(string name) : this()
        {
            this.name = name;
            defaultWidth = defaultWidth__;
            defaultHeight = defaultHeight__;
            RootPane.Name = name;
        }

        /// <summary>
        /// The size of the window's client area for this workspace.
        /// </summary>
        public PSize DefaultSize
        {
            get { return new PSize(DefaultWidth, DefaultHeight); }
            set
            {
                DefaultWidth = value.Width;
                DefaultHeight = value.Height;
            }
        }

        /// <summary>
        /// A copy of this workspace and its panes that is not persisted, for a window to change.
        /// It belongs to the same package as this one.
        /// </summary>
        public Workspace DeepClone()
        {
            Workspace clone = new Workspace(false, false);
            clone.name = name;
            clone.defaultWidth = defaultWidth;
            clone.defaultHeight = defaultHeight;
            clone.layoutStyle = layoutStyle;
            clone.startupWorkspace = startupWorkspace;
            clone.package = package ?? (Parent as Package);
            clone.RootPane = RootPane.DeepClone();
            return clone;
        }

        #endregion

        #region IMetaReferable Implementation

        public void BuildNames(List<string> names)
        {
            // only the workspaces of a package are meta-referable
            ((IMetaReferable)Parent).BuildNames(names);
            names.Add("W" + name);
        }

        public IMetaReferable DeReferenceSection(string nameSection)
        {
            // a workspace has no meta-referable parts
            throw new IxdevexDeReferenceException(null, "index from Workspace", nameSection);
        }

        #endregion
    }
}
