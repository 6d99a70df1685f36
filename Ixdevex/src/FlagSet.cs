using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Ixdevex {
  /// <summary>
  /// Flags for assembly properties and such
  /// </summary>
  [TypeConverter(typeof(MultiValueConverter))]
  [DebuggerDisplay("{ToString()} ({ordinal})")]
  public struct FlagSet : IMultiValue {
    /// <summary>
    /// None
    /// </summary>
    public const int Empty = 0;

    /// <summary>
    /// Associated members
    /// </summary>
    public const int Associated = 0x1 << 0;

    /// <summary>
    /// Mixed class memberships
    /// </summary>
    public const int Diverse = 0x1 << 1;

    /// <summary>
    /// To prohibit changes
    /// </summary>
    public const int ReadOnly = 0x1 << 2;

    /// <summary>
    /// Content can flow over database boundaries
    /// </summary>
    public const int Distributed = 0x1 << 3;

    /// <summary>
    /// Lookup from a choice list
    /// </summary>
    public const int Discriminative = 0x1 << 4;

    /// <summary>
    /// Lookup in a Drops list
    /// </summary>
    public const int Nominative = 0x1 << 5;

    /// <summary>
    /// Optimize for name maintenance
    /// </summary>
    public const int Distinctive = 0x1 << 6;

    /// <summary>
    /// Is flush as transaction is committed
    /// </summary>
    public const int Volatile = 0x1 << 7;

    /// <summary>
    /// Order matters
    /// </summary>
    public const int Ordered = 0x1 << 8;

    /// <summary>
    /// An associated choice
    /// </summary>
    public const int HasField = 0x1 << 9;

    /// <summary>
    /// Distinguishes enumerations, 
    /// to avoid implied overlap
    /// </summary>
    public const int MultipleObject = 0x1 << 10;

    /// <summary>
    /// multiple MultipleObject
    /// </summary>
    public const int MultipleMany = 0x1 << 11;

    /// <summary>
    /// To use the file database layout model
    /// </summary>
    public const int UseLinkTable = 0x1 << 12;

    /// <summary>
    /// Members are written to integrated repository
    /// </summary>
    public const int Modified = 0x1 << 13;

    /// <summary>
    /// For read-only (GetObject) code
    /// </summary>
    public const int Orphan = 0x1 << 14;

    /// <summary>
    /// Represents a live link to an
    /// object in the integrated repository
    /// </summary>
    public const int Attached = 0x1 << 15;

    /// <summary>
    /// Content could not be defined
    /// </summary>
    public const int Invalid = 0x1 << 16;

    /// <summary>
    /// Object is scheduled to be deleted
    /// with the next write to the
    /// integrated repository
    /// </summary>
    public const int Deleted = 0x1 << 17;

    /// <summary>
    /// Indicates that an expanded copy is required
    /// </summary>
    public const int CloneOnMutate = 0x1 << 18;

    /// <summary>
    /// Indicates that each variation of an object
    /// is preserved automatically, producing volumes
    /// </summary>
    public const int KeepVersions = 0x1 << 19;

    /// <summary>
    /// Indicates that hashed objects are kept
    /// in cache for re-use
    /// </summary>
    public const int UseCache = 0x1 << 20;

    /// <summary>
    /// Indicates that ordered objects
    /// should be separated for convenient
    /// numbering
    /// </summary>
    public const int AllowOrder = 0x1 << 21;

    /// <summary>
    /// Creates a log for added object link
    /// </summary>
    public const int LogAssociations = 0x1 << 22;

    /// <summary>
    /// Is a Singleton
    /// </summary>
    public const int Singleton = 0x1 << 23;

    /// <summary>
    /// Index field must be unique for writing
    /// </summary>
    public const int WriteLock = 0x1 << 24;

    /// <summary>
    ///  Same for reading
    /// </summary>
    public const int ReadLock = 0x1 << 25;

    /// <summary>
    /// Object cannot roll over databases
    /// </summary>
    public const int Secured = 0x1 << 26;

    /// <summary>
    /// Primary database description
    /// </summary>
    public const int Primary = 0x1 << 27;

    /// <summary>
    /// system
    /// </summary>
    public const int Reserved = 0x1 << 28;

    /// <summary>
    /// default is supported
    /// </summary>
    public const int Optional = 0x1 << 29;

    /// <summary>
    /// Is a master file
    /// </summary>
    public const int SaveInConfiguration = 0x1 << 30;

    internal const int MemberFlags = Associated | Diverse | ReadOnly | Distributed | Discriminative
      | Nominative | Distinctive | Volatile | Ordered | HasField | MultipleObject | MultipleMany
      | UseLinkTable | Optional;
    internal const int CollectionFlags = Associated | Diverse | Distributed | Volatile | Ordered
      | MultipleObject | MultipleMany | UseLinkTable;
    internal const int ObjectClassFlags = Volatile | CloneOnMutate | KeepVersions | UseCache | AllowOrder
        | LogAssociations | Singleton | WriteLock | ReadLock | Secured | Primary | SaveInConfiguration;
    internal const int ClassCategoryFlags = Volatile | CloneOnMutate | KeepVersions | UseCache | AllowOrder
        | LogAssociations | WriteLock | ReadLock | Secured | Primary | SaveInConfiguration;
    internal const int PersistentFlags = Modified | Orphan | Attached | Invalid | Deleted;
    public const int TopValue = 0x7FFFFFFF;

    /// <summary>
    /// The static table of appropriate lookups for this structure
    /// used internally.
    /// </summary>
    public static readonly SourcePair[] sourcePairs = new SourcePair[] {
      new SourcePair(Empty, ""),
      new SourcePair(Associated, "associated"),
      new SourcePair(Diverse, "diverse"),
      new SourcePair(ReadOnly, "read only"),
      new SourcePair(Distributed, "distributed"),
      new SourcePair(Discriminative, "discriminative"),
      new SourcePair(Nominative, "nominative"),
      new SourcePair(Distinctive, "distinctive"),
      new SourcePair(Volatile, "volatile"),
      new SourcePair(Ordered, "ordered"),
      new SourcePair(HasField, "has field"),
      new SourcePair(MultipleObject, "multiple object"),
      new SourcePair(MultipleMany, "multiple many"),
      new SourcePair(UseLinkTable, "use link table"),
      new SourcePair(Modified, "modified"),
      new SourcePair(Orphan, "orphan"),
      new SourcePair(Attached, "attached"),
      new SourcePair(Invalid, "invalid"),
      new SourcePair(Deleted, "deleted"),
      new SourcePair(CloneOnMutate, "clone on mutate"),
      new SourcePair(KeepVersions, "keep versions"),
      new SourcePair(UseCache, "use cache"),
      new SourcePair(AllowOrder, "allow order"),
      new SourcePair(LogAssociations, "log associations"),
      new SourcePair(Singleton, "singleton"),
      new SourcePair(WriteLock, "write lock"),
      new SourcePair(ReadLock, "read lock"),
      new SourcePair(Secured, "secured"),
      new SourcePair(Primary, "primary"),
      new SourcePair(Reserved, "reserved"),
      new SourcePair(Optional, "optional"),
      new SourcePair(SaveInConfiguration, "save in configuration"),
    };

    /// <summary>
    /// Named Name Object Pair to be used to setup the
    /// look up table for this structure.
    /// </summary>
    public class SourcePair : ISourcePair {
      FlagSet ordinal_;
      string text_;

      /// <summary>
      /// The ordinal of the name object pair, which is the value of
      /// the flag
      /// </summary>
      public FlagSet ordinal { get { return ordinal_; } }

      /// <summary>
      /// the integer cast of ordinal for access that needs that
      /// </summary>
      public int intOrdinal { get { return ordinal_; } }

      /// <summary>
      /// The multi value ordinal for systems not aware that this class
      /// is a legal implementer of IMultiValue
      /// </summary>
      public IMultiValue multiValueOrdinal { get { return (IMultiValue)ordinal; } }

      /// <summary>
      /// The text associated with this ordinal. 
      /// This is the flag description
      /// </summary>
      public string text { get { return text_; } }
      internal SourcePair(int ordinal, string text) {
        text_ = text;
        ordinal_ = ordinal;
      }
    }

    /// <summary>
    /// Returns true if this instance contains all flags in the supplied set
    /// </summary>
    /// <param name="fs">The subject flags.</param>
    /// <returns>True if the flags set represented by this FlagSet contains all flags in the supplied set</returns>
    public bool AllSet(FlagSet fs) {
      return (ordinal & fs.ordinal) == fs.ordinal;
    }

    /// <summary>
    /// Evalutes the subject by pulling out its value and ANDing it with this
    /// unit.  Returns true if this object contains any of the
    /// provided flags.
    /// </summary>
    /// <param name="fs">The subject flags.</param>
    /// <returns>True if this copy any flags of the supplied subject.</returns>
    public bool AnySet(FlagSet fs) {
      return (ordinal & fs.ordinal) != 0;
    }

    /// <summary>
    /// Evalutes the subject by pulling out its value and ANDing it with this
    /// unit.  Returns true if this object contains none of the
    /// provided flags.
    /// </summary>
    /// <param name="fs">The subject flags.</param>
    /// <returns>True if this copy contains none of the supplied flags.</returns>
    public bool AllClear(FlagSet fs) {
      return (ordinal & fs.ordinal) == 0;
    }

    /// <summary>
    /// Evalutes the subject by pulling out its value and ANDing it with this
    /// instance.  
    /// </summary>
    /// <param name="fs">The subject flags.</param>
    /// <returns>True if this copy inverse contains any of the supplied subject.</returns>
    public bool AnyClear(FlagSet fs) {
      return (ordinal & fs.ordinal) != fs.ordinal;
    }

    /// <summary>
    /// Sets the flags in this copy specified by the parameter
    /// </summary>
    /// <param name="fs">Containing the flags to set</param>
    public void Set(FlagSet fs) {
      ordinal |= fs.ordinal;
    }

    /// <summary>
    /// Clears the flags from this copy specified by the paramater.
    /// </summary>
    /// <param name="fs">Containing the flags to clear.</param>
    public void Clear(FlagSet fs) {
      ordinal &= ~fs.ordinal;
    }

    #region Utility Functions
    /// <summary>
    /// Implicit conversion to int
    /// </summary>
    /// <param name="val">Object to convert</param>
    /// <returns>Integer representing the enum that this
    /// object represents</returns>
    public static implicit operator int (FlagSet val) {
      return val.ordinal;
    }

    /// <summary>
    /// Implicit conversion back into class from int
    /// </summary>
    /// <param name="ordinal">integer ordinal to build from</param>
    /// <returns>Result of conversion</returns>
    public static implicit operator FlagSet(int ordinal) {
      return new FlagSet(ordinal);
    }

    /// <summary>
    /// Explicit conversion into string
    /// </summary>
    /// <param name="val">Value to convert from</param>
    /// <returns>Result of conversion</returns>
    public static explicit operator string(FlagSet val) {
      return val.ToString();
    }

    /// <summary>
    /// Implicit conversion back into object from string
    /// </summary>
    /// <param name="input">String to convert</param>
    /// <returns>The object that this text is identified with</returns>
    public static implicit operator FlagSet(string input) {
      return Parse(input);
    }

    /// <summary>
    /// Returns true if this instance equals the provided object.
    /// </summary>
    /// <param name="val">An object to compare to this one</param>
    /// <returns>True if it is equal, false otherwise.</returns>
    public override bool Equals(Object val) {
      return val is FlagSet && ((FlagSet)val).ordinal == ordinal;
    }

    /// <summary>
    /// Required to implement this class in Hash collections
    /// </summary>
    /// <returns>An integer base on the value of this object</returns>
    public override int GetHashCode() {
      return ordinal;
    }

    /// <summary>
    /// This class as Text
    /// </summary>
    /// <returns>Returns this instance as a string.</returns>
    public override string ToString() {
      return Utl.MultiValueText(this);
    }

    /// <summary>
    /// Parse the input string and convert it into an object based on the Multi Value class. This function
    /// is used in the implementation of an implicit conversion of this class.
    /// </summary>
    /// <param name="input">A string containing the data to convert</param>
    /// <returns>An object of this multi test ype</returns>
    public static FlagSet Parse(string input) {
      return (FlagSet)Utl.ParseMultiValue(input, sourcePairs, true);
    }

    /// <summary>
    /// Tells if this structure is a combinable member
    /// of set (true) or a distinct/indivisible member (false)
    /// </summary>
    public bool IsCombinable { get { return true; } }

    /// <summary>
    /// Returns a list of distinct values assocaited with this structure
    /// </summary>
    public ISourcePair[] SourcePairs { get { return sourcePairs; } }


    /// <summary>
    /// Initialize with the provided <paramref name="ordinal" /> value.
    /// </summary>
    /// <param name="ordinal">The  value to use </param>
    public FlagSet(int ordinal) {
      if (ordinal < 0)
        throw new ArgumentOutOfRangeException("ordinal", ordinal, "Invalid value for multi value struct"); ;
      this.ordinal = ordinal;
    }

    internal string CodeExpression(string orSeparator) {
      string text;
      if (ordinal == 0)
        return "FlagSet.Empty";
      text = "";
      for (int i = 1; i < sourcePairs.Length; i++) {
        int bits = ordinal & sourcePairs[i].ordinal;
        if (bits != 0) {
          text += (text.Length > 0 ? orSeparator : "")
            + "FlagSet." + Utl.PascalCase(sourcePairs[i].text);
        }
      }
      return text;
    }
    #endregion

    /// <summary>
    /// The value of this structure. This valud is 
    /// the underlying integer value to which
    /// any other type conversion methods refer.
    /// </summary>
    public int ordinal;

    /// <summary>
    /// The native integer value of this class.
    /// </summary>
    public int Ordinal {
      get { return ordinal; }
      set { ordinal = value; }
    }
  }
}
