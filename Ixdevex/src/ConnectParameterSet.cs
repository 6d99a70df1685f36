/*
 * Keeps one set of database connection settings as a persistent object whose twelve values are
 * each tied to a slot number. Through that number the framework reads and writes them, copies them
 * into and out of messages, and walks them in call trees, so SetMemberFromMessage, SaveToMessage
 * and the four Get/Set value switches must all use the same numbers. Named profiles live in the
 * registry: FindKey picks the root key and the profile subkey, and ReadFromRegistry and
 * SaveToRegistry copy the values through it. Validate checks the values before use, and
 * RenameProfile and DeleteFromRegistry act only on the per-user branch.
 */
namespace Ixdevex
{
	using Microsoft.Win32;
	using System;
	using System.Diagnostics;
	using System.Data;
	/// <summary>
	///	Database connection parameters that can be supplied by programmer, or can read/write
	/// them from/to the registry.
	/// </summary>
	[DebuggerDisplay(
	    "ConnectParameterSet {NominativeText}")]
	public class ConnectParameterSet : Persistent
	{
		/// <summary>
		/// Registry path under the chosen root; each profile is a subkey of it, and the key's own
		/// LastUsed value names the profile that FindKey last opened for writing.
		/// </summary>
		private const string topKeyName = @"Software\Ixdevex";
	    private string connectString;
	    private DatabaseType databaseType;
	    private string domainName;
	    private string rootDatabase;
	    private bool alwaysRequestDetails;
	    private string domainHostName;
	    private string databaseServer;
	    private string userName;
	    private string password;
	    private bool integratedSecurity;
	    private string databaseProfile;
	    /// <summary>
	    /// Not written to or read from the registry; it is kept only in memory and in messages.
	    /// </summary>
	    private bool createRootDatabase;
	// Static object with ObjectClass methods and MemberSlots, one for each member slot.
	    private static ObjectClass objClass = null;

