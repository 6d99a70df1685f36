/*
 * Generates the SQL views, select procedures, update procedure and discriminate query for one
 * ObjectClass. The static helpers build the object names from the table name plus suffixes. Each
 * Create method fills a fresh nested Builder with select items, joins, numbered parameters, where
 * items and order items. The Builder then drops and recreates the object through the database's
 * IDbCommander and appends its kind letter and name to targetClass.DatabaseObjectsCreated. The
 * by-id, by-parent and associator procs select from the views named by ViewName, and the
 * discriminate query reads the view built by CreateDiscriminateView. CreateDiscriminateQuery
 * returns its statement text instead of executing it.
 */
using System.Collections.Generic;
using System;
using System.Text;

namespace Ixdevex
{
	class DatabaseObjectFactory
	{
		private const string OneSuffix = "One";
		private const string SeveralSuffix = "Several";
		private const string UpdateSuffix = "Update";
		private const string SelectSuffix = "Select";
		private const string SpecificSuffix = "Specific";
		private const string DiverseSuffix = "Diverse";
		private const string LinkSuffix = "Link";			//Replaces the member name in CarMake-Models Selector proc name.
		internal const string LockSuffix = "Lock";
		internal const string AssociationSuffix = "Assoc";
		internal const string DiscriminateName = "discriminate";
		/// <summary>
		/// The class whose tables, views and procs are generated; it is fixed for the factory's
		/// lifetime and copied into every Builder.
		/// </summary>
		private ObjectClass targetClass;
		private Database database;
		private IDbCommander dbc;

		internal DatabaseObjectFactory(ObjectClass oc, Database db)
		{
			targetClass = oc;
			database = db;
			dbc = database.Commander;
		}

		/// <summary>
		/// For example, ("Car", false, true) gives "CarSpecificLock" and ("Car", true, false) gives
		/// "CarDiverse".
		/// </summary>
		internal static string ViewName(string tableName, bool diverse, bool singleLock)
		{
			return tableName + (diverse ? DiverseSuffix : SpecificSuffix) + (singleLock ? LockSuffix : "");
		}

		/// <summary>
		/// For example, ("Car", true) gives "CardiscriminateLink"; the name is used both when the
		/// view is created and when CreateDiscriminateQuery reads it.
		/// </summary>
		internal static string DiscriminateViewName(string tableName, bool useLink)
		{
			return tableName + DiscriminateName + (useLink ? LinkSuffix : string.Empty);
		}

		/// <summary>
		/// A non-empty memberName replaces the quantity word. For example, ("Car", null, Several,
		/// true, true, false) gives "Car_SeveralLinkDiverse". A quantity that is not One, Several
		/// or Selected with no member gives "Car_" plus any flags.
		/// </summary>
		internal static string ProcName(string tableName, string memberName, ItemQuantity quantity, bool useLink, bool diverse, bool singleLock)
		{
			string quantityText;
			if (!string.IsNullOrEmpty(memberName))
			{
				quantityText = memberName;
				// A proc named after the discriminate member never gets the Diverse suffix, so
				// ("Car", "discriminate", ..., diverse true) gives "Car_discriminate".
				diverse = diverse && quantityText != DiscriminateName;
				
			}
			else
				switch (quantity)
				{
					case ItemQuantity.One: quantityText = OneSuffix; break;
					case ItemQuantity.Several: quantityText = SeveralSuffix; break;
					case ItemQuantity.Selected: quantityText = SelectSuffix; break;
					default: quantityText = ""; break;
				}

			return tableName + "_" + quantityText + (useLink ? LinkSuffix : "") + (diverse ? DiverseSuffix : "") + (singleLock ? LockSuffix : "");
		}

		/// <summary>
		/// A member has a column in its class's table when it holds one value (a datum or an object's
		/// reference) that is neither calculated nor volatile.
		/// </summary>
		internal static bool IsPersisted(Member member)
		{
			return (member is Property || member is ViewMember) && member.ActualQuantity == ItemQuantity.One
				&& !member.IsCalculated && member.FlagSet.AllClear(FlagSet.Volatile);
		}

