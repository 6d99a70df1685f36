/*
 * Holds one text style, made of a normal colour pair, a highlighted colour pair and a font, as a
 * persisted object, and moves those five values between its fields, database rows, messages and
 * slot-indexed accessors. Each value keeps one fixed slot number from 1 to 5 in every slot switch
 * and in the message format, and any other slot is handed to the Persistent base. Stored and
 * received objects are built through the protected constructor and then filled, so
 * InitialiseMembers is skipped for them. Until SetObjectClass runs, the shared class metadata is
 * null, so Class, the collection fetchers and SaveToDatabase all see null. Width and height
 * measurement go straight to the font.
 */
using Ixdevex.UI;
using System.Data;
using Ixdevex.Util;
using Ixdevex.Language;

namespace Ixdevex
{
	/// <summary>
	/// Specifies the character, font and background properties for a displayed text string.
	/// </summary>

	[System.Diagnostics.DebuggerDisplay("TextStyle {NominativeText}")]
	public class TextStyle : Persistent
	{
		/// <summary>
		/// Sets the metadata shared by every instance. objClass starts as null, and this is the
		/// only code that assigns it.
		/// </summary>
		public static void SetObjectClass( ObjectClass oc ) { objClass = oc; }
		/// <summary>
		/// This object instance's class. See <see cref="Persistent.Class"/>.
		/// </summary>
		public override ObjectClass Class { get { return objClass; } }
		/// <summary>
		/// This object class's metadata (see <see cref="Persistent.Class"/>).
		/// </summary>
		public static ObjectClass ItsObjectClass { get { return objClass; } }
		/// <summary>
		/// Static, so one value serves all instances. It is read by Class, ItsObjectClass,
		/// SaveToDatabase and both Collection overloads.
		/// </summary>
		private static ObjectClass objClass = null;

		// Constructors and static instance factories

		/// <summary>
		/// Initialises a new transient (unsaved) object.
		/// </summary>
		
		public TextStyle() : this( true, true ) { }
		
		/// <param name="initScalars">
		/// If false, scalar and text members will be initialised to appropriate default values but no other initialisation work will be done.
		/// </param>
		
		/// <param name="initCollections">
		/// If false, collection members will be initialised to appropriate default values but no other initialisation work will be done.
		/// </param>
		
		public TextStyle( bool initScalars, bool initCollections ) : base( false, false )
		{
			// The base constructor is given false, false so it does no initialisation of its own.
			// The caller's flags reach the base through InitialiseMembers, which calls
			// base.InitialiseMembers before its own branches.
			InitialiseMembers( initScalars, initCollections );
		}
		
		// Constructor for persisted objects
		
		protected TextStyle( Reference thisObj, IReference parentObj ) : base( thisObj, parentObj ) { }
		
		/// <summary>
		/// This object instance's flags. See <see cref="Persistent.ClassFlags"/>
		/// </summary>
		
		public override FlagSet ClassFlags
		{ get { return new FlagSet( 1075052544 ); } }
		
		// Database persistence and recovery
		
		/// <summary>
		/// For internal use only. This must exist for technical reasons.
		/// </summary>
		
		public static TextStyle CreateFromDatabase( Database db, IDataReader dr, Reference thisObj, Persistent parentObj )
		{
			// Uses the protected constructor, so InitialiseMembers never runs and every field gets
			// its value from the reader.
			TextStyle created = new TextStyle( thisObj, parentObj );
			created.FillFromDatabase( db, dr );
			return created;
		}
		
		/// <summary>
		/// For internal use only. This must be public for technical reasons.
		/// </summary>
		
