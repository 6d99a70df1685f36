/*
 * Keeps one node of a tree that maps a view class onto database tables, and persists it through
 * database rows and slot-numbered messages. Each node holds a node type, up to three association
 * references, a table alias and its child nodes in NextViewNodes (slot 6). A parse pass calls
 * ClearIndicators, then ParseTraverse along a token path, which reuses or adds children through
 * FindOrCreate and marks them defined; PurgeUnusedNodes then drops children left unmarked.
 * SetAliases stores the table aliases that JoinNode and GetTableAndField read, so aliases should
 * be assigned before building joins, and RelationshipWith classifies the cardinality between two
 * nodes of one view.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Xml.Serialization;

using Ixdevex.Language;
using Ixdevex.UI;
using Ixdevex.Util;

namespace Ixdevex {
	[DebuggerDisplay("ViewNode {NominativeText}")]
	public class ViewNode : Persistent {
		private NodeType nodeType;
		/// <summary>
		/// Each association field holds either an unresolved reference or the resolved object; the
		/// matching property getter swaps in the resolved object on first read.
		/// </summary>
		private IReference objectClass;
		private IReference member;
		private IReference filteringObjectClass;
		private string tableAlias;

		#region ItsObjectClass
		/// <summary>
		/// Shared by every instance and null until SetObjectClass runs; Class, ItsObjectClass and
		/// both Collection factories read it.
		/// </summary>
		private static ObjectClass objClass = null;
		public static void SetObjectClass(ObjectClass oc) { objClass = oc; }
		public override ObjectClass Class { get { return objClass; } }
		public static ObjectClass ItsObjectClass { get { return objClass; } }
		#endregion
		public ViewNode() : this(true, true) { }
		/// <summary>
		/// Stays null for objects built by the protected constructor until the NextViewNodes getter
		/// loads it.
		/// </summary>
		private IndexedList<ViewNode> nextViewNodes = null;
		public ViewNode(bool initScalars, bool initCollections) : base(false, false) { InitialiseMembers(initScalars, initCollections); }

		/// <summary>
		/// Used by CreateFromDatabase and CreateFromMessage; members are not initialised here
		/// because the fill call that follows sets them.
		/// </summary>
		protected ViewNode(Reference thisObj, IReference parentObj) : base(thisObj, parentObj) { }

		#region Flags
		/// <summary>
		/// A new FlagSet is built on each read.
		/// </summary>
		public override FlagSet ClassFlags { get { return new FlagSet(FlagSet.SaveInConfiguration | FlagSet.UseCache | FlagSet.CloneOnMutate); } }
		#endregion

		/// <summary>
		/// Create an object <br/>in response to a query.
		/// Parameters that are objects will be returned as References 
		/// and restored when deferencing takes place at a later date.
		/// </summary>
		/// <param name="db__">The database from which to read.</param>
		/// <param name="dr">Data Reader returning instance data.</param>
		/// <param name="thisObj__">My reference.</param>
		/// <param name="parent__">My parent instance.</param>
		/// <returns></returns>
		public static ViewNode CreateFromDatabase(Database db, IDataReader dr, Reference thisObj, Persistent parentObj) {
			ViewNode obj = new ViewNode(thisObj, (IReference)parentObj);
			obj.FillFromDatabase(db, dr);
			return obj;
		}
	
		/// <summary>
		/// Column names carry the "ViewNode_" prefix, and the base fields are read first.
		/// </summary>
		public override void FillFromDatabase(Database db__, IDataReader dr__) {
			base.FillFromDatabase(db__, dr__);
			nodeType = (NodeType)db__.ReadInt32(dr__, "ViewNode_nodeType");
			objectClass = (IReference) db__.ReadIReference(dr__, "ViewNode_objectClass");
			member = (IReference) db__.ReadIReference(dr__, "ViewNode_member");
			filteringObjectClass = (IReference) db__.ReadIReference(dr__, "ViewNode_filteringObjectClass");
			tableAlias = db__.ReadString(dr__, "ViewNode_tableAlias");
		}

		/// <summary>
		/// Save object to database
		/// </summary>
		/// <param name="db__">Target database.</param>
		/// <param name="id__">Reference by which the current version is to be saved.</param>
		/// <param name="context__">Save context.</param>
		/// <returns><b>True</b> if database was saved OK.</returns>
		public override bool SaveToDatabase(Database db__, Reference id__, object context__) {
		// SaveObject reports through changeState__ whether the save must be repeated, so all
		// parameters are set again on each pass; a failed save returns false at once.
		bool changeState__ ;
			do {
				db__.SetParameter("id", (IReference) id__);
				db__.SetParameter("parent", (IReference) ParentReference);
				// With no previous version the old version is taken as one less than the current,
				// e.g. VersionNumber 5 gives oldVersion 4.
				db__.SetParameter("oldVersion", PreviousVersion == null? VersionNumber-1: PreviousVersion.VersionNumber);
				db__.SetParameter("newVersion", VersionNumber);
				db__.SetParameter("NodeType", (int) nodeType);
				db__.SetParameter("ObjectClass", objectClass);
				db__.SetParameter("Member", member);
				db__.SetParameter("FilteringObjectClass", filteringObjectClass);
				db__.SetParameter("TableAlias", tableAlias);
				if (!db__.SaveObject(context__, objClass, out changeState__)) return false;
			} while (changeState__);
			return true;
		}

		/// <summary>
		/// Create an object <br/>from a remote procedure call message. <br/>
		/// Objects must possess references to their owners.
		/// Parameters that are objects are handled as references 
		/// and restored when deferencing takes place at a later date.
		/// </summary>
		/// <param name="message__">Message from which state is to be loaded.</param>
		/// <param name="thisObj">This object's reference.</param>
		/// <param name="parentObj">Parent object instance.</param>
		public static ViewNode CreateFromMessage(Message message, Reference thisObj, IReference parentObj) {
			ViewNode obj = new ViewNode(thisObj, parentObj);
			obj.FillFromMessage(message);
			return obj;
		}

		/// <summary>
		/// Delegate loading data from a message 
		/// that represents <i>only</i> this class's 
		/// members and no specialisations thereof.
		/// </summary>
		/// <param name="slot__">Member slot number.</param> 
		/// <param name="length__">Message length.</param> 
		/// <param name="message__">Source message.</param> 
		protected override void SetMemberFromMessage(int slot__, int length__, Message message__) {
			// Slots 1 to 5 match the numbers SaveToMessage writes; any other slot, including the
			// collection slot 6, goes to the base class.
			switch(slot__) {
			case 1:
				nodeType = (NodeType)message__.ReadInt32();
				break;
			case 2:
				objectClass = (IReference)message__.ReadIReference();
				break;
			case 3:
				member = (IReference)message__.ReadIReference();
				break;
			case 4:
				filteringObjectClass = (IReference) message__.ReadIReference();
				break;
			case 5:
				tableAlias = message__.ReadString();
				break;
			default: 
				base.SetMemberFromMessage(slot__, length__, message__);
				break;
			}
		}
			
		/// <summary>Delegate saving data to a message</summary>
		/// <param name="message__">Destination message.</param> 
		/// <param name="topLevel__">``topmost'' in the hierarchy of data members</param> 
		protected override void SaveToMessage(Message message__, bool topLevel__) {
			// The base is called with false so that only the outermost call appends the -1 end
			// marker.
			base.SaveToMessage(message__, false);
			message__.Append(1, (int) nodeType);
			message__.Append(2, objectClass);
			message__.Append(3, member);
			message__.Append(4, filteringObjectClass);
			message__.Append(5, tableAlias);
			if (topLevel__) message__.Append(-1);
		}

		public override void InitialiseMembers(bool initScalars__, bool initCollections__) {
			base.InitialiseMembers(initScalars__, initCollections__);
			if (initScalars__) {
				// The alias starts as an empty string rather than null, so joins and alias
				// building can read it before SetAliases runs.
				tableAlias = string.Empty;
			}
			if (initCollections__) {
				// getData is false here, so a newly built object gets an empty collection instead
				// of loading one.
				nextViewNodes = Collection(this, NextViewNodesFlagSet, 6, false);
			}
		}

		#region DePersisting and memory management
		/// <summary>
		/// Annul all references to this object held by its contained collections, 
		/// its association members and its association collections.
		/// </summary>
		/// <param name="context__">Deletion context.</param>
		public override void DePersist(object context__) {
			// Association slots 2 to 4 are released first, then each child node is de-persisted
			// from the collection, and the base class runs last.
			DeAssociate(this, objectClass, 2);
			DeAssociate(this, member, 3);
			DeAssociate(this, filteringObjectClass, 4);
			foreach (ViewNode member2__ in NextViewNodes) member2__.DePersistFrom(NextViewNodes, context__);
			base.DePersist(context__);
		}
		#endregion

		#region Diagnostics
		/// <summary>
		/// Perform a user-defined method on this object
		/// hierarchy (also know as a 'treecall').
		/// </summary>
		/// <param name="callTreeData__">Tree-walker.</param>
		/// <param name="slot__">Slot through which we got here.</param>
		/// <returns>False if tree-walking refused by visitor.</returns>
		public override bool CallTree(CallTreeData callTreeData__, int slot__) {
			// RootFirst decides whether the base class is visited before or after the associations
			// and children; a refusal from the base stops the walk only in root-first order.
			if (callTreeData__.RootFirst && !base.CallTree(callTreeData__, slot__)) return false;
			callTreeData__.TreeCallAssociated(this.ObjectClass, this, 2, callTreeData__);
			callTreeData__.TreeCallAssociated(this.Member, this, 3, callTreeData__);
			callTreeData__.TreeCallAssociated(FilteringObjectClass, this, 4, callTreeData__);
			NextViewNodes.CallTree(callTreeData__, 6);
			if (!callTreeData__.RootFirst) base.CallTree(callTreeData__, slot__);
			return true;
		}

		/// <summary>
		/// Reads go through the properties, so an association is dereferenced before it is
		/// returned; GetFieldValue below returns the raw field instead.
		/// </summary>
		public override object GetMemberValue(int slot__) {
			switch(slot__) {
			case 1:
				return NodeType;
			case 2:
				return this.ObjectClass;
			case 3:
				return this.Member;
			case 4:
				return FilteringObjectClass;
			case 5:
				return TableAlias;
			case 6:
				return NextViewNodes;
			default:
				return base.GetMemberValue(slot__);
			}
		}

		/// <summary>
		/// Writes go through the property setters, so modification notices and association
		/// bookkeeping run; slot 6 is not settable here and falls through to the base.
		/// </summary>
		public override void SetMemberValue(int slot__, object value__) {
			switch(slot__) {
			case 1:
				this.NodeType = Persistent.ValueOf<NodeType>(value__);
				break;
			case 2:
				this.ObjectClass = (ObjectClass) value__;
				break;
			case 3:
				this.Member = (Member) value__;
				break;
			case 4:
				FilteringObjectClass = (ObjectClass) value__;
				break;
			case 5:
				TableAlias = ValueOf<string>(value__);
				break;
			default:
				base.SetMemberValue(slot__, value__);
				break;
			}
		}

		public override object GetFieldValue(int slot__) {
			switch(slot__) {
			case 1:
				return nodeType;
			case 2:
				return objectClass;
			case 3:
				return member;
			case 4:
				return filteringObjectClass;
			case 5:
				return tableAlias;
			case 6:
				return nextViewNodes;
			default:
				return base.GetFieldValue(slot__);
			}
		}

		/// <summary>
		/// Writes the raw fields with no SetModified or Associate call, which suits restoring state
		/// rather than user edits.
		/// </summary>
		public override void SetFieldValue(int slot__, object value__) {
			switch(slot__) {
			case 1:
				nodeType = Persistent.ValueOf<NodeType>(value__);
				break;
			case 2:
				objectClass = (IReference) value__;
				break;
			case 3:
				member = (IReference) value__;
				break;
			case 4:
				filteringObjectClass = (IReference) value__;
				break;
			case 5:
				tableAlias = ValueOf<string>(value__);
				break;
			default:
				base.SetFieldValue(slot__, value__);
				break;
			}
		}
		#endregion

		#region Factory Methods
		/// <summary>
		/// Builds a free-standing list with no parent and slot 0.
		/// </summary>
		public static IndexedList<ViewNode> Collection() {
			return new IndexedList<ViewNode>(ItsObjectClass, null, (FlagSet)1, 0, false, 0, -1);
		}
	
		public static IndexedList<ViewNode> Collection(Persistent parent, FlagSet flags, int slot, bool getData) {
			return new IndexedList<ViewNode>(ItsObjectClass, parent, flags, slot, getData, 0, -1);
		}
		#endregion

		#region Class Member Accessor Methods
		/// <summary>
		/// So that NodeType appears as text in XML data
		/// when in unified mode (see IxdevexObject).
		/// </summary>
		[XmlElement(typeof(string), ElementName="NodeType")]
		public NodeType NodeType {
			get { return nodeType;}
			// SetModified runs before the change and OnModified after it.
			set	{ SetModified(); nodeType = value;  OnModified();}
		}
		public ObjectClass ObjectClass {
			get {
				// The lock serialises the swap from reference to resolved object; a null field
				// stays null and the cast then returns null.
				if (!(objectClass is ObjectClass) && objectClass != null) lock (locker) objectClass = objectClass.DeReference(null);
				return (ObjectClass)objectClass;
			}
			// Associate is given slot 2, the same slot DeAssociate and CallTree use for this
			// member.
			set	{ Associate(value, ref objectClass, 2);	}
		}
		public Member Member {
			get {
				if (!(member is Member) && member != null) lock (locker) member = member.DeReference(null);
				return (Member)member;
			}
			set	{ Associate(value, ref member, 3); }
		}
		public ObjectClass FilteringObjectClass {
			get {
				if (!(filteringObjectClass is ObjectClass) && filteringObjectClass != null) lock (locker) filteringObjectClass = filteringObjectClass.DeReference(null);
				return (ObjectClass) filteringObjectClass;
			}
			set	{ Associate(value, ref filteringObjectClass, 4); }
		}
		/// <summary>
		/// Database table alias.
		/// </summary>
		public string TableAlias {
			get { return tableAlias;}
			set	{ SetModified(); tableAlias = value;  OnModified();}
		}

		private static readonly FlagSet NextViewNodesFlagSet = new FlagSet(FlagSet.MultipleObject);
		public IndexedList<ViewNode> NextViewNodes {
			get {
				// Double-checked under the lock so only one thread loads the children; getData is
				// true here, so the stored collection is fetched.
				if (nextViewNodes == null) lock (locker) if (nextViewNodes == null) nextViewNodes = Collection(this, NextViewNodesFlagSet, 6, true);
				return nextViewNodes;
			}
		}
		public int NextViewNodesCount { get {return NextViewNodes.Count;} }
		#endregion

		#region Key Members Method
		/// <summary>
		/// The class adds no key of its own, so every key number is answered by the base.
		/// </summary>
		public override object GetKey(int keyNum__) {
			return base.GetKey(keyNum__);
		}
		#endregion
		/// <summary>
		/// Text to use as a ``nominative'' identifier of this object, such as front page of Web
		/// presentation.
		/// </summary>
		public override string NominativeText {
			get {
				return Utl.Join(AnnotationSeparator, base.NominativeText);
			}
		}
		/// <summary>
		/// Text to use as a ``discriminative'' identifier of this object in a
		/// select list for a drop-down list box or HTML editing.
		/// </summary>
		public override string DiscriminativeText {
			get {
				return Utl.Join(AnnotationSeparator, base.DiscriminativeText);
			}
		}
		#region Class-specific Code to ViewNode

		/// <summary>
		/// Marks nodes referenced by the latest parse; it is not saved to the database or messages,
		/// and it is set only by the internal constructors and FindOrCreate.
		/// </summary>
		bool isDefined;

		/// <summary>
		/// nodeType is written to the field directly, while the class goes through the property so
		/// the association is recorded.
		/// </summary>
		internal ViewNode (NodeType nodeType, ObjectClass objectClass) : this() {
			this.nodeType = nodeType;
			this.ObjectClass = objectClass;
			isDefined = true;
		}

		internal ViewNode (NodeType nodeType, Member member) : this() {
			this.nodeType = nodeType;
			this.Member = member;
			isDefined = true;
		}

		/// <summary>
		/// Null when the parent is not a ViewNode, such as a root node held by a view class.
		/// </summary>
		internal ViewNode ParentNode {
			get { return Parent as ViewNode; }
		}

		internal ViewClass ParentViewClass {
			// Climbs through parent nodes until one whose parent is a ViewClass.
			get { return Parent as ViewClass ?? ParentNode.ParentViewClass; }
		}
		
		/// <summary>
		/// Resets the whole subtree so a new parse can mark again what it still uses.
		/// </summary>
		internal void ClearIndicators() {
			isDefined = false;
			foreach (ViewNode node in NextViewNodes) node.ClearIndicators();
		}

		/// <summary>
		/// Consumes token names from startPos onward, adding one child step per name and recursing
		/// from that child, and returns the deepest node reached or null once any error is
		/// recorded.
		/// </summary>
		internal ViewNode ParseTraverse (ProductionToken token, int startPos, ErrorToken errors) {
			int tokenCount = token.Count;
			ViewNode temp = null;
			// exp spans from the start token to the last token and is the section errors are
			// reported against.
			Section exp = token[startPos].Section.UpTo(token[tokenCount - 1].Section);
			string[] tokenNames = new string[tokenCount];
			for (int i = 0; i < tokenCount; i++) tokenNames[i] = token.SymbolValue(i);

			ObjectClass nodeObjectClass = NodeClass() as ObjectClass;
			if (nodeObjectClass == null) { errors.Add(exp, "Invalid section following a data member"); return null; }
			// "parent" is matched case-insensitively and steps to the class of this node's parent
			// object; a missing parent class is reported, and the method then returns null because
			// errors are no longer empty.
			if (tokenNames[startPos].ToLower() == "parent") {
				ObjectClass parentClass = nodeObjectClass.ClassOfParent;
				if (parentClass == null) errors.Add(token[startPos].Section, "Parent class not defined for '{0}'", nodeObjectClass.FriendlyName);
				startPos++;
				temp = FindOrCreate(NodeType.Parent, parentClass);
			} else {
				Member member;
				// FindByName takes startPos by reference, so it can move it past the names it
				// matched.
				member = (Member) Utl.FindByName(tokenNames, ref startPos, name => nodeObjectClass.FindMember(0, name));
				if (member == null) errors.Add(exp, "Member name not found");
				else if (member.FlagSet.AllSet(FlagSet.Distributed)) errors.Add(exp, "Distributed collections are not yet supported in view classes");
				else {
					// A calculated property is reported but a node is still made; the error count
					// check below then returns null.
					if (member is Property && !string.IsNullOrEmpty(((Property)member).Calculation)) errors.Add(exp, "You may not use a calculated property in a view class.");
					temp = FindOrCreate(member);
					// The "if" keyword is matched with exact case; the following name must be a
					// derived class of the member's class, and it becomes the node's filter, which
					// NodeClass then prefers for the next step.
					if (startPos < tokenCount && tokenNames[startPos] == "if") {
						startPos++;
						temp.FilteringObjectClass = (ObjectClass)Utl.FindByName(tokenNames, ref startPos, name => member.MemberObjectClass.FindDerivedClass(name));
						if (temp.FilteringObjectClass == null) errors.Add(exp, "Invalid subclass");
					}
				}
			}

			// The error list is shared across the recursion, so an error from any earlier step
			// also stops this one.
			if (errors.Count > 0 || temp == null)
				return null;
			else {
				if (startPos < tokenCount) return temp.ParseTraverse(token, startPos, errors);
				else return temp;
			}
		}

		/// <summary>
		/// Reuses a Member child whose member is the same object and marks it defined; otherwise
		/// adds a new one. Two defined sibling collections are not allowed, so meeting one before
		/// any match throws.
		/// </summary>
		private ViewNode FindOrCreate(Member member) {
			foreach (ViewNode vn in NextViewNodes) if (vn.NodeType == NodeType.Member) {
				Member existing = vn.Member;
				if (object.ReferenceEquals(existing, member)) {
					vn.isDefined = true;
					return vn;
				}
				if (vn.isDefined && member.ActualQuantity.IsCollection && existing.ActualQuantity.IsCollection)
					throw new IxdevexGenerationException
						("  You cannot use collection '{0}' as you have already used collection '{1}'.\n", member.FriendlyName, existing.FriendlyName);
			}
			ViewNode temp = new ViewNode(NodeType.Member, member);
			NextViewNodes.Add(temp);
			return temp;
		}

		/// <summary>
		/// A match needs the same node type and the same class object.
		/// </summary>
		private ViewNode FindOrCreate(NodeType type, ObjectClass oc) {
			foreach (ViewNode vn in NextViewNodes) 
				if (type == vn.NodeType && 
					object.ReferenceEquals(vn.ObjectClass, oc)) {
					vn.isDefined = true;
					return vn;
				}
			ViewNode temp = new ViewNode(type, oc);
			// A Descendant node copies this node's raw member field.
			if (type == NodeType.Descendant) temp.member = member;
			NextViewNodes.Add(temp);
			return temp;
		}

		/// <summary>
		/// Appends join items for this node and then its subtree, depth first, and returns the
		/// grown join list; link-table slot filters go into whereClause.
		/// </summary>
		internal string JoinNode(string joinList, IDbCommander dbc, StringBuilder whereClause) {
			ObjectClass thisClass = NodeClass() as ObjectClass;
			if (thisClass == null) return joinList;
			// Members flagged Diverse are joined through the slotted form of the view name.
			bool slotted = this.Member != null && this.Member.FlagSet.AllSet(FlagSet.Diverse);
			string tableName = DatabaseObjectFactory.ViewName(thisClass.TableName, slotted, false);
			ViewNode parentNode = ParentNode;
			// The parent's alias is the other side of each join; it is empty at the root.
			string table = parentNode == null? string.Empty: parentNode.tableAlias;
			switch(NodeType) {
			case NodeType.Root:
				// A root node starts a new join list, dropping whatever list was passed in.
				joinList = dbc.JoinItem(string.Empty, tableName, tableAlias, string.Empty, false, string.Empty, string.Empty, false);
				break;
			case NodeType.Member:
				if (Member.ActualQuantity.IsCollection) {
					// A collection member is joined only when it has children, matching its id to
					// the column in the parent's table.
					if (NextViewNodesCount > 0) joinList = dbc.JoinItem(joinList, tableName, tableAlias, "id", false, table, Member.ColumnName, false);
				} else if (Member.FlagSet.AllClear(FlagSet.Associated)) {
					// A non-associated single member is joined by its parent column to the
					// parent's id.
					joinList = dbc.JoinItem(joinList, tableName, tableAlias, "parent", false, table, "id", false);
				} else {
					// Composition must be joined through link table
					string linkAlias = ParentViewClass.LinkAlias();
					joinList = dbc.JoinItem(joinList, "link", linkAlias, "parent", false, table, "id", false);
					joinList = dbc.JoinItem(joinList, tableName, tableAlias, "id", false, linkAlias, "child", false);
					string fieldName = dbc.FieldAccess(linkAlias, "slot");
					string fieldValue = dbc.LiteralValue(this.Member.Slot);
					// The first term in the where clause gets no leading AND.
					bool firstIsOne = whereClause.Length==0;
					whereClause.Append(Utl.Indent);
					if (!firstIsOne) whereClause.Append("AND ");
					whereClause.AppendLine( dbc.WhereTerm(fieldName, Comparator.Equal, fieldValue) );
				}
				break;
			case NodeType.Parent:
				// A parent node's id is matched to the parent column of the child table it was
				// reached from.
				joinList = dbc.JoinItem(joinList, tableName, tableAlias, "id", false, table, "parent", false);
				break;
			}	
			foreach (ViewNode child in NextViewNodes) joinList = child.JoinNode(joinList, dbc, whereClause);
			return joinList;
		}

		/// <summary>
		/// Gives this node and its subtree, depth first, an alias of length characters taken from
		/// the class name; aliases is a "|"-separated record of names used so far.
		/// </summary>
		internal string SetAliases(string aliases, int length) {
			ObjectClass thisClass = NodeClass() as ObjectClass;
			if (thisClass == null) return aliases;
			string name = thisClass.Name.Substring(0, length);
			int variant = 0;
			// Clashes are found by substring search over the whole record. With length 4 and class
			// "Customer", "Cust" clashing gives "Cus1", then "Cus2"; at variant 10 the name
			// becomes "Cu10", so the length stays fixed.
			while (aliases.Contains(name)) {
				name = name.Substring(0, length-(++variant).ToString().Length) + (variant).ToString();
			}
			TableAlias = name;
			aliases += name + "|";
			foreach (ViewNode vn in NextViewNodes) aliases = vn.SetAliases(aliases, length);
			return aliases;
		}

		/// <summary>
		/// A member node is read as its column in the parent's table; any other node is read as the
		/// id column under its own alias.
		/// </summary>
		internal void GetTableAndField(out string table, out string field) {
			if (nodeType == NodeType.Member) {
				field = Member.ColumnName;
				table = ParentNode.TableAlias;
			} else {
				field = "id";
				table = this.TableAlias;
			}
		}

		/// <summary>
		/// Walks from this node up towards otherNode, combining each step's relationship with its
		/// parent; a OneToOne step passes the other on, and ManyToOne meeting OneToMany either way
		/// gives Unknown.
		/// </summary>
		internal ViewNodeRelationship RelationshipWith(ViewNode otherNode) {
			ViewNode parentNode = ParentNode;
			ViewNode rootNode = ParentViewClass.RootViewNode;
			ViewNodeRelationship relationship;
			if (object.ReferenceEquals(parentNode, otherNode)) relationship = RelationshipWithParent();
			else if (object.ReferenceEquals(parentNode, rootNode)) relationship = ViewNodeRelationship.None;
			else {
				relationship = parentNode.RelationshipWith(otherNode);
				ViewNodeRelationship pr = RelationshipWithParent();
				if (relationship == ViewNodeRelationship.OneToOne) relationship = pr;
				else if ((relationship == ViewNodeRelationship.ManyToOne && pr == ViewNodeRelationship.OneToMany) 
					|| (relationship == ViewNodeRelationship.OneToMany && pr == ViewNodeRelationship.ManyToOne)) relationship = ViewNodeRelationship.Unknown;
			}
			// If nothing was found and otherNode is not directly under the root, the search runs
			// from otherNode instead and the one-to-many direction is swapped back.
			if (relationship == ViewNodeRelationship.None && !object.ReferenceEquals(otherNode.ParentNode, rootNode)) {
				relationship = otherNode.RelationshipWith(this);
				if (relationship == ViewNodeRelationship.OneToMany) relationship = ViewNodeRelationship.ManyToOne;
				else if (relationship == ViewNodeRelationship.ManyToOne) relationship = ViewNodeRelationship.OneToMany;
			}
			return relationship;
		}

		/// <summary>
		/// Parent steps are OneToMany; object collections are OneToMany, or Unknown when
		/// associated; single object members are ManyToOne; all other nodes and members are
		/// OneToOne.
		/// </summary>
		private ViewNodeRelationship RelationshipWithParent() {
			if (nodeType == NodeType.Parent) return ViewNodeRelationship.OneToMany;
			else if (nodeType == NodeType.Member) {
				if (Member.IsObjectMember) {
					if (Member.ActualQuantity.IsCollection) return Member.IsAssociated? ViewNodeRelationship.Unknown: ViewNodeRelationship.OneToMany;
					else return ViewNodeRelationship.ManyToOne;
				} else return ViewNodeRelationship.OneToOne;
			} else return ViewNodeRelationship.OneToOne;
		}	

		/// <summary>
		/// The filter subclass wins, then the node's own class when it has no member, then the
		/// member's class.
		/// </summary>
		internal PersistentClass NodeClass() {
			if (FilteringObjectClass != null) return FilteringObjectClass;
			if (this.Member == null) return this.ObjectClass;
			return Member.MemberClass;
		}

		internal void PurgeUnusedNodes() {
			// Runs backwards so RemoveAt does not shift nodes still to be visited; only kept nodes
			// are purged in turn.
			for (int i = NextViewNodes.Count-1; i >= 0; i--) {
				ViewNode vn = NextViewNodes[i];
				if (vn.isDefined) vn.PurgeUnusedNodes();
				else NextViewNodes.RemoveAt(i);
			}
		}

		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			// A leading '*' marks a node that the latest parse marked as defined.
			if (isDefined) sb.Append('*');
			sb.Append(Utl.Proper(nodeType.ToString()));
			sb.Append(" Node: ");
			if (this.Member != null) sb.Append(this.Member.NominativeText);
			else sb.Append(this.ObjectClass.NominativeText);
			return sb.ToString();
		}
		#endregion
	}
}
