using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Ixdevex.UI;

namespace Ixdevex
{
    public partial class Operation
    {
        #region Internal

        // The full names of the operations the framework itself runs
        private const string ShowName = "Ixdevex.Persistent.Object.Show";
        private const string ModifyName = "Ixdevex.Persistent.Object.Modify";
        private const string SaveName = "Ixdevex.Persistent.File.Save";
        private const string RevertName = "Ixdevex.Persistent.File.Revert";
        private const string ExitName = "Ixdevex.Persistent.File.Exit";
        private const string LoginName = "Ixdevex.Persistent.File.Login";
        private const string NewName = "Ixdevex.Persistent.Collection.New";

        private static Dictionary<string, Operation> operations = new Dictionary<string, Operation>();

        private MethodInfo presenceMethod;
        private MethodInfo executeMethod;

        /// <summary>
        /// The pseudo operation of the modifications made outside any operation.
        /// </summary>
        internal static Operation Modify
        {
            get { return FindOperation(ModifyName); }
        }

        internal static Operation Revert
        {
            get { return FindOperation(RevertName); }
        }

        /// <summary>
        /// True for Save and Revert, which work on the session's outstanding modifications.
        /// </summary>
        internal bool IsSaveOrRevert
        {
            get
            {
                string fullName = FullyQualifiedName;
                return fullName == SaveName || fullName == RevertName;
            }
        }

        /// <summary>
        /// The class whose operation group holds the operation.
        /// </summary>
        internal ObjectClass ParentObjectClass
        {
            get { return ParentOperationGroup.ParentObjectClass; }
        }

        /// <summary>
        /// An operation without any visibility is run only by the framework and gets no code.
        /// </summary>
        internal bool DontGenerate()
        {
            return OperationVisibility == OperationVisibility.Empty;
        }

        /// <summary>
        /// The parameters the execute method takes after the execution, each made by the
        /// language's snippet "FormalParameter" (parameter 0: type, 1: name).
        /// </summary>
        internal string FormalParameters(TargetLanguage lang)
        {
            string text = string.Empty;
            foreach (ParameterInfo parameter in ExtraParameters())
                text += Utl.Format(lang.Snippet("FormalParameter"), parameter.ParameterType.FullName, parameter.Name);
            return text;
        }

        /// <summary>
        /// The arguments passing the formal parameters on, each made by the language's snippet
        /// "ActualParameter" (parameter 0: name).
        /// </summary>
        internal string ActualParameters(TargetLanguage lang)
        {
            string text = string.Empty;
            foreach (ParameterInfo parameter in ExtraParameters())
                text += Utl.Format(lang.Snippet("ActualParameter"), parameter.Name);
            return text;
        }

        /// <summary>
        /// The parameters of the operation's execute method after the execution; none while the
        /// operation has no code.
        /// </summary>
        private List<ParameterInfo> ExtraParameters()
        {
            List<ParameterInfo> extra = new List<ParameterInfo>();
            MethodInfo method = ExecuteMethod;
            if (method != null)
                extra.AddRange(method.GetParameters());
            if (extra.Count > 0)
                extra.RemoveAt(0);
            return extra;
        }

        /// <summary>
        /// The class "&lt;Group&gt;Operations" of the module of the given type of the operation's
        /// package. The parts of Ixdevex itself are found in the assembly cache, in which they
        /// register themselves; other packages load their modules.
        /// </summary>
        private Type FindOperationsType(ModuleType moduleType)
        {
            string typeName = ParentOperationGroup.Name + "Operations";
            Package package = ParentObjectClass.ParentPackage;
            if (package.Name == "Ixdevex")
            {
                Assembly assembly = AssemblyCache.FindRuntime(moduleType);
                return assembly == null ? null : assembly.GetType(assembly.GetName().Name + "." + typeName);
            }
            Module module = moduleType == ModuleType.Controller ? package.Controller : package.GetUiModule(moduleType);
            return module == null ? null : module.FindType(typeName);
        }

        /// <summary>
        /// A public static method of the operations class of the given module type, or for a
        /// standard operation without one there, of StandardOperations.
        /// </summary>
        private MethodInfo FindMethod(ModuleType moduleType, string methodName)
        {
            BindingFlags statics = BindingFlags.Public | BindingFlags.Static;
            Type type = FindOperationsType(moduleType);
            MethodInfo method = type == null ? null : type.GetMethod(methodName, statics);
            if (method == null && StandardOperation)
                method = typeof(StandardOperations).GetMethod(methodName, statics);
            return method;
        }

        /// <summary>
        /// "&lt;Operation&gt;Presence(Session, Persistent, IIxdevexList)" in the desktop UI module.
        /// </summary>
        private MethodInfo PresenceMethod
        {
            get
            {
                if (presenceMethod == null)
                    presenceMethod = FindMethod(ModuleType.DesktopUi, Name + "Presence");
                return presenceMethod;
            }
        }

        /// <summary>
        /// "Execute&lt;Operation&gt;(Execution, ...)" in the controller module, or in the desktop UI
        /// module for an operation that executes in the UI.
        /// </summary>
        private MethodInfo ExecuteMethod
        {
            get
            {
                if (executeMethod == null)
                    executeMethod = FindMethod(ExecutesInUi ? ModuleType.DesktopUi : ModuleType.Controller, "Execute" + Name);
                return executeMethod;
            }
        }

