/*
 * Keeps a per-session stack of executions and defines a persistent record with three scalar fields
 * and a lazily loaded list of control properties. SessionThreadContext links each Execution to the
 * one that started it through CallingExecution, and it reads and changes that chain under one
 * lock. StartExecution pushes onto the chain, EndExecution pops, and TransferToCaller moves
 * pending commit data up one level. Implementation copies its scalars to and from database rows
 * and messages, keyed by slot numbers 1 to 3, with the collection at slot 4. Its property setters
 * wrap each change in SetModified and OnModified.
 */
using System; 
using System.Diagnostics;
using System.Transactions;
using System.Xml;
using System.Xml.Serialization;
using Ixdevex.Language;

using Ixdevex.Util;
using Ixdevex.UI;


namespace Ixdevex
{
   /// <summary>
   /// Keeps the chain of nested executions for one session: activeExecution is the innermost, and
   /// following CallingExecution leads back to a base execution whose CallingExecution is null.
   /// </summary>
   internal class SessionThreadContext
   {
      private Session         activeSession;
      private Execution       activeExecution;
      /// <summary>
      /// Every method that reads or relinks activeExecution takes this lock, so a push and a pop
      /// can't interleave.
      /// </summary>
      private object          locker = new object();

      internal SessionThreadContext (Session activeSession)
      {
         this.activeSession   = activeSession;
         // The base execution has no operation, target or collection, and EndExecution refuses to
         // pop it.
         this.activeExecution = Execution.Create(activeSession, null, null, null);
      }

      /// <summary>
      /// Adopts the given execution as active without checking or changing its CallingExecution
      /// link.
      /// </summary>
      internal SessionThreadContext (Session activeSession, Execution activeExecution)
      {
         this.activeExecution = activeExecution;
         this.activeSession = activeSession;
      }

      internal Session ActiveSession
      {
         get {return(activeSession);}
      }

      internal Execution ActiveExecution
      {
         get 
         {
            lock (locker)
            {
               return(activeExecution);
            }
         }
      }
      
      /// <summary>
      /// Pushes a new execution whose caller is the current one; with base B active, starting A
      /// sets A.CallingExecution to B and makes A active.
      /// </summary>
      internal Execution StartExecution(Operation operation, Persistent target, IIxdevexList targetCollection)
      {
         lock (locker)
         {
            Execution exec        = Execution.Create(activeSession, operation, target, targetCollection);
            exec.CallingExecution = activeExecution;
            activeExecution       = exec;
            return(exec);
         }
      }

      /// <summary>
      /// Pops only the innermost execution and returns its caller, which becomes active again.
      /// </summary>
      internal Execution EndExecution (Execution execution, ExecutionResult executionResult)
      {
         lock (locker)
         {
            if (execution != activeExecution)
               throw new InvalidOperationException("Attempt to end non active Execution");
            // At this point execution equals activeExecution, so this check refuses to end the
            // base.
            if (activeExecution.CallingExecution == null)
               throw new InvalidOperationException("Cannot end base execution");
            activeExecution = execution.CallingExecution;
            return(activeExecution);
         }
      }

      /// <summary>
      /// Returns the base execution only when it is the active one and holds pending transactions,
      /// otherwise null; activeExecution itself is not replaced.
      /// </summary>
      internal Execution OutstandingBaseModifications()
      {
         lock (locker)
         {
            if (activeExecution.CallingExecution == null &&
                activeExecution.CommitData.TransactionListCountTotal() > 0)
            {
               Execution exec         = activeExecution;
               // Once the former base has a fresh caller and is marked Modify, EndExecution
               // accepts it, and the new empty execution becomes the active base.
               exec.CallingExecution  = Execution.Create(activeSession, null, null, null);
               exec.Operation         = Operation.Modify;
               return(exec);
            }
            return(null);
         }
      }

      /// <summary>
      /// Merges the source's commit data into its caller's, skipping the merge when there is
      /// nothing pending; the active execution is left unchanged.
      /// </summary>
      internal void TransferToCaller(Execution transferSource)
      {
         lock (locker)
         {
            if (transferSource.CallingExecution == null)
               throw new InvalidOperationException("Cannot transfer mods from base execution");
            if (transferSource.CommitData.TransactionListCountTotal() > 0)
               transferSource.CallingExecution.CommitData.TransferFrom(transferSource.CommitData);
         }
      }
   }


   [DebuggerDisplay("Implementation {NominativeText}")]
   public class Implementation : Persistent
   {
      // static variables
      private static ObjectClass objClass = null;

      // static control object annotations
      private readonly static FlagSet ControlPropertiesFlagSet = new FlagSet(0x00000400);
      /// <summary>
      /// objClass is shared by every instance and must be set before Class, the collection
      /// factories or SaveToDatabase need it.
      /// </summary>
      public static void SetObjectClass(ObjectClass oc)
      {
         objClass = oc;
      }
      public override ObjectClass Class
      {
         get { return(objClass); } 
      }
      public static ObjectClass ItsObjectClass
      {
         get { return(objClass); } 
      }


