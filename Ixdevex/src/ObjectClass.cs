using System;
using System.Collections.Generic;
using System.Reflection;
using Ixdevex.Language;
using Ixdevex.UI;
using Ixdevex.Util;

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

        /// <summary>
        /// Pass 1 of a class's definition (tokens: [0] true for "the", [1] the class, [2] the
        /// parent class's name or "", [3] the words naming the category and the base class, then
        /// the functions): sets the category, the base class, the class of the parent and the class
        /// flags, those of the category with the functions and Singleton for "the".
        /// </summary>
        public virtual ErrorToken SetClassInfo(ProductionToken productionToken, List<Package> scopePackages)
        {
            ErrorToken error = SetCategoryAndBase(productionToken.GeneratedToken(3), scopePackages);
            if (error != null)
                return error;

            FlagSet flags = ClassCategory == null ? (FlagSet)0 : ClassCategory.FlagSet;
            for (int i = 4; i < productionToken.Count && productionToken.GeneratedTokenName(i) == "FunctionName"; i++)
                flags |= (FlagSet)productionToken.GeneratedValue(i);
            if ((bool)productionToken.GeneratedValue(0))
                flags |= FlagSet.Singleton;
            if (ClassFlagSet != flags)
                ClassFlagSet = flags;

            string parentName = (string)productionToken.GeneratedValue(2);
            ObjectClass parentClass = null;
            if (parentName.Length > 0)
            {
                parentClass = Package.FindClassInScope(parentName, scopePackages, false) as ObjectClass;
                if (parentClass == null)
                    return new ErrorToken(productionToken[2].Section, "The class of the parent is not defined");
            }
            if (ClassOfParent != parentClass)
                ClassOfParent = parentClass;
            return null;
        }

        /// <summary>
        /// Pass 2 of a class's definition: its members, from the Property and OperationGroup
        /// tokens that follow the class's own tokens.
        /// </summary>
        public virtual ErrorToken UpdateFromToken(ProductionToken productionToken, List<Package> scopePackages)
        {
            List<ProductionToken> memberTokens = new List<ProductionToken>();
            for (int i = 3; i < productionToken.Count; i++)
            {
                ProductionToken memberToken = productionToken[i] as ProductionToken;
                if (memberToken != null)
                    memberTokens.Add(memberToken);
            }
            return UpdateMembers(memberTokens, scopePackages);
        }

        /// <summary>
        /// Resolves the from and within clauses of the class's properties, now that all classes
        /// have their members: FromClauseAccessString becomes the path of property names that
        /// Persistent.Traverse follows ("The.Domain.Databases" for "from the domain databases"),
        /// FromClauseSourceMember the member at its end.
        /// </summary>
        public ErrorToken PostUpdateProcess()
        {
            ErrorToken errors = new ErrorToken();
            foreach (Member member in Members)
            {
                Property property = member as Property;
                if (property == null || string.IsNullOrEmpty(property.FromClause))
                    continue;
                Section section;
                if (clauseSections == null || !clauseSections.TryGetValue(property, out section))
                    section = Section.Empty;
                Member sourceMember;
                string path = ResolvePath(property.FromClause, out sourceMember, section, errors);
                if (path == null)
                    continue;
                if (property.FromClauseAccessString != path)
                    property.FromClauseAccessString = path;
                if (property.FromClauseSourceMember != sourceMember)
                    property.FromClauseSourceMember = sourceMember;
            }
            clauseSections = null;
            return errors.Count > 0 ? errors : null;
        }

        /// <summary>
        /// The place in the definition of each property's from or within clause, from pass 2 to
        /// the post update process.
        /// </summary>
        private Dictionary<Property, Section> clauseSections;

        /// <summary>
        /// Sets the class category and the base class from the words naming them: the most
        /// leading words that name a category of a package in scope, then the class named by the
        /// rest.  With no class named, the base class is the root class Persistent, unless this
        /// class is the root class.
        /// </summary>
        internal ErrorToken SetCategoryAndBase(GeneratedToken wordsToken, List<Package> scopePackages)
        {
            string[] words = ((List<string>)wordsToken.Generated).ToArray();
            ClassCategory category = null;
            int categoryWords = words.Length;
            for (; categoryWords > 0 && category == null; categoryWords--)
                foreach (Package p in scopePackages)
                {
                    category = p.ClassCategories[Utl.PascalCase(string.Join(" ", words, 0, categoryWords))];
                    if (category != null)
                        break;
                }
            if (category != null)
                categoryWords++;

            string baseName = string.Join(" ", words, categoryWords, words.Length - categoryWords);
            ObjectClass baseClass;
            if (baseName.Length > 0)
            {
                baseClass = Package.FindClassInScope(baseName, scopePackages, false) as ObjectClass;
                if (baseClass == null)
                    return new ErrorToken(wordsToken.Section, "The base class is not defined");
                if (baseClass.IsTypeOf(this))
                    return new ErrorToken(wordsToken.Section, "A class cannot derive from itself");
            }
            else
            {
                baseClass = Package.FindClassInScope("persistent", scopePackages, false) as ObjectClass;
                if (baseClass == null)
                    baseClass = The.Domain.IxdevexPackage.PersistentClasses[NameKey, "Persistent"] as ObjectClass;
                if (baseClass == this)
                    baseClass = null;
            }
            if (ClassCategory != category)
                ClassCategory = category;
            if (BaseObjectClass != baseClass)
                BaseObjectClass = baseClass;
            return null;
        }

        /// <summary>
        /// Makes the class's members those of the member tokens, in their order.  A member keeps
        /// its object and its slot while its name and kind stay; the members no longer defined are
        /// removed.  A new member gets the first free slot after the base classes' members and the
        /// members before it (or the slot that its definition gives); operation groups have no slot.
        /// </summary>
        internal ErrorToken UpdateMembers(List<ProductionToken> memberTokens, List<Package> scopePackages)
        {
            ErrorToken errors = new ErrorToken();

            // the names of the members defined, and the members that stay
            List<string> names = new List<string>();
            List<Member> kept = new List<Member>();
            foreach (ProductionToken memberToken in memberTokens)
            {
                string name = Utl.PascalCase(MemberWords(memberToken));
                if (names.Contains(name))
                    errors.Add(memberToken.Section, "This name is already used for a member of the class");
                names.Add(name);
                Member existing = Members[name];
                kept.Add(existing != null && existing.GetType() == MemberType(memberToken) ? existing : null);
            }
            if (errors.Count > 0)
                return errors;
            for (int i = Members.Count - 1; i >= 0; i--)
                if (!kept.Contains(Members[i]))
                    Members.RemoveAt(i);

            // the slots taken by the base classes, the derived classes and the members that stay
            List<int> taken = new List<int>();
            for (ObjectClass oc = BaseObjectClass; oc != null; oc = oc.BaseObjectClass)
                foreach (Member m in oc.Members)
                    taken.Add(m.Slot);
            foreach (PersistentClass pc in ParentPackage.PersistentClasses)
            {
                ObjectClass derived = pc as ObjectClass;
                if (derived != null && derived != this && derived.IsTypeOf(this))
                    foreach (Member m in derived.Members)
                        taken.Add(m.Slot);
            }
            foreach (Member m in kept)
                if (m != null)
                    taken.Add(m.Slot);

            int next = (IsRootClass ? 0 : BaseObjectClass.LastSlot) + (HasBaseClass ? 2 : 1);    // one left for the base class reference
            for (int i = 0; i < memberTokens.Count; i++)
            {
                ProductionToken memberToken = memberTokens[i];
                Member member = kept[i];
                if (member == null)
                {
                    member = (Member)Activator.CreateInstance(MemberType(memberToken));
                    member.Name = names[i];
                    member.FriendlyName = MemberWords(memberToken);
                }

                int slot;
                if (member is OperationGroup)
                    slot = 0;
                else
                {
                    IntegerToken slotToken = FindToken<IntegerToken>(memberToken);
                    if (slotToken != null)
                    {
                        slot = (int)slotToken.Value;
                        if (slot != member.Slot && taken.Contains(slot) || slot < 1)
                        {
                            errors.Add(slotToken.Section, "This slot is already used by another member of the class");
                            continue;
                        }
                    }
                    else if (kept[i] != null)
                        slot = member.Slot;
                    else
                    {
                        slot = next;
                        while (taken.Contains(slot))
                            slot++;
                    }
                    taken.Add(slot);
                    next = slot + 1;
                }
                if (member.Slot != slot)
                    member.Slot = slot;

                if (member is Property)
                    UpdateProperty((Property)member, memberToken, scopePackages, errors);
                else if (member is OperationGroup)
                    UpdateOperationGroup((OperationGroup)member, memberToken, errors);
                else
                    ((ViewClass)this).UpdateViewMember((ViewMember)member, memberToken, errors);
                if (kept[i] == null)
                    Members.Add(member);
            }
            return errors.Count > 0 ? errors : null;
        }

        // The words of a member's name: those of the property, the operation group or the view
        // member.
        private static string MemberWords(ProductionToken memberToken)
        {
            switch (memberToken.Production.Name)
            {
                case "Property":
                    return string.Join(" ", ((List<string>)memberToken.GeneratedValue(1)).ToArray());
                case "OperationGroup":
                    return string.Join(" ", ((List<string>)memberToken.GeneratedValue(0)).ToArray());
                default:
                    return ViewClass.ViewMemberWords(memberToken);
            }
        }

        private static Type MemberType(ProductionToken memberToken)
        {
            switch (memberToken.Production.Name)
            {
                case "Property":
                    return typeof(Property);
                case "OperationGroup":
                    return typeof(OperationGroup);
                default:
                    return typeof(ViewMember);
            }
        }

        // The first token of the given type among the tokens of a production.
        private static T FindToken<T>(ProductionToken productionToken) where T : Token
        {
            foreach (Token token in productionToken)
                if (token is T)
                    return (T)token;
            return null;
        }

        // The first generated token of the given production among the tokens of a production.
        private static GeneratedToken FindGenerated(ProductionToken productionToken, string productionName)
        {
            foreach (Token token in productionToken)
            {
                GeneratedToken generated = token as GeneratedToken;
                if (generated != null && generated.ProductionName == productionName)
                    return generated;
            }
            return null;
        }

        /// <summary>
        /// A property from its tokens: [0] the quantity, [1] the words of its name, then its class
        /// (TargetName; when none, the class named by the last words of the name, in the plural
        /// for a collection), its qualifiers (flags), its slot, its from or within clause and its
        /// calculation.  A collection gets MultipleObject, and MultipleMany for many; an associated
        /// collection keeps its links in the link table (UseLinkTable).
        /// </summary>
        private void UpdateProperty(Property property, ProductionToken propertyToken, List<Package> scopePackages, ErrorToken errors)
        {
            ItemQuantity quantity = (ItemQuantity)propertyToken.GeneratedValue(0);
            List<string> words = (List<string>)propertyToken.GeneratedValue(1);
            bool collection = quantity.IsCollection;

            PersistentClass memberClass = null;
            string singularName = property.FriendlyName;
            GeneratedToken classToken = FindGenerated(propertyToken, "TargetName");
            if (classToken != null)
            {
                string className = (string)classToken.Generated;
                memberClass = Package.FindClassInScope(className, scopePackages, false);
                if (memberClass == null)
                    memberClass = Package.FindClassInScope(className, scopePackages, true);
                if (memberClass == null)
                    errors.Add(classToken.Section, "The class of the member is not defined");
            }
            else
            {
                for (int i = 0; i < words.Count && memberClass == null; i++)
                {
                    string className = string.Join(" ", words.ToArray(), i, words.Count - i);
                    memberClass = Package.FindClassInScope(className, scopePackages, collection);
                    if (memberClass != null && collection)
                        singularName = string.Join(" ", words.ToArray(), 0, i) + (i > 0 ? " " : "") + memberClass.FriendlyName;
                }
                if (memberClass == null)
                    errors.Add(propertyToken.ProdToken(1).Section, "No class is named by the end of the member's name: give its class after 'as'");
            }
            if (memberClass == null)
                return;

            GeneratedToken qualifiersToken = FindGenerated(propertyToken, "PropertyQualifiers");
            FlagSet flags = qualifiersToken == null ? (FlagSet)0 : (FlagSet)qualifiersToken.Generated;
            if (collection)
            {
                flags |= FlagSet.MultipleObject;
                if (quantity == ItemQuantity.Many)
                    flags |= FlagSet.MultipleMany;
                if (flags.AllSet(FlagSet.Associated))
                    flags |= FlagSet.UseLinkTable;
            }

            StringToken calculationToken = FindToken<StringToken>(propertyToken);
            string calculation = calculationToken == null ? string.Empty : calculationToken.Value;

            GeneratedToken clauseToken = FindGenerated(propertyToken, "FromOrWithinClause");
            string fromClause = string.Empty;
            bool within = false;
            if (clauseToken != null)
            {
                List<string> clause = (List<string>)clauseToken.Generated;
                within = clause[0] == "within";
                fromClause = string.Join(" ", clause.ToArray(), 1, clause.Count - 1);
                if (clauseSections == null)
                    clauseSections = new Dictionary<Property, Section>();
                clauseSections[property] = clauseToken.Section;
            }

            if (property.ActualQuantity != quantity)
                property.ActualQuantity = quantity;
            if (property.MemberClass != memberClass)
                property.MemberClass = memberClass;
            if (property.FlagSet != flags)
                property.FlagSet = flags;
            if (property.SingularName != singularName)
                property.SingularName = singularName;
            if (property.Calculation != calculation)
                property.Calculation = calculation;
            if (property.FromClause != fromClause)
                property.FromClause = fromClause;
            if (property.Within != within)
                property.Within = within;
            if (fromClause.Length == 0)
            {
                if (property.FromClauseAccessString != string.Empty)
                    property.FromClauseAccessString = string.Empty;
                if (property.FromClauseSourceMember != null)
                    property.FromClauseSourceMember = null;
            }
        }

        /// <summary>
        /// An operation group from its tokens: [0] the words of its name, then its operations and
        /// nested groups in order.  The operations and groups no longer defined are removed.
        /// </summary>
        private static void UpdateOperationGroup(OperationGroup group, ProductionToken groupToken, ErrorToken errors)
        {
            List<string> operationNames = new List<string>();
            List<string> groupNames = new List<string>();
            for (int i = 1; i < groupToken.Count; i++)
            {
                ProductionToken itemToken = (ProductionToken)groupToken[i];
                bool isGroup = itemToken.Production.Name == "OperationGroup";
                string words = isGroup ? MemberWords(itemToken) : (string)FindGenerated(itemToken, "OperationName").Generated;
                string name = Utl.PascalCase(words);
                List<string> names = isGroup ? groupNames : operationNames;
                if (names.Contains(name))
                {
                    errors.Add(itemToken.Section, "This name is already used in the operation group");
                    continue;
                }
                names.Add(name);

                if (isGroup)
                {
                    OperationGroup nested = group.OperationGroups[name];
                    bool added = nested == null;
                    if (added)
                    {
                        nested = new OperationGroup();
                        nested.Name = name;
                        nested.FriendlyName = words;
                    }
                    UpdateOperationGroup(nested, itemToken, errors);
                    if (added)
                        group.OperationGroups.Add(nested);
                }
                else
                {
                    Operation operation = group.Operations[name];
                    bool added = operation == null;
                    if (added)
                    {
                        operation = new Operation();
                        operation.Name = name;
                        operation.FriendlyName = words;
                    }
                    UpdateOperation(operation, itemToken, errors);
                    if (added)
                        group.Operations.Add(operation);
                }
            }
            for (int i = group.Operations.Count - 1; i >= 0; i--)
                if (!operationNames.Contains(group.Operations[i].Name))
                    group.Operations.RemoveAt(i);
            for (int i = group.OperationGroups.Count - 1; i >= 0; i--)
                if (!groupNames.Contains(group.OperationGroups[i].Name))
                    group.OperationGroups.RemoveAt(i);
        }

        /// <summary>
        /// An operation from its tokens: its visibilities, name, qualifiers ("standard": its code
        /// may be that of StandardOperations; "collective": it works on the collection of its
        /// target; "ui": it executes in the user interface) and shortcut keys.
        /// </summary>
        private static void UpdateOperation(Operation operation, ProductionToken operationToken, ErrorToken errors)
        {
            GeneratedToken visibilityToken = FindGenerated(operationToken, "OpVisibilities");
            OperationVisibility visibility = visibilityToken == null ? (OperationVisibility)OperationVisibility.Empty : (OperationVisibility)visibilityToken.Generated;
            GeneratedToken shortcutToken = FindGenerated(operationToken, "OperationShortcut");
            int shortcut = shortcutToken == null ? 0 : ((PKeys)shortcutToken.Generated).IntValue;

            bool standard = false, collective = false, inUi = false;
            GeneratedToken qualifiersToken = FindGenerated(operationToken, "OperationQualifiers");
            if (qualifiersToken != null)
                foreach (string qualifier in (List<string>)qualifiersToken.Generated)
                {
                    if (qualifier == "standard")
                        standard = true;
                    else if (qualifier == "collective")
                        collective = true;
                    else if (qualifier == "ui")
                        inUi = true;
                    else
                        errors.Add(qualifiersToken.Section, "An operation qualifier is 'standard', 'collective' or 'ui'");
                }

            if (operation.OperationVisibility != visibility)
                operation.OperationVisibility = visibility;
            if (operation.StandardOperation != standard)
                operation.StandardOperation = standard;
            if (operation.Collective != collective)
                operation.Collective = collective;
            if (operation.ExecutesInUi != inUi)
                operation.ExecutesInUi = inUi;
            if (operation.ShortcutKey != shortcut)
                operation.ShortcutKey = shortcut;
        }

        /// <summary>
        /// The path of property names for the words of a from or within clause: "the" and a
        /// singleton (the internet, the domain, the environment or a singleton class) start at that
        /// object, other words at the object itself; "parent" goes to the parent, other words name
        /// members.  sourceMember is the last member of the path.  Returns null after adding an
        /// error if the words do not name a path.
        /// </summary>
        private string ResolvePath(string clause, out Member sourceMember, Section section, ErrorToken errors)
        {
            string[] words = clause.Split(' ');
            int pos = 0;
            string path = string.Empty;
            ObjectClass current = this;
            sourceMember = null;
            if (words[0] == "the")
            {
                pos = 1;
                current = (ObjectClass)Utl.FindByName(words, ref pos, FindSingletonClass);
                if (current == null)
                {
                    errors.Add(section, "There is no singleton named '{0}'", words.Length > 1 ? words[1] : string.Empty);
                    return null;
                }
                path = "The." + current.Name;
            }
            while (pos < words.Length)
            {
                if (current == null)
                {
                    errors.Add(section, "'{0}' follows a member that holds no objects", words[pos]);
                    return null;
                }
                if (words[pos] == "parent")
                {
                    pos++;
                    current = current.ClassOfParent;
                    sourceMember = null;
                    path += ".Parent";
                    continue;
                }
                ObjectClass holder = current;
                Member member = (Member)Utl.FindByName(words, ref pos, name => holder.FindMember(0, name));
                if (member == null)
                {
                    errors.Add(section, "'{0}' is not a member of the class '{1}'", words[pos], holder.FriendlyName);
                    return null;
                }
                path += "." + member.Name;
                sourceMember = member;
                current = member.MemberObjectClass;
            }
            return path.TrimStart('.');
        }

        // A class of the package, of the packages it uses or of the Ixdevex package with the given
        // friendly name that is a singleton or one of the built-in internet, domain and environment.
        private Persistent FindSingletonClass(string name)
        {
            List<Package> packages = new List<Package>();
            packages.Add(ParentPackage);
            packages.AddRange(ParentPackage.UsedPackages);
            if (ParentPackage.Name != "Ixdevex")
                packages.Add(The.Domain.IxdevexPackage);
            ObjectClass oc = Package.FindClassInScope(name, packages, false) as ObjectClass;
            if (oc == null)
                return null;
            bool builtIn = oc.ParentPackage.Name == "Ixdevex" && (oc.Name == "Internet" || oc.Name == "Domain" || oc.Name == "Environment");
            return builtIn || oc.ClassFlagSet.AllSet(FlagSet.Singleton) ? oc : null;
        }

        #endregion

        #region Database Objects

        /// <summary>
        /// Makes the class's objects in the database, in three steps that the caller runs over all
        /// classes in turn: 1 the table (if missing), its columns and its index on parent; 2 the views
        /// and procedures; 3 the discriminate views, which join the views of other classes. The root
        /// class and volatile classes have none. What is made is recorded in DatabaseObjectsCreated.
        /// </summary>
        public void UpdateDatabase(Database db, int step)
        {
            if (IsRootClass || ClassFlagSet.AllSet(FlagSet.Volatile))
                return;
            IDbCommander dbc = db.Commander;
            DatabaseObjectFactory factory = new DatabaseObjectFactory(this, db);
            bool diverse = AllDerivedClasses().Count > 0;
            switch (step)
            {
                case 1:
                    if (!(bool)db.Execute(DbWorkItemType.Select, dbc.TableExists(TableName), dr => dr.Read()))
                    {
                        db.ExecNonQuery(dbc.CreateTable(TableName, new Reference(db.Order, Order, 0L), !HasBaseClass));
                        DatabaseObjectsCreated += "T" + TableName + ",";
                    }
                    UpdateDatabaseColumns(db, dbc);
                    db.ExecNonQuery(dbc.CreateIndex(TableName + "_parent_index", TableName, "parent"));
                    break;
                case 2:
                    factory.CreateSpecificView(false);
                    factory.CreateSpecificView(true);
                    if (diverse)
                        factory.CreateDiverseView();
                    factory.CreateByIdProc(false);
                    factory.CreateByIdProc(true);
                    factory.CreateUpdateProc();
                    foreach (bool useLink in new bool[] { false, true })
                    {
                        factory.CreateByParentProc(useLink, false, null);
                        if (diverse)
                            factory.CreateByParentProc(useLink, true, null);
                        // a lookup by a discriminative member of the class or of its base classes
                        foreach (Member member in FindDiscriminativeMembers())
                            if (IsTypeOf(member.ParentObjectClass) && DatabaseObjectFactory.IsPersisted(member))
                                factory.CreateByParentProc(useLink, false, member);
                    }
                    break;
                case 3:
                    if (DiscrimCount > 0)
                    {
                        factory.CreateDiscriminateView(false);
                        factory.CreateDiscriminateView(true);
                    }
                    break;
            }
            // each object is recorded once
            List<string> created = new List<string>();
            foreach (string item in DatabaseObjectsCreated.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                if (!created.Contains(item))
                    created.Add(item);
            string record = created.Count == 0 ? string.Empty : string.Join(",", created.ToArray()) + ",";
            if (record != DatabaseObjectsCreated)
                DatabaseObjectsCreated = record;
        }

        // Adds the columns of the class's persisted members that the table lacks, alters those of
        // another type and drops those of no member.
        private void UpdateDatabaseColumns(Database db, IDbCommander dbc)
        {
            System.Data.DataTable schema = (System.Data.DataTable)db.Execute(DbWorkItemType.Select, dbc.AllFieldsEmpty(TableName),
                dr => dr.GetSchemaTable());
            List<string> unused = new List<string>();
            foreach (System.Data.DataRow row in schema.Rows)
                unused.Add(((string)row["ColumnName"]).ToLower());
            unused.Remove("id");
            unused.Remove("parent");
            unused.Remove("versionnumber");

            string newFields = string.Empty;
            foreach (Member member in Members)
            {
                if (!DatabaseObjectFactory.IsPersisted(member))
                    continue;
                DataClass dc = member.MemberClass as DataClass;
                string fieldDef = dc == null ?
                    dbc.FieldDefinition(BaseDataType.Reference, TableName, member.Name, 0, 0, 0) :
                    dbc.FieldDefinition(dc.BaseDataType, TableName, member.Name, DatabaseObjectFactory.FieldLength(dc), dc.TypicalLength, DatabaseObjectFactory.FieldScale(dc));
                System.Data.DataRow column = null;
                foreach (System.Data.DataRow row in schema.Rows)
                    if (string.Equals((string)row["ColumnName"], member.Name, StringComparison.OrdinalIgnoreCase))
                        column = row;
                if (column == null)
                    newFields += (newFields.Length == 0 ? string.Empty : ", ") + fieldDef;
                else
                {
                    unused.Remove(member.Name.ToLower());
                    if (!dbc.CheckField(dc, column))
                        db.ExecNonQuery(dbc.ModifyField(TableName, fieldDef));
                }
            }
            if (newFields.Length > 0)
                db.ExecNonQuery(dbc.AddFields(TableName, newFields));
            foreach (string field in unused)
                foreach (string command in dbc.DropField(TableName, field))
                    db.ExecNonQuery(command);
        }

        /// <summary>
        /// Removes the class's views, procedures and table, and the links of its objects, from the
        /// databases. Errors are added to errors, or logged when it is null.
        /// </summary>
        public void DropFromDatabases(IndexedList<Database> databases, System.Text.StringBuilder errors)
        {
            string[] created = DatabaseObjectsCreated.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (Database db in databases)
            {
                IDbCommander dbc = db.Commander;
                List<string> commands = new List<string>();
                foreach (string item in created)
                    if (item[0] == 'P' || item[0] == 'V')
                        commands.Insert(0, dbc.DropProcOrView(item.Substring(1), item.Substring(0, 1)));
                commands.Add(dbc.DropTable(TableName));
                foreach (string command in commands)
                    DropFromDatabase(db, errors, delegate { db.ExecNonQuery(command); });
                DropFromDatabase(db, errors, delegate { db.Execute(DbWorkItemType.NonQueryProc, "deleteclasslinks", null, Order); });
            }
            DatabaseObjectsCreated = string.Empty;
        }

        private void DropFromDatabase(Database db, System.Text.StringBuilder errors, Action drop)
        {
            try
            {
                drop();
            }
            catch (Exception e)
            {
                string text = string.Format("Dropping class {0} from database {1}: {2}", Name, db.Name, e.Message);
                if (errors == null)
                    Logger.LogWarning("{0}", text);
                else
                    errors.AppendLine(text);
            }
        }

        #endregion
    }
}
