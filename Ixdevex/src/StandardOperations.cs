/*
 * Defines the standard operations offered on objects, collections and the main window. Each
 * operation is a pair of static methods. The Presence method takes a session, the selected object
 * and the selected collection, and returns Enabled or Disabled with tooltip text, or Invisible.
 * The Execute method takes an Execution that bundles the session, UI, target and target
 * collection, and returns an ExecutionResult. Several Execute methods dereference the target or
 * collection without null checks, so only their Presence partners screen out missing selections.
 * New and Insert share the creation logic in NewOrInsert, and Add and Insert share the selection
 * logic in SelectToAdd.
 */
using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public class StandardOperations
    {
        public static ExecutionResult ExecuteSave
               (Execution execution)
        {
            return ExecutionResult.NoActionResult;
        }

        /// <summary>
        /// Enabled only when the session's transaction lists hold at least one entry in total. For
        /// example, a count of 0 gives the disabled reason and a count of 2 enables Save.
        /// </summary>
        public static OperationPresence SavePresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return session.TransactionListCountTotal() > 0
                 ? OperationPresence.Enabled("Save modified objects")
                 : OperationPresence.Disabled("Disabled as there are no modified objects");
        }

        public static ExecutionResult ExecuteRevert
               (Execution execution)
        {
            return ExecutionResult.NoActionResult;
        }

        /// <summary>
        /// Uses the same transaction-count test as SavePresence, so Save and Revert are always
        /// enabled or disabled together.
        /// </summary>
        public static OperationPresence RevertPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return session.TransactionListCountTotal() > 0
                 ? OperationPresence.Enabled("Undo modifications to objects")
                 : OperationPresence.Disabled("Disabled as there are no modified objects");
        }

        /// <summary>
        /// The session is ended before CommitResult is returned, so whatever handles the result
        /// runs after EndSession.
        /// </summary>
        public static ExecutionResult ExecuteExit
               (Execution execution)
        {
            execution.Session.EndSession();
            return ExecutionResult.CommitResult;
        }

        public static OperationPresence ExitPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return OperationPresence.Enabled("Exit this application");
        }

        /// <summary>
        /// The login has three outcomes. If authentication fails, a CommitWarning carries the
        /// credentials' detail text. If the principal is authenticated but not authorised, a
        /// CommitWarning names the principal, package and environment. If both succeed, the result
        /// is CommitResult.
        /// </summary>
        public static ExecutionResult ExecuteLogin
               (Execution execution, Credentials credentials)
        {
            Session session = execution.Session;
            // A null principal is the only signal of failed authentication here. No exception is
            // caught, so any exception thrown by Authenticate propagates to the caller.
            Principal authenticatedPrincipal = Principal.Authenticate(credentials);
            if (authenticatedPrincipal == null)
            {
                return new ExecutionResult(ResultAction.CommitWarning,
                         "Authentication failed for credentials '" + credentials.DetailText + "'");
            }

            // The session is moved to the authenticated principal before authorisation is checked.
            // Nothing in this method reverses the move when Authorise then fails.
            session.Move("Sessions", authenticatedPrincipal, "Sessions");

            // Authenticated is set before Authorise is called, while Authorised is set true only
            // after Authorise succeeds. A failed authorisation therefore leaves the session
            // authenticated but not marked authorised.
            session.Authenticated = true;
            if (!session.Authorise())
            {
                string msg = string.Format("'{0}' is not authorised to run package '{1}' in environment '{2}'",
                         authenticatedPrincipal.NominativeText, session.RunningPackage, session.CurrentEnvironment);
                return new ExecutionResult(ResultAction.CommitWarning, msg);
            }

            session.Authorised = true;
            return ExecutionResult.CommitResult;
        }

        /// <summary>
        /// Login is enabled only while the session's parent principal is still the
        /// UnauthenticatedPrincipal. Once ExecuteLogin has moved the session to a real principal,
        /// Login becomes disabled.
        /// </summary>
        public static OperationPresence LoginPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return session.ParentPrincipal == Principal.UnauthenticatedPrincipal
                 ? OperationPresence.Enabled("Login to this application")
                 : OperationPresence.Disabled("Disabled as you are already logged in");
        }

        public static ExecutionResult ExecuteRefresh
               (Execution execution)
        {
            Persistent data = execution.Target;
            // Refresh is skipped when the target object is itself a ViewClass. The method returns
            // NoActionResult whether or not a refresh took place.
            if (data as ViewClass == null)
            {
                data.Refresh();
            }
            return ExecutionResult.NoActionResult;
        }

        public static OperationPresence RefreshPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            // The checks run in order and the first match wins. A Choice target hides the
            // operation, no target disables it, and a target whose class is a ViewClass disables
            // it. Any other target enables Refresh.
            if (target as Choice != null)
                return OperationPresence.Invisible;

            string disabledReason = null;
            if (target == null)
                disabledReason = "Disabled as no object is selected";
            else if (target.Class as ViewClass != null)
                disabledReason = "Disabled - you cannot refresh an instance of a view class";

            return disabledReason == null
                 ? OperationPresence.Enabled("Refresh this object from persistent storage")
                 : OperationPresence.Disabled(disabledReason);
        }

        public static ExecutionResult ExecuteShow
               (Execution execution, params object[] parameters)
        {
            UserInterface ui = execution.UI;
            IClassified classified = execution.Target;
            // When no single object is selected, the whole target collection is shown instead.
            // IClassified covers both cases.
            if (classified == null)
            {
                classified = execution.TargetCollection;
            }
            Layout layout = null;
            string layoutName = null;
            // Both parameters are optional and positional: an optional Layout first, then an
            // optional layout name. A value of the wrong type is ignored rather than rejected. For
            // example, the parameters (null, "Summary") give layout null and layoutName "Summary",
            // while the parameters ("Summary") give both null, because a string in position 0 is
            // not a Layout.
            if (parameters.Length > 0 && parameters[0] is Layout)
                layout = (Layout)parameters[0];
            if (parameters.Length > 1 && parameters[1] is string)
                layoutName = (string)parameters[1];

            ui.Show(classified, layout, layoutName);
            return ExecutionResult.NoActionResult;
        }


        public static OperationPresence ShowPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            // Show is disabled only when neither an object nor a collection is selected; either
            // one alone is enough to enable it.
            return target == null && collection==null
                 ? OperationPresence.Disabled("Disabled as no object or collection is selected")
                 : OperationPresence.Enabled("Show this object or collection");
        }

        public static ExecutionResult ExecuteDelete
               (Execution execution)
        {
            Persistent target = execution.Target;
            IIxdevexList collection = execution.TargetCollection;
            // Delete works only on non-associated collections; associated collections use Remove,
            // which applies the opposite flag test.
            if (collection.Flags.AllSet(FlagSet.Associated))
                throw new InvalidOperationException("Cannot perform Delete on an associated collection.");
            UserInterface ui = execution.UI;
            // The associator count is consulted only for classes flagged LogAssociations. Any
            // positive count blocks the delete with a Warning and skips the confirmation. For
            // example, 3 associators give "Cannot delete <class> '<target>' as 3 objects have
            // associations to it."
            if (target.ClassFlags.AllSet(FlagSet.LogAssociations))
            {
                int c = target.AssociatorCount();
                if (c > 0)
                {
                    string msg = string.Format("Cannot delete {0} '{1}' as {2} objects have associations to it.",
                             target.Class, target, c);
                    return new ExecutionResult(ResultAction.Warning, msg);
                }
            }
            // The object is removed from the collection only on confirmation. Declining returns
            // NoActionResult and leaves the collection untouched.
            if (ui.UserConfirms("Do you confirm that you want to delete the {0} '{1}'?", target.Class, target))
            {
                collection.Remove(target);
                return ExecutionResult.CommitResult;
            }
            else
                return ExecutionResult.NoActionResult;
        }


        public static OperationPresence DeletePresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            // Delete is invisible for a missing collection, an associated collection, a collection
            // with no parent, or a collection of view-class objects. Otherwise it is visible and
            // only disabled when no object is selected. The tooltip uses the collection class's
            // FriendlyName.
            if (collection == null
             || collection.Flags.AllSet(FlagSet.Associated)
             || collection.Parent == null
             || collection.Class as ViewClass != null)
                return OperationPresence.Invisible;

            string enabledText = string.Format("Delete this {0} permanently from the collection",
                     collection.Class.FriendlyName);
            return target == null
                 ? OperationPresence.Disabled("Disabled as no object is selected")
                 : OperationPresence.Enabled(enabledText);
        }

        public static ExecutionResult ExecuteRemove
               (Execution execution)
        {
            Persistent target = execution.Target;
            IIxdevexList collection = execution.TargetCollection;
            // Remove applies the reverse test of ExecuteDelete: it accepts only Associated
            // collections, and it removes without asking the user to confirm.
            if (collection.Flags.AllClear(FlagSet.Associated))
                throw new InvalidOperationException("Cannot perform Remove on a non-associated collection.");
            collection.Remove(target);
            return ExecutionResult.CommitResult;
        }


        public static OperationPresence RemovePresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            // Remove is invisible unless the collection exists, is Associated and has a parent.
            // Once visible, it is disabled only when no object is selected.
            if (collection == null || collection.Flags.AllClear(FlagSet.Associated) || collection.Parent == null)
                return OperationPresence.Invisible;

            string enabledText = string.Format("Remove this {0} from the collection",
                     collection.Class.FriendlyName);
            return target == null
                 ? OperationPresence.Disabled("Disabled as no object is selected")
                 : OperationPresence.Enabled(enabledText);
        }


        public static ExecutionResult ExecuteRefreshAll
               (Execution execution)
        {
            // The whole target collection is refreshed, not the selected object.
            // RefreshAllPresence screens out null, parentless, view-class, volatile and
            // unpersisted collections.
            execution.TargetCollection.Refresh();
            return ExecutionResult.NoActionResult;
        }


        public static OperationPresence RefreshAllPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            if (target as Choice != null)
                return OperationPresence.Invisible;

            // The first matching condition supplies the disabled reason. For example, a collection
            // that has no parent and holds view-class objects reports the no-parent message,
            // because that check comes first.
            string disabledReason = null;
            if (collection == null)
                disabledReason = "Disabled as no collection is selected";
            else if (collection.Parent == null)
                disabledReason = "Disabled - you cannot refresh a collection with no parent object";
            else if (collection.Class as ViewClass != null)
                disabledReason = "Disabled - you cannot refresh a collection of view class objects";
            else if (collection.Class.ClassFlagSet.AllSet(FlagSet.Volatile))
                disabledReason = "Disabled - you cannot refresh a collection of volatile objects";
            else if (collection.Parent.IsProvisional)
                disabledReason = "Disabled - you cannot refresh a collection which has not yet been persisted";

            return disabledReason == null
                 ? OperationPresence.Enabled("Refresh this collection from persistent storage")
                 : OperationPresence.Disabled(disabledReason);
        }


        public static ExecutionResult ExecuteNew
               (Execution execution)
        {
            // An index of -1 tells NewOrInsert to append the new object with Add rather than
            // Insert at a position.
            return NewOrInsert(execution, -1);
        }


        public static OperationPresence NewPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            // New is hidden for associated collections, collections without a parent, collections
            // of Choice objects and view-class collections. When visible, it is always enabled,
            // because it needs no selected object.
            if (collection == null
             || collection.Flags.AllSet(FlagSet.Associated)
             || collection.Parent == null
             || collection.Class == Choice.ItsObjectClass
             || collection.Class as ViewClass != null)
                return OperationPresence.Invisible;

            string enabledText = string.Format("Create a new {0} in this collection", collection.Class.FriendlyName);
            return OperationPresence.Enabled(enabledText);
        }


        public static ExecutionResult ExecuteAdd
               (Execution execution)
        {
            IIxdevexList collection = execution.TargetCollection;
            List<Persistent> selected;
            // SelectToAdd only chooses the objects; adding them to the collection happens here.
            // Its result is returned even if every chosen item was already present and nothing was
            // added.
            ExecutionResult result = SelectToAdd(execution, out selected);
            if (selected != null)
            {
                foreach (Persistent item in selected)
                {
                    // Items already in the collection are skipped, so repeating an Add never
                    // creates duplicates.
                    if (!collection.Contains(item))
                        collection.Add(item);
                }
            }
            return result;
        }


        public static OperationPresence AddPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            // Add is the associated-collection counterpart of New. It is invisible unless the
            // collection is Associated, has a parent and is not a collection of Choice objects,
            // and when visible it is always enabled.
            if (collection == null
             || collection.Flags.AllClear(FlagSet.Associated)
             || collection.Parent == null
             || collection.Class == Choice.ItsObjectClass)
                return OperationPresence.Invisible;

            string enabledText = string.Format("Select a new {0} to add to this collection",
                     collection.Class.FriendlyName);
            return OperationPresence.Enabled(enabledText);
        }


        public static ExecutionResult ExecuteInsert
               (Execution execution)
        {
            Persistent target = execution.Target;
            IIxdevexList collection = execution.TargetCollection;
            // The insert position is the selected object's current index. A missing target,
            // collection or parent, or a target not found in the collection, produces a Warning
            // instead of an exception.
            bool ready = target != null && collection != null && collection.Parent != null;
            int index = ready ? collection.IndexOf(target) : -1;
            if (!ready || index < 0)
            {
                return new ExecutionResult(ResultAction.Warning, "Can't find location to insert object");
            }

            // An associated collection inserts chosen existing objects, while a non-associated one
            // creates a new object at the index through NewOrInsert.
            bool associated = collection.Flags.AllSet(FlagSet.Associated);
            if (associated)
            {
                List<Persistent> selected;
                ExecutionResult result = SelectToAdd(execution, out selected);
                if (selected != null)
                {
                    foreach (Persistent item in selected)
                    {
                        if (!collection.Contains(item))
                            collection.Insert(index++, item);
                    }
                }
                return result;
            }
            else
            {
                return NewOrInsert(execution, index);
            }
        }


        public static OperationPresence InsertPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            // Insert is shown only for ordered collections that have a parent and do not hold
            // Choice objects. Unlike New and Add, it appears for both associated and
            // non-associated collections.
            if (collection == null
             || collection.Parent == null
             || collection.Class == Choice.ItsObjectClass
             || collection.Flags.AnyClear(FlagSet.Ordered))
                return OperationPresence.Invisible;

            // The tooltip's verb follows the branch ExecuteInsert will take: "Select" for
            // associated collections and "Create" for others.
            bool associated = collection.Flags.AllSet(FlagSet.Associated);
            string enabledText = string.Format
                   ("{0} a new {1} to insert here in this collection",
                     associated ? "Select" : "Create", collection.Class.FriendlyName);
            return target == null
                 ? OperationPresence.Disabled("Disabled as no object is selected")
                 : OperationPresence.Enabled(enabledText);
        }

        /// <summary>
        /// Creates an instance of the collection's class, or of a class the user chooses, and
        /// places it in the collection. An index below 0 appends the object and any other index
        /// inserts it there. The result carries the new object alongside the Commit action.
        /// </summary>
        private static ExecutionResult NewOrInsert(Execution execution, int index)
        {
            Persistent target = execution.Target;
            IIxdevexList collection = execution.TargetCollection;
            UserInterface ui = execution.UI;

            ObjectClass targetClass = collection.Class;
            // Diverse collections can hold subclasses. The user picks among every derived class
            // plus the base class, and cancelling the choice ends the operation with
            // NoActionResult before any object is created.
            if (collection.Flags.AllSet(FlagSet.Diverse))
            {
                IndexedList<ObjectClass> choices = targetClass.AllDerivedClasses();
                choices.Add(targetClass); // target class is itself a possibility
                string message = string.Format("Please choose the type of {0} that you want to create.",
                         targetClass.FriendlyName);
                targetClass = (ObjectClass)ui.ChooseOne(message, choices);
                if (targetClass == null)
                    return ExecutionResult.NoActionResult;
            }

            Persistent newObject = targetClass.CreateInstance();
            // The new object is shown in a modal form only when its class supplies a LayoutForNew.
            // Without one, the object is added straight away with default values.
            Layout formLayout = targetClass.LayoutForNew();
            if (formLayout != null)
            {
                ContainerProperties props = new ContainerProperties("New " + targetClass.FriendlyName);
                ModalResult modelResult = ui.ShowModalOkCancel(newObject, formLayout, props);
                // On cancel, the freshly created object is taken out of the ProvisionalPool if it
                // is there, and it is never added to the collection.
                if (modelResult.IsNotPositive)
                {
                    ProvisionalPool.RemoveIfPresent(newObject);
                    return ExecutionResult.NoActionResult;
                }
            }

            if (index < 0)
                collection.Add(newObject);
            else
                collection.Insert(index, newObject);

            return new ExecutionResult(ResultAction.Commit, null, newObject);
        }


        /// <summary>
        /// Lets the user pick existing objects for the target collection and returns them through
        /// selected. The out list is null when nothing was chosen, and the result is then
        /// NoActionResult; otherwise the result is CommitResult. The source of candidates depends
        /// on the collection's role property: a browse from a locator object, a modal lookup form,
        /// or a choice list from a lookup collection.
        /// </summary>
        public static ExecutionResult SelectToAdd(Execution execution, out List<Persistent> selected)
        {
            selected = null;
            Persistent owner = execution.CollectionParent;
            IIxdevexList collection = execution.TargetCollection;
            UserInterface ui = execution.UI;

            // The role is found on the owner's class by the collection's slot. If no member is
            // found, the user gets a Warning and nothing is selected.
            Property collectionRole = (Property)owner.Class.FindMember(collection.Slot);
            if (collectionRole == null)
                return new ExecutionResult(ResultAction.Warning, "Addition to this collection is not possible");

            // where to locate any additional member object? - at owner or along specified path
            string memberPath = collectionRole.FromClauseAccessString;
            // A non-empty from-clause path is traversed from the owner to find where candidate
            // objects live; an empty path leaves the locator null.
            IClassified locator = string.IsNullOrEmpty(memberPath) ? null : (IClassified)owner.Traverse(memberPath);
            // The browse dialog is used when no locator was found or when the role is marked
            // Within. Otherwise the locator is treated as a lookup collection.
            if (locator == null || collectionRole.Within)
            {
                // either 'within' or member is on persistable object at owner
                if (locator == null)
                {
                    // if not specified we will use the singleton of the target object otherwise fall back to packages
                    IndexedList<ObjectClass> singletons = execution.Session.RunningPackage.FindSingletons();
                    // With no locator, the running package's singletons serve as the starting
                    // point. Exactly one singleton is passed on its own; any other count passes
                    // the whole list.
                    locator = (singletons.Count == 1) ? (IClassified)singletons[0] : singletons;
                }

                string message = string.Format("Select {0} to add to {1}",
                         collection.Class.Plural, collection.TitleText);
                // The fourth argument passes the collection's Diverse flag, so subclass instances
                // can be offered when the collection accepts them.
                selected = ui.SelectObjects(message, collection.Class, locator,
                         collection.Flags.AllSet(FlagSet.Diverse), true);
            }
            else
            {
                // 'without' element should have a lookup collection which we use to choose from
                IIxdevexList lookUp = locator as IIxdevexList;
                ObjectClass memberClass = lookUp.Class;

                // For a Distributed lookup, a modal Lookup layout is shown. On a positive result,
                // every item then in the lookup collection is taken, rather than a separate chosen
                // subset.
                if (lookUp.Flags.AllSet(FlagSet.Distributed))
                {
                    // need to find a series of SimpleObjects from a 'foreign' version of the metamodel
                    Layout choiceLayout = memberClass.GetDefaultLayout(LayoutType.Lookup);
                    if (choiceLayout == null)
                    {
                        return new ExecutionResult(ResultAction.Warning, string.Format
                                 ("No lookup form could be found for {0}.", memberClass.Plural));
                    }
                    string title = string.Format("Select {0} to add", memberClass.FriendlyName);
                    ContainerProperties props = new ContainerProperties(title, true, true, null);
                    ModalResult modelResult = ui.ShowModal(lookUp, choiceLayout, props);
                    if (modelResult.IsPositive)
                    {
                        // The list is presized to the lookup's current count, since every item in
                        // it is copied.
                        selected = new List<Persistent>(lookUp.Count);
                        foreach (Persistent item in lookUp)
                        {
                            selected.Add(item);
                        }
                    }
                }
                else
                {
                    // select them from a choice in a lookup collection at 'owner'
                    string message = string.Format("Select {0} to add to {1}",
                             memberClass.FriendlyName, collectionRole.FriendlyName);
                    // A null from ChooseSeveral means the user cancelled. An empty list is kept as
                    // an empty selection, which still yields CommitResult.
                    List<object> chosen = ui.ChooseSeveral(message, lookUp);
                    if (chosen != null)
                    {
                        selected = new List<Persistent>(chosen.Count);
                        foreach (Persistent item in chosen)
                        {
                            selected.Add(item);
                        }
                    }
                }
            }
            return selected == null ? ExecutionResult.NoActionResult : ExecutionResult.CommitResult;
        }


        public static ExecutionResult ExecuteMoveUp
               (Execution execution)
        {
            Persistent target = execution.Target;
            IIxdevexList collection = execution.TargetCollection;
            UserInterface ui = execution.UI;

            // The target must implement IOrderable or the cast throws. Focus is then set back to
            // the target within its collection after the move.
            collection.MoveUp((IOrderable)target);
            ui.SetFocusTo(target, collection);

            return ExecutionResult.CommitResult;
        }


        public static OperationPresence MoveUpPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            bool invisible = (collection == null || collection.Flags.AllClear(FlagSet.Ordered));
            // Visibility depends only on the Ordered flag. Enablement compares identities with the
            // first element. For example, in [A, B, C], A disables Move Up and B or C enables it.
            bool enabled = collection != null && target != null && !object.ReferenceEquals(target, collection[0]);
            return invisible
                 ? OperationPresence.Invisible
                 : enabled
                   ? OperationPresence.Enabled("Move this object towards the start of the collection")
                   : OperationPresence.Disabled("Disabled as this object is already at the start of the collection");
        }


        public static ExecutionResult ExecuteMoveDown
               (Execution execution)
        {
            Persistent target = execution.Target;
            IIxdevexList collection = execution.TargetCollection;
            UserInterface ui = execution.UI;

            collection.MoveDown((IOrderable)target);
            ui.SetFocusTo(target, collection);

            return ExecutionResult.CommitResult;
        }


        public static OperationPresence MoveDownPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            bool invisible = (collection == null || collection.Flags.AllClear(FlagSet.Ordered));
            // Mirrors MoveUpPresence with the last element, collection[Count - 1]. In [A, B, C], C
            // disables Move Down.
            bool enabled = collection != null && target != null && !object.ReferenceEquals(target, collection[collection.Count - 1]);
            return invisible
                 ? OperationPresence.Invisible
                 : enabled
                   ? OperationPresence.Enabled("Move this object towards the end of the collection")
                   : OperationPresence.Disabled("Disabled as this object is already at the end of the collection");
        }


        public static ExecutionResult ExecuteSaveWorkspace
               (Execution execution)
        {
            // Saving is handled entirely by Workspace.SaveWorkspace, and its result is passed
            // through unchanged.
            return Workspace.SaveWorkspace(execution);
        }


        public static OperationPresence SaveWorkspacePresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return OperationPresence.Enabled("Save the current window layout as a workspace");
        }


        public static ExecutionResult ExecuteRestoreWorkspace
               (Execution execution)
        {
            // Restoring is handled entirely by Workspace.RestoreWorkspace, and its result is
            // passed through unchanged.
            return Workspace.RestoreWorkspace(execution);
        }


        public static OperationPresence RestoreWorkspacePresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return OperationPresence.Enabled("Restore a previously saved workspace");
        }


        public static ExecutionResult ExecuteMaintainWorkspaces
               (Execution execution)
        {
            Principal principal = execution.Session.ParentPrincipal;
            // The principal's Workspaces collection is shown for editing, so the user's own saved
            // workspaces are maintained through the ordinary Show path.
            execution.UI.Show(principal.Workspaces);
            return ExecutionResult.NoActionResult;
        }


        public static OperationPresence MaintainWorkspacesPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return OperationPresence.Enabled("Maintain your saved workspaces");
        }

        public static ExecutionResult ExecuteToLeft(Execution execution)
        {
            IPWindow window = execution.UI.MainWindow;
            // The pane is split on the left side. ExecuteToRight, ExecuteAbove and ExecuteBelow
            // differ only in the PaneType they pass.
            window.SplitPane(null, PaneType.Left);
            return ExecutionResult.NoActionResult;
        }

        public static OperationPresence ToLeftPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return EnabledForSplittableActivePane(session, "Create a new empty pane to the left of the active pane");
        }

        public static ExecutionResult ExecuteToRight(Execution execution)
        {
            IPWindow window = execution.UI.MainWindow;
            window.SplitPane(null, PaneType.Right);
            return ExecutionResult.NoActionResult;
        }

        public static OperationPresence ToRightPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return EnabledForSplittableActivePane(session, "Create a new empty pane to the right of the active pane");
        }


        public static ExecutionResult ExecuteAbove(Execution execution)
        {
            IPWindow window = execution.UI.MainWindow;
            window.SplitPane(null, PaneType.Above);
            return ExecutionResult.NoActionResult;
        }

        public static OperationPresence AbovePresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return EnabledForSplittableActivePane(session, "Create a new empty pane above the active pane");
        }

        public static ExecutionResult ExecuteBelow(Execution execution)
        {
            IPWindow window = execution.UI.MainWindow;
            window.SplitPane(null, PaneType.Below);
            return ExecutionResult.NoActionResult;
        }

        public static OperationPresence BelowPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return EnabledForSplittableActivePane(session, "Create a new empty pane below the active pane");
        }

        /// <summary>
        /// Shared by the four split operations. A missing main window is treated like a missing
        /// active pane, and a non-splittable active pane gives the second disabled reason.
        /// </summary>
        private static OperationPresence EnabledForSplittableActivePane(Session session, string enabledTooltip)
        {
            IPWindow window = session.UI.MainWindow;
            Pane activePane = window == null ? null : window.ActivePane;
            string disabledReason = null;
            if (activePane == null)
                disabledReason = "Disabled as there is no active pane to split";
            else if (!activePane.Splittable)
                disabledReason = "Disabled as the active pane is not splittable";
            return disabledReason == null
                 ? OperationPresence.Enabled(enabledTooltip)
                 : OperationPresence.Disabled(disabledReason);
        }

        public static ExecutionResult ExecuteAddTab(Execution execution)
        {
            IPWindow window = execution.UI.MainWindow;
            window.AddTab(null);
            return ExecutionResult.NoActionResult;
        }

        public static OperationPresence AddTabPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            IPWindow window = session.UI.MainWindow;
            Pane activePane = window == null ? null : window.ActivePane;
            string disabledReason = null;
            // A tab can be added when the active pane is empty, is itself a Tab pane, or already
            // contains tabs. For example, an active pane that holds a form and has no tabs is
            // disabled.
            if (activePane == null)
                disabledReason = "Disabled as there is no active pane to add a tab to";
            else if (!activePane.PaneIsEmpty
                 && activePane.PaneType != PaneType.Tab
                 && !activePane.ContainsTabs)
                disabledReason = "Disabled - the active pane must be either empty or already tabbed";
            return disabledReason == null
                 ? OperationPresence.Enabled("Add a new tab to the active pane")
                 : OperationPresence.Disabled(disabledReason);
        }

        public static ExecutionResult ExecuteSelectContainer(Execution execution)
        {
            IPWindow window = execution.UI.MainWindow;
            window.SelectContainer();
            return ExecutionResult.NoActionResult;
        }

        public static OperationPresence SelectContainerPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            IPWindow window = session.UI.MainWindow;
            Pane activePane = window == null ? null : window.ActivePane;
            // The active pane counts as contained only when its grandparent is a Pane; the parent
            // in between is not tested here.
            string disabledReason = null;
            if (activePane == null)
                disabledReason = "Disabled as there is no active pane";
            else if (activePane.Parent.Parent as Pane == null)
                disabledReason = "Disabled - the active pane is not contained within another pane";
            return disabledReason == null
                 ? OperationPresence.Enabled("Select the pane containing the active pane")
                 : OperationPresence.Disabled(disabledReason);
        }

        public static ExecutionResult ExecuteBack(Execution execution)
        {
            IPWindow window = execution.UI.MainWindow;
            // A missing main window makes Back do nothing, so the operation returns NoActionResult
            // either way. ExecuteForward follows the same pattern.
            if (window != null)
                window.BackStack.Back();
            return ExecutionResult.NoActionResult;
        }

        public static OperationPresence BackPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            IPWindow window = session.UI.MainWindow;
            return (window != null && window.BackStack.CanGoBack)
                 ? OperationPresence.Enabled("Redisplay the item most recently obscured by a new item")
                 : OperationPresence.Disabled("Disabled as there is no item recently obscured by a new item");
        }

        public static ExecutionResult ExecuteForward(Execution execution)
        {
            IPWindow window = execution.UI.MainWindow;
            if (window != null)
                window.BackStack.Forward();
            return ExecutionResult.NoActionResult;
        }

        public static OperationPresence ForwardPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            IPWindow window = session.UI.MainWindow;
            return (window != null && window.BackStack.CanGoForward)
                 ? OperationPresence.Enabled("Redisplay the item most recently obscured by a Back operation")
                 : OperationPresence.Disabled("Disabled as there is no item recently obscured by Back");
        }

        public static ExecutionResult ExecuteParent(Execution execution)
        {
            Persistent target = execution.Target;
            // The null checks repeat those of ParentPresence, so an empty selection or a
            // parentless target simply shows nothing.
            if (target != null && target.Parent != null)
                execution.UI.Show(target.Parent);
            return ExecutionResult.NoActionResult;
        }

        public static OperationPresence ParentPresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            // Checked in order: no selection, no parent, then a Domain as the target or as its
            // parent. The first failing check supplies the reason.
            string disabledReason = null;
            if (target == null)
                disabledReason = "Disabled as no object is selected";
            else if (target.Parent == null)
                disabledReason = "Disabled as the selected object has no parent";
            else if (target as Domain != null || target.Parent as Domain != null)
                disabledReason = "Disabled - you cannot use Parent to show Domain or Internet object";
            return disabledReason == null
                 ? OperationPresence.Enabled("Show the parent object of the selected object")
                 : OperationPresence.Disabled(disabledReason);
        }

        public static OperationPresence ApplyStylePresence
               (Session session, Persistent target, IIxdevexList collection)
        {
            return OperationPresence.Enabled("Apply a new layout style to this window");
        }


        public static ExecutionResult ExecuteApplyStyle
               (Execution execution)
        {
            UserInterface ui = execution.UI;
            // The choice list is the LayoutStyles of The.Domain. A cancelled choice or a missing
            // main window leaves the window's style unchanged.
            LayoutStyle chosen = (LayoutStyle)ui.ChooseOne("Select the Layout Style that you want to apply.",
                     The.Domain.LayoutStyles);
            if (chosen != null)
            {
                IPWindow window = ui.MainWindow;
                if (window != null)
                    window.LayoutStyle = chosen;
            }
            return ExecutionResult.NoActionResult;
        }
    }
}
