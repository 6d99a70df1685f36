namespace Ixdevex {
	using System;
	using System.Data;
	using System.Data.Common;
	using System.Data.SqlClient;
	using System.Globalization;
	using Ixdevex.Language;

	/// <summary>
	/// Supports Microsoft SQL-2000 (and SQL-2005).
	/// </summary>
	internal class Sql2000Commander: IDbCommander {
		// Generation numbers need to accommodate the size of the index
		// Note that using the size here requires that all back-ends be compiled
		// the same size (i.e. you have to change the size and recompile all of them.)
		private const int LongReferencePrecision = 19; // all "on" bits in Long Reference
		private const int TargetClassLength = 80;
		private const int fontLength = 100;
		private const int lengthLimit = 80;
		private const float ratioLimit = 0.75f;
		private const string numericTypes = "SByte,Byte,Int16,UInt16,Int32,UInt32,Int64,UInt64,Single,Double,Decimal";

		private string[] createDatabaseCommands_ = {
// 0
"?DROP DATABASE {0}",
// 1
"CREATE DATABASE {0}",
// 2
"<setdb>",
// 3
@"CREATE TABLE [link] ([parent] bigint, [child] bigint, [slot] int)",
// 4
"ALTER TABLE [link] ADD CONSTRAINT [No_dups] UNIQUE ([parent], [slot], [child])",
// 5
"CREATE INDEX [Index_parent] ON [link] ([parent])",
// 6
"CREATE INDEX [Index_child] ON [link] ([child])",
// 7 
// This procedure returns a list of integers that are the databases containing
// children for a parent object.  This is used by the interpreter's queries.
@"CREATE PROCEDURE [linkdb]
@_param1 bigint,
@_param2 int
AS
SELECT DISTINCT ROUND([link].[child] / {1}, 0, 1) AS [childdb]
FROM [link]
WHERE [link].[parent] = @_param1 AND [link].[slot] = @_param2
",
// 8
@"CREATE PROCEDURE [addlink]
@_param1 bigint,
@_param2 bigint,
@_param3 int
AS
INSERT INTO [link] ([parent], [child], [slot]) VALUES (@_param1, @_param2, @_param3)
",
// 9
@"CREATE PROCEDURE [deletelink]
@_param1 bigint,
@_param2 bigint,
@_param3 int
AS
DELETE FROM [link] WITH (FASTFIRSTROW)
WHERE [parent] = @_param1 AND [child] = @_param2 AND [slot] = @_param3
",
// 10 (19)
@"CREATE PROCEDURE [linkstochild]
@_param1 bigint
AS
SELECT [link].[parent], [link].[slot]
FROM [link]
WHERE [link].[child] = @_param1
",
// 11 (20)
@"CREATE PROCEDURE [linkexists]
@_param1 bigint,
@_param2 bigint,
@_param3 int
AS
SELECT COUNT(*) FROM [link]
WHERE [parent] = @_param1 AND [child] = @_param2 AND [slot] = @_param3
",
// 12 (21)
@"CREATE PROCEDURE [deleteclasslinks]
@_param1 bigint
AS 
DELETE FROM [link]
WHERE ROUND(([link].[parent] % {1}) / {2}, 0, 1) = @_param1
OR ROUND(([link].[child] % {1}) / {2}, 0, 1) = @_param1
"};

		private string newline = System.Environment.NewLine;

#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		internal Sql2000Commander() {
		}
#endregion
#region High level functions - the low-level API

		/// <summary>
		/// Create a connect string based on connection parameters.  Sets the connectString in the cps and returns it.
		/// </summary>
		public string CreateConnectionString(ConnectParameterSet cps) {
			// Build the connection string
			SqlConnectionStringBuilder scsb = new SqlConnectionStringBuilder();
			scsb.DataSource = cps.DatabaseServer;
			if (!cps.CreateRootDatabase)
				scsb.InitialCatalog = cps.RootDatabase;
			scsb.IntegratedSecurity = cps.IntegratedSecurity;
			if (!cps.IntegratedSecurity) {
				scsb.UserID = cps.UserName;
				scsb.Password = cps.Password;
			}
			cps.ConnectString = scsb.ConnectionString;
			return scsb.ConnectionString;
		}

		/// <summary>
		/// Connect to the database using the parameters already entered.  Attempts to create the database.
		/// </summary>
		/// <param name="dbWorker">The DbWorker that will do the connecting (can be null)</param>
		public DbConnection OpenConnection(DbWorker dbWorker) {
			// This string needs to be set in order to find the target database.
			string connectString = dbWorker.Database.ConnectString;
			// Add a parameter so that the SQLServer DMBS will recognize what this
			// process is doing.  Useful when debugging SQLServer issues.
			if (dbWorker != null)
				connectString += ";Application Name='" + dbWorker.ThreadName + "'";
			// Open the connection
			SqlConnection sqlConnection = new SqlConnection(connectString);
			sqlConnection.Open();
			return sqlConnection;
		}
#endregion
#region Database Creation

		public string CreateDatabaseCommands(int commandNumber, Database database) {
			if (commandNumber >= createDatabaseCommands_.Length)
				return null;
			else
				return string.Format(createDatabaseCommands_[commandNumber],
					database.Name,
					100000000000000L, 10000000000L);
		}
#endregion
#region DML: Data Manipulation for LINK
		/// <value>
		/// Used internally to create the right command (link or unlink)
		/// </value>

		public string CallLink(bool createLink, Reference parentRef, Reference childRef, int slot) {
			return string.Format("EXEC [{0}] {1}, {2}, {3}\n",
				createLink ? "addlink" : "deletelink",
				parentRef.ToDatabaseParameter(), childRef.ToDatabaseParameter(),
				slot);
		}
#endregion
#region DDL: Data Definition for databases

		/// <summary>Delete database command</summary>
		public string DeleteDatabase(string databaseName) {
			return string.Format(@"USE Master
DROP DATABASE {0}", databaseName);
		}

		/// <summary>Use database command</summary>
		public string UseDatabase(string databaseName) {
			return "USE " + databaseName;
		}
#endregion
#region DML: Data Manipulation for tables

		/// <summary>
		/// SQL for testing class table.
		/// Can use this for both Parent and Child table, but in Child
		/// table use "AND [parent] = 0"
		/// </summary>
		public string AllFieldsEmpty(string tableName) {
			return string.Format("SELECT * FROM [{0}] WHERE [id] = 0", tableName);
		}

		/// <summary>
		/// SQL for testing class table existance.
		/// This is used when instantiating a database.
		/// </summary>
		public string TableExists(string tableName) {
			return string.Format("SELECT name FROM sysobjects WHERE name = '{0}' AND type = 'U'", tableName);
		}

		// Next are the Data Definition statements
		/// <summary>
		/// Returns a SQL statement to create a table.
		/// </summary>
		/// <param name="firstRef">
		/// The first Record (or folder) we need to insert.
		/// The others will be added when needed.
		/// </param>
		public string CreateTable(string tableName, Reference firstRef, bool includeVersions) {
			string columns = includeVersions
				? "[id] bigint PRIMARY KEY IDENTITY, [parent] bigint NOT NULL DEFAULT 0, [versionNumber] int NOT NULL DEFAULT 0"
				: "[id] bigint PRIMARY KEY IDENTITY, [parent] bigint NOT NULL DEFAULT 0";
			// We Must Identity_Insert or the best we can do for the base
			// object (ref = 0) is getting the index zero (i.e. ref = 1).  But all other
			// objects will be aligned correctly.  This cleans up later because we have
			// to delete the ref=0 row later when it is altered with a new class.
			return string.Format(@"CREATE TABLE [{0}] ({1})
SET IDENTITY_INSERT [{0}] ON
INSERT INTO [{0}] ([id], [parent]) VALUES (0, 0)
INSERT INTO [{0}] ([id], [parent]) VALUES ({2}, 0)
SET IDENTITY_INSERT [{0}] OFF
DELETE FROM [{0}] WHERE [id] = {2}
",
			tableName, columns, firstRef.ToDatabaseParameter());
		}

		public string DropTable(string tableName) {
			return string.Format("DROP TABLE [{0}]\n", tableName);
		}

		public string CreateIndex(string indexName, string tableName, string fieldName) {
			return string.Format(@"IF NOT EXISTS (SELECT name FROM sysindexes WHERE name = '{0}')
CREATE INDEX [{0}] ON [{1}] ([{2}])
", indexName, tableName, fieldName);
		}

#region Field Definitions
		/// <summary>
		///  Adding a regular field, can use NOT NULL unless it is a CLOB.
		/// </summary>
		public string FieldDefinition(BaseDataType bdt, string tableName, string fieldName, int length, int typicalLength, int scale) {
			string fieldDef = FieldDefNoDelims(bdt, "[" + fieldName + "]", length, typicalLength, scale);
			fieldDef += FieldConstraints(bdt, tableName, fieldName);
			return fieldDef;
		}

		/// <summary>
		/// Decide if we have a varchar or char column.
		/// </summary>
		private bool UseVarchar(int length, int typicalLength) {
			if (typicalLength == 0)
				typicalLength = length;
			return length >= lengthLimit || (float)typicalLength / length < ratioLimit;
		}

		/// <summary>
		///  Adding a regular field definition (no our delimiters in name).
		/// </summary>
		private string FieldDefNoDelims(BaseDataType bdt, string name, int length, int typicalLength,
			int scale) {
			switch (bdt) {
			case BaseDataType.Boolean: return string.Format("{0} bit", name);
			case BaseDataType.Byte: return string.Format("{0} tinyint", name);
			case BaseDataType.ShortInteger: return string.Format("{0} smallint", name);
			case BaseDataType.Integer:
			case BaseDataType.Enumerated:
			case BaseDataType.Combinable:
			case BaseDataType.BaseDataType_: return string.Format("{0} int", name);
			case BaseDataType.LongInteger:
			case BaseDataType.Colour: return string.Format("{0} bigint", name);
			case BaseDataType.Float: return string.Format("{0} float(24)", name);	// was real
			case BaseDataType.DoubleFloat: return string.Format("{0} float(53)", name);
			case BaseDataType.Decimal: return string.Format("{0} dec({1},{2})", name, length, scale);
			case BaseDataType.CurrencyAmount: return string.Format("{0} money", name);
			case BaseDataType.Datetime: return string.Format("{0} datetime", name);
			case BaseDataType.Text: if (UseVarchar(length, typicalLength)) return string.Format("{0} varchar({1})", name, length);
				else return string.Format("{0} char({1})", name, length);
			case BaseDataType.CoercedText: return string.Format("{0} varchar({1})", name, length);
			case BaseDataType.LongText: return string.Format("{0} text", name);
			case BaseDataType.Binary: return string.Format("{0} varbinary({1})", name, length);
			case BaseDataType.LongBinary:
			case BaseDataType.Image: return string.Format("{0} image", name);
			// Small workarounds needed to accommodate all these types
			case BaseDataType.Font: return string.Format("{0} varchar({1})", name, fontLength);
			case BaseDataType.Reference: return string.Format("{0} bigint", name);
			default: throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
			}
		}

		private string FieldConstraints(BaseDataType bdt, string tableName, string fieldName) {
			switch (bdt) {
			// Integral
			case BaseDataType.Boolean:
			case BaseDataType.Byte:
			case BaseDataType.ShortInteger:
			case BaseDataType.Integer:
			case BaseDataType.Enumerated:
			case BaseDataType.Combinable:
			case BaseDataType.BaseDataType_:
			case BaseDataType.LongInteger:
			case BaseDataType.Colour:
			// Workarounds for outliers
			case BaseDataType.Reference: 
				return string.Format(@" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT 0",
					tableName, fieldName);
			// Floating point
			case BaseDataType.Float:
			case BaseDataType.DoubleFloat:
			case BaseDataType.Decimal:
			case BaseDataType.CurrencyAmount:
				return string.Format(@" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT 0.0",
					tableName, fieldName);
			// Date and time
			case BaseDataType.Datetime:
				return string.Format(@" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT '{2:yyyyMMdd}'",
					tableName, fieldName, minDateTime);
			// Strings
			case BaseDataType.Text:
			case BaseDataType.CoercedText:
			case BaseDataType.LongText:

			// Some small workarounds
			case BaseDataType.Font:
				return string.Format(@" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT ''",
					tableName, fieldName);
			// Using NOT NULL and CAST ('')
			case BaseDataType.Binary:
			case BaseDataType.LongBinary:
			case BaseDataType.Image:
				return string.Format(@" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT CAST ('' AS BINARY)",
					tableName, fieldName);
			// Throw an exception for things not handled
			default: throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
			}
		}

		/// <summary>
		/// Check the given field to see that it's the same type as the Repository we're wanting
		/// to use it for.
		/// </summary>
		/// <param name="memClass">The field class</param>
		/// <param name="row">A row returned by GetSchemaTable()</param>
		/// <returns>True if the definitions are compatible</returns>
		/// <remarks>We Only check compatible, pretty much ignoring length</remarks>
		public bool CheckField(DataClass memClass, DataRow row) {
			int columnLength = (int)row["ColumnSize"];
			Int16 numPrecision = (Int16)row["NumericPrecision"];
			Int16 numScale = (Int16)row["NumericScale"];
			int providerType = (int)row["ProviderType"];
			// Starts out being the special class we need to set up; 
			// then it becomes the default data class when we set up the object table.
			BaseDataType bdt = memClass == null ? BaseDataType.Reference : memClass.BaseDataType;
			switch (bdt) {
			// The syntax makes this look exhaustive (but must be explicit for documentation)
			case BaseDataType.Boolean: return providerType == (int)SqlDbType.Bit;
			case BaseDataType.Byte: return providerType == (int)SqlDbType.TinyInt;
			case BaseDataType.ShortInteger: return providerType == (int)SqlDbType.SmallInt;
			case BaseDataType.Integer:
			case BaseDataType.Enumerated:
			case BaseDataType.Combinable:
			case BaseDataType.BaseDataType_:
				return providerType == (int)SqlDbType.Int;
			case BaseDataType.LongInteger:
			case BaseDataType.Colour:
			case BaseDataType.Reference:
				return providerType == (int)SqlDbType.BigInt;
			case BaseDataType.Float: return providerType == (int)SqlDbType.Real;
			case BaseDataType.DoubleFloat: return providerType == (int)SqlDbType.Float;
			case BaseDataType.Decimal: return providerType == (int)SqlDbType.Decimal 
						&& numPrecision == memClass.Length
						&& numScale == memClass.Scale;
			case BaseDataType.CurrencyAmount: return providerType == (int)SqlDbType.Money;
			case BaseDataType.Datetime: return providerType == (int)SqlDbType.DateTime;
			case BaseDataType.Text:
				if (UseVarchar(memClass.Length, memClass.TypicalLength)) return providerType == (int)SqlDbType.VarChar 
							&& columnLength == memClass.Length;
				return providerType == (int)SqlDbType.Char
							&& columnLength == memClass.Length;
			case BaseDataType.CoercedText: return providerType == (int)SqlDbType.VarChar 
				&& columnLength == memClass.Length;
			case BaseDataType.LongText: return providerType == (int)SqlDbType.Text;
			case BaseDataType.Binary: return providerType == (int)SqlDbType.VarBinary 
				&& columnLength == memClass.Length;
			case BaseDataType.LongBinary:
			case BaseDataType.Image: return providerType == (int)SqlDbType.Image;
			case BaseDataType.Font: return providerType == (int)SqlDbType.VarChar
							&& columnLength == fontLength;
			// Throw an exception for things not handled
			default: throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
			}
		}
#endregion Field Definitions

		/// <summary>
		/// Adding a field, a comma at its start (to add to a list of fields).
		/// </summary>
		public string AddFields(string tableName, string fieldDefs) {
			return string.Format("ALTER TABLE [{0}] ADD {1}", tableName, fieldDefs);
		}

		public string[] DropField(string tableName, string fieldName) {
			return new string[] {
				string.Format("?ALTER TABLE [{0}] DROP CONSTRAINT [{0}_{1}_Default]", tableName, fieldName),
				string.Format("?DROP INDEX [{0}_{1}_index] ON [{0}]", tableName, fieldName),
				string.Format("?ALTER TABLE [{0}] DROP COLUMN [{1}]", tableName, fieldName) };
		}

		public string ModifyField(string tableName, string fieldDef) {
			return string.Format("ALTER TABLE [{0}] ALTER COLUMN {1}", tableName, fieldDef);
		}

		/// <summary>
		/// Creates a new record with an empty Id.
		/// </summary>
		/// <remarks>
		/// This is all that's required to ensure no two Puffy-Ids
		/// are created for a given row.
		/// In MS-SQL, we get the Id that the record was assigned
		///	by requesting the value of SCOPE_IDENTITY() function.
		/// </remarks>
		public string CreateRecord(string tableName, Reference parent) {
			return string.Format(@"INSERT INTO [{0}] (parent) VALUES ({1})
SELECT SCOPE_IDENTITY() AS 'id'
", tableName, parent.ToDatabaseParameter());
		}

		public string CreateRecord(string tableName, Reference reference, Reference parent) {
			return string.Format(@"SET IDENTITY_INSERT [{0}] ON
INSERT INTO [{0}] (id, parent) VALUES ({1}, {2})
SET IDENTITY_INSERT [{0}] OFF
", tableName, reference.ToDatabaseParameter(), parent.ToDatabaseParameter());
		}

		public string DeleteRecord(string tableName, Reference reference) {
			return string.Format(@"DELETE FROM [{0}] WHERE [id] = {1}
", tableName, reference.ToDatabaseParameter());
		}

		// This is used when we set a new parent for an object, which requires we update its
		// version number to make the change visible at other workstations when we refresh.
		public string GetCurrentVersion(string tableName, Reference reference) {
			return string.Format(@"SELECT [versionNumber] FROM [{0}] WHERE [id] = {1}
", tableName, reference.ToDatabaseParameter());
		}

		// This is used when we want the parent id
		public string GetParentId(string tableName, Reference reference) {
			return string.Format(@"SELECT [parent] FROM [{0}] WHERE [id] = {1}
", tableName, reference.ToDatabaseParameter());
		}

		public string DropProcOrView(string procName, string type) {
			return string.Format(@"IF EXISTS (SELECT name FROM sysobjects 
WHERE name = '{0}' AND type = '{1}')
DROP {2} {0}
", procName, type, type == "P" ? "PROCEDURE" : "VIEW");
		}

		public string DropIndex(string indexName, string tableName) {
			return string.Format(@"IF EXISTS (SELECT name FROM sysindexes 
WHERE name = '{0}')
DROP INDEX [{0}] ON [{1}]
", indexName, tableName);
		}

		// This is the Back-up-Of-Change (BOC)
		public string CreateUpdateProc(string procName, string args, string tableName, string sets, bool includeVersions) {
			string sprocTemplate = includeVersions
				? @"CREATE PROCEDURE {0}
@_id bigint,
@_parent bigint,
@_oldVersion int,
@_newVersion int{1}
AS
UPDATE [{2}]
SET [parent] = @_parent,
[versionNumber] = @_newVersion{3}
WHERE [id] = @_id
AND [versionNumber] = @_oldVersion
"
				: @"CREATE PROCEDURE {0}
@_id bigint,
@_parent bigint{1}
AS
UPDATE [{2}]
SET [parent] = @_parent{3}
WHERE [id] = @_id
";
			return string.Format(sprocTemplate, procName, args, tableName, sets);
		}
		// The BOC is called for each new field in the record (when class not changed):
		public string UpdateField(string memberName) {
			return string.Format(@",
[{0}] = @_{0}", memberName);
		}

		public string UpdateParameter(BaseDataType bdt, string name, int length, int typicalLength, int scale) {
			return ",\r\n" + FieldDefNoDelims(bdt, ParameterName(name, false), length, typicalLength, scale);
		}
#endregion
#region DML: Data Manipulation for the Select

		/// <summary>
		/// Returns a parameter name for use in a statement or a procedure declaration
		/// </summary>
		/// <param name="forClient">True if name should be suitable as a client parameter name (for function OdbcParameter AddWithValue())</param>
		public string ParameterName(string paramName, bool forClient) {
			return "@_" + paramName;
		}
		public string ParameterName(int paramNum, bool forClient) {
			return "@_param" + paramNum;
		}

		/// <summary>
		/// Use it even at the base because if used against the abstract class, we might be dealing
		/// from a class in another database.  Deals with both string and numeric
		/// class numbers.  Class numbers begin at 1 because base class is base
		/// table so no need to use id.
		/// </summary>
		public string DiverseIdField(ObjectClass target, IndexedList<ObjectClass> derivedClasses) {
			string valueChain = FieldAccess(target.TableName, "id");
			foreach (ObjectClass derivedClass in derivedClasses)
				valueChain = string.Format("ISNULL({0}, {1})",
					FieldAccess(derivedClass.TableName, "id"), valueChain);
			// Don't forget the alias for the calculated field
			return valueChain + " AS [id]";
		}

		public string FieldAccess(string tableAlias, string fieldName) {
			return string.Format("[{0}].[{1}]", tableAlias, fieldName);
		}

		/// <value>Encoded as it will appear in a where clause, deals with dates, too</value>
		public string LiteralValue(BaseDataType literalType, string literal) {
			if (literalType.IsText())
				return "'" + literal.Replace("'", "''") + "'";
			else if (literalType.IsNumeric())
				return literal;
			else if (literalType.IsDatetime())
				return "'" + literal + "'";
			else return string.Empty;
		}

		/// <summary>Formats a variable for inclusion in a parameter list</summary>
		public string LiteralValue(object literal) {
			Type literalType = literal.GetType();
			string tName = literalType.Name;
			if (literal is string)
				return "'" + ((string)literal).Replace("'", "''") + "'";
			else if (numericTypes.IndexOf(tName) >= 0)
				return Convert.ToString(literal, CultureInfo.InvariantCulture);
			else if (literal is DateTime)
				return string.Format(@"'{0:yyyy\-MM\-dd\THH\:mm\:ss\.FFF}'", literal);
			else if (literal is bool)
				return (bool)literal ? "1" : "0";
			else if (literal is Reference)
				return ((Reference)literal).ToDatabaseParameter().ToString();
			else if (literal is Persistent)
				return ((Persistent)literal).ToReference().ToDatabaseParameter().ToString();
			else if (literal is IMultiValue)
				return ((IMultiValue)literal).Ordinal.ToString();
			else
				// May not work, but feeling lucky!
				return "'" + literal.ToString().Replace("'", "''") + "'";
		}

		/// <summary>Formats a variable for inclusion in the select building</summary>
		public string LiteralValue(RhsType rhsType, SimpleCondition simpleCondition) {
			switch (rhsType) {
			case RhsType.NullConstant:
				return simpleCondition.RhsLongInteger.ToString();
			case RhsType.RealConstant:
				return simpleCondition.RhsDoubleFloat.ToString(CultureInfo.InvariantCulture);
			case RhsType.StringConstant:
				return "'" + (simpleCondition.RhsText == null ? null : simpleCondition.RhsText.Replace("'", "''")) + "'";
				// Since we're sending it back to an ADO connection,
				// we want to use ISO format.  ODBC doesn't care.
			case RhsType.DateConstant:
				return string.Format(@"'{0:yyyy\-MM\-dd\THH\:mm\:ss\.FFF}'", simpleCondition.RhsDatetime);
			default: return string.Empty;
			}
		}

		public string SelectItem(string selectList, string tableName, string fieldName, string columnName,
								 AggregateFunction aggregate) {
			string selectTemp;
			if (tableName == null) {
				// A field that's not in our database.
				if (fieldName == "integer")
					selectTemp = string.Format("0 AS [{0}]", columnName);
				else if (fieldName == "boolean")
					// Insure the correct type information gets to caller
					selectTemp = string.Format("CAST (0 AS bit) AS [{0}]", columnName);
				else
					// Using a string will prevent joining with real data
					selectTemp = string.Format("'' AS [{0}]", columnName);
			} else {
				string fieldRef = FieldAccess(tableName, fieldName);
				if (aggregate != AggregateFunction._undefined_)
					selectTemp = string.Format("{0}({1}) AS [{2}]", AggText(aggregate), fieldRef, columnName);
				else
					selectTemp = string.Format("{0} AS [{1}]", fieldRef, columnName);
			}
			return (selectList.Length == 0 ? "" : selectList + ",") + Utl.NewlineIndent + selectTemp;
		}

		// The join item consists of the current table list and the next table name
		// The next tableName is qualified by the database name.
		public string JoinItem(string joinList, string tableName, string tableAlias, string tableField, bool tableLock,
			string subTableName, string subTableField, bool leftJoin) {
			string withLock = tableLock ? " WITH (HOLDLOCK)" : string.Empty;
			string dbAlias;
			if (tableAlias == string.Empty) {
				// Not an alias, just for holding lock
				dbAlias = string.Empty;
				tableAlias = tableName;
			} else
				dbAlias = " AS [" + tableAlias + "]";
			string joinOperator = leftJoin ? "LEFT JOIN" : "JOIN";
			if (joinList.Length == 0)
				return string.Format("{0}[{1}]{2}{3}", Utl.NewlineIndent, tableName, dbAlias, withLock);
			string fieldRef = FieldAccess(tableAlias, tableField);
			string subFieldRef = FieldAccess(subTableName, subTableField);
			return string.Format("{0}{1}{2} [{3}]{4} ON {5} = {6}", joinList, Utl.NewlineIndent, joinOperator, tableName, dbAlias, fieldRef, subFieldRef);
		}

		// The where item consists of the current where clause and the next part of the
		// variable number set of conditions
		public string WhereItem(string whereClause,
			int paramNum, string tableName, string fieldName, Comparator comparator) {
			string lhText = (whereClause.Length == 0 ? Utl.Indent : Utl.NewlineIndent + "AND ")
				+ FieldAccess(tableName, fieldName);
			string rhText = ParameterName(paramNum, false);
			return whereClause + WhereTerm(lhText, comparator, rhText);
		}

		public string WhereItem(string whereClause, string tableName, string fieldName, Comparator comparator, object value) {
			string lhText = (whereClause.Length == 0 ? Utl.Indent : Utl.NewlineIndent + "AND ")
				+ FieldAccess(tableName, fieldName);
			string rhText = LiteralValue(value);
			return whereClause + WhereTerm(lhText, comparator, rhText);
		}

		public string WhereTerm(string lhText, Comparator comparator, string rhText) {
			return lhText + ComparatorText(comparator) + rhText;
		}

		// Be a little smart about which commas we inject
		public string OrderItem(string orderList, string columnName) {
			return orderList + (orderList.Length == 0 ? "" : ",") + "[" + columnName + "]";
		}

		/// <summary>
		/// Convert to T-SQL syntax.
		/// </summary>
		string AggText(AggregateFunction aggregate) {
			switch (aggregate) {
			case AggregateFunction.Count: return "COUNT";
			case AggregateFunction.Mean: return "AVG";
			case AggregateFunction.Sum: return "SUM";
			case AggregateFunction.Minimum: return "MIN";
			case AggregateFunction.Maximum: return "MAX";
			case AggregateFunction.Deviation: return "STDEV";
			case AggregateFunction.Variance: return "VAR";
			default: return string.Empty;
			}
		}
		string ComparatorText(Comparator comparator) {
			switch (comparator) {
			case Comparator.Equal: return " = ";
			case Comparator.NotEqual: return " != ";
			case Comparator.LessThan: return " < ";
			case Comparator.LessOrEqual: return " <= ";
			case Comparator.GreaterThan: return " > ";
			case Comparator.GreaterOrEqual: return " >= ";
			case Comparator.Matches: return " LIKE ";
			default: return String.Empty;
			}
		}
#endregion
#region SQL statement constructors

		/// <summary>
		/// Gather a list of parameters for a procedure.
		/// </summary>
		public string ProcParameter(string parameterList, BaseDataType bdt, int paramNumber, int length, int scale) {
			// Run them together with a space to separate for creation script syntax
			string paramTemp = parameterList == string.Empty ? Utl.Indent : parameterList + ", " + Utl.NewlineIndent;
			return paramTemp + FieldDefNoDelims(bdt, ParameterName(paramNumber, false), length, 1, scale);
		}

		/// <summary>
		/// Complete the select statement in the text buffer.
		/// </summary>
		public string SelectStatement(string selectList, string joinList, string whereClause,
			string groupByClause, string orderByClause) {
			// In MS-SQL these things only happen conditionally:
			if (whereClause != string.Empty)
				whereClause = newline + "WHERE" + newline + whereClause;
			if (groupByClause != string.Empty)
				groupByClause = newline + "GROUP BY" + Utl.NewlineIndent + groupByClause;
			if (orderByClause != string.Empty)
				orderByClause = newline + "ORDER BY" + Utl.NewlineIndent + orderByClause;
			return string.Format(@"SELECT {0} 
FROM {1}{2}{3}{4};",
				selectList, joinList, whereClause.TrimEnd(), groupByClause, orderByClause).TrimEnd();
		}

		public string CreateSelectProc(string procName, string paramList, string selectList, string joinList,
			string whereClause, string groupByClause, string orderByClause) {
			string viewTemp = SelectStatement(selectList, joinList, whereClause, groupByClause, orderByClause);
			return string.Format(@"CREATE PROCEDURE {0}
{1}
AS
{2}", procName, paramList, viewTemp);
		}

		public string CreateView(string viewName, string selectList, string joinList) {
			return string.Format(@"CREATE VIEW {0}
AS
SELECT {1}
FROM {2}
", viewName, selectList, joinList);
		}
#endregion
		public string CreateSelectFieldProc(string procName, string fieldName, string tableName) {
			return string.Format(@"CREATE PROCEDURE {0}
   @_id bigint
AS
SELECT [{1}] 
FROM [{2}]
WHERE [{2}].[id] = @_id",
				procName, fieldName, tableName);
		}

		/// <value>
		/// The minimum date for this DBMS.
		/// </value>
		public DateTime minDateTime {
			get {
				return new DateTime(1753, 1, 1);
			}
		}

		/// <summary>
		/// Check stuff before prepare, notably DateTimes.  Also aligns
		/// with minDate so we don't make things look more confusing.
		/// </summary>
		public object CheckParameter(object obj) {
			if (obj is DateTime)
				return (DateTime)obj < minDateTime ? minDateTime : (DateTime)obj;
			else
				return obj;
		}

		public string WildCardCharacter(WildCard wc) {
			switch (wc) {
			case WildCard.OneChar: return "_";
			case WildCard.ManyChars: return "%";
			default: return "";
			}
		}

		public string SetIsolationLevel(IsolationLevel isolationLevel) {
			switch (isolationLevel) {
			case IsolationLevel.ReadUncommitted: return "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED\n";
			case IsolationLevel.ReadCommitted: return "SET TRANSACTION ISOLATION LEVEL READ COMMITTED\n";
			case IsolationLevel.RepeatableRead: return "SET TRANSACTION ISOLATION LEVEL REPEATABLE READ\n";
			case IsolationLevel.Serializable: return "SET TRANSACTION ISOLATION LEVEL SERIALIZABLE\n";
			default: throw new ArgumentOutOfRangeException("isolationLevel", isolationLevel, "You must set a real isolation level");
			}
		}

		public DatabaseResultType ResultTypeFor(Exception ex) {
			if (ex is SqlException) {
				SqlException sqlEx = (SqlException)ex;
				// We identified this as a dead-lock
				if (sqlEx.Number == 1205)
					return DatabaseResultType.DeadlockVictim;
				// We identified this as a time-out
				if (sqlEx.Number == -2 && sqlEx.Message.StartsWith("Timeout"))
					return DatabaseResultType.Timeout;
			}
			return DatabaseResultType.Other;
		}
	}
}