		/// <summary>
		/// The length of a data class's columns and parameters: a text or binary class defined
		/// without a length gets the default text length, a decimal without a precision the default
		/// precision.
		/// </summary>
		internal static int FieldLength(DataClass dc)
		{
			// An explicit positive length always wins, whatever the base type.
			if (dc.Length > 0)
				return dc.Length;
			if (dc.BaseDataType.TakesLength())
				return Settings.DataClassDefaultTextLength;
			// Types that take neither a length nor a precision get 0.
			return dc.BaseDataType.TakesPrecision() ? Settings.DataClassDefaultPrecision : 0;
		}

		internal static int FieldScale(DataClass dc)
		{
			// The default scale is paired with the default precision chosen in FieldLength. When a
			// precision type has an explicit length, its own Scale is used.
			return dc.BaseDataType.TakesPrecision() && dc.Length <= 0 ? Settings.DataClassDefaultScale : dc.Scale;
		}

		/// <summary>
		/// Gives "Car_Update" for "Car", the same name CreateUpdateProc builds inline.
		/// </summary>
		internal static string UpdateName(string tableName)
		{
			return tableName + "_" + UpdateSuffix;
		}

		/// <summary>
		/// Builds "&lt;table&gt;Specific" (or "...Lock"): the target's id plus the persisted
		/// columns of the target and each non-root base class, joined up the inheritance chain.
		/// </summary>
		internal void CreateSpecificView(bool singleLock)
		{
			Builder builder = new Builder(this);
			string tableName = targetClass.TableName;

			builder.AddSelectItem(tableName, "id", "id");

			// The first join item has no sub-table, so it is the table the later joins attach to.
			// Only this item carries the lock flag.
			builder.AddJoinItem(tableName, "", "", singleLock, "", "", false);
			AddFieldsAndJoins(builder);

			string viewName = ViewName(tableName, false, singleLock);
			builder.CreateView(viewName);
		}

		/// <summary>
		/// Builds "&lt;table&gt;Diverse", which adds the columns of every derived class to the
		/// specific columns. The id field comes from the commander's DiverseIdField.
		/// </summary>
		internal void CreateDiverseView()
		{
			Builder builder = new Builder(this);
			string tableName = targetClass.TableName;
			IndexedList<ObjectClass> subClasses = targetClass.AllDerivedClasses();

			// Must come first, because SetDiverseId replaces the whole field list rather than
			// appending to it.
			builder.SetDiverseId(subClasses);

			builder.AddJoinItem(tableName, "", "", false, "", "", false);
			AddFieldsAndJoins(builder);

			//Now outer join all of those derived tables whose id is unique in the target table
			foreach (ObjectClass oc in subClasses)
			{
				AddFields(builder, oc);
				// Left join on derived.parent = base.id, so target rows with no row in a given
				// subclass table still appear.
				builder.AddJoinItem(oc.TableName, "", "parent", false, oc.BaseObjectClass.TableName, "id", true);
			}

			string viewName = ViewName(tableName, true, false);
			builder.CreateView(viewName);
		}

		internal void CreateByIdProc(bool singleLock)
		{
			Builder builder = new Builder(this);
			string tableName = targetClass.TableName;
			string viewName = ViewName(tableName, false, singleLock);

			builder.AddParameterAndWhere(BaseDataType.Reference, viewName, "id");
			builder.AddJoinItem(viewName, "", "", false, "", "", false);

			string procName = ProcName(tableName, null, ItemQuantity.One, false, false, singleLock);
			builder.CreateSelectProc(procName);
		}