		public override void FillFromDatabase( Database db__, IDataReader dr__ )
		{
			// The base columns are read first, then this class's columns, whose names all carry
			// the "TextStyle_" prefix.
			base.FillFromDatabase( db__, dr__ );
			backgroundColour = db__.ReadPColor( dr__, "TextStyle_backgroundColour" );
			foregroundColour = db__.ReadPColor( dr__, "TextStyle_foregroundColour" );
			font = db__.ReadPFont( dr__, "TextStyle_font" );
			highlitBackgroundColour = db__.ReadPColor( dr__, "TextStyle_highlitBackgroundColour" );
			highlitForegroundColour = db__.ReadPColor( dr__, "TextStyle_highlitForegroundColour" );
		}
		
		
		/// <summary>
		/// For internal use only. This must exist for technical reasons.
		/// </summary>
		public override bool SaveToDatabase( Database db__, Reference id__, object context__ )
		{
			// Set by SaveObject. While it comes back true, the loop sets every parameter again and
			// repeats the save. A false return from SaveObject ends the method at once with false,
			// and no further attempt is made.
			bool reInsert;
			do {
				db__.SetParameter( "id", id__ );
				db__.SetParameter( "parent", ParentReference );
				// With no PreviousVersion, the old version is taken as one below the current one.
				// For example, VersionNumber 5 gives oldVersion 4 and newVersion 5. Otherwise it
				// is the previous object's own VersionNumber.
				db__.SetParameter( "oldVersion", PreviousVersion == null ? VersionNumber - 1 : PreviousVersion.VersionNumber );
				db__.SetParameter( "newVersion", VersionNumber );
				// These parameter names are the property names. They differ from the
				// "TextStyle_"-prefixed column names that FillFromDatabase reads.
				db__.SetParameter( "BackgroundColour", backgroundColour );
				db__.SetParameter( "ForegroundColour", foregroundColour );
				db__.SetParameter( "Font", font );
				db__.SetParameter( "HighlitBackgroundColour", highlitBackgroundColour );
				db__.SetParameter( "HighlitForegroundColour", highlitForegroundColour );
				if ( ! db__.SaveObject( context__, objClass, out reInsert ) ) return false;
			} while( reInsert );
			return true;
		}
		
		// Network persistence and recovery
		
		/// <summary>
		/// For internal use only. This must exist for technical reasons.
		/// </summary>
		
		public static TextStyle CreateFromMessage( Message message, Reference thisObj, IReference parentObj )
		{
			// Follows the same pattern as CreateFromDatabase: the protected constructor builds the
			// object, then the fields are read from the message.
			TextStyle created = new TextStyle( thisObj, parentObj ); 
			created.FillFromMessage( message );
			return created;
		}


		/// <summary>
		/// For internal use only. This must exist for technical reasons.
		/// </summary>
		
		protected override void SetMemberFromMessage( int slot__, int length__, Message message__ )
		{
			// Slot numbers must match the ones SaveToMessage writes, or values land in the wrong
			// field. length__ is used only by the base, for slots this class does not own.
			switch ( slot__ ) {
				case 1:
					backgroundColour = message__.ReadPColor();
					break;
				case 2:
					foregroundColour = message__.ReadPColor();
					break;
				case 3:
					font = message__.ReadPFont();
					break;
				case 4:
					highlitBackgroundColour = message__.ReadPColor();
					break;
				case 5:
					highlitForegroundColour = message__.ReadPColor();
					break;
				default:
					base.SetMemberFromMessage( slot__, length__, message__ );
					break;
			}
		}
		
		
		/// <summary>
		/// For internal use only. This must exist for technical reasons.
		/// </summary>
		
		protected override void SaveToMessage( Message message__, bool topLevel__ )
		{
			// Passes false so the base never writes the -1 end marker. Only the outermost call
			// writes it, after this class's slots 1 to 5.
			base.SaveToMessage( message__, false );
			message__.Append( 1, backgroundColour );
			message__.Append( 2, foregroundColour );
			message__.Append( 3, font );
			message__.Append( 4, highlitBackgroundColour );
			message__.Append( 5, highlitForegroundColour );
			// -1 closes the member list, and only when this object is the top-level item of the
			// message.
			if ( topLevel__ ) message__.Append( -1 );
		}
		
		// Other object management and maintenance methods
		