      /// <summary>
      /// Initialises both the scalars and the control property collection.
      /// </summary>
      public Implementation() : this(true, true)
      {
      }

      // class variables
      private ModuleType                            moduleType;
      private string                                typeName;
      private string                                namePrefix;

      private IndexedList<ControlProperty>          controlProperties = null;

      /// <summary>
      /// Passes false to the base so that the single InitialiseMembers call, which itself calls the
      /// base version, does all the initialising.
      /// </summary>
      public Implementation(bool initScalars, 
bool initCollections) : base(false, false)
      {
          InitialiseMembers(initScalars, initCollections);
      }

      /// <summary>
      /// Leaves the members unset for the loaders to fill; controlProperties stays null until
      /// ControlProperties first loads it.
      /// </summary>
      protected Implementation(Reference thisObj, IReference parentObj) : base(thisObj, parentObj)
      {
      }

      public override FlagSet ClassFlags
      {get
         { return(new FlagSet(0x40140000)); }
      }
         
      // constructor for loading from the database

      public static Implementation CreateFromDatabase(Database db, System.Data.IDataReader dr, Reference thisObj, Persistent parentObj)
      {
         Implementation impl = new Implementation(thisObj, parentObj);
         impl.FillFromDatabase(db, dr);
         return(impl);
      }

      /// <summary>
      /// Base columns are read first, then the three own columns, with moduleType stored as an
      /// integer.
      /// </summary>
      public override void FillFromDatabase(Database db__, System.Data.IDataReader dr__)
      {
         base.FillFromDatabase(db__, dr__);
         moduleType = (ModuleType)  db__.ReadInt32 (dr__, "Implementation_moduleType");
         typeName = db__.ReadString (dr__, "Implementation_typeName");
         namePrefix = db__.ReadString (dr__, "Implementation_namePrefix");
      }
      
      /// <summary>
      /// Rebinds every parameter and calls SaveObject again for as long as it sets repeatInsert__,
      /// and returns false at the first failed save.
      /// </summary>
      public override bool SaveToDatabase(Database db__, Reference id__, object context__)
      {
         bool repeatInsert__;   // set by the call to SaveObject
         do
         {   
            db__.SetParameter("id", id__);
            db__.SetParameter("parent", ParentReference);
            // With no PreviousVersion, the old version is taken as one less than the current one,
            // so version 5 gives 4.
            db__.SetParameter("oldVersion", PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber);   
            db__.SetParameter("newVersion", VersionNumber);
            db__.SetParameter("ModuleType", (int) moduleType);
            db__.SetParameter("TypeName", typeName);
            db__.SetParameter("NamePrefix", namePrefix);
            if (! db__.SaveObject(context__, objClass, out repeatInsert__))   
               return(false);
         }
         while (repeatInsert__);
         return(true);
      }

      // constructor for loading from a message

      public static Implementation CreateFromMessage(Message message, Reference thisObj, IReference parentObj)
      {
         Implementation impl = new Implementation(thisObj, parentObj);
         impl.FillFromMessage(message);
         return(impl);
      }
            
      /// <summary>
      /// Slots 1 to 3 match the ones SaveToMessage appends; every other slot goes to the base.
      /// </summary>
      protected override void SetMemberFromMessage(int slot__, int length__, Message message__)
      {
         switch (slot__)
         {
            case 1:
            {
               moduleType = (ModuleType) message__.ReadInt32();
               break;
            }
            case 2:
            {
               typeName = message__.ReadString();
               break;
            }
            case 3:
            {
               namePrefix = message__.ReadString();
               break;
            }
            default:
            {
               base.SetMemberFromMessage(slot__,length__, message__);
               break;
            }
         }
      }

      protected override void SaveToMessage(Message message__, bool topLevel__)
      {
         // The base writes with topLevel false, so only this outermost call appends the -1
         // terminator.
         base.SaveToMessage(message__, false);
         message__.Append(1, (int) moduleType);
         message__.Append(2, typeName);
         message__.Append(3, namePrefix);
         if (topLevel__)
            message__.Append(-1);
      }

      // Initialiser (and collector for scalar members)
      public override void InitialiseMembers(bool initScalars__, bool initCollections__)
      {
          base.InitialiseMembers(initScalars__, initCollections__);
          // Only the two strings are reset; moduleType keeps its current value.
          if (initScalars__)
          {
              typeName= string.Empty;
              namePrefix= string.Empty;
          }
          if (initCollections__)
          {
              // Passing false creates the list without loading data, unlike the lazy path in
              // ControlProperties, which passes true.
              controlProperties = ControlProperty.Collection(this, ControlPropertiesFlagSet, 4, false); 
          }
      }

      // Tree navigation etc
      public override void DePersist(object context__)
      {
         // Children are de-persisted before the base part of this object.
         foreach (ControlProperty controlProperty in ControlProperties)
            controlProperty.DePersistFrom(ControlProperties, context__);
         base.DePersist(context__);
      }

