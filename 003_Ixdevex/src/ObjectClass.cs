using System;
using System.Collections.Generic;
using System.Reflection;
using Ixdevex.Language;

namespace Ixdevex
{
    public partial class ObjectClass
    {
        #region Internal

        /// <summary>
        /// The classes bound to code, by class number (Order): a reference carries the number of
        /// its object's class.
        /// </summary>
        private static Dictionary<int, ObjectClass> boundClasses = new Dictionary<int, ObjectClass>();

        private Type targetType;
        private CreateFromDatabase createFromDb;
        private CreateFromMessage createFromMsg;
        private GetSetBaseClassReference getSetBaseClassRef;
        private Persistent emptyObject;
        private EventStorage instanceEvents;

        internal ObjectClass(string name) : this()
        {
            SetNames(name);
        }

        /// <summary>
        /// The CLR type name of the class: its name in the namespace of its package's model module.
        /// </summary>
        internal override string TargetTypeName
        {
            get { return ParentPackage.Model.Name + "." + Name; }
        }

        /// <summary>
        /// Creates an object of this class from a database row; null until the class is bound to code.
        /// </summary>
        internal CreateFromDatabase CreateFromDb
        {
            get { return createFromDb; }
        }

        /// <summary>
        /// Creates an object of this class from a message; null until the class is bound to code.
        /// </summary>
        internal CreateFromMessage CreateFromMsg
        {
            get { return createFromMsg; }
        }

        /// <summary>
        /// Sets the reference of an object's row in this class's base class table and returns the
        /// reference it had before.
        /// </summary>
        internal Reference GetSetBaseClassRef(Persistent obj, Reference value)
        {
            return getSetBaseClassRef == null ? obj.BaseClassReference(obj, value) : getSetBaseClassRef(obj, value);
        }

        /// <summary>
        /// Raises an instance event of this class and of its base classes, so that a listener on a
        /// class hears of the objects of its derived classes too.
        /// </summary>
        internal void RaiseInstance(EventKind kind, EventArgs args)
        {
            for (ObjectClass oc = this; oc != null; oc = oc.BaseObjectClass)
            {
                EventStorage events = oc.instanceEvents;
                if (events != null)
                    events.OnEvent(kind, args);
            }
        }

        private EventStorage InstanceEvents
        {
            get
            {
                lock (locker)
                {
                    if (instanceEvents == null)
                        instanceEvents = new EventStorage(this);
                    return instanceEvents;
                }
            }
        }

        /// <summary>
        /// This class followed by its base classes up to the root class.
        /// </summary>
        private List<ObjectClass> ClassChain()
        {
            List<ObjectClass> chain = new List<ObjectClass>();
            for (ObjectClass oc = this; oc != null; oc = oc.BaseObjectClass)
                chain.Add(oc);
            return chain;
        }

        /// <summary>
        /// The highest slot of the members of this class and its base classes (0 if none).
        /// </summary>
        internal int LastSlot
        {
            get
            {
                int last = 0;
                foreach (ObjectClass oc in ClassChain())
                    foreach (Member m in oc.Members)
                        if (m.Slot > last) last = m.Slot;
                return last;
            }
        }

        private void CallMemberGraph(MemberCall memberCall, object parameter, Stack<Member> memberStack, List<ObjectClass> path)
        {
            path.Add(this);
            List<ObjectClass> chain = ClassChain();
            for (int i = chain.Count - 1; i >= 0; i--)
            {
                foreach (Member member in chain[i].Members)
                {
                    memberStack.Push(member);
                    // a true result asks for the members of the member's class, unless that class is
                    // already on the path (which would never end)
                    if (memberCall(memberStack, parameter))
                    {
                        ObjectClass memberClass = member.MemberObjectClass;
                        if (memberClass != null && !path.Contains(memberClass))
                            memberClass.CallMemberGraph(memberCall, parameter, memberStack, path);
                    }
                    memberStack.Pop();
                }
            }
            path.RemoveAt(path.Count - 1);
        }

