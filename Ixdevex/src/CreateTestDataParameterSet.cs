/*
 * Stores the settings for generating test data: a package reference, a minimum and range for
 * "several" and for "many" item counts, two boolean switches, and a linked list of object classes
 * to generate data for. Scalar members travel through slot-numbered messages and are exposed to
 * generic code by slot number, where slots 1 to 7 are scalars and slot 8 is the class list. The
 * package reference and the class list are resolved lazily under the shared lock. Generator code
 * then calls GenerateFor to choose objects, and GetQuantity and Random to pick counts and values.
 */
namespace Ixdevex
{
    using System;
    [System.Diagnostics.DebuggerDisplay("CreateTestDataParameterSet {NominativeText}")]
    public class CreateTestDataParameterSet : Persistent
    {
        /// <summary>
        /// Shared by every instance and null until SetObjectClass runs, so that call must come
        /// before Class, ItsObjectClass or either Collection overload is used.
        /// </summary>
        private static ObjectClass objClass = null;
        public static void SetObjectClass(ObjectClass oc)
        {
            objClass = oc;
        }
        public override ObjectClass Class
        {
            get
            {
                return objClass;
            }
        }
        public static ObjectClass ItsObjectClass
        {
            get
            {
                return objClass;
            }
        }
        /// <summary>
        /// Runs the public constructor with both flags set, so scalars and collections both go
        /// through InitialiseMembers.
        /// </summary>
        public CreateTestDataParameterSet()
            : this(true, true)
        {
        }
        private IReference package; // package
        private int minimumForSeveral;
        private int rangeForSeveral;
        private int minimumForMany;
        private int rangeForMany;
        private bool overwriteScalarObjects;
        private bool includeMemberName;
        /// <summary>
        /// Stays null until the ObjectClasses getter first builds it. Code that reads the field
        /// directly, such as GetFieldValue, can see null.
        /// </summary>
        private IndexedList<ObjectClass> objectClasses = null;
        private static readonly FlagSet ObjectClassesFlagSet = FlagSet.MultipleObject | FlagSet.Associated | FlagSet.UseLinkTable;
        /// <summary>
        /// Each instance owns its own generator, so every quantity and every caller of the Random
        /// property draws from one sequence per parameter set.
        /// </summary>
        private System.Random random = new Random();
        /// <summary>
        /// The base is built with both flags false, and initialisation is then done once, here,
        /// through this class's own InitialiseMembers override.
        /// </summary>
        public CreateTestDataParameterSet(bool initScalars, bool initCollections)
            : base(false, false)
        {
            InitialiseMembers(initScalars, initCollections);
        }
        /// <summary>
        /// Leaves the members unset; CreateFromMessage fills them from a message afterwards.
        /// </summary>
        internal CreateTestDataParameterSet(Reference thisObj, IReference parentObj) :
            base(thisObj, parentObj)
        {
        }
        public override FlagSet ClassFlags
        {
            get
            {
                return new FlagSet(128);
            }
        }
        public static CreateTestDataParameterSet CreateFromMessage(Message message, Reference thisObj, IReference parentObj)
        {
            CreateTestDataParameterSet result = new CreateTestDataParameterSet(thisObj, parentObj);
            result.FillFromMessage(message);
            return result;
        }
        /// <summary>
        /// Slot numbers match the ones SaveToMessage writes. Any slot this class does not know,
        /// including the -1 marker, goes to the base class.
        /// </summary>
        protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
        {
            switch (slot__)
            {
                
                case 1: // package
                    package = (IReference)message__.ReadIReference();
                    break;
                case 2: // minimumForSeveral
                    minimumForSeveral = message__.ReadInt32();
                    break;
                case 3: // rangeForSeveral
                    rangeForSeveral = message__.ReadInt32();
                    break;
                case 4: // minimumForMany
                    minimumForMany = message__.ReadInt32();
                    break;
                case 5: // rangeForMany
                    rangeForMany = message__.ReadInt32();
                    break;
                case 6: // overwriteScalarObjects
                    overwriteScalarObjects = message__.ReadBoolean();
                    break;
                case 7: // includeMemberName
                    includeMemberName = message__.ReadBoolean();
                    break;
                default:
                    base.SetMemberFromMessage(slot__, length__, message__);
                    break;
            }
        }
        protected override void SaveToMessage(Message message__, bool topLevel__)
        {
            // Base members are written first with topLevel false, so only this outermost call
            // appends the -1 end marker. Slot 8 is never written here; the class list is reached
            // through CallTree and loaded on demand.
            base.SaveToMessage(message__, false);
            message__.Append(1, package);
            message__.Append(2, minimumForSeveral);
            message__.Append(3, rangeForSeveral);
            message__.Append(4, minimumForMany);
            message__.Append(5, rangeForMany);
            message__.Append(6, overwriteScalarObjects);
            message__.Append(7, includeMemberName);
            if (topLevel__) message__.Append(-1);
        }
        public override void InitialiseMembers(bool initScalars__, bool initCollections__)
        {
            base.InitialiseMembers(initScalars__, initCollections__);
            if (initScalars__)
            {
                
            }
            if (initCollections__)
            {
            }
        }
        public override bool CallTree(CallTreeData callTreeData__, int slot__)
        {
            // In root-first order the base is visited before the class list, and a false result
            // from the base stops the walk. Otherwise the list is visited first and the base
            // result is ignored.
            if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__))
                return false;
            // Reading ObjectClasses here loads the list if it has not been loaded yet, and 8 is
            // its slot number.
            callTreeData__.TreeCallAssociated(ObjectClasses, this, 8, callTreeData__);
            if (!callTreeData__.RootFirst)
                base.CallTree(callTreeData__, slot__);
            return true;
        }
        /// <summary>
        /// Goes through the properties, so slot 1 resolves the package reference and slot 8 loads
        /// the class list. GetFieldValue returns the raw fields instead.
        /// </summary>
        public override object GetMemberValue(int slot__)
        {
            switch (slot__)
            {
                case 1:
                    return Package;
                case 2:
                    return MinimumForSeveral;
                case 3:
                    return RangeForSeveral;
                case 4:
                    return MinimumForMany;
                case 5:
                    return RangeForMany;
                case 6:
                    return OverwriteScalarObjects;
                case 7:
                    return IncludeMemberName;
                case 8:
                    return ObjectClasses;
                default:
                    return base.GetMemberValue(slot__);
            }
        }

        /// <summary>
        /// Setters go through the properties, so each change calls OnModified. Slot 1 must hold a
        /// Package or null, or the cast throws. Slot 8 has no case and is passed on to the base.
        /// </summary>
        public override void SetMemberValue(int slot__, object value__)
        {
            switch (slot__)
            {
                case 1:
                    Package = (Package)value__;
                    break;
                case 2:
                    MinimumForSeveral = ValueOf<int>(value__);
                    break;
                case 3:
                    RangeForSeveral = ValueOf<int>(value__);
                    break;
                case 4:
                    MinimumForMany = ValueOf<int>(value__);
                    break;
                case 5:
                    RangeForMany = ValueOf<int>(value__);
                    break;
                case 6:
                    OverwriteScalarObjects = ValueOf<bool>(value__);
                    break;
                case 7:
                    IncludeMemberName = ValueOf<bool>(value__);
                    break;
                default:
                    base.SetMemberValue(slot__, value__);
                    break;
            }
        }
        public override object GetFieldValue(int slot__)
        {
            switch (slot__)
            {
                case 1:
                    return package;
                case 2:
                    return minimumForSeveral;
                case 3:
                    return rangeForSeveral;
                case 4:
                    return minimumForMany;
                case 5:
                    return rangeForMany;
                case 6:
                    return overwriteScalarObjects;
                case 7:
                    return includeMemberName;
                case 8:
                    return objectClasses;
                default:
                    return base.GetFieldValue(slot__);
            }
        }
        /// <summary>
        /// Writes the raw fields and never calls OnModified. Slot 1 accepts any IReference,
        /// including one that is not yet resolved.
        /// </summary>
        public override void SetFieldValue(int slot__, object value__)
        {
            switch (slot__)
            {
                case 1:
                    package = (IReference)value__;
                    break;
                case 2:
                    minimumForSeveral = ValueOf<int>(value__);
                    break;
                case 3:
                    rangeForSeveral = ValueOf<int>(value__);
                    break;
                case 4:
                    minimumForMany = ValueOf<int>(value__);
                    break;
                case 5:
                    rangeForMany = ValueOf<int>(value__);
                    break;
                case 6:
                    overwriteScalarObjects = ValueOf<bool>(value__);
                    break;
                case 7:
                    includeMemberName = ValueOf<bool>(value__);
                    break;
                default:
                    base.SetFieldValue(slot__, value__);
                    break;
            }
        }
        public static IndexedList<CreateTestDataParameterSet> Collection()
        {
            // Builds a top-level list with no parent, Associated flags and slot 0.
            return new IndexedList<CreateTestDataParameterSet>(ItsObjectClass, null, FlagSet.Associated, 0, false, 0, -1);
        }
        public static IndexedList<CreateTestDataParameterSet> Collection(Persistent parent, FlagSet flags, int slot, bool getData)
        {
            return new IndexedList<CreateTestDataParameterSet>(ItsObjectClass, parent, flags, slot, getData, 0, -1);
        }
        public Package Package
        {
            get
            {
                // A field that holds only a reference is swapped for the object it points to.
                // Later reads then skip the lock, and a null field stays null.
                if (!(package is Package) && package != null)
                {
                    lock (locker)
                    {
                        package = package.DeReference(null);
                    }
                }
                return (Package)package;
            }
            set
            {
                package = value;
                // Every property setter marks the object modified after the field changes.
                OnModified();
            }
        }
        public int MinimumForSeveral
        {
            get
            {
                return minimumForSeveral;
            }
            set
            {
                minimumForSeveral = value;
                OnModified();
            }
        }
        public int RangeForSeveral
        {
            get
            {
                return rangeForSeveral;
            }
            set
            {
                rangeForSeveral = value;
                OnModified();
            }
        }
        public int MinimumForMany
        {
            get
            {
                return minimumForMany;
            }
            set
            {
                minimumForMany = value;
                OnModified();
            }
        }
        public int RangeForMany
        {
            get
            {
                return rangeForMany;
            }
            set
            {
                rangeForMany = value;
                OnModified();
            }
        }
        public bool OverwriteScalarObjects
        {
            get
            {
                return overwriteScalarObjects;
            }
            set
            {
                overwriteScalarObjects = value;
                OnModified();
            }
        }
        public bool IncludeMemberName
        {
            get
            {
                return includeMemberName;
            }
            set
            {
                includeMemberName = value;
                OnModified();
            }
        }
        public IndexedList<ObjectClass> ObjectClasses
        {
            get
            {
                // Double-checked locking: the unlocked test keeps later reads fast, and the second
                // test inside the lock stops two threads from both building the list.
                if (objectClasses == null)
                    lock (locker)
                    {
                        if (objectClasses == null)
                            objectClasses = ObjectClass.Collection(this, ObjectClassesFlagSet, 8, true);
                    }
                return objectClasses;
            }
        }
        public int ObjectClassesCount
        {
            get
            {
                // Reading the count forces the list to load on first use.
                return ObjectClasses.Count;
            }
        }
        public override object GetKey(int keyNum__)
        {
            return base.GetKey(keyNum__);
        }
        public override string NominativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.NominativeText);
            }
        }
        public override string DiscriminativeText
        {
            get
            {
                return Utl.Join(AnnotationSeparator, base.DiscriminativeText);
            }
        }

        /// <summary>
        /// Random.Next(n) returns 0 to n-1, so the result runs from the minimum to minimum plus
        /// range minus one. For example, minimum 2 and range 3 gives 2, 3 or 4. A range of 0 always
        /// gives exactly the minimum, and a negative range makes Next throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public int GetSeveralQuantity()
        {
            return minimumForSeveral + random.Next(rangeForSeveral);
        }

        /// <summary>
        /// Follows the same rule as GetSeveralQuantity, using the "many" minimum and range.
        /// </summary>
        public int GetManyQuantity()
        {
            return minimumForMany + random.Next(rangeForMany);
        }

        public bool GenerateFor(Persistent obj)
        {
            // Matches on the object's class, so an empty class list means no object is chosen. The
            // first call loads the list.
            return ObjectClasses.Contains(obj.Class);
        }

        /// <summary>
        /// Hands out the instance's own generator so callers share one sequence of values with the
        /// quantity methods. System.Random is not thread-safe, so concurrent callers must
        /// coordinate.
        /// </summary>
        public System.Random Random
        {
            get
            {
                return random;
            }
        }

        /// <summary>
        /// Only ItemQuantity.Many uses the "many" settings; every other value falls through to the
        /// "several" settings.
        /// </summary>
        public int GetQuantity(ItemQuantity quantity)
        {
            return quantity == ItemQuantity.Many ? GetManyQuantity() : GetSeveralQuantity();
        }
    }
}