		/// <summary>
		/// Selects the children of a parent. With a link table, link.child joins the view's id, and
		/// parameters 1 and 2 are link.parent and link.slot. Without it, parameter 1 is the view's
		/// parent column. A member adds one more equality parameter, and its name replaces
		/// "Several" in the proc name.
		/// </summary>
		internal void CreateByParentProc(bool useLink, bool diverse, Member member)
		{
			Builder builder = new Builder(this);
			string tableName = targetClass.TableName;
			string viewName = ViewName(tableName, diverse, false);

			builder.AddJoinItem(viewName, "", "", false, "", "", false);
			if (useLink)
			{
				builder.AddJoinItem("link", "", "child", false, viewName, "id", false);
				builder.AddParameterAndWhere(BaseDataType.Reference, "link", "parent");
				builder.AddParameterAndWhere(BaseDataType.ShortInteger, "link", "slot");
				if (member != null)
					AddCondition(builder, viewName, member, false);
			}
			else
			{
				builder.AddParameterAndWhere(BaseDataType.Reference, viewName, "parent");
				if (member != null)
					AddCondition(builder, viewName, member, false);
			}

			SetOrderBy(builder, targetClass);

			string procName = ProcName(tableName, member == null ? null : member.Name, ItemQuantity.Several, useLink, diverse, false);
			builder.CreateSelectProc(procName);
		}

		/// <summary>
		/// The reverse of the linked by-parent proc: it joins link.parent to the view's id and
		/// filters on link.child, so it returns the objects that link to the given child. The name
		/// is "&lt;table&gt;_Assoc" with an optional "Diverse".
		/// </summary>
		internal void CreateAssociatorsProc(bool diverse)
		{
			Builder builder = new Builder(this);
			string tableName = targetClass.TableName;
			string viewName = ViewName(tableName, diverse, false);

			builder.AddJoinItem(viewName, "", "", false, "", "", false);
			builder.AddJoinItem("link", "", "parent", false, viewName, "id", false);
			builder.AddParameterAndWhere(BaseDataType.Reference, "link", "child");
			SetOrderBy(builder, targetClass);

			string procName = ProcName(tableName, AssociationSuffix, ItemQuantity.None, false, diverse, false);
			builder.CreateSelectProc(procName);
		}

		/// <summary>
		/// Emits the view that lists, for each object, the values of its class's discriminating members.
		/// </summary>
		internal void CreateDiscriminateView(bool useLink)
		{
			Builder builder = new Builder(this);
			string viewName = targetClass.OpenViewName;
			builder.AddJoinItem(viewName, "", "", false, "", "", false);
			if(useLink)
				builder.AddJoinItem("link", "", "child", false, viewName, "id", false);			//Use an all-to-one link.

			// These three columns are read back by name in CreateDiscriminateQuery.
			builder.AddSelectItem(viewName, "id", "id");
			builder.AddSelectItem(viewName, "parent", "parent");
			builder.AddSelectItem(viewName, "versionNumber", "versionNumber");
			if (useLink)
			{
				builder.AddSelectItem("link", "parent", "link_parent");
				builder.AddSelectItem("link", "slot", "link_slot");
			}
			AddDiscrimFields(builder, viewName, targetClass);

			string viewDiscriminateName = DiscriminateViewName(targetClass.TableName, useLink);
			builder.CreateView(viewDiscriminateName);
		}

		/// <summary>
		/// Recurses into the base class before handling the class's own members, so columns run
		/// from base to derived.
		/// </summary>
		private void AddDiscrimFields(Builder builder, string viewName, ObjectClass oc)
		{
			bool hasBaseClass = oc.HasBaseClass;
			//Iterate over the base class first so that the fields keep their order from base class to derived class.
			if (hasBaseClass)
				AddDiscrimFields(builder, viewName, oc.BaseObjectClass);

			foreach (Member member in oc.Members)
			{
				// Only persisted members carrying the Discriminative flag contribute columns.
				if (!IsPersisted(member) || member.FlagSet.AllClear(FlagSet.Discriminative))
					continue;

				//If this is an object member, get the discriminating members of that object too.
				string fieldName = member.ColumnName;
				if (member.IsObjectMember)
				{
					ObjectClass memberOc = member.MemberObjectClass;
					string memberViewName = memberOc.OpenViewName;
					// Joins the referenced class's open view on its id equal to this member's
					// column. It selects that id as "<member>_id", which CreateDiscriminateQuery
					// filters on for object keys. It then pulls in that class's discriminating
					// fields from the joined view.
					builder.AddJoinItem(memberViewName, "", "id", false, viewName, fieldName, false);
					builder.AddSelectItem(memberViewName, "id", member.Name + "_id");
					AddDiscrimFields(builder, memberViewName, memberOc);
				}
				else if (member.IsDataMember)
					builder.AddSelectItem(viewName, fieldName, fieldName);
			}
		}