        private void AddDiscriminativeMembers(List<Member> found)
        {
            if (HasBaseClass)
                BaseObjectClass.AddDiscriminativeMembers(found);
            foreach (Member member in Members)
            {
                if (member.FlagSet.AllClear(FlagSet.Discriminative))
                    continue;
                found.Add(member);
                // an object member is discriminated by the discriminative members of its class
                if (member.IsObjectMember)
                    member.MemberObjectClass.AddDiscriminativeMembers(found);
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Finds the class bound to code with the given class number, or null.
        /// </summary>
        public static ObjectClass FindClass(int order)
        {
            ObjectClass found;
            lock (boundClasses)
                boundClasses.TryGetValue(order, out found);
            return found;
        }

        /// <summary>
        /// Binds the class to its code: the type's static SetObjectClass gets this class, and the
        /// type's CreateFromDatabase and CreateFromMessage become this class's factories.
        /// </summary>
        public void SetMetaData(Type type)
        {
            targetType = type;
            BindingFlags statics = BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly;

            MethodInfo setObjectClass = type.GetMethod("SetObjectClass", statics);
            if (setObjectClass != null)
                setObjectClass.Invoke(null, new object[] { this });

            MethodInfo method = type.GetMethod("CreateFromDatabase", statics);
            if (method != null)
                createFromDb = (CreateFromDatabase)Delegate.CreateDelegate(typeof(CreateFromDatabase), method, false);
            method = type.GetMethod("CreateFromMessage", statics);
            if (method != null)
                createFromMsg = (CreateFromMessage)Delegate.CreateDelegate(typeof(CreateFromMessage), method, false);
            method = type.GetMethod("BaseClassReference", statics);
            if (method != null)
                getSetBaseClassRef = (GetSetBaseClassReference)Delegate.CreateDelegate(typeof(GetSetBaseClassReference), method, false);

            lock (boundClasses)
                boundClasses[Order] = this;
        }

        /// <summary>
        /// The CLR type bound by SetMetaData.
        /// </summary>
        public override Type TargetType
        {
            get { return targetType; }
        }

        /// <summary>
        /// The root class (Persistent) is the one class without a base class.
        /// </summary>
        public bool IsRootClass
        {
            get { return BaseObjectClass == null; }
        }

        /// <summary>
        /// True if the class derives from a class other than the root class, so that its objects
        /// have a row in the base class table too.
        /// </summary>
        public bool HasBaseClass
        {
            get { return BaseObjectClass != null && !BaseObjectClass.IsRootClass; }
        }

        /// <summary>
        /// True if this class is the given class or derives from it.
        /// </summary>
        public bool IsTypeOf(ObjectClass other)
        {
            for (ObjectClass oc = this; oc != null; oc = oc.BaseObjectClass)
                if (oc == other)
                    return true;
            return false;
        }

        /// <summary>
        /// True if objects of the class can be looked up by discriminative values.
        /// </summary>
        public bool IsLookupClass
        {
            get { return DiscrimCount > 0; }
        }

        /// <summary>
        /// The database table of the class's own members.
        /// </summary>
        public string TableName
        {
            get { return Name; }
        }

        /// <summary>
        /// The view that reads the objects of the class, those of its derived classes included.
        /// </summary>
        public string OpenViewName
        {
            get { return DatabaseObjectFactory.ViewName(TableName, AllDerivedClasses().Count > 0, false); }
        }

        /// <summary>
        /// The classes of the domain that derive from this class, directly or not; a class comes
        /// after its base class.
        /// </summary>
        public IndexedList<ObjectClass> AllDerivedClasses()
        {
            IndexedList<ObjectClass> derived = ObjectClass.Collection();
            List<ObjectClass> bases = new List<ObjectClass>();
            bases.Add(this);
            for (int i = 0; i < bases.Count; i++)
                foreach (ObjectClass oc in The.Domain.ObjectClasses)
                    if (oc.BaseObjectClass == bases[i] && !bases.Contains(oc))
                    {
                        bases.Add(oc);
                        derived.Add(oc);
                    }
            return derived;
        }

        /// <summary>
        /// Finds a class derived from this one by its name or friendly name, or null.
        /// </summary>
        public ObjectClass FindDerivedClass(string name)
        {
            foreach (ObjectClass oc in AllDerivedClasses())
                if (oc.Name == name || oc.FriendlyName == name)
                    return oc;
            return null;
        }

        /// <summary>
        /// Creates a new object of the class, loading the package's model and binding its classes
        /// if the class is not yet bound to code.
        /// </summary>
        public Persistent CreateInstance()
        {
            if (targetType == null)
                ParentPackage.SetPackageMetaData(ParentPackage.Model.Load());
            if (targetType == null)
                throw new InvalidOperationException("Could not load model for " + Name);
            return (Persistent)Activator.CreateInstance(targetType);
        }

        /// <summary>
        /// The one empty object of the class: it stands for "none" in lists and messages and is
        /// never persisted.
        /// </summary>
        public Persistent EmptyObject
        {
            get
            {
                lock (locker)
                {
                    if (emptyObject == null)
                    {
                        Persistent empty = CreateInstance();
                        ProvisionalPool.RemoveIfPresent(empty);
                        empty.SetProvisional(false);
                        emptyObject = empty;
                    }
                    return emptyObject;
                }
            }
        }

        /// <summary>
        /// The layout to use when showing the class's objects in the given way: the default layout
        /// of that type, else the first of that type, else that of the base class.
        /// </summary>
        public Layout GetDefaultLayout(LayoutType layoutType)
        {
            foreach (Layout l in Layouts)
                if (l.LayoutType == layoutType && l.DefaultForType)
                    return l;
            foreach (Layout l in Layouts)
                if (l.LayoutType == layoutType)
                    return l;
            return IsRootClass ? null : BaseObjectClass.GetDefaultLayout(layoutType);
        }

        /// <summary>
        /// The form in which to enter a new object: the layout "New<Class>Form" if the class has
        /// one, else its default form.
        /// </summary>
        public Layout LayoutForNew()
        {
            Layout layout = Layouts[Layout.NameKey, "New" + Name + "Form"];
            return layout != null ? layout : GetDefaultLayout(LayoutType.Form);
        }

        /// <summary>
        /// Finds the member of this class or of its base classes with the given slot, or null.
        /// </summary>
        public Member FindMember(int slot)
        {
            foreach (ObjectClass oc in ClassChain())
                foreach (Member m in oc.Members)
                    if (m.Slot == slot)
                        return m;
            return null;
        }

        /// <summary>
        /// Finds the member of this class or of its base classes with the given name or friendly
        /// name whose flags include all the given flags (0: any member), or null.
        /// </summary>
        public Member FindMember(FlagSet flags, string name)
        {
            foreach (ObjectClass oc in ClassChain())
                foreach (Member m in oc.Members)
                    if ((m.Name == name || m.FriendlyName == name) && m.FlagSet.AllSet(flags))
                        return m;
            return null;
        }

        /// <summary>
        /// The discriminative members of the class and its base classes, base classes first; an
        /// object member is followed by the discriminative members of its class. This is the order
        /// of the columns of the class's discriminate view.
        /// </summary>
        public List<Member> FindDiscriminativeMembers()
        {
            List<Member> found = new List<Member>();
            AddDiscriminativeMembers(found);
            return found;
        }

        /// <summary>
        /// Calls memberCall for each member of the class (base class members first) with the path
        /// of members that led to it on the stack; when it returns true, it is called in turn for
        /// the members of that member's class.
        /// </summary>
        public void CallMemberGraph(MemberCall memberCall, object parameter)
        {
            CallMemberGraph(memberCall, parameter, new Stack<Member>(), new List<ObjectClass>());
        }

        /// <summary>
        /// The number of operations in the class's own operation groups, nested groups included.
        /// </summary>
        public int OperationCount()
        {
            int count = 0;
            foreach (Member m in Members)
            {
                OperationGroup group = m as OperationGroup;
                if (group != null)
                    count += group.OperationCount();
            }
            return count;
        }

        /// <summary>
        /// The number of the class's own properties and view members.
        /// </summary>
        public int MemberCount()
        {
            int count = 0;
            foreach (Member m in Members)
                if (m is Property || m is ViewMember)
                    count++;
            return count;
        }

        /// <summary>
        /// The number of the class's own members that hold a value in its objects, calculated
        /// properties and operation groups excepted.
        /// </summary>
        public int FieldCount
        {
            get
            {
                int count = 0;
                foreach (Member m in Members)
                    if ((m is Property || m is ViewMember) && !m.IsCalculated)
                        count++;
                return count;
            }
        }

        /// <summary>
        /// The number of discriminative members (see FindDiscriminativeMembers).
        /// </summary>
        public int DiscrimCount
        {
            get { return FindDiscriminativeMembers().Count; }
        }

        /// <summary>
        /// The lowest slot of the class's own members. A new class gets the slot after those of
        /// its base classes, leaving one for the base class reference if it has a base class.
        /// </summary>
        public int FirstSlot
        {
            get
            {
                int first = 0;
                foreach (Member m in Members)
                    if (m.Slot > 0 && (first == 0 || m.Slot < first))
                        first = m.Slot;
                if (first == 0)
                    first = (IsRootClass ? 0 : BaseObjectClass.LastSlot) + (HasBaseClass ? 2 : 1);
                return first;
            }
        }

        /// <summary>
        /// Returns the number of the class's first own key: its base classes' keys come first. The
        /// keys are the members flagged distinctive. firstIndex is set to the first key of all (0)
        /// and secondaryIndex to the key used for string lookups: 0, or -1 if there are no keys.
        /// </summary>
        public int FirstIndexKey(ref int firstIndex, ref int secondaryIndex)
        {
            int inherited = 0;
            for (ObjectClass oc = BaseObjectClass; oc != null; oc = oc.BaseObjectClass)
                foreach (Member m in oc.Members)
                    if (m.FlagSet.AllSet(FlagSet.Distinctive))
                        inherited++;
            int own = 0;
            foreach (Member m in Members)
                if (m.FlagSet.AllSet(FlagSet.Distinctive))
                    own++;
            firstIndex = 0;
            secondaryIndex = inherited + own > 0 ? 0 : -1;
            return inherited;
        }

        /// <summary>
        /// Occurs when an object of this class (or of a derived class) is adopted by a parent.
        /// </summary>
        public event LinkageEventHandler InstanceAdopted
        {
            add { InstanceEvents.AddHandler(EventKind.Adopted, value); }
            remove { InstanceEvents.RemoveHandler(EventKind.Adopted, value); }
        }

        /// <summary>
        /// Occurs when an object of this class (or of a derived class) is modified.
        /// </summary>
        public event PersistentEventHandler InstanceModified
        {
            add { InstanceEvents.AddHandler(EventKind.Modified, value); }
            remove { InstanceEvents.RemoveHandler(EventKind.Modified, value); }
        }

        /// <summary>
        /// Members named 'M' + name are the sections of a class's meta references.
        /// </summary>
        public override IMetaReferable DeReferenceSection(string nameSection)
        {
            Member member = nameSection[0] == 'M' ? FindMember(0, nameSection.Substring(1)) : null;
            if (member == null)
                throw new IxdevexDeReferenceException(null, "member of ObjectClass", nameSection);
            return member;
        }

        public virtual ErrorToken SetClassInfo(ProductionToken productionToken, List<Package> scopePackages)
        {
            throw new NotImplementedException();
        }

        public virtual ErrorToken UpdateFromToken(ProductionToken productionToken, List<Package> scopePackages)
        {
            throw new NotImplementedException();
        }

        public ErrorToken PostUpdateProcess()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Database Objects
        #endregion
    }
}
