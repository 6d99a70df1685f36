namespace Ixdevex
{
	using System;
	using System.Data;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using Language;
	using Ixdevex = Ixdevex;

	#region Allowance

	/// <summary>
	/// Specifies the combination of route an access string that allows access to an operation.
	/// </summary>
	[DebuggerDisplay("Allowance {NominativeText}")]
	public class Allowance : Persistent
	{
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
		static readonly FlagSet OperationsFlagSet = (FlagSet)0x1409;

		[XmlIgnore]
		static readonly FlagSet LayoutsFlagSet = (FlagSet)0x1409;

		#endregion

		#region Construction and Initialisation

		/// <summary>
		/// Create an instance of Allowance with default values.
		/// </summary>
		public Allowance() : this( true, true ) {}

		/// <summary>
		/// Create an instance of Allowance.
		/// </summary>
		public Allowance( bool initScalars, bool initCollections )
			: base( false, false )
		{
			InitialiseMembers( initScalars, initCollections );
		}

		/// <summary>
		/// Create an instance of Allowance, linking it into its
		/// place in persistent memory.
		/// </summary>
		protected Allowance( Reference thisObj, IReference parentObj )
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
				return new FlagSet( 0x40140000 );
			}
		}

		/// <summary>
		/// Create an instance of this class from a database.
		/// </summary>
		/// <param name="db">The database</param>
		/// <param name="dr">The datareader</param>
		/// <param name="thisObj">The object id</param>
		/// <param name="parentObj">The parent object</param>
		public static Allowance CreateFromDatabase( Database db, IDataReader dr, Reference thisObj,
		                                            Persistent parentObj )
		{
			Allowance result = new Allowance( thisObj, parentObj );
			result.FillFromDatabase( db, dr );
			return result;
		}

		/// <summary>
		/// Fill this instance from a database.  This is used when the object is not included as the end of a tree, when using SetIncludes().
		/// </summary>
		/// <param name="db__">The database</param>
		/// <param name="dr__">The datareader</param>
		public override void FillFromDatabase( Database db__, IDataReader dr__ )
		{
			base.FillFromDatabase( db__, dr__ );
			this.accessString = db__.ReadString( dr__, "Allowance_accessString" );
			this.recursionType = (RecursionType)db__.ReadInt32( dr__, "Allowance_recursionType" );
		}

		/// <summary>
		/// Save this instance to the database, using the given id and context.  This
		/// saves only this instance, not following any tree.
		/// </summary>
		/// <param name="db__">The database</param>
		/// <param name="id__">The id of this instance</param>
		/// <param name="context__">The context of the save</param>
		/// <returns><c>True</c> if save was successful, <c>false</c> if not (i.e. possible concurrency error)</returns>
		public override bool SaveToDatabase( Database db__, Reference id__, object context__ )
		{
			bool repeat__;

			do
			{
				db__.SetParameter( "id", id__ );
				db__.SetParameter( "parent", ParentReference );
				db__.SetParameter( "oldVersion", PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber );
				db__.SetParameter( "newVersion", VersionNumber );
				db__.SetParameter( "AccessString", accessString );
				db__.SetParameter( "RecursionType", (int)recursionType );
				if ( !db__.SaveObject( context__, objClass, out repeat__ ) )
					return false;
			}
			while ( repeat__ );

			return true;
		}

		/// <summary>
		/// Create an instance of this class from a message (remote update).
		/// </summary>
		/// <param name="message">The message</param>
		/// <param name="thisObj">The object's id</param>
		/// <param name="parentObj">The parent object</param>
		public static Allowance CreateFromMessage( Message message, Reference thisObj, IReference parentObj )
		{
			Allowance result = new Allowance( thisObj, parentObj );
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
			case 2:
				accessString = message__.ReadString();
				break;

			case 3:
				this.recursionType = (RecursionType)message__.ReadInt32();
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
			message__.Append( 2, accessString );
			message__.Append( 3, (int)recursionType );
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
				this.accessString = string.Empty;
			}

			if ( initCollections__ )
			{
				operations = Operation.Collection( this, OperationsFlagSet, 1, false );
				this.layouts = Layout.Collection( this, LayoutsFlagSet, 4, false );
			}
		}

		/// <summary>
		/// Called by the parent onto any objects being overwritten by persistent objects read back from the database.
		/// </summary>
		/// <param name="context__">The context of the save</param>
		public override void DePersist( object context__ )
		{
			foreach ( Operation c1 in Operations )
				c1.DePersistFrom( Operations, context__ );

			foreach ( Layout c2 in Layouts )
				c2.DePersistFrom( Layouts, context__ );

			base.DePersist( context__ );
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

			callTreeData__.TreeCallAssociated( Operations, this, 1, callTreeData__ );
			callTreeData__.TreeCallAssociated( this.Layouts, this, 4, callTreeData__ );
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
				return Operations;

			case 2:
				return this.AccessString;

			case 3:
				return this.RecursionType;

			case 4:
				return this.Layouts;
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
			case 2:
				this.AccessString = Persistent.ValueOf<string>( value__ );

				return;

			case 3:
				this.RecursionType = Persistent.ValueOf<RecursionType>( value__ );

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
				return this.operations;

			case 2:
				return this.accessString;

			case 3:
				return this.recursionType;

			case 4:
				return this.layouts;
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
			case 2:
				this.accessString = Persistent.ValueOf<string>( value__ );

				return;

			case 3:
				this.recursionType = Persistent.ValueOf<RecursionType>( value__ );

				return;
			}

			base.SetFieldValue( slot__, value__ );
		}
		#endregion Access to all members

		#region Collection

		/// <summary>
		/// Return a collection of all instances of Allowance.
		/// </summary>
		/// <returns>Collection of Allowance</returns>
		public static IndexedList<Allowance> Collection()
		{
			return new IndexedList<Allowance>( ItsObjectClass, null, (FlagSet)1, 0, false, 0, -1 );
		}

		/// <summary>
		/// Return all the member of this collection of Allowance satisfying the supplied flags.
		/// </summary>
		/// <param name="parent">The parent of the collection</param>
		/// <param name="flags">Mask to obtain only required collection members</param>
		/// <param name="slot">The slot in the parent assigned to the collection </param>
		/// <param name="getData">If <c>true</c> any members not present are obtained from persistent storage</param>
		/// <returns></returns>
		public static IndexedList<Allowance> Collection( Persistent parent, FlagSet flags, int slot, bool getData )
		{
			return new IndexedList<Allowance>( ItsObjectClass, parent, flags, slot, getData, 0, -1 );
		}

		#endregion Collection

		#region Members

		private string accessString = null;

		private RecursionType recursionType = RecursionType.Unlimited;

		/// <summary>
		/// The parent permit of the Allowance (which combine to specify the access rights for a UI with the intended operation).
		/// </summary>
		public Permit ParentPermit
		{
			get
			{
				return this.Parent as Permit;
			}
		}

		private IndexedList<Operation> operations = null;

		/// <summary>
		/// The collection of Operation specifying the intended operation in the combination that allows access.
		/// </summary>
		public IndexedList<Operation> Operations
		{
			get
			{
				if ( this.operations != null )
					return this.operations;

				lock ( locker )
					if ( this.operations == null )
						this.operations = Ixdevex.Operation.Collection( this, OperationsFlagSet, 1, true );
				return this.operations;

			}
		}

		/// <summary>
		/// Number of Operations (Operation) members.
		/// </summary>
		public int OperationsCount
		{
			get
			{
				return Operations.Count;
			}
		}

		/// <summary>
		/// The allowing access string used by the UI interface to obtain its own method's rights.
		/// </summary>
		public string AccessString
		{
			get
			{
				return accessString;
			}
			set
			{
				SetModified();
				accessString = value;
				OnModified();
			}
		}

		/// <summary>
		/// If unlimited, Route is the full list of objects.  If simple or complex, it is the promiscous chain.
		/// </summary>
		[XmlElement( ElementName = "RecursionType", Type = typeof ( string ) )]
		public RecursionType RecursionType
		{
			get
			{
				return recursionType;
			}
			set
			{
				SetModified();
				recursionType = value;
				OnModified();
			}
		}

		private IndexedList<Layout> layouts = null;

		/// <summary>
		/// Collection of Layout containing layouts allowed only when the conditions are satisfied.
		/// </summary>
		public IndexedList<Layout> Layouts
		{
			get
			{
				if ( this.layouts != null )
					return this.layouts;

				lock ( locker )
					if ( this.layouts == null )
						this.layouts = Ixdevex.Layout.Collection( this, LayoutsFlagSet, 4, true );

				return this.layouts;
			}
		}

		/// <summary>
		/// Number of Layouts (Layout) members.
		/// </summary>
		public int LayoutsCount
		{
			get
			{
				return Layouts.Count;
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
	#endregion Allowance
}