		/// <summary>
		/// Builds the select statement that reads the discriminating values of the objects in a list.
		/// </summary>
		/// <param name="list">The list whose objects are selected; determines whether links are used.</param>
		/// <param name="keys">Pairs of member references and values used to restrict the selection.</param>
		internal string CreateDiscriminateQuery(IIxdevexList list, object[] keys)
		{
			// The values are written into the where clause rather than passed as parameters, and
			// the text is returned rather than created as a proc.
			bool useLink = list.Flags.AllSet(FlagSet.UseLinkTable);
			string viewName = DiscriminateViewName(targetClass.TableName, useLink);

			Builder builder = new Builder(this);
			int fieldNumber = 1;
	
			builder.AddJoinItem(viewName, "", "", false, "", "", false);
			builder.AddSelectItem(viewName, "id", "id");
			builder.AddSelectItem(viewName, "parent", "parent");
			builder.AddSelectItem(viewName, "versionNumber", "versionNumber");
			if (useLink)
			{
				builder.AddWhereWithValue(viewName, "link_parent", false, list.Parent.ToReference());
				builder.AddWhereWithValue(viewName, "link_slot", false, list.Slot);
			}
			else
			{
				builder.AddWhereWithValue(viewName, "parent", false, list.Parent.ToReference());
			}

			List<Member> discriminativeMembers = targetClass.FindDiscriminativeMembers();
			foreach (Member member in discriminativeMembers)
			{
				if (member.IsDataMember)
				{
					// Post-increment, so the first discriminative data member becomes choice
					// column 1 and the next column 2. Each is also an order item, so rows sort by
					// the choices in member order.
					string colName = Choice.ColumnName(fieldNumber++);
					builder.AddSelectItem(viewName, member.ColumnName, colName);
					builder.AddOrderItem(colName);
				}
			}

			//generate proc text and column names for the remaining choice names.
			for (int i = fieldNumber; i <= Choice.ValueCount; i++)
				builder.AddSelectItem(null, "text", Choice.ColumnName(i));

			builder.AddSelectItem(null, "boolean", "choice_selected");

			// keys alternates a member reference and its value. An odd length makes keys[keysIndex
			// + 1] throw IndexOutOfRangeException on the last pair.
			if (keys != null)
				for (int keysIndex = 0; keysIndex < keys.Length; keysIndex +=2)
				{
					Member member = (Member)((IReference)keys[keysIndex]).DeReference(null);
					object value = keys[keysIndex + 1];
		
					if(member.IsDataMember)
					{
						// A data key uses a match comparison only when its base type allows a like
						// parameter; otherwise it uses equality.
						bool parameter = ((DataClass)member.MemberClass).BaseDataType.SpLikeParameterPossible();
						builder.AddWhereWithValue(viewName, member.ColumnName, parameter, value);
					}
					else
					{
						// An object key compares against the "<member>_id" column that
						// AddDiscrimFields selects.
						string fieldName = member.Name + "_id";
						builder.AddWhereWithValue(viewName, fieldName, false, value);
					}
				}

			return builder.CompileSelectStatement();
		}