		/// <summary>
		/// Initialises or re-initialises members of this object that can be set to something representing a null value.
		/// </summary>
		/// <param name="initScalars">Whether to initialise scalar and text members.</param>
		/// <param name="initCollections">Whether to initialise member collections.</param>
		
		public override void InitialiseMembers( bool initScalars__, bool initCollections__ )
		{
			// The base handles its own members. Both branches below are empty, so this class sets
			// nothing more for either flag.
			base.InitialiseMembers( initScalars__, initCollections__ );
			if ( initScalars__ ) {
			}
			if ( initCollections__ ) {
			}
		}
		

		/// <summary>
		/// This method is called by Database.Retrieve() immediately before it returns a reference to this object to its caller.
		/// Derived classes should add any required actions to this method as detailed below.
		/// To be effective, ensure any new class action does not rely on any particular flags being present.
		/// Do not override this method unless all your class needs to do is initialise or de-persist fields or members,
		/// Override ClassActionOnPersistedInstance()
		/// </summary>

		public override void DePersist( object context__ )
		{
			// Only the base's actions run here. This class adds no work of its own.
			base.DePersist( context__ );
		}
		
		
		/// <summary>
		/// Parameters control whether the method is to call itself recursively for contained children, traverse backwards to the parent of this object instance,
		/// and whether it should call the user's method before or after the recursive part.
		/// This method supports the standard enumerator for this object class.
		/// You should not override this method in an application class.
		/// </summary>
		/// <param name="callTreeData">How the call-tree scan will conduct itself.</param>
		/// <returns>
		/// True unless something throws false somewhere.
		/// </returns>
		
		public override bool CallTree( CallTreeData callTreeData__, int slot__ )
		{
			// When RootFirst is true, a false from the base stops the walk and is returned.
			if ( callTreeData__.RootFirst && ! base.CallTree( callTreeData__, slot__ ) ) return false;
			// When RootFirst is false, the base still runs, but its result is not checked. The
			// method then returns true.
			if ( ! callTreeData__.RootFirst ) base.CallTree( callTreeData__, slot__ );
			return true;
		}

	
		/// <summary>
		/// Provides indirect access to public scalar properties, singleton references to persisted objects, and to fields containing fixed references to application pseudo-persistent classes.
		/// For internal use only.
		/// </summary>
	
		public override object GetMemberValue( int slot__ )
		{
			// Reads through the public properties. Their getters return the fields unchanged, so
			// the values match GetFieldValue.
			switch ( slot__ ) {
		
				case 1:
					return BackgroundColour;
				case 2:
					return ForegroundColour;
				case 3:
					return Font;
				case 4:
					return HighlitBackgroundColour;
				case 5:
					return HighlitForegroundColour;
	
				default:
					return base.GetMemberValue( slot__ );
			}
		}
	
	
		/// <summary>
		/// Provides indirect control over the values of public scalar properties, singleton references to persisted objects, and to fields containing fixed
		/// references to application pseudo-persistent classes. For internal use only.
		/// </summary>
	
		public override void SetMemberValue( int slot__, object value__ )
		{
	
			switch ( slot__ ) {
		
				// Writes through the property setters, so SetModified and OnModified run for each
				// change. SetFieldValue writes the fields without either call.
				case 1:
					BackgroundColour = ValueOf<Ixdevex.UI.PColor>( value__ );
					break;
				case 2:
					ForegroundColour = ValueOf<Ixdevex.UI.PColor>( value__ );
					break;
				case 3:
					Font = ValueOf<Ixdevex.UI.PFont>( value__ );
					break;
				case 4:
					HighlitBackgroundColour = ValueOf<Ixdevex.UI.PColor>( value__ );
					break;
				case 5:
					HighlitForegroundColour = ValueOf<Ixdevex.UI.PColor>( value__ );
					break;
	
				default:
					base.SetMemberValue( slot__, value__ );
					break;
			}
		}
	
		
		/// <summary>
		/// Provides indirect access to all fields contained within an object, including those that are used for storing references to singletons.
		/// For internal use only.
		/// </summary>
		
