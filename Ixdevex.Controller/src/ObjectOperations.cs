/*
 * Provides object-level commands and the generation of default layouts for the classes of a
 * package. ExecuteRefresh and ExecuteShow pass their arguments unchanged to StandardOperations.
 * GenerateDefaultLayouts.Execute asks the user to confirm, then runs ExecuteCore and turns its
 * result into a Commit or a Rollback. ExecuteCore first classifies the package's object classes by
 * how members refer to them, then adds form, grid, lookup, control and tree layouts through
 * GenerateLayout, and finally repairs placements whose sub-layout check fails. ExecuteCore reports
 * progress through SetStatus, and that status text also goes into its error message.
 */
using System;
using System.Collections.Generic;

namespace Ixdevex.Controller
{
    /// <summary>
    /// Defines external functions relevant to objects (Persistents).
    /// </summary>
    public static class ObjectOperations
    {
        #region Refresh

        /// <summary>
        /// This function is allocated to the Refresh toolbar key and to Object->Refresh.
        /// </summary>
        /// <param name="execution">The object that has been clicked upon</param>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteRefresh(Execution execution)
        {
            return StandardOperations.ExecuteRefresh(execution);
        }

        #endregion // Refresh

        #region Show

        /// <summary>
        /// This is the same pass-through as ExecuteRefresh, with the layout and pane name handed on
        /// to StandardOperations.ExecuteShow.
        /// </summary>
        public static ExecutionResult ExecuteShow(Execution execution, Layout layout, string paneName)
        {
            return StandardOperations.ExecuteShow(execution, layout, paneName);
        }
        #endregion // Show
    }
    #region Class "GenerateDefaultLayouts"
    /// <summary>
    /// Execute is the entry point that asks the user first. ProcessDefinitions also calls
    /// ExecuteCore directly, with no confirmation, when default layouts are selected there.
    /// </summary>
    internal class GenerateDefaultLayouts
    {
        #region Function "Execute"
        internal static ExecutionResult Execute(Execution execution)
        {
            
            // The target must be a Package. Any other target throws here, outside a try block.
            Package package = (Package)execution.Target;
            UserInterface ui = execution.UI;
            
            // If the user declines, the method returns before anything in the package is touched.
            if (!ui.UserConfirms("Do you want to generate default layouts for all object classes in package {0}?", package.Name)) return ExecutionResult.NoActionResult;
            
            string errmsg = ExecuteCore(ui, package);
            
            // A non-null string means ExecuteCore caught an exception, so the result is a Rollback
            // carrying that text.
            if (errmsg != null) return new ExecutionResult(ResultAction.Rollback, errmsg);
            
            string msg = string.Format("Generation of default layouts for package {0} complete.", package.Name);
            
            return new ExecutionResult(ResultAction.Commit, msg, "Complete.", 100);
        }
        #endregion // Function "Execute"
        