		/// <summary>
		/// Writes the update proc without a Builder. One parameter and one assignment are added for
		/// each persisted member declared on the target class itself; base-class members are not
		/// included.
		/// </summary>
		internal void CreateUpdateProc()
		{
			string tableName = targetClass.TableName;
			string procName = tableName + "_" + UpdateSuffix;

			StringBuilder paramList = new StringBuilder();
			StringBuilder assignList = new StringBuilder();
			foreach (Member member in targetClass.Members)
				if (IsPersisted(member))
				{
					string name = member.Name;
					DataClass dc = member.MemberClass as DataClass;

					assignList.Append(dbc.UpdateField(name));
					// Object references become Reference parameters with zero length, typical
					// length and scale.
					paramList.Append(dc == null ?
						dbc.UpdateParameter(BaseDataType.Reference, name, 0, 0, 0) :
						dbc.UpdateParameter(dc.BaseDataType, name, FieldLength(dc), dc.TypicalLength, FieldScale(dc)));
				}

			// The last argument is true only for a class with no base class.
			string createDef = dbc.CreateUpdateProc(procName, paramList.ToString(), tableName, assignList.ToString(), !targetClass.HasBaseClass);
			database.ExecNonQuery(dbc.DropProcOrView(procName, "P"));			//Drop the proc, if it exists.
			database.ExecNonQuery(createDef);
			targetClass.DatabaseObjectsCreated += "P" + procName + ",";
		}

		/// <summary>
		/// Recurses to the base class first, so ordering runs from the base class's columns to the
		/// derived class's columns.
		/// </summary>
		private void SetOrderBy(Builder builder, ObjectClass oc)
		{
			if (oc.HasBaseClass)
				SetOrderBy(builder, oc.BaseObjectClass);

			foreach (Member member in oc.Members)
			{
				if (IsPersisted(member))
					if (!member.IsObjectMember)						//The object is not retrieved, but the id is present instead.
						builder.AddOrderItem(member.ColumnName);
			}
		}

		/// <summary>
		/// Emit type one (general) resultset column names for the viewed object's class box, including 1-to-1 inheritance interfaces.
		/// </summary>
		private void AddFieldsAndJoins(Builder builder)
		{
			// Walks from the target up to, but not including, the root class. For Sedan deriving
			// from Car deriving from the root, it adds Sedan's fields, then Car's fields, then
			// joins Car.id = Sedan.parent. The caller has already joined the target's own table.
			ObjectClass oc = targetClass;
			ObjectClass subOc = null;
			while (!oc.IsRootClass)
			{
				AddFields(builder, oc);

				if (subOc != null)
					builder.AddJoinItem(oc.TableName, "", "id", false, subOc.TableName, "parent", false);

				subOc = oc;
				oc = oc.BaseObjectClass;
			}
		}

		private void AddFields(Builder builder, ObjectClass oc)
		{
			string tableName = oc.TableName;
			bool hasBaseClass = oc.HasBaseClass;
			// Only a table without a base class exposes "parent". A derived table's parent is
			// aliased "<class>_parent" so its column name does not clash.
			string parentfieldName = hasBaseClass ? oc.Name + "_parent" : "parent";
			builder.AddSelectItem(tableName, "parent", parentfieldName);
			if (!hasBaseClass)			//Thus all, if any, versionNumbers from the subclasses are ignored.
				builder.AddSelectItem(tableName, "versionNumber", "versionNumber");
			
			foreach (Member member in oc.Members)
				if (IsPersisted(member))
					builder.AddSelectItem(tableName, member.Name, member.ColumnName);
		}

		/// <summary>
		/// Object members compare as Reference with length and scale 0. With useLike, a LongText is
		/// narrowed to length 30, and any type becomes CoercedText compared with Matches.
		/// </summary>
		private void AddCondition(Builder builder, string tableOrView, Member member, bool useLike)
		{
			BaseDataType bdt = BaseDataType.Reference;
			int length = 0;
			int scale = 0;

			DataClass dc = member.MemberClass as DataClass;
			if (dc != null)
			{
				bdt = dc.BaseDataType;
				length = FieldLength(dc);
				scale = FieldScale(dc);
			}

			if (useLike)
			{
				//If it's of type varchar apply LIKE to it rather than =.
				if (bdt == BaseDataType.LongText)
					length = 30;

				bdt = BaseDataType.CoercedText;
			}

			Comparator comparison = (Comparator)(useLike ? Comparator.Matches : Comparator.Equal);
			builder.AddParameterAndWhere(bdt, length, scale, tableOrView, member.ColumnName, comparison);
		}

