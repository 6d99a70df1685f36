/*
 * Generates SQL Server T-SQL text through the IDbCommander interface: database setup scripts,
 * table and column DDL, record inserts and deletes, update and select procedures, and SELECT, JOIN
 * and WHERE fragments. Most methods only build strings; OpenConnection is the one that opens a
 * connection, and CreateConnectionString also writes its result back into the parameter set. Query
 * text grows step by step: callers pass the text built so far into SelectItem, JoinItem,
 * WhereItem, OrderItem or ProcParameter, get it back extended, and then hand the pieces to
 * SelectStatement or CreateSelectProc. FieldDefNoDelims, FieldConstraints and CheckField share one
 * mapping from BaseDataType to SQL column types, so a column made by FieldDefinition is the one
 * CheckField accepts.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Globalization;

namespace Ixdevex
{
	/// <summary>
	/// SQL Server implementation of IDbCommander; its only instance fields are the newline string
	/// and the command array, and the code never reassigns either.
	/// </summary>
	internal class Sql7Commander : IDbCommander
	{
		internal Sql7Commander()
		{
		}

		#region Constants 
		/// <summary>
		/// Precision of the dec(19,0) columns and parameters that hold references, long integers
		/// and colours; CheckField compares NumericPrecision against it, so changing it makes
		/// existing columns fail the check.
		/// </summary>
		private const int LongReferencePrecision = 19;
		private const int TargetClassLength = 80;
		/// <summary>
		/// Fixed char width for Font columns, shared by FieldDefNoDelims and CheckField.
		/// </summary>
		private const int fontLength = 100;
		/// <summary>
		/// Text columns at least this long always become varchar in UseVarchar.
		/// </summary>
		private const int lengthLimit = 80;
		private const float ratioLimit = 0.75F; // for varchar(n) instead of char(n)
		/// <summary>
		/// Comma list of CLR type names; LiteralValue treats a literal as numeric when its type
		/// name is found anywhere in this string and then prints it with the invariant culture.
		/// </summary>
		private const string numericTypes = "SByte,Byte,Int16,UInt16,Int32,UInt32,Int64,UInt64,Single,Double,Decimal";

		#endregion

		#region Properties

		/// <summary>
		/// Earliest value the SQL Server datetime type accepts; used as the default for datetime
		/// columns and as the lower clamp in CheckParameter. Each read builds a new instance.
		/// </summary>
		public DateTime minDateTime
		{
			get { return new DateTime(1753,1,1); }
		}
		#endregion

		#region Create Database

		/// <summary>
		/// Line break placed before the WHERE, GROUP BY and ORDER BY sections in SelectStatement.
		/// </summary>
		private string newline = System.Environment.NewLine; // used for readability
		/// <summary>
		/// Ordered script for a new database; CreateDatabaseCommands hands out one entry per index,
		/// so tables must stay ahead of the constraints, indexes and procedures that use them.
		/// Every entry goes through string.Format with the database name as {0}, 1e14 as {1} and
		/// 1e10 as {2}, so any literal brace added here must be doubled. Entries starting with "?"
		/// or "&lt;" are returned as they are and are not plain SQL. ROUND(x, 0, 1) truncates:
		/// child 12345678901234567 / 1e14 gives 123, and (parent % 1e14) / 1e10 gives 4567.
		/// </summary>
		private string[] createDatabaseCommands_ = new string[]
		{ // CreateDatabaseCommands uses these lines to build the create database 
			//   response, a sequence of one or more non-interactive SQL commands
			"?DROP DATABASE {0}", // only when CreateRootDatabase false
			"CREATE DATABASE {0}",
			"<setdb>",
			"CREATE TABLE [link] ([parent] dec(19,0) NOT NULL, [child] dec(19,0) NOT NULL, [slot] int NOT NULL)",
			"ALTER TABLE [link] ADD CONSTRAINT [No_dups] UNIQUE ([parent], [slot], [child])",
			"CREATE INDEX [Index_parent] ON [link] ([parent])",
			"CREATE INDEX [Index_child] ON [link] ([child])",
			"CREATE PROCEDURE [linkdb]\r\n@_param1 dec(19,0),\r\n@_param2 int\r\n" +
				"AS\r\nSELECT DISTINCT ROUND([link].[child] / {1}, 0, 1) AS [childdb]\r\nFROM [link]\r\n" + 
				"WHERE [link].[parent] = @_param1 AND [link].[slot] = @_param2\r\n",
			"CREATE PROCEDURE [addlink]\r\n@_param1 dec(19,0),\r\n@_param2 dec(19,0),\r\n@_param3 int\r\n" + 
				"AS\r\nINSERT INTO [link] ([parent], [child], [slot]) VALUES (@_param1, @_param2, @_param3)\r\n",
			"CREATE PROCEDURE [deletelink]\r\n@_param1 dec(19,0),\r\n@_param2 dec(19,0),\r\n@_param3 int\r\n" + 
				"AS\r\nDELETE FROM [link] WITH (FASTFIRSTROW)\r\nWHERE [parent] = @_param1 AND [child] = @_param2 " + "AND [slot] = @_param3\r\n",
			"CREATE PROCEDURE [linkstochild]\r\n@_param1 dec(19,0)\r\nAS\r\nSELECT [link].[parent], [link].[slot]\r\n" + 
				"FROM [link]\r\nWHERE [link].[child] = @_param1\r\n",
			"CREATE PROCEDURE [linkexists]\r\n@_param1 dec(19,0),\r\n@_param2 dec(19,0),\r\n@_param3 int\r\n" +
				"AS\r\nSELECT COUNT(*) FROM [link]\r\n" + 
				"WHERE [parent] = @_param1 AND [child] = @_param2 AND [slot] = @_param3\r\n",
			"CREATE PROCEDURE [deleteclasslinks]\r\n@_param1 dec(19,0)\r\n" +
				"AS \r\nDELETE FROM [link]\r\nWHERE ROUND(([link].[parent] % {1}) / {2}, 0, 1) = @_param1" +
				"\r\nOR ROUND(([link].[child] % {1}) / {2}, 0, 1) = @_param1\r\n"
				};
		#endregion


		#region Public Interface
		/// <summary>
		/// Builds a SQL Server connection string from the parameter set. When the root database is
		/// still to be created, no initial catalog is set, so the connection opens in the login's
		/// default database.
		/// </summary>
		public string CreateConnectionString(Ixdevex.ConnectParameterSet cps)
		{
			SqlConnectionStringBuilder sb = new SqlConnectionStringBuilder();
			sb.DataSource = cps.DatabaseServer;
			if (!cps.CreateRootDatabase)
				sb.InitialCatalog = cps.RootDatabase;
			sb.IntegratedSecurity = cps.IntegratedSecurity;
			if (!cps.IntegratedSecurity)
			{
				sb.UserID = cps.UserName;
				sb.Password = cps.Password;
			}
			cps.ConnectString = sb.ConnectionString;
			return sb.ConnectionString;
		}

		/// <summary>
		/// Returns an already opened SqlConnection whose Application Name is the worker's thread
		/// name, so each worker's sessions can be told apart on the server; the caller owns the
		/// connection and must close it.
		/// </summary>
		public DbConnection OpenConnection(DbWorker dbWorker)
		{
			string connectionString = dbWorker.Database.ConnectString;
			if (dbWorker != null)
				connectionString += ";Application Name='" + dbWorker.ThreadName + "'";
			SqlConnection sqlc = new SqlConnection(connectionString);
			sqlc.Open();
			return sqlc;
		}

		/// <summary>
		/// Returns the script entry at commandNumber with its placeholders filled, or null once the
		/// index passes the end, so a caller can loop from 0 until it gets null. A negative index
		/// throws from the array access.
		/// </summary>
		public string CreateDatabaseCommands(int commandNumber, Database database)
		{
			if (commandNumber >= createDatabaseCommands_.Length)
				return null;
			else
				return string.Format(createDatabaseCommands_[commandNumber], database.Name, 
					(long) 1e14, (long) 1e10);
		}

		public string CallLink(bool createLink, Reference parentRef, Reference childRef, int slot)
		{
			return string.Format("EXEC [{0}] {1}, {2}, {3}\n", createLink ? "addlink" : "deletelink", 
				parentRef.ToDatabaseParameter(), childRef.ToDatabaseParameter(), slot);
		}

		/// <summary>
		/// Switches to master first, because SQL Server cannot drop the database that is currently
		/// in use.
		/// </summary>
		public string DeleteDatabase(string databaseName)
		{
			return string.Format("USE Master\r\nDROP DATABASE {0}", databaseName);
		}

		public string UseDatabase(string databaseName)
		{
			return "USE " + databaseName;
		}

		/// <summary>
		/// Selects the id 0 row that CreateTable inserts into every table, which holds the column
		/// defaults and exposes the table's column layout.
		/// </summary>
		public string AllFieldsEmpty(string tableName)
		{
			return "SELECT * FROM [" + tableName + "] WHERE [id] = 0";
		}

		/// <summary>
		/// Looks for user tables (type 'U') in sysobjects; an empty result means the table is
		/// absent.
		/// </summary>
		public string TableExists(string tableName)
		{
			return string.Format("SELECT name FROM sysobjects WHERE name = '{0}' AND type = 'U'", tableName);
		}

		/// <summary>
		/// Creates the table with an identity id and a parent column, plus versionNumber when
		/// versions are kept. With IDENTITY_INSERT on, it inserts row 0, which stays, and a row
		/// with firstRef's id, which is deleted again; the explicit insert moves the identity
		/// counter, so later generated ids continue after firstRef's value.
		/// </summary>
		public string CreateTable(string tableName, Reference firstRef, bool includeVersions)
		{ // first object with NULL parent is the schema descriptor for the database
			string headStuff = includeVersions ? 
				"[id] dec(19,0) PRIMARY KEY IDENTITY, [parent] dec(19,0) NOT NULL DEFAULT 0, " +
				"[versionNumber] int NOT NULL DEFAULT 0" :
				"[id] dec(19,0) PRIMARY KEY IDENTITY, [parent] dec(19,0) NOT NULL DEFAULT 0";
			return string.Format("CREATE TABLE [{0}] ({1})\r\nSET IDENTITY_INSERT [{0}] ON\r\n" +
			 "INSERT INTO [{0}] ([id], [parent]) VALUES (0, 0)\r\n" + // to enable updating by parameter
			 "INSERT INTO [{0}] ([id], [parent]) VALUES ({2}, 0)\r\nSET IDENTITY_INSERT [{0}] OFF\r\n" +
			 "DELETE FROM [{0}] WHERE [id] = {2}\r\n", tableName, 
				headStuff, firstRef.ToDatabaseParameter());
		}

		public string DropTable(string tableName)
		{
			return string.Format("DROP TABLE [{0}]\n", tableName);
		}

		/// <summary>
		/// The existence test checks only the index name in sysindexes, not the table, so the same
		/// index name on another table also skips the CREATE.
		/// </summary>
		public string CreateIndex(string indexName, string tableName, string fieldName)
		{
			return string.Format("IF NOT EXISTS (SELECT name FROM sysindexes WHERE name = '{0}')\r\n" +
				"CREATE INDEX [{0}] ON [{1}] ([{2}])\r\n", indexName, tableName, fieldName);
		}

		/// <summary>
		/// Full column definition for CREATE or ALTER: the bracketed name and type from
		/// FieldDefNoDelims, then NOT NULL and a named default from FieldConstraints.
		/// </summary>
		public string FieldDefinition(BaseDataType bdt, string tableName, string fieldName, int length,
			int typicalLength, int scale)
		{
			string fieldDef = FieldDefNoDelims(bdt, '[' + fieldName + ']', length, typicalLength, scale);
			fieldDef += FieldConstraints(bdt, tableName, fieldName);
			return fieldDef;
		}

		/// <summary>
		/// Chooses varchar over char when the column is long or typical data fills less than 75% of
		/// it. Example: length 50 with typical 30 gives 0.6, so varchar; typical 45 gives 0.9, so
		/// char; length 80 is varchar whatever the ratio. A typicalLength of 0 counts as full, so
		/// the choice then rests on length alone.
		/// </summary>
		private bool UseVarchar(int length, int typicalLength)
				{
					if (typicalLength == 0) typicalLength = length; // no data so no ratio
					return length >= lengthLimit || (float) typicalLength / length < ratioLimit;
				}

		private string FieldDefNoDelims(BaseDataType bdt, string name, int length, int typicalLength, 
			int scale)
		{
			switch (bdt)
			{
				case BaseDataType.Boolean:
					return string.Format("{0} bit", name);
				
				case BaseDataType.Byte:
					return string.Format("{0} tinyint", name);
				
				case BaseDataType.ShortInteger:
					return string.Format("{0} smallint", name);
				
				case BaseDataType.Integer:
				case BaseDataType.Enumerated:
				case BaseDataType.Combinable:
				case BaseDataType.BaseDataType_:
					return string.Format("{0} int", name);
				
				case BaseDataType.Reference:
				case BaseDataType.LongInteger:
					return string.Format("{0} dec({1},0)", name, LongReferencePrecision);
				
				case BaseDataType.Float:
					return string.Format("{0} float(24)", name);
				
				case BaseDataType.DoubleFloat:
					return string.Format("{0} float(53)", name);
				
				case BaseDataType.Decimal:
					return string.Format("{0} dec({1},{2})", name, length, scale);
				
				case BaseDataType.CurrencyAmount:
					return string.Format("{0} money", name);
				
				case BaseDataType.Datetime:
					return string.Format("{0} datetime", name);
				
				// Both variants use the declared length; only the fixed or varying kind depends on
				// UseVarchar.
				case BaseDataType.Text:
					if (UseVarchar(length, typicalLength))
						return string.Format("{0} varchar({1})", name, length);
					else
						return string.Format("{0} char({1})", name, length);

				case BaseDataType.CoercedText:
					return string.Format("{0} varchar({1})", name, length);

				case BaseDataType.LongText:
					return string.Format("{0} text", name);
				
				case BaseDataType.Binary:
					return string.Format("{0} varbinary({1})", name, length);
				
				case BaseDataType.LongBinary:
				case BaseDataType.Image:
					return string.Format("{0} image", name);
				
				case BaseDataType.Font:
					return string.Format("{0} char({1})", name, fontLength);
				
				case BaseDataType.Colour:
					return string.Format("{0} dec({1},0)", name, LongReferencePrecision);

				default:
					throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
			}
		}

		/// <summary>
		/// Every column gets NOT NULL and a default constraint named table_field_Default, and
		/// DropField depends on that exact name. Datetime defaults to minDateTime written as
		/// yyyyMMdd, and the binary types default to an empty binary cast.
		/// </summary>
		private string FieldConstraints(BaseDataType bdt, string tableName, string fieldName)
		{
			string defaultClause = string.Format(" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT", tableName, fieldName);
			switch (bdt)
			{
				case BaseDataType.Boolean:
				case BaseDataType.Byte:
				case BaseDataType.ShortInteger:
				case BaseDataType.Integer:
				case BaseDataType.Enumerated:
				case BaseDataType.Combinable:
				case BaseDataType.BaseDataType_:
				case BaseDataType.Reference:
				case BaseDataType.LongInteger:
				case BaseDataType.Colour:
					return defaultClause + " 0";

				case BaseDataType.Float:
				case BaseDataType.DoubleFloat:
				case BaseDataType.Decimal:
				case BaseDataType.CurrencyAmount:
					return defaultClause + " 0.0";

				case BaseDataType.Datetime:
					return defaultClause + string.Format(" '{0:yyyyMMdd}'", minDateTime);

				case BaseDataType.Text:
				case BaseDataType.CoercedText:
				case BaseDataType.LongText:
				case BaseDataType.Font:
					return defaultClause + " ''";

				case BaseDataType.Binary:
				case BaseDataType.LongBinary:
				case BaseDataType.Image:
					return defaultClause + " CAST ('' AS BINARY)";

				default:
					throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
			}
		}

		/// <summary>
		/// Checks a schema-table row describing an existing column against the type FieldDefinition
		/// would produce for memClass, and returns false on any mismatch. The literal ProviderType
		/// numbers are SqlDbType enum values, the same enum that other cases use by name.
		/// </summary>
		public bool CheckField(DataClass memClass, DataRow row)
		{
			int cs = (int) row["ColumnSize"];
			short np = (short) row["NumericPrecision"];
			short ns = (short) row["NumericScale"];
			int pt = (int) row["ProviderType"];
			BaseDataType bdt = memClass == null ? 
				BaseDataType.Reference : // after column delete, memClass == null
				memClass.BaseDataType;		// entered from CheckFields() foreach loop
			switch (bdt)
			{
				case BaseDataType.Boolean:
					return pt == 2; // bit
				
				case BaseDataType.Byte:
					return pt == 20; // tinyint
				
				case BaseDataType.ShortInteger:
					return pt == 16; // smallint
				
				case BaseDataType.Integer:
				case BaseDataType.Enumerated:
				case BaseDataType.Combinable:
				case BaseDataType.BaseDataType_:
					return pt == 8; // (signed) int
				
				case BaseDataType.Reference:
				case BaseDataType.LongInteger:
				case BaseDataType.Colour:
					// Reference, long integer and colour columns are all dec(19,0) and pass only
					// with exactly that precision and scale.
					return pt == (int) SqlDbType.Decimal && np == LongReferencePrecision && ns == 0;
				
// can't check for constraints now
				case BaseDataType.Float:
					return pt == 13; // real
				
				case BaseDataType.DoubleFloat:
					return pt == 6; // float

				case BaseDataType.Decimal:
					// Precision must equal the class Length and scale its Scale, just as
					// dec(length, scale) writes them.
					return pt == (int) SqlDbType.Decimal && np == memClass.Length && ns == memClass.Scale;

				case BaseDataType.CurrencyAmount:
					return pt == 9; // money

				case BaseDataType.Datetime:
					return pt == 4; // datetime

				case BaseDataType.Text:
					// Repeats the UseVarchar decision, so a change in Length or TypicalLength that
					// flips between varchar and char makes an existing column fail the check.
					if (UseVarchar(memClass.Length, memClass.TypicalLength))
						return pt == (int) SqlDbType.VarChar && cs == memClass.Length;
					else
						return pt == (int) SqlDbType.Char && cs == memClass.Length;

				case BaseDataType.CoercedText:
					return pt == (int) SqlDbType.VarChar && cs == memClass.Length;

				case BaseDataType.LongText:
					return pt == (int) SqlDbType.Text;
				
				case BaseDataType.Binary:
					return pt == (int) SqlDbType.VarBinary && cs == memClass.Length;
				
				case BaseDataType.LongBinary:
				case BaseDataType.Image:
					return pt == (int) SqlDbType.Image;
				
				case BaseDataType.Font:
					return pt == (int) SqlDbType.Char && cs == fontLength;

				default:
					throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
			}
		}

		/// <summary>
		/// fieldDefs holds one or more FieldDefinition results; SQL Server's ADD accepts them as a
		/// comma-separated list.
		/// </summary>
		public string AddFields(string tableName, string fieldDefs)
		{
			return string.Format("ALTER TABLE [{0}] ADD {1}", tableName, fieldDefs);
		}

		/// <summary>
		/// Returns two commands that must run in order: the named default goes first, because SQL
		/// Server will not drop a column that is still bound to a default constraint.
		/// </summary>
		public string[] DropField(string tableName, string fieldName)
		{ // fine for SQL Server; maybe others
			return new string[] {string.Format("ALTER TABLE [{0}] DROP CONSTRAINT [{0}_{1}_Default]", tableName, fieldName),
				string.Format("ALTER TABLE [{0}] DROP COLUMN [{1}]", tableName, fieldName)};
		}

		public string ModifyField(string tableName, string fieldDef)
		{
			return string.Format("ALTER TABLE [{0}] ALTER COLUMN {1}", tableName, fieldDef);
		}

		public string CreateRecord(string tableName, Reference parent)
		{	// minor inconsistency: object Update statement has a null parent if objectID is 0
			return string.Format("INSERT INTO [{0}] (parent) VALUES ({1})\r\nSELECT @@IDENTITY AS 'id'\r\n",
				tableName, parent.ToDatabaseParameter());
		}

		/// <summary>
		/// Inserts a row with a chosen id by turning IDENTITY_INSERT on for this statement only,
		/// and turns it off again so that inserts through identity keep working.
		/// </summary>
		public string CreateRecord(string tableName, Reference reference, Reference parent)
		{
			return string.Format("SET IDENTITY_INSERT [{0}] ON\r\nINSERT INTO [{0}] (id, parent) VALUES ({1}, {2})\r\n" +
			 "SET IDENTITY_INSERT [{0}] OFF\r\n", tableName, 
				reference.ToDatabaseParameter(), parent.ToDatabaseParameter());
		}

		public string DeleteRecord(string tableName, Reference reference)
		{
			return string.Format("DELETE FROM [{0}] WHERE [id] = {1}\r\n", tableName, reference.ToDatabaseParameter());
		}

		/// <summary>
		/// Reads versionNumber, a column that only tables created with includeVersions have.
		/// </summary>
		public string GetCurrentVersion(string tableName, Reference reference)
		{
			return string.Format("SELECT [versionNumber] FROM [{0}] WHERE [id] = {1}\r\n", tableName, reference.ToDatabaseParameter());
		}

		public string GetParentId(string tableName, Reference reference)
		{
			return string.Format("SELECT [parent] FROM [{0}] WHERE [id] = {1}\r\n", tableName, reference.ToDatabaseParameter());
		}

		/// <summary>
		/// Drops the object only if sysobjects lists it with the given type; any type other than
		/// "P" produces DROP VIEW.
		/// </summary>
		public string DropProcOrView(string procName, string type)
		{ // type is "P" for proc, "V" for view
			return string.Format(
				"IF EXISTS (SELECT name FROM sysobjects \r\nWHERE name = '{0}' AND type = '{1}')\r\nDROP {2} {0}\r\n", 
				procName, type, type == "P" ? "PROCEDURE" : "VIEW");
		}

		/// <summary>
		/// Uses the same name-only existence test as CreateIndex; DROP INDEX ... ON is the
		/// table-qualified form.
		/// </summary>
		public string DropIndex(string indexName, string tableName)
		{
			return string.Format(
				"IF EXISTS (SELECT name FROM sysindexes \r\nWHERE name = '{0}')\r\nDROP INDEX" + " [{0}] ON [{1}]\r\n", 
				indexName, tableName);
		}

		public string CreateUpdateProc(string procName, string args, string tableName, string sets, 
			bool includeVersions)
		{
			string optimisticArgs = "CREATE PROCEDURE {0}\r\n@_id dec(19,0),\r\n@_parent dec(19,0)," +
				"\r\n@_oldVersion int,\r\n@_newVersion int{1}\r\nAS\r\nUPDATE [{2}]\r\n" +
				"SET [parent] = @_parent,\r\n[versionNumber] = @_newVersion{3}\r\nWHERE [id] = @_id\r\n" + 
				"AND [versionNumber] = @_oldVersion\r\n";
			string noOptimisticArgs = "CREATE PROCEDURE {0}\r\n@_id dec(19,0),\r\n@_parent dec(19,0){1}" +
				"\r\nAS\r\nUPDATE [{2}]\r\n" + "SET [parent] = @_parent{3}\r\nWHERE [id] = @_id\r\n";
			return string.Format(includeVersions ? optimisticArgs : noOptimisticArgs, procName, args, 
				tableName, sets);
		}

		public string UpdateField(string memberName)
		{
			return ",\r\n[" + memberName + "] = @_" + memberName;
		}

		/// <summary>
		/// Declares an update parameter using the same type choice FieldDefinition makes for the
		/// column, since both receive the same length, typicalLength and scale.
		/// </summary>
		public string UpdateParameter(BaseDataType bdt, string name, int length, int typicalLength, int scale)
		{
			return ",\r\n" + FieldDefNoDelims(bdt, ParameterName(name, false), length, typicalLength, scale);
		}

		public string ParameterName(string memberName, bool forClient)
		{	// member name must obey same rules as class name in Sobjectizer's CheckExceptionClasses
			// memberName is simple or sequenced field name; for simple member it is substituted directly
			return "@_" + memberName;
		}

		public string ParameterName(int paramNum, bool forClient)
		{
			return "@_param" + paramNum;
		}

		/// <summary>
		/// Builds one id column across a class and its derived classes. With target T and derived
		/// classes A then B, it yields ISNULL([B].[id], ISNULL([A].[id], [T].[id])) AS [id], so the
		/// last derived class with a non-null id wins and the target is the fallback.
		/// </summary>
		public string DiverseIdField(ObjectClass target, IndexedList<ObjectClass> derivedClasses)
		{
			string result = FieldAccess(target.TableName, "id");
			foreach (ObjectClass ocsub in derivedClasses)
				result = string.Format("ISNULL({0}, {1})", 
					FieldAccess(ocsub.TableName, "id"), result);
			return result + " AS [id]";
		}

		public string FieldAccess(string tableAlias, string fieldName)
		{
			return string.Format("[{0}].[{1}]", tableAlias, fieldName);
		}

		/// <summary>
		/// Turns a value into inline SQL text. O'Brien becomes 'O''Brien'; a DateTime becomes
		/// quoted yyyy-MM-ddTHH:mm:ss with up to three fraction digits, since FFF drops trailing
		/// zeros; true becomes 1. References and persistent objects become their database
		/// parameter, multi-value objects their ordinal, and anything else a quoted, escaped
		/// ToString. A null literal throws at GetType.
		/// </summary>
		public string LiteralValue(object literal)
		{
			Type litType = literal.GetType();
			string typeName = litType.Name;
			if (literal is string)
				return "'" + ((string) literal).Replace("'", "''") + "'";
			else
				if (numericTypes.IndexOf(typeName) >= 0)
				return Convert.ToString(literal, CultureInfo.InvariantCulture);
			else
				if (literal is DateTime)
				return string.Format(@"'{0:yyyy\-MM\-dd\THH\:mm\:ss\.FFF}'", literal);
			else
				if (literal is bool)
				return (bool) literal ? "1" : "0";
			else
				if (literal is Reference)
				return ((Reference) literal).ToDatabaseParameter().ToString();
			else
				if (literal is Persistent)
				return ((Persistent) literal).ToReference().ToDatabaseParameter().ToString();
			else
				if (literal is IMultiValue)
				return ((IMultiValue) literal).Ordinal.ToString();
			else
				return "'" + literal.ToString().Replace("'", "''") + "'";
		}

		/// <summary>
		/// Formats the right-hand constant of a simple condition. A null RhsText becomes '',
		/// because concatenating null adds nothing, and right-hand types not listed yield an empty
		/// string.
		/// </summary>
		public string LiteralValue(RhsType rhsType, SimpleCondition simpleCondition)
		{
			switch (rhsType)
			{
				case RhsType.NullConstant:
					return simpleCondition.RhsLongInteger.ToString();
				case RhsType.RealConstant:
					return Convert.ToString(simpleCondition.RhsDoubleFloat, CultureInfo.InvariantCulture);
				case RhsType.StringConstant:
					return "'" + (simpleCondition.RhsText == null ? null : simpleCondition.RhsText.Replace("'", "''")) + "'";
				case RhsType.DateConstant:
					return string.Format(@"'{0:yyyy\-MM\-dd\THH\:mm\:ss\.FFF}'", simpleCondition.RhsDatetime);
				default:
					return string.Empty;
			}
		}


		/// <summary>
		/// Appends one item to a SELECT list, separated by commas, with each item on a new indented
		/// line. A null tableName makes a placeholder column: 0 for "integer", CAST(0 AS bit) for
		/// "boolean", and '' otherwise. With an aggregate the field is wrapped, so Sum gives
		/// SUM([t].[f]) AS [col].
		/// </summary>
		public string SelectItem(string selectList, string tableName, string fieldName, string columnName,
			AggregateFunction aggregate)
		{
			string item;
			if (tableName == null) // just to fill the gap
			{
				if (fieldName == "integer")
					item = string.Format("0 AS [{0}]", columnName);
				else
					if (fieldName == "boolean")
					item = string.Format("CAST (0 AS bit) AS [{0}]", columnName);
				else
					item = string.Format("'' AS [{0}]", columnName);
			}
			else
			{
				string fieldAccess = FieldAccess(tableName, fieldName);
				if (aggregate != AggregateFunction._undefined_)
					item = string.Format("{0}({1}) AS [{2}]", AggText(aggregate), fieldAccess, 
						columnName);
				else
					item = string.Format("{0} AS [{1}]", fieldAccess, columnName);
			}
			return (selectList.Length == 0 ? "" : selectList + ",") + Utl.NewlineIndent + item;
		}

		/// <summary>
		/// The first call, with an empty joinList, returns only the starting table with its alias
		/// and HOLDLOCK hint, so the lock hint can appear only there. Each later call appends a
		/// JOIN or LEFT JOIN with an ON test whose left side uses the alias, or the table name when
		/// the alias is empty, and whose right side names subTableName directly.
		/// </summary>
		public string JoinItem(string joinList, string tableName, string tableAlias, string tableField, bool tableLock,
			string subTableName, string subTableField, bool leftJoin)
		{ // return proper INNER or LEFT join
			string lockString = tableLock ? " WITH (HOLDLOCK)" : string.Empty;
			string alias;
			if (tableAlias == string.Empty)
			{
				alias = string.Empty;
				tableAlias = tableName;
			}
			else
				alias = " AS [" + tableAlias + "]";
			string join = leftJoin ? "LEFT JOIN" : "JOIN";
			string leftField, rightField;
			if (joinList.Length == 0)
				return string.Format("{0}[{1}]{2}{3}", Utl.NewlineIndent, tableName, 
					alias, lockString);
			else
			{
				leftField = FieldAccess(tableAlias, tableField);
				rightField = FieldAccess(subTableName, subTableField);
				return string.Format("{0}{1}{2} [{3}]{4} ON {5} = {6}", joinList, 
					Utl.NewlineIndent, join, tableName, alias, leftField, rightField);
			}
			
		}

		public string WhereItem(string whereClause, int paramNum, string tableName, string fieldName, 
			Comparator comparator)
		{ // source of column = n error on bit parameters (int to bit conversion not possible)
			string lhText = (whereClause.Length == 0 ? Utl.Indent : Utl.NewlineIndent + "AND ") + 
				FieldAccess(tableName, fieldName);
			string param = ParameterName(paramNum, false);
			return whereClause + WhereTerm(lhText, comparator, param);
		}

		/// <summary>
		/// Same as the parameter form, except that LiteralValue inlines the value on the right
		/// side.
		/// </summary>
		public string WhereItem(string whereClause, string tableName, string fieldName, Comparator comparator,
			object value)
		{
			string lhText = (whereClause.Length == 0 ? Utl.Indent : Utl.NewlineIndent + "AND ") + 
				FieldAccess(tableName, fieldName);
			string rhText = LiteralValue(value);
			return whereClause + WhereTerm(lhText, comparator, rhText);
		}

		public string WhereTerm(string lhText, Comparator comparator, string rhText)
		{
			return lhText + ComparatorText(comparator) + rhText;
		}

		/// <summary>
		/// Names are bracketed and separated by commas on one line, for example [a],[b].
		/// </summary>
		public string OrderItem(string orderList, string columnName)
		{ // columnName must be SELECTed item
			return orderList + (orderList.Length == 0 ? "" : ",") + "[" + columnName + "]";
		}

		/// <summary>
		/// SelectItem filters out _undefined_ before calling this; any other unlisted value gives
		/// an empty string.
		/// </summary>
		private string AggText(AggregateFunction aggregate)
		{
			switch (aggregate)
			{
				case AggregateFunction.Count:
					return "COUNT";
				
				case AggregateFunction.Mean:
					return "AVG";

				case AggregateFunction.Sum:
					return "SUM";

				case AggregateFunction.Minimum:
					return "MIN";

				case AggregateFunction.Maximum:
					return "MAX";

				case AggregateFunction.Deviation:
					return "STDEV";

				case AggregateFunction.Variance:
					return "VAR";

				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Returns the operator padded with spaces; Matches maps to LIKE, and unlisted comparators
		/// give an empty string.
		/// </summary>
		private string ComparatorText(Comparator comparator)
		{
			switch (comparator)
			{
				case Comparator.Equal:
					return " = ";
				
				case Comparator.NotEqual:
					return " != ";

				case Comparator.LessThan:
					return " < ";

				case Comparator.LessOrEqual:
					return " <= ";

				case Comparator.GreaterThan:
					return " > ";

				case Comparator.GreaterOrEqual:
					return " >= ";

				case Comparator.Matches:
					return " LIKE ";

				default:
					return string.Empty;
			}
		}
		#endregion

		#region Stored Procedures 

		public string ProcParameter(string parameterList, BaseDataType bdt, int paramNumber, int length, int scale)
		{
			string paramBreak = parameterList == string.Empty ? Utl.Indent : parameterList + ", " +
				Utl.NewlineIndent;
			return paramBreak + FieldDefNoDelims(bdt, ParameterName(paramNumber, false), length, 1, scale);
		}

		/// <summary>
		/// Assembles the statement from the pieces built by SelectItem, JoinItem, WhereItem and
		/// OrderItem, adds each section keyword only when its text is non-empty, and ends the
		/// statement with a semicolon.
		/// </summary>
		public string SelectStatement(string selectList, string joinList, string whereClause,
			string groupByClause, string orderByClause)
		{
			if (whereClause != string.Empty)
				whereClause = newline + "WHERE" + newline + whereClause;
			if (groupByClause != string.Empty)
				groupByClause = newline + "GROUP BY" + Utl.NewlineIndent + groupByClause;
			if (orderByClause != string.Empty)
				orderByClause = newline + "ORDER BY" + Utl.NewlineIndent + orderByClause;
			string statement = string.Format("SELECT {0} \r\nFROM {1}{2}{3}{4};",
				selectList, joinList, whereClause.TrimEnd(), groupByClause, orderByClause);
			return statement.TrimEnd();
		}

		/// <summary>
		/// Wraps SelectStatement in CREATE PROCEDURE; paramList takes the form ProcParameter
		/// builds.
		/// </summary>
		public string CreateSelectProc(string procName, string paramList, string selectList, 
			string joinList, string whereClause, string groupByClause, string orderByClause)
			{
				string selectStatement = SelectStatement(selectList, joinList, whereClause, 
					groupByClause, orderByClause);
				return string.Format("CREATE PROCEDURE {0}\r\n{1}\r\nAS\r\n{2}", procName, paramList, 
					selectStatement);
			}
		
		/// <summary>
		/// A view takes no parameters, so only the select list and the joins are used, without
		/// WHERE or ORDER BY.
		/// </summary>
		public string CreateView(string procName, string selectList, string joinList)
			{
				return string.Format("CREATE VIEW {0}\r\nAS\r\nSELECT {1}\r\nFROM {2}\r\n", 
					procName, selectList, joinList);
			}

		public string CreateSelectFieldProc(string procName, string fieldName, string tableName)
		{
			return string.Format("CREATE PROCEDURE {0}\r\n   @_id dec(19,0)\r\nAS\r\nSELECT [{1}] \r\n" +
				"FROM [{2}]\r\nWHERE [{2}].[id] = @_id", procName, fieldName, tableName); 
		}

		/// <summary>
		/// Adjusts a parameter value before sending: dates earlier than minDateTime are raised to
		/// it, so DateTime.MinValue becomes minDateTime, and a long becomes a decimal to fit the
		/// dec(19,0) parameters. All other values pass through unchanged.
		/// </summary>
		public object CheckParameter(object obj)
		{
			if (obj is DateTime)
				return (DateTime) obj < minDateTime ? minDateTime : (DateTime) obj;
			else
				if (obj is long)
				return (Decimal) (long) obj; // there's no [id] table, so identType DECIMAL doesn't do it
			else
				return obj;
		}
		#endregion

		#region WildCard character
		/// <summary>
		/// Returns the T-SQL LIKE wildcards; unknown values give an empty string.
		/// </summary>
		public string WildCardCharacter(WildCard wc)
		{
			switch (wc)
			{
				case WildCard.OneChar:
					return "_";
				case WildCard.ManyChars:
					return "%";
				default:
					return "";
			}
		}
		#endregion

		#region Protocol
		/// <summary>
		/// Only these four levels are supported; others, such as Snapshot or Unspecified, throw.
		/// </summary>
		public string SetIsolationLevel(IsolationLevel isolationLevel)
		{
			switch (isolationLevel)
			{
				case IsolationLevel.ReadUncommitted:
					return "SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED\n";

				case IsolationLevel.ReadCommitted:
					return "SET TRANSACTION ISOLATION LEVEL READ COMMITTED\n";

				case IsolationLevel.RepeatableRead:
					return "SET TRANSACTION ISOLATION LEVEL REPEATABLE READ\n";

				case IsolationLevel.Serializable:
					return "SET TRANSACTION ISOLATION LEVEL SERIALIZABLE\n";

				default:
					throw new System.ArgumentOutOfRangeException("isolationLevel", isolationLevel, 
						"You must set a real isolation level");
			}
		}

		/// <summary>
		/// Classifies a failure: SQL Server error 1205 is a deadlock victim, and number -2 with a
		/// message starting "Timeout" is a timeout. Every other exception, from SQL Server or not,
		/// is Other.
		/// </summary>
		public DatabaseResultType ResultTypeFor(Exception ex)
		{
			if (ex is SqlException)
			{
				SqlException se = (SqlException) ex;
				if (se.Number == 1205)
					return DatabaseResultType.DeadlockVictim;
					if (se.Number == -2 && se.Message.StartsWith("Timeout"))
						return DatabaseResultType.Timeout;
			}
			return DatabaseResultType.Other;
		}
		#endregion

	}
}
