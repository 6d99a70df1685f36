namespace Ixdevex
{
	using System.Data;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using Language;
	using Ixdevex = Ixdevex;

	#region CodeGenerationParameterSet

	/// <summary>
	/// Domain feature: Create model classes using PMC.
	/// </summary>
	[DebuggerDisplay("CodeGenerationParameterSet {NominativeText}")]
	public class CodeGenerationParameterSet : Persistent
	{
		public CodeGenerationParameterSet( bool generateAll ) : this()
		{
			foreach ( Database db in The.Domain.Databases )
			{
				if ( db.Name != "-" )
				UpdateDatabases.Add( db );
			}
			generateModelClasses = generateAll;
			generateOperationClasses = generateAll;
			generateDefaultLayouts = generateAll;
			generateDesktopUiClasses = generateAll;
			generateDefaultDesktopUi = generateAll;
		}

		public static void SetObjectClass( ObjectClass oc )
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

		#region class attributes

		private static ObjectClass objClass = null;

		[XmlIgnore]
		static readonly FlagSet UpdateDatabasesFlagSet = (FlagSet)0x1401;

		#endregion

		#region Construction and Initialisation

		/// <summary>
		/// Create an instance of CodeGenerationParameterSet with default values.
		/// </summary>
		public CodeGenerationParameterSet() : this( true, true ) {}

		/// <summary>
		/// Create an instance of CodeGenerationParameterSet.
		/// </summary>
		public CodeGenerationParameterSet( bool initScalars, bool initCollections )
			: base( false, false )
		{
			InitialiseMembers( initScalars, initCollections );
		}

		/// <summary>
		/// Create an instance of CodeGenerationParameterSet, linking it into its
		/// place in persistent memory.
		/// </summary>
		internal CodeGenerationParameterSet( Reference thisObj, IReference parentObj )
			: base( thisObj, parentObj )
		{
		}

		#endregion Construction and Initialisation

		#region Persistence

		/// <summary>
		/// Get the class flags for this particular persistent class.
		/// </summary>
		public override FlagSet ClassFlags
		{
			get
			{
				return new FlagSet( 128 );
			}
		}

		/// <summary>
		/// Create an instance of this class from a message (remote update).
		/// </summary>
		/// <param name="message">The message</param>
		/// <param name="thisObj">The object's id</param>
		/// <param name="parentObj">The parent object</param>
		public static CodeGenerationParameterSet CreateFromMessage( Message message, Reference thisObj,
		                                                            IReference parentObj )
		{
			CodeGenerationParameterSet result = new CodeGenerationParameterSet( thisObj, parentObj );
			result.FillFromMessage( message );
			return result;
		}

		/// <summary>
		/// Set member of this persistent instance (by slot identifier) from a message.
		/// </summary>
		/// <param name="slot__">Member identifier</param>
		/// <param name="length__">Total length of remaining input (in bytes)</param>
		/// <param name="message__">Message to extract data from</param>
		protected override void SetMemberFromMessage( int slot__, int length__, Message message__ )
		{
			switch ( slot__ )
			{
			case 1:
				generateModelClasses = message__.ReadBoolean();
				break;

			case 2:
				generateOperationClasses = message__.ReadBoolean();
				break;

			case 3:
				generateDefaultLayouts = message__.ReadBoolean();
				break;

			case 4:
				generateDesktopUiClasses = message__.ReadBoolean();
				break;

			case 5:
				generateDefaultDesktopUi = message__.ReadBoolean();
				break;

			default:
				base.SetMemberFromMessage( slot__, length__, message__ );
				break;
			}
		}

		/// <summary>
		/// Save this instance to a message (for remote update).
		/// </summary>
		/// <param name="message__"></param>
		/// <param name="topLevel__"></param>
		protected override void SaveToMessage( Message message__, bool topLevel__ )
		{
			base.SaveToMessage( message__, false );
			message__.Append( 1, generateModelClasses );
			message__.Append( 2, generateOperationClasses );
			message__.Append( 3, generateDefaultLayouts );
			message__.Append( 4, generateDesktopUiClasses );
			message__.Append( 5, generateDefaultDesktopUi );
			if ( topLevel__ )
				message__.Append( -1 );
		}

		/// <summary>
		/// Initialise members of the class.
		/// </summary>
		/// <param name="initScalars__">If <c>true</c> then scalar members are initialised</param>
		/// <param name="initCollections__">If <c>true</c> then collections are initialised</param>
		public override void InitialiseMembers( bool initScalars__, bool initCollections__ )
		{
			base.InitialiseMembers( initScalars__, initCollections__ );

			if ( initScalars__ )
			{
			}

			if ( initCollections__ )
			{
			}
		}

		/// <summary>
		/// Call the supplied tree call action 'associatedAction' passing in each assocated object
		/// and the associated object's type.  Indicate whether this action should be called before or
		/// after this instance by the 'callBeforeAttribute' and 'callAfterAttribute' flags respectively.
		/// </summary>
		/// <param name="callTreeData__"></param>
		/// <param name="slot__">Mask of slots to be included (0 means all)</param>
		/// <returns><c>true</c> of call tree should continue; <c>false</c> otherwise.</returns>
		public override bool CallTree( CallTreeData callTreeData__, int slot__ )
		{
			if ( callTreeData__.RootFirst && !base.CallTree( callTreeData__, slot__ ) )
				return false;

			callTreeData__.TreeCallAssociated( UpdateDatabases, this, 6, callTreeData__ );

			if ( !callTreeData__.RootFirst )
				base.CallTree( callTreeData__, slot__ );

			return true;
		}
		#endregion Persistence

		#region Access to all members

		/// <summary>
		/// Get the value of a member as an object (by slot number).  If the value is an
		/// object then it is returned as a reference.
		/// </summary>
		/// <param name="slot__">Slot number of member value required</param>
		/// <returns>Value of the member</returns>
		public override object GetMemberValue( int slot__ )
		{
			switch ( slot__ )
			{
			case 1:
				return this.GenerateModelClasses;

			case 2:
				return this.GenerateOperationClasses;

			case 3:
				return this.GenerateDefaultLayouts;

			case 4:
				return this.GenerateDesktopUiClasses;

			case 5:
				return this.GenerateDefaultDesktopUi;

			case 6:
				return UpdateDatabases;

			}

			return base.GetMemberValue( slot__ );
		}

		/// <summary>
		/// Set the value of a member as an object (by slot number).
		/// </summary>
		/// <param name="slot__">Slot number of member value required</param>
		/// <param name="value__">Value to set</param>
		public override void SetMemberValue( int slot__, object value__ )
		{
			switch ( slot__ )
			{
			case 1:
				this.GenerateModelClasses = Persistent.ValueOf<bool>( value__ );

				return;

			case 2:
				this.GenerateOperationClasses = Persistent.ValueOf<bool>( value__ );

				return;

			case 3:
				this.GenerateDefaultLayouts = Persistent.ValueOf<bool>( value__ );

				return;

			case 4:
				this.GenerateDesktopUiClasses = Persistent.ValueOf<bool>( value__ );

				return;

			case 5:
				this.GenerateDefaultDesktopUi = Persistent.ValueOf<bool>( value__ );

				return;

			}

			base.SetMemberValue( slot__, value__ );
		}

		/// <summary>
		/// Get the value of a field as an object (by slot number).  If the value is an
		/// object then it is returned as a reference.
		/// </summary>
		/// <param name="slot__">Slot number of field value required</param>
		/// <returns>Value of the field</returns>
		public override object GetFieldValue( int slot__ )
		{
			switch ( slot__ )
			{
			case 1:
				return this.generateModelClasses;

			case 2:
				return this.generateOperationClasses;

			case 3:
				return this.generateDefaultLayouts;

			case 4:
				return this.generateDesktopUiClasses;

			case 5:
				return this.generateDefaultDesktopUi;

			case 6:
				return this.updateDatabases;

			}

			return base.GetFieldValue( slot__ );
		}

		/// <summary>
		/// Set the value of a field as an object (by slot number).
		/// </summary>
		/// <param name="slot__">Slot number of field value required</param>
		/// <param name="value__">Value to set</param>
		public override void SetFieldValue( int slot__, object value__ )
		{
			switch ( slot__ )
			{
			case 1:
				this.generateModelClasses = Persistent.ValueOf<bool>( value__ );

				return;

			case 2:
				this.generateOperationClasses = Persistent.ValueOf<bool>( value__ );

				return;

			case 3:
				this.generateDefaultLayouts = Persistent.ValueOf<bool>( value__ );

				return;

			case 4:
				this.generateDesktopUiClasses = Persistent.ValueOf<bool>( value__ );

				return;

			case 5:
				this.generateDefaultDesktopUi = Persistent.ValueOf<bool>( value__ );

				return;

			}

			base.SetFieldValue( slot__, value__ );
		}
		#endregion Access to all members

		#region Collection

		/// <summary>
		/// Return a collection of all instances of CodeGenerationParameterSet.
		/// </summary>
		/// <returns>Collection of CodeGenerationParameterSet</returns>
		public static IndexedList<CodeGenerationParameterSet> Collection()
		{
			return new IndexedList<CodeGenerationParameterSet>( ItsObjectClass, null, (FlagSet)1,
			                                                    0, false, 0, -1 );
		}

		/// <summary>
		/// Return all the member of this collection of CodeGenerationParameterSet satisfying the supplied flags.
		/// </summary>
		/// <param name="parent">The parent of the collection</param>
		/// <param name="flags">Mask to obtain only required collection members</param>
		/// <param name="slot">The slot in the parent assigned to the collection </param>
		/// <param name="getData">If <c>true</c> any members not present are obtained from persistent storage</param>
		/// <returns></returns>
		public static IndexedList<CodeGenerationParameterSet> Collection( Persistent parent, FlagSet flags, int slot,
		                                                                  bool getData )
		{
			return new IndexedList<CodeGenerationParameterSet>( ItsObjectClass, parent, flags, slot, getData,
			                                                    0, -1 );
		}

		#endregion Collection

		#region Members

		private bool generateModelClasses = false;

		private bool generateOperationClasses = false;

		private bool generateDefaultLayouts = false;

		private bool generateDesktopUiClasses = false;

		private bool generateDefaultDesktopUi = false;

		private IndexedList<Database> updateDatabases = null;

		/// <summary>
		/// Add classes to model corresponding to PMC model compiler.
		/// </summary>
		public bool GenerateModelClasses
		{
			get
			{
				return generateModelClasses;
			}
			set
			{
				generateModelClasses = value;
				OnModified();
			}
		}

		/// <summary>
		/// Add operations to model corresponding to PMC model compiler.
		/// </summary>
		public bool GenerateOperationClasses
		{
			get
			{
				return generateOperationClasses;
			}
			set
			{
				generateOperationClasses = value;
				OnModified();
			}
		}

		/// <summary>
		/// Add layouts to model corresponding to PMC model compiler.
		/// </summary>
		public bool GenerateDefaultLayouts
		{
			get
			{
				return generateDefaultLayouts;
			}
			set
			{
				generateDefaultLayouts = value;
				OnModified();
			}
		}

		/// <summary>
		/// Create desktop UI classes.
		/// </summary>
		public bool GenerateDesktopUiClasses
		{
			get
			{
				return generateDesktopUiClasses;
			}
			set
			{
				generateDesktopUiClasses = value;
				OnModified();
			}
		}

		/// <summary>
		/// Add UI class to model corresponding to PMC model compiler.
		/// </summary>
		public bool GenerateDefaultDesktopUi
		{
			get
			{
				return generateDefaultDesktopUi;
			}
			set
			{
				generateDefaultDesktopUi = value;
				OnModified();
			}
		}

		/// <summary>
		/// List of all databases targeted by the model.
		/// </summary>
		public IndexedList<Database> UpdateDatabases
		{
			get
			{
				if ( this.updateDatabases != null )
					return this.updateDatabases;

				lock ( locker )
					if ( this.updateDatabases == null )
						this.updateDatabases = Ixdevex.Database.Collection( this, UpdateDatabasesFlagSet,
						                                                       6, true );
				return this.updateDatabases;

			}
		}

		/// <summary>
		/// Number of UpdateDatabases (Database) members.
		/// </summary>
		public int UpdateDatabasesCount
		{
			get
			{
				return UpdateDatabases.Count;
			}
		}
		#endregion Members

		#region Key

		/// <summary>
		/// Get the member values for the given key
		/// </summary>
		/// <param name="keyNum__">The key number</param>
		/// <returns>An array of the member values</returns>
		public override object GetKey( int keyNum__ )
		{
			return base.GetKey( keyNum__ );
		}
		#endregion Key

		#region Presentation

		/// <summary>
		/// A short textual description used when presenting this without
		/// the class, in the context of an instance of this class.
		/// </summary>
		public override string NominativeText
		{
			get
			{
				return Utl.Join( AnnotationSeparator, new string[] { base.NominativeText } );
			}
		}

		/// <summary>
		/// Compute a string for both the class and instance.  If an
		/// object is associated with this one, this should give a full
		/// description of this instance.
		/// </summary>
		public override string DiscriminativeText
		{
			get
			{
				return Utl.Join( AnnotationSeparator, new string[] { base.DiscriminativeText } );
			}
		}
		#endregion Presentation
	}
	#endregion CodeGenerationParameterSet
}