		/// <summary>
		/// Multi-step interface for contructing SQl selct statements using the instance variables in the ObjectClass.
		/// </summary>
		internal class Builder
		{
			/// <summary>
			/// Each list is rebuilt by the commander from its previous text, so items appear in the
			/// order they were added.
			/// </summary>
			private string fieldList;
			private string joinList;
			private string whereClause;
			private string orderByList;
			private string paramList;
			/// <summary>
			/// Starts at 1 and advances once for each AddParameterAndWhere, so proc parameters are
			/// numbered in call order.
			/// </summary>
			private int paramNumber;
			private Database database;
			private IDbCommander dbc;
			private ObjectClass targetClass;

			internal Builder(DatabaseObjectFactory factory)
			{
				fieldList = "";
				joinList = "";
				whereClause = "";
				orderByList = "";
				paramList = "";
				paramNumber = 1;
				database = factory.database;
				dbc = factory.dbc;
				targetClass = factory.targetClass;
			}

			internal void AddSelectItem(string tableName, string fieldName, string columnName)
			{
				fieldList = dbc.SelectItem(fieldList, tableName, fieldName, columnName, AggregateFunction._undefined_);
			}

			/// <summary>
			/// Overwrites fieldList, discarding any select items added earlier.
			/// </summary>
			internal void SetDiverseId(IndexedList<ObjectClass> derivedClasses)
			{
				fieldList = dbc.DiverseIdField(targetClass, derivedClasses);
			}

			internal void AddJoinItem(string tableName, string tableAlias, string tableField, bool tableLock, string subTableName, string subTableField, bool leftJoin)
			{
				joinList = dbc.JoinItem(joinList, tableName, tableAlias, tableField, tableLock, subTableName, subTableField, leftJoin);
			}

			internal void AddWhereWithValue(string tableName, string fieldName, bool useLike, object value)
			{
				Comparator comparison = (Comparator)(useLike ? Comparator.Matches : Comparator.Equal);
				whereClause = dbc.WhereItem(whereClause, tableName, fieldName, comparison, value);
			}

			internal void AddParameterAndWhere(BaseDataType bdt, string tableName, string fieldName)
			{
				AddParameterAndWhere(bdt, 0, 0, tableName, fieldName, Comparator.Equal);
			}

			internal void AddParameterAndWhere(BaseDataType bdt, int length, int scale, string tableName, string fieldName, Comparator comparator)
			{
				// The parameter declaration and its where item use the same number before the
				// increment.
				paramList = dbc.ProcParameter(paramList, bdt, paramNumber, length, scale);
				whereClause = dbc.WhereItem(whereClause, paramNumber++, tableName, fieldName, comparator);
			}

			internal void AddOrderItem(string columnName)
			{
				orderByList = dbc.OrderItem(orderByList, columnName);
			}

			internal string CompileSelectStatement()
			{
				// An empty field list falls back to "*".
				if (fieldList == "")
					fieldList = "*";						//Select everything.

				return dbc.SelectStatement(fieldList, joinList, whereClause, string.Empty, orderByList);
			}

			/// <summary>
			/// A view uses only the field and join lists. Parameters, where items and order items
			/// added to the builder are ignored here.
			/// </summary>
			internal void CreateView(string viewName)
			{
				database.ExecNonQuery(dbc.DropProcOrView(viewName, "V"));			//Drop the view, if it exists.
				database.ExecNonQuery(dbc.CreateView(viewName, fieldList, joinList));
				// Records entries such as "VCarSpecific,", a kind letter followed by the name and
				// a comma.
				targetClass.DatabaseObjectsCreated += "V" + viewName + ",";
			}

			internal void CreateSelectProc(string procName)
			{
				if (fieldList == "")
					fieldList = "*";						//Select everything.

				database.ExecNonQuery(dbc.DropProcOrView(procName, "P"));			//Drop the proc, if it exists.
				database.ExecNonQuery(dbc.CreateSelectProc(procName, paramList, fieldList, joinList, whereClause, string.Empty, orderByList));
				targetClass.DatabaseObjectsCreated += "P" + procName + ",";
			}

		}

	}
}