	    /// <summary>
	    /// Must be called before Class, ItsObjectClass or Collection are used, since they all read
	    /// this static field and it stays null until then; the one value is shared by every
	    /// instance.
	    /// </summary>
	    public static void SetObjectClass(
	        ObjectClass oc)
	    {
	        objClass = oc;
	    }
	    /// <summary>
	    /// Class object for every instance of the class.
	    /// </summary>
	    public
	    override
	    ObjectClass Class
	    {
	        get
	        {	return objClass;
	        }
	    }
	    /// <summary>
	    /// Class object for all instances of the class.
	    /// </summary>
	    public
	    static
	    ObjectClass ItsObjectClass
	    {
	        get
	        {	return objClass;
	        }
	    }
	    /// <summary>
	    /// No-argument constructor for a new object.
	    /// </summary>
	    public
	    ConnectParameterSet(
	    ) : this(true, true)
	    {
	    }
	    /// <summary>
	    /// Constructor with initialisation flags for a new object.
	    /// </summary>
	    public
	    ConnectParameterSet(
	        bool initScalars,
	        bool initCollections
	    ) : base(false, false)
	    {
	        // The base constructor is given false, false so it initialises nothing itself; the
	        // override here runs the base initialisation with the caller's flags and then this
	        // class's own, so every string field starts empty rather than null.
	        InitialiseMembers(initScalars, initCollections);
	    }
	    /// <summary>
	    /// Constructor to retrieve data for a persistent object.
	    /// </summary>
	    // Ensure that any extra processing required during construction is done after the base
	    // constructor has been called.
	    internal
	    ConnectParameterSet(
	        Reference thisObj,
	        IReference parentObj
	    ) : base(thisObj, parentObj)
	    {
	    }
	    public
	    override
	    FlagSet ClassFlags
	    {
	        get
	        {	return new FlagSet(128);
	        }
	    }
	    /// <summary>
	    /// Constructor to build an object from an input message.  Establishes the identity of the
	    /// object and initialises all member variables from that message.
	    /// </summary>
	    ///
	    /// <param name="message">
	    /// Message that contains the class for the new instance as its first token,
	    /// followed by an exact sequence of tokens that correctly initialises the object.
	    /// </param>
	    // Do not ensure any extra processing required during construction is done after
	    // the base constructor has been called, because the message's tokens have not
	    // been read at that stage.
	    public
	    static
	    ConnectParameterSet CreateFromMessage(
	        Message message,
	        Reference thisObj,
	        IReference parentObj
	    )
	    {
	        // Only FillFromMessage sets the fields here, since the retrieval constructor used
	        // above does not call InitialiseMembers.
	        ConnectParameterSet newObj__ = new ConnectParameterSet(thisObj, parentObj);
	        newObj__.FillFromMessage(message);
	        return newObj__;
	    }
	    ///	<summary>
	    /// Modify a member value (variable or collection) on the basis of a message
	    /// token sequence describing its constructor, which takes effect immediately.
	    /// </summary>
	    protected
	    override
	    void
	    SetMemberFromMessage(
	        int slot__,
	        int length__,
	        Message message__
	    )
	    {
	        // Writes fields directly rather than through the properties, so reading a message
	        // never calls OnModified. A token for slot 12 lands in password, matching
	        // SaveToMessage. Any slot not listed, such as 4 or 9, goes to the base class, which is
	        // the only place length__ is used.
	        switch (slot__)
	        {
	        case 1:
	            connectString = message__.ReadString();
	            break;
	        case 2:
	            // The value travels as an int and is cast back here; this must mirror the int cast
	            // for slot 2 in SaveToMessage.
	            databaseType = (DatabaseType)message__.ReadInt32();
	            break;
	        case 3:
	            domainName = message__.ReadString();
	            break;
	        case 6:
	            rootDatabase = message__.ReadString();
	            break;
	        case 7:
	            alwaysRequestDetails = message__.ReadBoolean();
	            break;
	        case 8:
	            domainHostName = message__.ReadString();
	            break;
	        case 10:
	            databaseServer = message__.ReadString();
	            break;
	        case 11:
	            userName = message__.ReadString();
	            break;
	        case 12:
	            password = message__.ReadString();
	            break;
	        case 13:
	            integratedSecurity = message__.ReadBoolean();
	            break;
	        case 14:
	            databaseProfile = message__.ReadString();
	            break;
	        case 15:
	            createRootDatabase = message__.ReadBoolean();
	            break;
	        default:
	            base.SetMemberFromMessage(slot__, length__, message__);
	            break;
	        }
	    }
	    /// <summary>
	    /// Place the object's state into a message, so that it can be sent to recreate
	    /// the corresponding object on a server.
	    /// </summary>
	    ///
	    /// <param name="message__">
	    /// Message in which to place the data.
	    /// </param>
	    ///
	    /// <param name="topLevel__">
	    /// If true, add the end-of-message marker.  False if this is an embedded object.
	    /// </param>
	    protected
	    override
	    void
	    SaveToMessage(
	        Message message__,
	        bool topLevel__
	    )
	    {
	        // Base state goes first with topLevel false so that only this method writes the end
	        // marker; the fields then follow as slot/value pairs in ascending slot order.
	        base.SaveToMessage(message__, false);
	        message__.Append(1, connectString);
	        message__.Append(2, (int)databaseType);
	        message__.Append(3, domainName);
	        message__.Append(6, rootDatabase);
	        message__.Append(7, alwaysRequestDetails);
	        message__.Append(8, domainHostName);
	        message__.Append(10, databaseServer);
	        message__.Append(11, userName);
	        message__.Append(12, password);
	        message__.Append(13, integratedSecurity);
	        message__.Append(14, databaseProfile);
	        message__.Append(15, createRootDatabase);
	        // -1 closes a top-level message; an embedded object leaves it out so the enclosing
	        // object can keep appending after it.
	        if (topLevel__) message__.Append(-1);
	    }
	    /// <summary>
	    /// Initialise instance variables to default values, and recursively all the ones of embedded subobjects.
	    /// </summary>
	    public
	    override
	    void
	    InitialiseMembers(
	        bool initScalars__,
	        bool initCollections__
	    )
	    {
	        base.InitialiseMembers(initScalars__, initCollections__);
	        // Only the strings are reset; the three bools and databaseType keep their current
	        // values, which in a new object are false and the type's default.
	        if (initScalars__)
	        {
	            connectString = string.Empty;
	            domainName = string.Empty;
	            rootDatabase = string.Empty;
	            domainHostName = string.Empty;
	            databaseServer = string.Empty;
	            userName = string.Empty;
	            password = string.Empty;
	            databaseProfile = string.Empty;
	        }
	        // This class has no collection members, so initCollections__ needs no work here.
	        if (initCollections__)
	        {
	        }
	    }
	    /// <summary>
	    /// Recursively call all methods in an object tree that are decorated with a given attribute.
	    /// </summary>
	    public
	    override
	    bool
	    CallTree(
	        CallTreeData callTreeData__,
	        int slot__
	    )
	    {
	        // With RootFirst, a false from the base stops the walk and is passed up; otherwise the
	        // base is still visited but its result is dropped and true is returned. The base call
	        // is the only step in either order, as this class holds no child objects.
	        if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__)) return false;
	        if (!callTreeData__.RootFirst) base.CallTree(callTreeData__, slot__);
	        return true;
	    }
	        /// <summary>
	        /// Return the value of an attribute of the object with a given slot number.
	        /// </summary>
	        public
	        override
	        object
	        GetMemberValue(
	            int slot__
	        )
	        {
	            // Reads through the public properties, while GetFieldValue reads the fields; both
	            // give the same values because each getter only returns its field.
	            switch (slot__)
	            {
	            case 1:
	                return ConnectString;
	            case 2:
	                return this.DatabaseType;
	            case 3:
	                return DomainName;
	            case 6:
	                return RootDatabase;
	            case 7:
	                return AlwaysRequestDetails;
	            case 8:
	                return DomainHostName;
	            case 10:
	                return DatabaseServer;
	            case 11:
	                return UserName;
	            case 12:
	                return Password;
	            case 13:
	                return IntegratedSecurity;
	            case 14:
	                return DatabaseProfile;
	            case 15:
	                return CreateRootDatabase;
	            default:
	                return base.GetMemberValue(slot__);
	            }
	        }
	        /// <summary>
	        /// Set the value of an attribute of the object with a given slot number.
	        /// </summary>
	        public
	        override
	        void
	        SetMemberValue(
	            int slot__,
	            object value__
	        )
	        {
	            // Goes through the property setters, so each assignment calls OnModified;
	            // SetFieldValue sets the same fields without that call. ValueOf<T> turns value__
	            // into the slot's type.
	            switch (slot__)
	            {
	            case 1:
	                ConnectString = ValueOf<string>(value__);
	                break;
	            case 2:
	                this.DatabaseType = ValueOf<DatabaseType>(value__);
	                break;
	            case 3:
	                DomainName = ValueOf<string>(value__);
	                break;
	            case 6:
	                RootDatabase = ValueOf<string>(value__);
	                break;
	            case 7:
	                AlwaysRequestDetails = ValueOf<bool>(value__);
	                break;
	            case 8:
	                DomainHostName = ValueOf<string>(value__);
	                break;
	            case 10:
	                DatabaseServer = ValueOf<string>(value__);
	                break;
	            case 11:
	                UserName = ValueOf<string>(value__);
	                break;
	            case 12:
	                Password = ValueOf<string>(value__);
	                break;
	            case 13:
	                IntegratedSecurity = ValueOf<bool>(value__);
	                break;
	            case 14:
	                DatabaseProfile = ValueOf<string>(value__);
	                break;
	            case 15:
	                CreateRootDatabase = ValueOf<bool>(value__);
	                break;
	            default:
	                base.SetMemberValue(slot__, value__);
	                break;
	            }
	        }
	            /// <summary>
	            /// Return the value of a field of the object with a given slot number.
	            /// </summary>
	            public
	            override
	            object
	            GetFieldValue(
	                int slot__
	            )
	            {
	                // Returns the field for a slot without going through its property; slot
	                // numbers match GetMemberValue.
	                switch (slot__)
	                {
	                case 1:
	                    return connectString;
	                case 2:
	                    return databaseType;
	                case 3:
	                    return domainName;
	                case 6:
	                    return rootDatabase;
	                case 7:
	                    return alwaysRequestDetails;
	                case 8:
	                    return domainHostName;
	                case 10:
	                    return databaseServer;
	                case 11:
	                    return userName;
	                case 12:
	                    return password;
	                case 13:
	                    return integratedSecurity;
	                case 14:
	                    return databaseProfile;
	                case 15:
	                    return createRootDatabase;
	                default:
	                    return base.GetFieldValue(slot__);
	                }
	            }
	            /// <summary>
	            /// Set the value of a field of the object with a given slot number.
	            /// </summary>
	            public
	            override
	            void
	            SetFieldValue(
	                int slot__,
	                object value__
	            )
	            {
	                // Sets fields without calling OnModified, so changes made here are not
	                // reported as modifications, unlike SetMemberValue.
	                switch (slot__)
	                {
	                case 1:
	                    connectString = ValueOf<string>(value__);
	                    break;
	                case 2:
	                    databaseType = ValueOf<DatabaseType>(value__);
	                    break;
	                case 3:
	                    domainName = ValueOf<string>(value__);
	                    break;
	                case 6:
	                    rootDatabase = ValueOf<string>(value__);
	                    break;
	                case 7:
	                    alwaysRequestDetails = ValueOf<bool>(value__);
	                    break;
	                case 8:
	                    domainHostName = ValueOf<string>(value__);
	                    break;
	                case 10:
	                    databaseServer = ValueOf<string>(value__);
	                    break;
	                case 11:
	                    userName = ValueOf<string>(value__);
	                    break;
	                case 12:
	                    password = ValueOf<string>(value__);
	                    break;
	                case 13:
	                    integratedSecurity = ValueOf<bool>(value__);
	                    break;
	                case 14:
	                    databaseProfile = ValueOf<string>(value__);
	                    break;
	                case 15:
	                    createRootDatabase = ValueOf<bool>(value__);
	                    break;
	                default:
	                    base.SetFieldValue(slot__, value__);
	                    break;
	                }
	            }
	               // Collection
	    public
	    static
	    IndexedList<ConnectParameterSet>
	    Collection()
	    {
	        // Builds a list over this class's ObjectClass with no parent; it depends on
	        // SetObjectClass having run, otherwise ItsObjectClass is null.
	        return
	        new IndexedList<ConnectParameterSet>(
	            ItsObjectClass,
	            null,
	            new FlagSet(1),
	            0,
	            false,
	            0,
	            -1
	            );
	    }
	    public
	    static
	    IndexedList<ConnectParameterSet>
	    Collection(
	        Persistent parent,
	        FlagSet flags,
	        int slot,
	        bool getData
	    )
	    {
	        // Same as the overload above, but tied to the given parent and slot, and getData is
	        // passed through to the list.
	        return
	        new IndexedList<ConnectParameterSet>(
	            ItsObjectClass,
	            parent,
	            flags,
	            slot,
	            getData,
	            0,
	            -1
	            );
	    }
	        /// <summary>
	        /// Every property setter stores the value and then calls OnModified, which is what sets
	        /// SetMemberValue apart from SetFieldValue.
	        /// </summary>
	        public
	        string
	        ConnectString
	        {
	            get
	            {
	                return connectString;
	            }
	            set
	            {
	                connectString = value;
	                OnModified();
	            }
	        }
	        /// <summary>
	        /// XML serialisation writes this member as an element named DatabaseType, using the
	        /// string type.
	        /// </summary>
	        [System.Xml.Serialization.XmlElement(typeof(string), ElementName="DatabaseType")]
	        public
	        DatabaseType
	        DatabaseType
	        {
	            get
	            {
	                return databaseType;
	            }
	            set
	            {
	                databaseType = value;
	                OnModified();
	            }
	        }
	        public
	        string
	        DomainName
	        {
	            get
	            {
	                return domainName;
	            }
	            set
	            {
	                domainName = value;
	                OnModified();
	            }
	        }
	        public
	        string
	        RootDatabase
	        {
	            get
	            {
	                return rootDatabase;
	            }
	            set
	            {
	                rootDatabase = value;
	                OnModified();
	            }
	        }
	        public
	        bool
	        AlwaysRequestDetails
	        {
	            get
	            {
	                return alwaysRequestDetails;
	            }
	            set
	            {
	                alwaysRequestDetails = value;
	                OnModified();
	            }
	        }
	        public
	        string
	        DomainHostName
	        {
	            get
	            {
	                return domainHostName;
	            }
	            set
	            {
	                domainHostName = value;
	                OnModified();
	            }
	        }
	        public
	        string
	        DatabaseServer
	        {
	            get
	            {
	                return databaseServer;
	            }
	            set
	            {
	                databaseServer = value;
	                OnModified();
	            }
	        }
	        public
	        string
	        UserName
	        {
	            get
	            {
	                return userName;
	            }
	            set
	            {
	                userName = value;
	                OnModified();
	            }
	        }
	        public
	        string
	        Password
	        {
	            get
	            {
	                return password;
	            }
	            set
	            {
	                password = value;
	                OnModified();
	            }
	        }
	        public
	        bool
	        IntegratedSecurity
	        {
	            get
	            {
	                return integratedSecurity;
	            }
	            set
	            {
	                integratedSecurity = value;
	                OnModified();
	            }
	        }
	        public
	        string
	        DatabaseProfile
	        {
	            get
	            {
	                return databaseProfile;
	            }
	            set
	            {
	                databaseProfile = value;
	                OnModified();
	            }
	        }
	        public
	        bool
	        CreateRootDatabase
	        {
	            get
	            {
	                return createRootDatabase;
	            }
	            set
	            {
	                createRootDatabase = value;
	                OnModified();
	            }
	        }
	        /// <summary>
	        /// Adds no keys of its own; every key number is answered by the base class.
	        /// </summary>
	        public override object GetKey(int keyNum__)
	        {	return base.GetKey(keyNum__);
	        }
	        public override string NominativeText
	        {
	            get
	            {
	                // Only the base text is passed to Utl.Join, so no field of this class, not
	                // even the profile name, appears in this text or in the debugger display built
	                // from it.
	                return Utl.Join(
	                    AnnotationSeparator,
	                    base.NominativeText
	                    );
	            }
	        }
	        public override string DiscriminativeText
	        {
	            get
	            {
	                // As with NominativeText, only the base text is passed to Utl.Join.
	                return Utl.Join(
	                    AnnotationSeparator,
	                    base.DiscriminativeText
	                    );
	            }
	        }
	// Methods of the class.
	    private ConnectParameterSet(string databaseProfile) : this()
	    {
	        // The no-argument constructor runs first, so the strings start empty and only the
	        // profile name is then set; FindKey uses this name to pick the registry subkey.
	        this.databaseProfile = databaseProfile;
	    }
	    // Get the list of profile names possible in the Ixdevex branch, as a string array.
	    internal string[] GetProfileNames()
	    {
	        // Reads the per-user top key, creating it when absent, so on a first run this returns
	        // an empty array rather than failing.
	        RegistryKey topKey = GetTopKey(false, false);
	        string[] names = topKey.GetSubKeyNames();
	        topKey.Close();
	        return names;
	    }
	    // Check the connection parameters are sensible
	    public override string Validate()
	    {
	        // In the viewer only the domain host name is checked and every other rule is skipped;
	        // null means valid, and a string is the message to show.
	        if (ExecutionContext.IsViewer) return string.IsNullOrEmpty(domainHostName) ? "You must supply a domain host name." : null;
	        
	        // Each missing value adds its own line, so all problems show at once; e.g. an empty
	        // server and an empty user name with integrated security off give two lines under the
	        // heading.
	        System.Text.StringBuilder errors = new System.Text.StringBuilder();
	        if (string.IsNullOrEmpty(databaseServer)) errors.AppendLine("You must enter the database server name");
	        if (string.IsNullOrEmpty(rootDatabase)) errors.AppendLine("You must enter the database (catalog, schema) name");
	        // With integrated security on, neither user name nor password is required.
	        if (!integratedSecurity)
	        {
	            if (string.IsNullOrEmpty(userName)) errors.AppendLine("You must enter a user name or set integrated security");
	            if (string.IsNullOrEmpty(password)) errors.AppendLine("You must enter a password or set integrated security");
	        }
	        // The domain name is required only when a root database is to be created.
	        if (createRootDatabase && string.IsNullOrEmpty(domainName)) errors.AppendLine("When creating a root database, you must enter a domain name");

	        // Returns null when no line was added; otherwise a heading, a blank line and the
	        // collected lines.
	        return errors.Length == 0 ? null : "The database connection details are incomplete.\n\n" + errors.ToString();
	    }
	    // Static creator from a profile name.
	    internal static ConnectParameterSet CreateFromRegistry(string profileName)
	    {
	        // The name is set before ReadFromRegistry, so FindKey opens that profile rather than
	        // falling back to LastUsed or default; a null or empty name still falls back.
	        ConnectParameterSet cp = new ConnectParameterSet(profileName);
	        cp.ReadFromRegistry();
	        return cp;
	    }
	    // Create a the profile of this name in the registry if it's not already there, and read its values.
	    internal void ReadFromRegistry()
	    {
	        // Opened read-only, but FindKey creates the subkey when it does not exist, so reading
	        // an unknown profile leaves a new profile in the registry that holds only its
	        // DatabaseProfile value.
	        RegistryKey profileKey = FindKey(false, false);

	        connectString = (string)profileKey.GetValue("ConnectString", string.Empty);
	        // Replaces the name the object was opened with by the one stored in the key; a key
	        // just created by FindKey stores that same name.
	        databaseProfile = (string)profileKey.GetValue("DatabaseProfile", string.Empty);
	        // createRootDatabase is never stored in the registry, so it is always false after a
	        // read.
	        createRootDatabase = false;
	        // A profile without a stored type passes the text "_undefined_" to DatabaseType.Parse.
	        databaseType = DatabaseType.Parse((string)profileKey.GetValue("DatabaseType", "_undefined_"));
	        domainName = (string)profileKey.GetValue("DomainName", string.Empty);
	        domainHostName = (string)profileKey.GetValue("DomainHostName", string.Empty);
	        rootDatabase = (string)profileKey.GetValue("RootDatabase", string.Empty);
	        databaseServer = (string)profileKey.GetValue("DatabaseServer", string.Empty);
	        userName = (string)profileKey.GetValue("UserName", string.Empty);
	        password = (string)profileKey.GetValue("Password", string.Empty);
	        // Booleans are stored as the strings yes and no, and anything other than exactly yes
	        // reads as false. The defaults differ: integrated security is off when the value is
	        // absent, and always-request-details is on.
	        integratedSecurity = (string)profileKey.GetValue("IntegratedSecurity", "no") == "yes";
	        alwaysRequestDetails = (string)profileKey.GetValue("AlwaysRequestDetails", "yes") == "yes";

	        profileKey.Close();
	    }
	    // Save the profile of this name into the registry.
	    internal void SaveToRegistry()
	    {
	        // Uses the per-user registry unless the process runs as server, because FindKey then
	        // forces the server root.
	        SaveToRegistry(false);
	    }
	    internal void SaveToRegistry(bool useServer)
	    {
	        // Passing writable as true also makes FindKey record this profile as LastUsed in the
	        // top key.
	        RegistryKey profileKey = FindKey(useServer, true);

	        profileKey.SetValue("ConnectString", connectString);
	        profileKey.SetValue("DatabaseProfile", databaseProfile);
	        // The type is stored as its text and read back through DatabaseType.Parse, so ToString
	        // and Parse must round-trip.
	        profileKey.SetValue("DatabaseType", databaseType.ToString());
	        profileKey.SetValue("DomainName", domainName);
	        profileKey.SetValue("DomainHostName", domainHostName);
	        profileKey.SetValue("RootDatabase", rootDatabase);
	        profileKey.SetValue("DatabaseServer", databaseServer);
	        profileKey.SetValue("UserName", userName);
	        profileKey.SetValue("Password", password);
	        // Written as yes or no to match the string comparison in ReadFromRegistry.
	        profileKey.SetValue("IntegratedSecurity", integratedSecurity ? "yes" : "no");
	        profileKey.SetValue("AlwaysRequestDetails", alwaysRequestDetails ? "yes" : "no");

	        profileKey.Close();
	    }
	    // Delete the profile of this name from the registry.  WARNING - can't undo this if successful...
	    internal void DeleteFromRegistry()
	    {
	        if (ExecutionContext.IsServer) throw new System.InvalidOperationException("Can't rename database profile in server");

	        // Only the per-user branch is opened, so a profile saved under the server root is not
	        // removed here.
	        RegistryKey topKey = Registry.CurrentUser.OpenSubKey(topKeyName, true);

	        // With false, no exception is thrown when the profile subkey is absent; DeleteSubKey
	        // still throws if the profile has subkeys of its own.
	        topKey.DeleteSubKey(databaseProfile, false);
	        // The profile opened by default is then the first one left, as the dialog shows it.
	        string[] names = topKey.GetSubKeyNames();
	        if ((string)topKey.GetValue("LastUsed", null) == databaseProfile)
	            if (names.Length > 0) topKey.SetValue("LastUsed", names[0]); else topKey.DeleteValue("LastUsed", false);

	        topKey.Close();
	    }
	    // Rename the database profile in the registry.
	    internal static void RenameProfile(string oldProfile, string newProfile)
	    {
	        if (ExecutionContext.IsServer) throw new System.InvalidOperationException("Can't rename database profile in server");

	        // The copy is made first: the old profile is read, renamed in memory and saved, which
	        // creates the new subkey and marks it LastUsed. Only then is the old subkey deleted,
	        // so a failure partway leaves the old profile in place. If newProfile already exists,
	        // its stored values are replaced.
	        ConnectParameterSet oldCp = ConnectParameterSet.CreateFromRegistry(oldProfile);
	        oldCp.databaseProfile = newProfile;
	        oldCp.SaveToRegistry();

	        RegistryKey topKey = Registry.CurrentUser.OpenSubKey(topKeyName, true);
	        // Registry key names ignore case, so a name differing only in case is the same subkey.
	        if (!string.Equals(oldProfile, newProfile, StringComparison.OrdinalIgnoreCase)) topKey.DeleteSubKey(oldProfile, false);
	        topKey.Close();
	    }
	    /// <summary>
	    /// Collects the values named baseName1, baseName2 and so on, stopping at the first missing
	    /// number; e.g. with Server1 and Server2 present and Server3 absent, the result holds two
	    /// strings and Server4 is never read. A value that is not a string fails the cast.
	    /// </summary>
	    private static System.Collections.Generic.List<string> GetKeySet(RegistryKey key, string baseName)
	    {
	        System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
	        int number = 1;
	        for (;;)
	        {
	            string s = (string)key.GetValue(baseName + number, null);
	            if (s == null) break;
	            result.Add(s);
	            ++number;
	        }
	        return result;
	    }
	    /// <summary>
	    /// The server root is chosen once, when the class is first used: the current user's hive on
	    /// Unix, the local machine hive otherwise.
	    /// </summary>
	    private static RegistryKey serverKey = ExecutionContext.IsUnix ? Registry.CurrentUser : Registry.LocalMachine;
	    // Find the key that has been previously written.
	    private RegistryKey GetTopKey(bool isServer, bool writable)
	    {
	        // Opens the top key under the chosen root and creates it when absent; CreateSubKey
	        // always returns a writable key, so writable only takes effect when the key already
	        // exists.
	        RegistryKey root = isServer ? serverKey : Registry.CurrentUser;
	        RegistryKey result = root.OpenSubKey(topKeyName, writable);
	        if (result == null) result = root.CreateSubKey(topKeyName);
	        return result;
	    }
	    private RegistryKey FindKey(bool useServer, bool writable)
	    {
	        // Running as server forces the server root, whatever useServer says.
	        bool isServer = ExecutionContext.IsServer ? true : useServer;
	        RegistryKey myRoot = isServer ? serverKey : Registry.CurrentUser;
	        RegistryKey topKey = GetTopKey(isServer, writable);

	        string subKeyName = topKeyName;
	        // On the server root the top key itself holds the settings, so there is no per-profile
	        // subkey and databaseProfile is left as it is.
	        if (!isServer)
	        {
	            string[] names = topKey.GetSubKeyNames();
	            // An empty name falls back to the top key's LastUsed value and then to default,
	            // and the chosen name is written back into the field; e.g. with no name and no
	            // LastUsed the subkey is Software\Ixdevex\default.
	            if (string.IsNullOrEmpty(databaseProfile)) databaseProfile = (string)topKey.GetValue("LastUsed", null);
	            if (string.IsNullOrEmpty(databaseProfile)) databaseProfile = "default";
	            subKeyName = subKeyName + "\\" + databaseProfile;
	        }
	        RegistryKey subKey = myRoot.OpenSubKey(subKeyName, writable);
	        // A missing key is created and stamped with the profile name, so even a read-only
	        // lookup leaves the key behind.
	        if (subKey == null)
	        {
	            subKey = myRoot.CreateSubKey(subKeyName);
	            if (subKey == null) throw new System.InvalidOperationException("Could not create registry key");
	            subKey.SetValue("DatabaseProfile", databaseProfile);
	        }
	        // Only writes mark the profile as last used, so reads do not change which profile
	        // opens by default.
	        if (writable) topKey.SetValue("LastUsed", databaseProfile);
	        // The top key is closed here while the returned subkey stays open; the caller must
	        // Close it.
	        topKey.Close();
	        return subKey;
	    }
	}
}
