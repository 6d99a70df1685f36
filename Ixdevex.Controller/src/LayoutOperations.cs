namespace Ixdevex.Controller
{
    /// <summary>
    /// Defines external functions relevant to Layouts.
    /// </summary>
    public static class LayoutOperations
    {
        #region GenerateClass

        /// <summary>
        /// This function is allocated to create and edit the associated presentation class.
        /// </summary>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteGenerateClass(Execution execution)
        {
            if (!ExecutionContext.IsAddIn)
                return new ExecutionResult(ResultAction.Warning, "Operation not allowed outside Ixdevex Add-In");
            Layout l = (Layout)execution.Target;
            UserInterface ui = execution.UI;
            Package package = l.ParentObjectClass.ParentPackage;
            if (!package.SolutionIsLoaded || package.Model.GetProject() == null)
            {
                ui.Warn("The project for the package '{0}' is not open.", package.Name);
                return ExecutionResult.NoActionResult;
            }
            if (ui.UserConfirms("Do you want to generate the class for the {0} layout {1}?", l.LayoutType, l.Name))
            {
                FormBuilder.GenerateCode(package.TargetLanguage, l, ModuleType.DesktopUi);
                ui.Inform("The class for layout {0} has been generated", l.Name);
                return ExecutionResult.CommitResult;
            }
            return ExecutionResult.NoActionResult;
        }

        #endregion // GenerateClass

        #region UpdatePlacements

        /// <summary>
        /// This function is allocated to generate or update the placements of a layout.
        /// </summary>
        /// <returns>Whether the operation is complete</returns>
        public static ExecutionResult ExecuteUpdatePlacements(Execution execution)
        {
            if (!ExecutionContext.IsAddIn)
                return new ExecutionResult(ResultAction.Warning, "Operation not allowed outside Ixdevex Add-In");
            Layout l = (Layout)execution.Target;
            UserInterface ui = execution.UI;
            ExecuteUpdatePlacementsCore(l);
            return new ExecutionResult(ResultAction.Commit, string.Format("Placements for layout {0} have been generated or updated", l.FriendlyName));
        }

        internal static void ExecuteUpdatePlacementsCore(Layout layout)
        {
            switch (layout.LayoutType)
            {
                case LayoutType.Control:
                    Package package = layout.ParentObjectClass.ParentPackage;
                    layout.GenerateControlPlacements(package);
                    break;
                case LayoutType.Form:    // All of these
                case LayoutType.Grid:    // are the default
                case LayoutType.Lookup:  // type of placements
                    layout.GeneratePlacements(); // In the Layout class
                    break;
                case LayoutType.Tree:    // Trees have empty
                    layout.Placements.RemoveAll(); // placements
                    break;
            }
        }
        #endregion // UpdatePlacements

    }
}