		public override object GetFieldValue( int slot__ )
		{
			switch ( slot__ ) {
		
				case 1:
					return backgroundColour;
				case 2:
					return foregroundColour;
				case 3:
					return font;
				case 4:
					return highlitBackgroundColour;
				case 5:
					return highlitForegroundColour;
	
				default:
					return base.GetFieldValue( slot__ );
			}
		}
		
		
		/// <summary>
		/// Provides indirect control over the values of all fields contained within an object, including those that are used for holding references to singletons.
		/// For internal use only.
		/// </summary>
		
		public override void SetFieldValue( int slot__, object value__ )
		{
			switch ( slot__ ) {
				case 1:
					// Assigns the field directly, with no SetModified or OnModified. This matches
					// how FillFromDatabase and SetMemberFromMessage load values.
					backgroundColour = ValueOf<Ixdevex.UI.PColor>( value__ );
					break;
				case 2:
					foregroundColour = ValueOf<Ixdevex.UI.PColor>( value__ );
					break;
				case 3:
					font = ValueOf<Ixdevex.UI.PFont>( value__ );
					break;
				case 4:
					highlitBackgroundColour = ValueOf<Ixdevex.UI.PColor>( value__ );
					break;
				case 5:
					highlitForegroundColour = ValueOf<Ixdevex.UI.PColor>( value__ );
					break;
	
				default:
					base.SetFieldValue( slot__, value__ );
					break;
			}
		}
		
		// *********************************************** COLLECTION FETCHERS ****************************************************

		/// <summary>
		/// Returns an IndexedList of references to all unclaimed instances of TextStyle in the database.
		/// The returned collection is not sorted.
		/// </summary>
		
		public static IndexedList<TextStyle> Collection()
		{
			// Differs from the overload below only in its arguments: no parent, FlagSet(1), slot 0
			// and getData false. The last two arguments are the same in both.
			return new IndexedList<TextStyle>( ItsObjectClass, null, new FlagSet( 1 ), 0, false, 0, -1 ); 
		}
		
		/// <summary>
		/// Returns an IndexedList of references to all instances of TextStyle that have a reference to the specified object instance.
		/// </summary>
		/// <param name="parent">
		/// The owner of the collection. If the collection is not claimed by this object and is not unclaimed, no instances will be returned. Use Persistent.Unclaimed to obtain all unclaimed instances in consideration of their parent's current claiming state.
		/// </param>
		/// <param name="flags">
		/// Preferences that are to be used when retrieving the data. Currently unused, pass FlagSet.Default.
		/// </param>
		/// <param name="slot">
		/// An integer locating the value you need at the slot in the object that owns the collection.
		/// You may pass Persistent.ANY if you have nothing specific to pass.
		/// </param>
		/// <param name="getData">
		/// True whether you want to retrieve all the collection members as part of the same operation, or false to retrieve them on an as needed basis.
		/// If you do not know what you are doing, pass 'false'.
		/// </param>
		
		public static IndexedList<TextStyle> Collection( Persistent parent, FlagSet flags, int slot, bool getData )
		{
			// The caller's parent, flags, slot and getData are passed straight to IndexedList. The
			// two trailing arguments are the same as in the parameterless overload.
			return new IndexedList<TextStyle>( ItsObjectClass, parent, flags, slot, getData, 0, -1 );
		}
		
	
		// *************** Downline navigation through the domain or composition hierarchy ********************
		/// <summary>
		/// Represents the LayoutStyle that is acting as a parent of this object if the object is currently claimed. For internal use only.
		/// </summary>
		public LayoutStyle ParentLayoutStyle { get { return Parent as LayoutStyle; } }
		
	
	
		// ********************************** All Properties (implemented and undeclared) ********************************************
		
		/// <summary>Background colour of the text string this TextStyle applies to.</summary>
		