      public override bool CallTree(CallTreeData callTreeData__, int slot__)
      {
         // RootFirst decides whether the base visit comes before or after the children at slot 4;
         // only in root-first order does a false from the base stop the walk and return false,
         // while in the other order the base result is ignored.
         if (callTreeData__.RootFirst) 
         if (!base.CallTree(callTreeData__, slot__))
            return(false);
         ControlProperties.CallTree(callTreeData__, 4);
         if (!callTreeData__.RootFirst)
         base.CallTree(callTreeData__, slot__);
         
         return(true);
      }

      // Polymorphic access to owned Object properties
      public override object GetMemberValue(int slot__)
      {
         // Reads through the properties, so asking for slot 4 loads the control properties if they
         // are not yet loaded.
         switch (slot__)
         {
            case 1:
               return(ModuleType);
            case 2:
               return(TypeName);
            case 3:
               return(NamePrefix);
            case 4:
               return(ControlProperties);
            default:
               return(base.GetMemberValue(slot__));
         }
      }

      public override void SetMemberValue(int slot__, object value__)
      {
         // Goes through the property setters, so each change is marked as a modification; slot 4
         // has no setter here and falls to the base.
         switch (slot__)
         {
            case 1:
               ModuleType = Persistent.ValueOf<ModuleType>(value__);
               break;
            case 2:
               TypeName = Persistent.ValueOf<string>(value__);
               break;
            case 3:
               NamePrefix = Persistent.ValueOf<string>(value__);
               break;
            default:
               base.SetMemberValue(slot__,value__);
               break;
         }
      }

      // Polymorphic access to own fields
      public override object GetFieldValue(int slot__)
      {
         // Returns raw fields, so slot 4 can be null when the collection was never loaded.
         switch (slot__)
         {
            case 1:
               return(moduleType);
            case 2:
               return(typeName);
            case 3:
               return(namePrefix);
            case 4:
               return(controlProperties);
            default:
               return(base.GetFieldValue(slot__));
         }
      }

      public override void SetFieldValue(int slot__, object value__)
      {
         // Writes fields directly, without SetModified or OnModified.
         switch (slot__)
         {
            case 1:
               moduleType = Persistent.ValueOf<ModuleType>(value__);
               break;
            case 2:
               typeName = Persistent.ValueOf<string>(value__);
               break;
            case 3:
               namePrefix = Persistent.ValueOf<string>(value__);
               break;
            default:
               base.SetFieldValue(slot__, value__);
               break;
         }
      }

      // static collection accessor
      public static IndexedList<Implementation> Collection()
      {
         // Builds a list with no parent, flag set 1 and slot 0, without loading data.
         return (new IndexedList<Implementation>(ItsObjectClass, null, new FlagSet(1), 0, false, 0, -1));
      }

      // collection accessor specifying if data is to be loaded into a collection if empty
      public static IndexedList<Implementation> Collection(Persistent parent,FlagSet flags,int slot,bool getData)
      {
         return (new IndexedList<Implementation>(ItsObjectClass, parent, flags, slot, getData, 0, -1));
      }

      public Format ParentFormat
      {
         // Null when the parent is not a Format.
         get { return(Parent as Format); }
      }

      // Property accessors
      [XmlElement(typeof(string),ElementName="ModuleType")]
      public ModuleType ModuleType
      {
          get
          {
              return moduleType;
          }
          // The change is marked even when the new value equals the old one.
          set
          {
              SetModified();
              moduleType = value;
              OnModified();
          }
      }

      public string TypeName
      {
          get
          {
              return typeName;
          }
          set
          {
              SetModified();
              typeName = value;
              OnModified();
          }
      }

      public string NamePrefix
      {
          get
          {
              return namePrefix;
          }
          set
          {
              SetModified();
              namePrefix = value;
              OnModified();
          }
      }

      public IndexedList<ControlProperty> ControlProperties
      {
         get
         {
            // Double-checked creation: the first reader loads the list from data while holding
            // locker, so concurrent first reads build only one list.
            if (controlProperties == null)
            {
               lock (locker)
               {
                  if (controlProperties == null)
                     controlProperties = ControlProperty.Collection(this, ControlPropertiesFlagSet, 4, true); 
               }
            }
            return(controlProperties);
         }
      }
        
      public int ControlPropertiesCount
      {
         // Reading the count forces the lazy load.
         get {return(ControlProperties.Count);}
      }

      // Key columns accessor
      public override object GetKey(int keyNum__)
      {
         return(base.GetKey(keyNum__));
      }

      // Text representability
      public override string NominativeText
      {
         // Only the base text is passed to the join; no field of this class adds to it.
         get { return(Utl.Join(AnnotationSeparator, base.NominativeText)); }
      }

      public override string DiscriminativeText
      {
         get { return(Utl.Join(AnnotationSeparator, base.DiscriminativeText)); }
      }

      // to string function
      public override string ToString()
      {
         // Empty when there is no Format parent; otherwise a parent named X and a module type Y
         // give "X for Y".
         return(ParentFormat == null ? string.Empty : ParentFormat.Name + " for " + moduleType.ToString());
      }

      public override string TitleText
      {
         // Same text as ToString.
         get {return(ToString());}
      }
   }   

}