        /// <summary>
        /// Calls the execute method with the execution followed by the arguments; missing
        /// arguments are null, and a params array takes the remaining ones.
        /// </summary>
        private ExecutionResult Invoke(Execution execution, object[] args)
        {
            MethodInfo method = ExecuteMethod;
            if (method == null)
                return new ExecutionResult(ResultAction.Exception, "No code was found for the operation " + FullyQualifiedName);

            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            values[0] = execution;
            int last = parameters.Length - 1;
            bool hasParamArray = last > 0 && parameters[last].IsDefined(typeof(ParamArrayAttribute), false);
            for (int i = 1; i < values.Length; i++)
            {
                if (i == last && hasParamArray)
                {
                    int count = Math.Max(0, args.Length - (i - 1));
                    object[] rest = new object[count];
                    Array.Copy(args, i - 1, rest, 0, count);
                    values[i] = rest;
                }
                else if (i - 1 < args.Length)
                    values[i] = args[i - 1];
            }
            return (ExecutionResult)method.Invoke(null, values);
        }

        #endregion

        #region Public

        public static Operation Show
        {
            get { return FindOperation(ShowName); }
        }

        public static Operation Exit
        {
            get { return FindOperation(ExitName); }
        }

        public static Operation Login
        {
            get { return FindOperation(LoginName); }
        }

        public static Operation NewOp
        {
            get { return FindOperation(NewName); }
        }

        /// <summary>
        /// Finds an operation by its full name, "&lt;Package&gt;.&lt;Class&gt;.&lt;Group&gt;[.&lt;Group&gt;].&lt;Operation&gt;",
        /// among the packages of the Ixdevex package and of the session's environment; null if
        /// there is none.
        /// </summary>
        public static Operation FindOperation(string fullName)
        {
            Operation operation;
            lock (operations)
                if (operations.TryGetValue(fullName, out operation))
                    return operation;

            string[] names = fullName.Split('.');
            if (names.Length < 4)
                return null;
            Package package = names[0] == "Ixdevex" ? The.Domain.IxdevexPackage
                : Session.ActiveSession == null ? null : The.Environment.AvailablePackages[names[0]];
            ObjectClass oc = package == null ? null : package.PersistentClasses[names[1]] as ObjectClass;
            OperationGroup group = oc == null ? null : oc.Members[names[2]] as OperationGroup;
            for (int i = 3; group != null && i < names.Length - 1; i++)
                group = group.OperationGroups[names[i]];
            operation = group == null ? null : group.Operations[names[names.Length - 1]];

            if (operation != null)
                lock (operations)
                    operations[fullName] = operation;
            return operation;
        }

        /// <summary>
        /// "&lt;Package&gt;.&lt;Class&gt;.&lt;Group&gt;[.&lt;Group&gt;].&lt;Operation&gt;"
        /// </summary>
        public string FullyQualifiedName
        {
            get
            {
                string name = Name;
                Persistent holder = Parent;
                while (holder is OperationGroup)
                {
                    name = ((OperationGroup)holder).Name + "." + name;
                    holder = holder.Parent;
                }
                return ((ObjectClass)holder).FullyQualifiedName + "." + name;
            }
        }

        /// <summary>
        /// True if the operation shows in any of the given places.
        /// </summary>
        public bool IsVisibleIn(OperationVisibility visibility)
        {
            return (OperationVisibility & visibility) != 0;
        }

        /// <summary>
        /// The shortcut keys, held in ShortcutKey as their integer value.
        /// </summary>
        public PKeys ShortcutKeys
        {
            get { return new PKeys(ShortcutKey); }
        }

        /// <summary>
        /// The object an operation of a singleton class works on, whatever is selected; null for
        /// other classes.
        /// </summary>
        public Persistent SingletonTarget(Session session)
        {
            ObjectClass oc = ParentObjectClass;
            if (oc.ClassFlagSet.AllClear(FlagSet.Singleton))
                return null;
            return session.FindSingleton(oc);
        }

        /// <summary>
        /// Whether and how the operation is offered for the target: from
        /// "&lt;Operation&gt;Presence" of the desktop UI module; invisible if there is none.
        /// </summary>
        public OperationPresence Presence(Session session, Persistent target, IIxdevexList collection)
        {
            MethodInfo method = PresenceMethod;
            if (method == null)
                return OperationPresence.Invisible;
            try
            {
                return (OperationPresence)method.Invoke(null, new object[] { session, target, collection });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Executes the operation on the target object or collection with the given arguments in
        /// an execution of the active session, which commits or undoes its modifications
        /// according to the result. An exception becomes the result.
        /// </summary>
        public ExecutionResult Execute(Persistent target, IIxdevexList collection, params object[] args)
        {
            Session session = Session.ActiveSession;
            ExecutionResult result;
            Execution execution = session.StartExecution(this, target, collection, out result);
            if (result.IsException)     // the outstanding modifications could not be committed: the operation is blocked
                return result;
            try
            {
                result = Invoke(execution, args);
            }
            catch (Exception e)
            {
                result = new ExecutionResult(e is TargetInvocationException ? e.InnerException : e);
            }
            // Save and Revert have no execution of their own: starting them ended the outstanding one
            if (execution != null)
                session.EndExecution(execution, ref result);
            return result;
        }

        /// <summary>
        /// Executes the operation and passes the result to the handler.
        /// </summary>
        public void Execute(ExecutionResultHandler handler, Persistent target, IIxdevexList collection, params object[] args)
        {
            ExecutionResult result = Execute(target, collection, args);
            if (handler != null)
                handler(result);
        }

        /// <summary>
        /// Executes the operation on a worker thread of the session; the result is passed to the
        /// handler through the user interface's thread.
        /// </summary>
        public void ExecuteConcurrent(ExecutionResultHandler handler, Persistent target, IIxdevexList collection, params object[] args)
        {
            Session session = Session.ActiveSession;
            session.CallConcurrent(delegate
            {
                ExecutionResult result = Execute(target, collection, args);
                if (handler != null)
                    session.UI.Invoke(handler, result);
            });
        }

        #endregion
    }
}