        #region Function "ExecuteCore"
        /// <summary>
        /// Returns null on success, or an error text on failure. Every step sets the status before
        /// it does its work, so the text names the step that threw.
        /// </summary>
        internal static string ExecuteCore(UserInterface ui, Package target)
        {
            List<ObjectClass> treeClasses = new List<ObjectClass>();
            IndexedList<ObjectClass> nominativeParents = ObjectClass.Collection();
            IndexedList<ObjectClass> nominatives = ObjectClass.Collection();

            try
            {
                ui.SetStatus("Checking class usage", 0);
                // Determine which classes are needed as nominatives and which for master-detail links
                foreach (PersistentClass pc in target.PersistentClasses)
                {
                    // Root class is excluded
                    ObjectClass oc = pc as ObjectClass;
                    // A null oc means a non-object class, such as a data class. The root class is
                    // skipped as well.
                    if (oc != null && !oc.IsRootClass)
                    {
                        foreach (Member member in oc.Members)
                        {
                            ObjectClass mc = member.MemberClass as ObjectClass;
                            // Only One and Many quantities affect the classification; members with
                            // any other quantity are ignored.
                            switch (member.ActualQuantity)
                            {
                                case ItemQuantity.One:
                                    // A single-valued member whose class is not an ObjectClass is
                                    // skipped.
                                    if (mc != null) nominativeParents.AddIfAbsent(mc);
                                    break;
                                case ItemQuantity.Many:
                                    nominatives.AddIfAbsent(mc);
                                    // Classes derived from a many-side class are added too, so
                                    // each of them can get its own lookup layout.
                                    foreach (ObjectClass med in mc.AllDerivedClasses())
                                        nominatives.AddIfAbsent(med);
                                    break;
                            }
                        }
                        // Singleton classes are kept in package order, and the first one later
                        // becomes the control class.
                        if (oc.ClassFlagSet.AllSet(FlagSet.Singleton)) treeClasses.Add(oc);
                    }
                }
                // Generate layout and placements
                float incr = 90f / (target.PersistentClasses.Count * 2 + nominativeParents.Count + nominatives.Count + treeClasses.Count + 1);
                // The 90 percent range is split into one step for each class in each of the two
                // full passes, for each entry in both lists, for each tree class, and one more for
                // the control layout. For example, 10 classes, 3 parents, 4 nominatives and 1 tree
                // class give 90/29 ≈ 3.10 per step.
                float pct = 5f;
                foreach (PersistentClass pc in target.PersistentClasses)
                {
                    // pct advances even for classes that are skipped, so progress stays in step
                    // with the divisor.
                    pct += incr;
                    ObjectClass oc = pc as ObjectClass;
                    bool isnominative = nominatives.Contains(oc);
                    bool isnominativeParent = nominativeParents.Contains(oc);
                    // A form is skipped only for a class that appears solely as a single-valued
                    // target and has fewer than 4 members. Such a class still gets a grid layout
                    // below. For example, a class with 2 members used only through One members
                    // gets no form.
                    if (oc != null && !oc.IsRootClass && (oc.MemberCount() >= 4 || isnominative || !(isnominative || isnominativeParent)))
                    {
                        ui.SetStatus("Generating default form layout for " + oc.Name, pct);
                        GenerateLayout(oc, LayoutType.Form);
                    }
                }
                foreach (ObjectClass oc in nominativeParents)
                {
                    pct += incr;
                    ui.SetStatus("Generating default grid layout for " + oc.Name, pct);
                    GenerateLayout(oc, LayoutType.Grid);
                }
                foreach (ObjectClass oc in nominatives)
                {
                    pct += incr;
                    // Only classes with a positive DiscrimCount get a lookup layout, but pct
                    // advances for every nominative.
                    if (oc.DiscrimCount > 0)
                    {
                        ui.SetStatus("Generating lookup form layout for " + oc.Name, pct);
                        GenerateLayout(oc, LayoutType.Lookup);
                    }
                }
                foreach (PersistentClass pc in target.PersistentClasses)
                {
                    pct += incr;
                    ObjectClass oc = pc as ObjectClass;
                    if (oc != null && !oc.IsRootClass)
                    {
                        ui.SetStatus("Setting sub-layouts in layouts for " + oc.Name, pct);
                        foreach (Layout l in oc.Layouts)
                        {
                            foreach (Placement p in l.Placements)
                            {
                                // Format names outside the two groups leave fmt null, so those
                                // placements end up with no format.
                                if (!p.CheckSubLayout())
                                {
                                    string nm = p.Format.Name;
                                    Format fmt = null;
                                    if (nm.StartsWith("Nominative") || nm == "Sub form" || nm == "Form access button")
                                        fmt = The.Domain.Formats["Nominative"];
                                    else if (nm == "Detail form column" || nm == "Form access column")
                                        fmt = The.Domain.Formats["Nominative column"];
                                    p.Format = fmt;
                                }
                            }
                        }
                    }
                }
                ObjectClass controlClass = null;
                // The control layout goes to the first singleton class. Failing that, it goes to
                // the domain's own class, but only when this package is that class's parent
                // package. Otherwise no control layout is made.
                if (treeClasses.Count > 0)
                    controlClass = treeClasses[0];
                else if (target == Domain.ItsObjectClass.ParentPackage) 
                    controlClass = Domain.ItsObjectClass;
                if (controlClass != null)
                {
                    pct += incr;
                    ui.SetStatus("Generating control layout for " + controlClass.Name, pct);
                    GenerateLayout(controlClass, LayoutType.Control);
                }
                foreach (ObjectClass oc in treeClasses)
                {
                    pct += incr;
                    ui.SetStatus("Generating tree layout for " + oc.Name, pct);
                    GenerateLayout(oc, LayoutType.Tree);
                }
                return null;
            }
            catch (Exception e)
            {
                // GetStatus returns the text of the step that was running when the exception
                // occurred.
                return string.Format("Problem occurred performing following task:\n{0}\n\n{1}", ui.GetStatus(), e.Message);
            }
        }
        #endregion // Function "ExecuteCore"

        #region Function "GenerateLayout"
        /// <summary>
        /// Builds the layout name from the title-cased friendly name plus the type's suffix, and
        /// looks it up by its PascalCase form. A new Layout is added only when that lookup returns
        /// null, so running the generation again does not duplicate layouts.
        /// </summary>
        private static void GenerateLayout(ObjectClass oc, LayoutType layoutType)
        {
            string layoutName = Utl.TitleCase(oc.FriendlyName) + layoutType.StandardSuffix();
            string actionName = Utl.PascalCase(layoutName);
            Layout l = oc.Layouts[1, actionName];
            if (l == null)
            {
                l = new Layout(layoutName, layoutType, true);
                oc.Layouts.Add(l);
            }
        }
        #endregion // Function "GenerateLayout"
    }
    #endregion // Class "GenerateDefaultLayouts"
}