		public Ixdevex.UI.PColor BackgroundColour
		{ get { return backgroundColour; } set { SetModified(); backgroundColour = value; OnModified(); } }
		
		/// <summary>Foreground colour ("ink") of the text string this TextStyle applies to.</summary>
		
		public Ixdevex.UI.PColor ForegroundColour
		{ get { return foregroundColour; } set { SetModified(); foregroundColour = value; OnModified(); } }
		
		/// <summary>Font to be used to render the text string this TextStyle applies to.</summary>
		
		public Ixdevex.UI.PFont Font
		{ get { return font; } set { SetModified(); font = value; OnModified(); } }
		
		/// <summary>Background colour of the text string this TextStyle applies to when it is highlighted.</summary>
		
		public Ixdevex.UI.PColor HighlitBackgroundColour
		{ get { return highlitBackgroundColour; } set { SetModified(); highlitBackgroundColour = value; OnModified(); } }
		
		/// <summary>Foreground colour ("ink") of the text string this TextStyle applies to when it is highlighted.</summary>
		
		public Ixdevex.UI.PColor HighlitForegroundColour
		{ get { return highlitForegroundColour; } set { SetModified(); highlitForegroundColour = value; OnModified(); } }
		
		// *********************************************** FIELDS ****************************************************

		private Ixdevex.UI.PColor backgroundColour;
		/// <summary>
		/// Slot 2 in every switch. The fields keep one order throughout: backgroundColour 1,
		/// foregroundColour 2, font 3, highlitBackgroundColour 4, highlitForegroundColour 5.
		/// </summary>
		private Ixdevex.UI.PColor foregroundColour;
		private Ixdevex.UI.PFont font;
		private Ixdevex.UI.PColor highlitBackgroundColour;
		private Ixdevex.UI.PColor highlitForegroundColour;
		
		
		/// <summary>
		/// For internal use only. TextStyle objects do not define an access key. 
		/// </summary>
		/// <param name="keyNum__">Reserved.</param>

		override public object GetKey( int keyNum__ ) { return base.GetKey( keyNum__ ); }

		/// <summary>
		/// Line(s) of text suitable as a title-like display representation of the object.
		/// </summary>
		
		public override string NominativeText { get { return Utl.Join( AnnotationSeparator, base.NominativeText ); } }
		
		/// <summary>
		/// Line(s) of text suitable for a longer description of the object.
		/// </summary>
		
		public override string DiscriminativeText
		{
			// Adds no text of its own. Only the base text is passed to Join, the same as in
			// NominativeText.
			get { return Utl.Join( AnnotationSeparator, base.DiscriminativeText ); }
		}
		
		// **************************** Public Methods **************************************
		
		/// <summary>
		/// Using this TextStyle's specified font, returns the number of pixels representing the width the string argument would occupy if drawn in this font at 96 pixels/inch.
		/// </summary>
		/// <param name="toMeasure">The string to be measured.</param>
		
		internal int TextWidth( string toMeasure )
		{
			// The measuring is done entirely by the PFont held in the font field.
			return font.MeasuredWidth( toMeasure );
		}
		
		/// <summary>
		/// Using this TextStyle's specified font, returns the number of pixels representing the width a string of the specified number of characters would occupy if drawn in this font at 96 pixels/inch.
		/// </summary>
		/// <param name="chars">The number of characters.</param>
		
		internal int TextWidth( int chars )
		{
			// Measures a run of 'n' characters of the given length. For example, chars 3 measures
			// "nnn" and chars 0 measures the empty string. A negative count makes PadRight throw
			// ArgumentOutOfRangeException.
			return TextWidth( string.Empty.PadRight( chars, 'n' ) );
		}
		
		/// <summary>
		/// Using this TextStyle's specified font, returns the height in pixels that a line of text will occupy if drawn in this font at 96 pixels/inch.
		/// </summary>
		
		internal int TextHeight()
		{
			// Like TextWidth, this comes straight from the font, with no scaling done here.
			return font.MeasuredHeight();
		}
	}
}
