using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Ixdevex
{
    /// <summary>
    /// Commands for use by the DbWorker class on Microsoft SQL Server database connections.
    /// </summary>
    class Sql2005Commander : IDbCommander
    {
        private const int LongReferencePrecision = 19;  // maximum precision that can be represented by a decimal(18, 0)
        private const int TargetClassLength = 80; // length of the targetClassName field in the message table
        private const int fontLength = 100; // arbitrary length for name field

        // When the length attribute is not specified in the metadata for a string field, 
        // this length is used. This same length is used in any DbCommander subclass
        // that has a string type.
        private const int lengthLimit = 80; 

        // This value represents the changeover between varchar(n) and varchar(max) in Microsoft
        // SQL Server 2005; it will have to be adjusted for other database systems.
        private const int maxVlength = 8000;

        private const float ratioLimit = 0.75f;

        private const string numericTypes = "SByte,Byte,Int16,UInt16,Int32,UInt32,Int64,UInt64,Single,Double,Decimal";

        // The placeholders {1} and {2} are filled in by CreateDatabaseCommands.
        private string[] createDatabaseCommands_ = {
            "?DROP DATABASE {0}", // 0

            "CREATE DATABASE {0}",  // 1
                
            "<setdb>",  // 2

            "CREATE TABLE [link] ([parent] bigint, [child] bigint, [slot] int)",

            // Links are indexed for both directions
            "ALTER TABLE [link] ADD CONSTRAINT [No_dups] UNIQUE ([parent], [slot], [child])",
            "CREATE INDEX [Index_parent] ON [link] ([parent])",
            "CREATE INDEX [Index_child] ON [link] ([child])",

            "CREATE PROCEDURE [linkdb]\r\n" +
                "@_param1 bigint,\r\n" +
                "@_param2 int\r\n" +
                "AS\r\n" +
                "SELECT DISTINCT ROUND([link].[child] / {1}, 0, 1) AS [childdb]\r\n" +
                "FROM [link]\r\n" +
                "WHERE [link].[parent] = @_param1 AND [link].[slot] = @_param2\r\n",

            // This function adds (or deletes) a link from the database
            "CREATE PROCEDURE [addlink]\r\n" +
                "@_param1 bigint,\r\n" +
                "@_param2 bigint,\r\n" +
                "@_param3 int\r\n" +
                "AS\r\n" +
                "INSERT INTO [link] ([parent], [child], [slot]) VALUES (@_param1, @_param2, @_param3)\r\n",

            "CREATE PROCEDURE [deletelink]\r\n" +
                "@_param1 bigint,\r\n" +
                "@_param2 bigint,\r\n" +
                "@_param3 int\r\n" +
                "AS\r\n" +
                "DELETE FROM [link] WITH (FASTFIRSTROW)\r\n" +
                "WHERE [parent] = @_param1 AND [child] = @_param2 AND [slot] = @_param3\r\n",

            "CREATE PROCEDURE [linkstochild]\r\n" +
                "@_param1 bigint\r\n" +
                "AS\r\n" +
                "SELECT [link].[parent], [link].[slot]\r\n" +
                "FROM [link]\r\n" +
                "WHERE [link].[child] = @_param1\r\n",

            "CREATE PROCEDURE [linkexists]\r\n" +
                "@_param1 bigint,\r\n" +
                "@_param2 bigint,\r\n" +
                "@_param3 int\r\n" +
                "AS\r\n" +
                "SELECT COUNT(*) FROM [link]\r\n" +
                "WHERE [parent] = @_param1 AND [child] = @_param2 AND [slot] = @_param3\r\n",

            "CREATE PROCEDURE [deleteclasslinks]\r\n" +
                "@_param1 bigint\r\n" +
                "AS \r\n" +
                "DELETE FROM [link]\r\n" +
                "WHERE ROUND(([link].[parent] % {1}) / {2}, 0, 1) = @_param1\r\n" +
                "OR ROUND(([link].[child] % {1}) / {2}, 0, 1) = @_param1\r\n"

            };

        private string newline = System.Environment.NewLine;

        /// <remarks>
        /// 
        /// <para>External code creates instances of the Sql2005Commander through
        /// the core dbEngineCommander member, which is set to the value returned by
        /// CreateDbEngine.</para>
        /// 
        /// </remarks>
        internal Sql2005Commander() { }

        /// <remarks>
        /// 
        /// <para>Microsoft SQL Server database connections require the following keywords: Data
        /// Source, Initial Catalog, Integrated Security, User ID, and Password. If the user is
        /// creating a new database, then the root database is used as the Initial Catalog.</para>
        /// 
        /// </remarks>
        public string CreateConnectionString(ConnectParameterSet cps)
        {
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
            b.DataSource = cps.DatabaseServer;
            if (!cps.CreateRootDatabase) b.InitialCatalog = cps.RootDatabase;
            b.IntegratedSecurity = cps.IntegratedSecurity;
            if (!cps.IntegratedSecurity)
            {
                b.UserID = cps.UserName;
                b.Password = cps.Password;
            }
            cps.ConnectString = b.ConnectionString;
            return b.ConnectionString;

        }

        /// <summary>
        /// Opens a connection to Microsoft SQL Server.
        /// </summary>
        /// <returns>The open connection.</returns>
        public DbConnection OpenConnection(DbWorker dbWorker)
        {
            string connectString = dbWorker.Database.ConnectString;
            if (dbWorker != null) connectString = connectString + ";Application Name='" + dbWorker.ThreadName + "'";
            SqlConnection cn = new SqlConnection(connectString);
            cn.Open();
            return cn;
        }

        public string CreateDatabaseCommands(int commandNumber, Database database)
        {
            if (commandNumber >= createDatabaseCommands_.Length) return null;
            return string.Format(createDatabaseCommands_[commandNumber],
                                    database.Name,
                                    100000000000000L,
                                    10000000000L);
        }

        /// <summary>
        /// Calls a stored procedure that creates or deletes links in the database. The parameters in the
        /// procedure call are zero-based.
        /// </summary>
        public string CallLink(bool createLink, Reference parentRef, Reference childRef, int slot)
        {
            return string.Format("EXEC [{0}] {1}, {2}, {3}\n", 
                                 createLink ? "addlink" : "deletelink", 
                                 parentRef.ToDatabaseParameter(), 
                                 childRef.ToDatabaseParameter(), 
                                 slot);
        }

        /// <summary>
        /// This command is sent to the server after closing the other connections.
        /// </summary>
        public string DeleteDatabase(string databaseName)
        {
            return string.Format(
                    "USE Master\r\n" +
                    "DROP DATABASE {0}", databaseName);
        }

        /// <summary>
        /// A statement that switches to the given database.
        /// </summary>
        public string UseDatabase(string databaseName)
        {
            return "USE " + databaseName;
        }

        /// <returns>
        /// A statement that returns a value only if the fields in the table are all empty.
        /// </returns>
        public string AllFieldsEmpty(string tableName)
        {
            return string.Format("SELECT * FROM [{0}] WHERE [id] = 0", tableName);
        }

        public string TableExists(string tableName)
        {
            return string.Format("SELECT name FROM sysobjects WHERE name = '{0}' AND type = 'U'", 
                                 tableName);
        }

        /// <returns>
        /// A statement that creates the specified table, along with a root object.
        /// </returns>
        public string CreateTable(string tableName, Reference firstRef, bool includeVersions)
        {
            string versionPhrase = includeVersions ? 
                "[id] bigint PRIMARY KEY IDENTITY, " +
                "[parent] bigint NOT NULL DEFAULT 0, " +
                "[versionNumber] int NOT NULL DEFAULT 0"
                : "[id] bigint PRIMARY KEY IDENTITY, " +
                "[parent] bigint NOT NULL DEFAULT 0";

            return string.Format(
                  "CREATE TABLE [{0}] ({1})\r\n" +
                  "SET IDENTITY_INSERT [{0}] ON\r\n" +
                  "INSERT INTO [{0}] ([id], [parent]) VALUES (0, 0)\r\n" +
                  "INSERT INTO [{0}] ([id], [parent]) VALUES ({2}, 0)\r\n" +
                  "SET IDENTITY_INSERT [{0}] OFF\r\n" +
                  "DELETE FROM [{0}] WHERE [id] = {2}\r\n", 
                  tableName, versionPhrase, firstRef.ToDatabaseParameter());
        }

        /// <returns>
        /// A statement that deletes the specified table. 
        /// </returns>
        public string DropTable(string tableName)
        {
            return string.Format("DROP TABLE [{0}]\n", tableName);
        }

        /// <returns>
        /// A statement that creates an index on a field.
        /// </returns>
        public string CreateIndex(string indexName, string tableName, string fieldName)
        {
            return string.Format(
                    "IF NOT EXISTS (SELECT name FROM sysindexes " +
                    "WHERE name = '{0}')\r\n" +
                    "CREATE INDEX [{0}] ON [{1}] ([{2}])\r\n", 
                    indexName, tableName, fieldName);
        }

        /// <summary>
        /// Returns the fully specified field definition.
        /// </summary>
        /// <remarks>
        /// The field name is delimited only for the object's actual table; derived object names are not
        /// qualified in this way.
        /// </remarks>
        public string FieldDefinition(BaseDataType bdt, string tableName, string fieldName, int length, 
                                      int typicalLength, int scale)
        {
            string fieldDef = FieldDefNoDelims(bdt, "[" + fieldName + "]", length, typicalLength, scale);
            fieldDef += FieldConstraints(bdt, tableName, fieldName);
            return fieldDef;
        }


        /// <summary>
        /// True iff the length is greater than the lengthLimit, or the typicalLength is 
        /// much less than the definite length.
        /// </summary>
        /// <param name="length"></param>
        /// <param name="typicalLength"></param>
        /// <returns></returns>
        private bool UseVarchar(int length, int typicalLength)
        {
            if (typicalLength == 0) typicalLength = length;
            return length >= lengthLimit || ((float)typicalLength / (float)length) < ratioLimit;
        }

        /// <summary>
        /// Returns the part of the field definition that excludes constraints and field
        /// names.
        /// </summary>
        private string FieldDefNoDelims(BaseDataType bdt, string name, int length,
                                        int typicalLength, int scale)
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
                case BaseDataType.LongInteger:
                case BaseDataType.Reference:
                    return string.Format("{0} bigint", name);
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
                case BaseDataType.Text:
                    
                    if (UseVarchar(length, typicalLength))
                    {
                        if (length > maxVlength) return string.Format("{0} varchar(max)", name);
                        return string.Format("{0} varchar({1})", name, length);
                    }
                    else
                        return string.Format("{0} char({1})", name, length);
                case BaseDataType.CoercedText:
                    return string.Format("{0} varchar({1})", name, length);
                case BaseDataType.LongText:
                    return string.Format("{0} varchar(max)", name);
                case BaseDataType.Binary:
                    if (length > maxVlength) return string.Format("{0} varbinary(max)", name);
                    return string.Format("{0} varbinary({1})", name, length);
                case BaseDataType.LongBinary:
                case BaseDataType.Image:
                    return string.Format("{0} varbinary(max)", name);
                case BaseDataType.Font:
                    return string.Format("{0} varchar({1})", name, fontLength);
                case BaseDataType.Colour:
                    return string.Format("{0} bigint", name);
                default:
                    throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
            }
        }

        /// <summary>
        /// These constraints are not part of the standard; they make it possible to add a column by
        /// providing a default value with which to populate the array.
        /// </summary>
        private string FieldConstraints(BaseDataType bdt, string tableName, string fieldName)
        {
            switch (bdt)
            {
                case BaseDataType.Boolean:
                case BaseDataType.Byte:
                case BaseDataType.ShortInteger:
                case BaseDataType.Integer:
                case BaseDataType.LongInteger:
                case BaseDataType.BaseDataType_:
                case BaseDataType.Enumerated:
                case BaseDataType.Combinable:
                case BaseDataType.Colour:
                case BaseDataType.Reference:
                    return string.Format(" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT 0",
                                         tableName, fieldName);
                case BaseDataType.Float:
                case BaseDataType.DoubleFloat:
                case BaseDataType.Decimal:
                case BaseDataType.CurrencyAmount:
                    return string.Format(" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT 0.0",
                                         tableName, fieldName);
                case BaseDataType.Datetime:
                    return string.Format(" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT '{2:yyyyMMdd}'",
                                         tableName, fieldName, minDateTime);
                case BaseDataType.Text:
                case BaseDataType.Font:
                case BaseDataType.CoercedText:
                case BaseDataType.LongText:
                    return string.Format(" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT ''",
                                         tableName, fieldName);
                case BaseDataType.Binary:
                case BaseDataType.LongBinary:
                case BaseDataType.Image:
                    return string.Format(" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT CAST ('' AS BINARY)",
                                         tableName, fieldName);
                default:
                    throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
            }
        }

        /// <summary>
        /// True iff the field matches the DataRow. If metaClass is null, the type is long or unsigned long.
        /// This only checks fields defined by the user; none of the fields automatically defined by
        /// Ixdevex.
        /// </summary>
        public bool CheckField(DataClass memClass, DataRow row)
        {
            // Most of the meaningful information for this query comes from
            // ColumnSize, NumericPrecision, NumericScale, SqlDataType, IsLong.
            int columnSize = (int)row["ColumnSize"];
            short numericPrecision = (short)row["NumericPrecision"];
            short numericScale = (short)row["NumericScale"];
            int sqlType = (int)row["ProviderType"];
            Type dataType = (Type)row["DataType"];
            bool isLong = (bool)row["IsLong"];
            string typeName = (string)row["DataTypeName"];
            string columnName = (string)row["ColumnName"];            

            BaseDataType bdt = memClass == null ? BaseDataType.Reference : memClass.BaseDataType;
            int length = memClass == null ? -1 : memClass.Length;

            switch (bdt)
            {
                case BaseDataType.Boolean:
                    return sqlType == (int)SqlDbType.Bit;

                case BaseDataType.Byte:
                    return sqlType == (int)SqlDbType.TinyInt;
                case BaseDataType.ShortInteger:
                    return sqlType == (int)SqlDbType.SmallInt;
                case BaseDataType.Integer:
                case BaseDataType.Enumerated:
                case BaseDataType.Combinable:
                case BaseDataType.BaseDataType_:
                    return sqlType == (int)SqlDbType.Int;
                case BaseDataType.LongInteger:
                case BaseDataType.Colour:
                case BaseDataType.Reference:
                    return sqlType == (int)SqlDbType.BigInt;
                case BaseDataType.Float:
                    return sqlType == (int)SqlDbType.Real;
                case BaseDataType.DoubleFloat:
                    return sqlType == (int)SqlDbType.Float;
                case BaseDataType.Decimal:
                    return sqlType == (int)SqlDbType.Decimal &&
                        numericPrecision == length && numericScale == memClass.Scale;
                case BaseDataType.CurrencyAmount:
                    return sqlType == (int)SqlDbType.Money;
                case BaseDataType.Datetime:
                    return sqlType == (int)SqlDbType.DateTime;
                case BaseDataType.Text:
                    if (UseVarchar(memClass.Length, memClass.TypicalLength))
                    {
                        if (length > maxVlength) return sqlType == (int)SqlDbType.VarChar && isLong;
                        return sqlType == (int)SqlDbType.VarChar && columnSize == length;
                    }
                    else return sqlType == (int)SqlDbType.Char && columnSize == length;
                case BaseDataType.CoercedText:
                    return (sqlType == (int)SqlDbType.VarChar && columnSize == length);
                case BaseDataType.LongText:
                    return sqlType == (int)SqlDbType.VarChar && isLong;
                case BaseDataType.Binary:
                    if (length > maxVlength) return sqlType == (int)SqlDbType.VarBinary && isLong;
                    return (sqlType == (int)SqlDbType.VarBinary && columnSize == length);
                case BaseDataType.LongBinary:
                case BaseDataType.Image:
                    return sqlType == (int)SqlDbType.VarBinary && isLong;
                case BaseDataType.Font:
                    return sqlType == (int)SqlDbType.VarChar && columnSize == fontLength;
                default:
                    throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
            }
        }

        /// <summary>
        /// A statement that adds a column to a Microsoft SQL Server table.
        /// </summary>
        public string AddFields(string tableName, string fieldDefs)
        {
            return string.Format("ALTER TABLE [{0}] ADD {1}", tableName, fieldDefs);
        }
        /// <summary>
        /// An array of commands that can drop a column in Microsoft SQL Server 2005 (drop the
        /// default constraint, the index and the column). The caller can ignore a failure at any step in the
        /// process by using the question mark before the command.
        /// </summary>
        public string[] DropField(string tableName, string fieldName)
        {

         return new string[] {
            string.Format("?ALTER TABLE [{0}] DROP CONSTRAINT [{0}_{1}_Default]",
                           tableName, fieldName),  // 0
            string.Format("?DROP INDEX [{0}_{1}_index] ON [{0}]", tableName, fieldName), // 1
            string.Format("?ALTER TABLE [{0}] DROP COLUMN [{1}]", tableName, fieldName) // 2
                };
        }

        /// <summary>
        /// A statement that alters an existing column in a Microsoft SQL Server table.
        /// </summary>
        public string ModifyField(string tableName, string fieldDef)
        {
            return string.Format("ALTER TABLE [{0}] ALTER COLUMN {1}", tableName, fieldDef);
        }

        /// <summary>
        /// A statement that creates a new instance in the table. The parameter indicates
        /// that the new instance will be a component of the object identified.
        /// </summary>
        public string CreateRecord(string tableName, Reference parent)
        {
            return string.Format(
                "INSERT INTO [{0}] (parent) VALUES ({1})\r\n" + 
                "SELECT SCOPE_IDENTITY() AS 'id'\r\n",
                tableName, parent.ToDatabaseParameter());
        }
        /// <summary>
        /// A statement that creates a new instance with a particular id, which is essential
        /// with distributed databases.
        /// </summary>
        public string CreateRecord(string tableName, Reference reference, Reference parent)
        {
            return string.Format(
                "SET IDENTITY_INSERT [{0}] ON\r\n" +
                "INSERT INTO [{0}] (id, parent) VALUES ({1}, {2})\r\n" +
                "SET IDENTITY_INSERT [{0}] OFF\r\n",
                tableName, reference.ToDatabaseParameter(), parent.ToDatabaseParameter());
        }
        /// <summary>
        /// A statement that removes an instance from the indicated database.
        /// </summary>
        public string DeleteRecord(string tableName, Reference reference)
        {
            return string.Format("DELETE FROM [{0}] WHERE [id] = {1}\r\n", 
                                 tableName, reference.ToDatabaseParameter());
        }

        /// <returns>
        /// A statement that returns the versionNumber of the object identified.
        /// </returns>
        public string GetCurrentVersion(string tableName, Reference reference)
        {
            return string.Format("SELECT [versionNumber] FROM [{0}] WHERE [id] = {1}\r\n",
                                 tableName, reference.ToDatabaseParameter());
        }

        /// <returns>
        /// A statement that returns the parent of the object identified.
        /// </returns>
        public string GetParentId(string tableName, Reference reference)
        {
            return string.Format("SELECT [parent] FROM [{0}] WHERE [id] = {1}\r\n",
                                 tableName, reference.ToDatabaseParameter());
        }

        /// <returns>
        /// A statement that deletes the procedure or view indicated (but only if it exists).
        /// </returns>
        /// <remarks>
        /// <para>The type parameter is 'P' for stored procedures; use the character 'V' to
        /// delete a view.</para>
        /// </remarks>
        public string DropProcOrView(string procName, string type)
        {
            return string.Format(
                    "IF EXISTS (SELECT name FROM sysobjects \r\n" +
                    "WHERE name = '{0}' AND type = '{1}')\r\n" +
                    "DROP {2} {0}\r\n", 
                    procName, type, type == "P" ? "PROCEDURE" : "VIEW");
        }

        /// <returns>
        /// A T-SQL statement that drops an index.
        /// </returns>
        public string DropIndex(string indexName, string tableName)
        {
            return string.Format(
                "IF EXISTS (SELECT name FROM sysindexes \r\n" +
                "WHERE name = '{0}')\r\n" + 
                "DROP INDEX [{0}] ON [{1}]\r\n", 
                indexName, tableName);
        }

        /// <returns>
        /// A statement that creates a procedure to update one or more fields in an existing table.
        /// </returns>
        /// <remarks>
        /// <para>The argument string contains the delimited definition of strongly-typed arguments
        /// to the procedure. The differentiating feature of this method is the IdRef type of
        /// argument, which is equivalent to Int64.</para>
        /// </remarks>
        public string CreateUpdateProc(string procName, string args, string tableName, string sets, 
                                       bool includeVersions)
        {

            string template = includeVersions ? "CREATE PROCEDURE {0}\r\n" +  
                "@_id bigint,\r\n@_parent bigint,\r\n" +
                "@_oldVersion int,\r\n@_newVersion int{1}\r\nAS\r\n" +  
                "UPDATE [{2}]\r\n" +
                "SET [parent] = @_parent,\r\n" +
                "[versionNumber] = @_newVersion{3}\r\n" +
                "WHERE [id] = @_id\r\n" +
                "AND [versionNumber] = @_oldVersion\r\n" :
                    "CREATE PROCEDURE {0}\r\n" +  
                "@_id bigint,\r\n@_parent bigint{1}\r\nAS\r\n" +  
                "UPDATE [{2}]\r\n" +
                "SET [parent] = @_parent{3}\r\n" +
                "WHERE [id] = @_id\r\n";


            return string.Format(template, procName, args, tableName, sets);
        }

        /// <summary>
        /// A T-SQL statement that updates a particular field.
        /// </summary>
        public string UpdateField(string memberName)
        {
            return string.Format(",\r\n[{0}] = @_{0}", memberName);
        }

        /// <remarks>
        /// <para>This value has a default value of zero (i.e., the anonymous object) for a field whose Order is
        /// none, and the parent of the instance (i.e., the identity of the struct) for a field whose
        /// Order is component.</para>
        /// </remarks>
        /// <summary>
        /// <para>A parameter item in the update procedure, which assumes that the procedure has been
        /// started by calling CreateUpdateProc.</para>
        /// </summary>
        public string UpdateParameter(BaseDataType bdt, string name, int length, int typicalLength, int scale)
        {
            return ",\r\n" + FieldDefNoDelims(bdt, ParameterName(name, false), length, typicalLength, scale);
        }

        /// <summary>
        /// Returns the name for the built-in parameter objects (e.g., the AddCommand)
        /// that call the stored procedures.
        /// </summary>
        /// <param name="paramName">The name of the parameter in the metadata, which may be
        /// identical to the member name.</param>
        /// <param name="forClient">True iff the string is being used in the DbCommander class context</param>
        public string ParameterName(string paramName, bool forClient)
        {
            return "@_" + paramName;
        }

        /// <summary>
        /// Returns the name for the parameters in the DbWorker class. A procedure that takes an id in the 
        /// WHERE clause will have a first parameter with zeroth ordinal.
        /// </summary>
        /// <param name="paramNum">The number of the parameter.</param>
        /// <param name="forClient">True iff the string is being used in the DbWorker class context</param>
        public string ParameterName(int paramNum, bool forClient)
        {
            return "@_param" + paramNum;
        }

        /// <summary>
        /// <para>The identity of a DerivedClass instance is synthesized from the
        /// id fields in the base class and all the derived classes. Only one of these
        /// fields will be non-null for any particular instance.</para>
        /// 
        /// <para>Note that you have to know the name of the target table to write this method.</para>
        /// 
        /// </summary>
        /// <returns>
        /// The synthesized definition of the record identifier for a derived class instance.
        /// </returns>
        public string DiverseIdField(ObjectClass target, IndexedList<ObjectClass> derivedClasses)
        {
            string nullPhrase = FieldAccess(target.TableName, "id");
            foreach (ObjectClass derived in derivedClasses)
                nullPhrase = string.Format("ISNULL({0}, {1})", FieldAccess(derived.TableName, "id"),
                                                               nullPhrase);
            return nullPhrase + " AS [id]";
        }

        /// <returns>
        /// The qualified field name in the result of a query.
        /// </returns>
        public string FieldAccess(string tableAlias, string fieldName)
        {
            return string.Format("[{0}].[{1}]", tableAlias, fieldName);
        }

        /// <returns>
        /// The literal values represented as found in queries (which is unfortunately
        /// not easy to parametrize fully in SQL 2000) 
        /// </returns>
        public string LiteralValue(object literal)
        {
            Type litType = literal.GetType();
            string typeName = litType.Name;
            if (literal is string) 
                return "'" + ((string)literal).Replace("'", "''") + "'";
            else if (numericTypes.IndexOf(typeName) >= 0) return Convert.ToString(literal, CultureInfo.InvariantCulture);
            else if (literal is DateTime) return string.Format("'{0:yyyy\\-MM\\-dd\\THH\\:mm\\:ss\\.FFF}'", literal);
            else if (literal is bool) return (bool)literal ? "1" : "0";
            else if (literal is Reference) return ((Reference)literal).ToDatabaseParameter().ToString();
            else if (literal is Persistent) return ((Persistent)literal).ToReference().ToDatabaseParameter().ToString();
            else if (literal is IMultiValue) return ((IMultiValue)literal).Ordinal.ToString();
            else return "'" + literal.ToString().Replace("'", "''") + "'";
        }

        /// <summary>
        /// Returns a literal value representing the right hand side of a condition.
        /// Any right hand side that isn't a literal yields an empty string.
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
                    return "'" + (simpleCondition.RhsText ?? string.Empty).Replace("'", "''") + "'";
                case RhsType.DateConstant:
                    return string.Format("'{0:yyyy\\-MM\\-dd\\THH\\:mm\\:ss\\.FFF}'", simpleCondition.RhsDatetime);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Includes a new item in a selection list. The table name is null if
        /// the item is a result of an outer join.
        /// </summary>
        /// <param name="selectList">The current select list; empty if it's the
        /// first item in the list.</param>
        /// <param name="aggregate">The aggregate function to use. None if the
        /// item should be compared by value.</param>
        public string SelectItem(string selectList, string tableName, string fieldName,
                                 string columnName, AggregateFunction aggregate)
        {
            string item;
            if (tableName == null)
            {
                if (fieldName == "integer")
                    item = string.Format("0 AS [{0}]", columnName);
                else if (fieldName == "boolean")
                    item = string.Format("CAST (0 AS bit) AS [{0}]", columnName);
                else // treat character field as string
                    item = string.Format("'' AS [{0}]", columnName);
            }
            else
            {
                string fieldAccess = FieldAccess(tableName, fieldName);
                if (aggregate != AggregateFunction._undefined_)
                    item = string.Format("{0}({1}) AS [{2}]",
                                    AggText(aggregate), fieldAccess, columnName);
                else
                    item = string.Format("{0} AS [{1}]",
                                    fieldAccess, columnName);
            }
            return (selectList.Length == 0 ? "" : selectList + ",") +
                    Utl.NewlineIndent + item;
        }
        
        /// <summary>
        /// Includes a new item in a join list. The join table is qualified if it's
        /// a part of an outer join.
        /// </summary>
        /// <param name="joinList">The current join list; empty if the item is the
        /// first one in the list.</param>
        /// <param name="leftJoin">True to use a left outer join; false to use an
        /// inner join.</param>
        public string JoinItem(string joinList, string tableName, string tableAlias, string tableField,
                        bool tableLock, string subTableName, string subTableField, bool leftJoin)
        {
            string lockClause = tableLock ? " WITH (HOLDLOCK)" : string.Empty;
            string aliasText;
            if (tableAlias == string.Empty)
            {
                aliasText = string.Empty;
                tableAlias = tableName;
            }
            else aliasText = " AS [" + tableAlias + "]";
            string joinClause = leftJoin ? "LEFT JOIN" : "JOIN";
            if (joinList.Length == 0)
                return string.Format("{0}[{1}]{2}{3}", Utl.NewlineIndent, tableName, aliasText, lockClause);
            string tableAccess = FieldAccess(tableAlias, tableField);
            string subtableAccess = FieldAccess(subTableName, subTableField);
            return string.Format("{0}{1}{2} [{3}]{4} ON {5} = {6}",
                                 joinList, Utl.NewlineIndent, joinClause, tableName, aliasText, tableAccess, subtableAccess);
        }
        /// <summary>
        /// This Where item will not have a literal field argument. It must be provided 
        /// by a parameter.
        /// </summary>
        public string WhereItem(string whereClause, int paramNum, string tableName, string fieldName,
                                Comparator comparator)
        {
            string lhText = (whereClause.Length == 0 ? Utl.Indent : Utl.NewlineIndent + "AND ") +
                             FieldAccess(tableName, fieldName);
            string paramName = ParameterName(paramNum, false);

            return whereClause + WhereTerm(lhText, comparator, paramName);

        }

        public string WhereItem(string whereClause, string tableName, string fieldName,
                                Comparator comparator, object value)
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
        /// Includes a new item in an order list.
        /// </summary>
        /// <param name="orderList">The order list so far; empty if the item is the first one in
        /// the list.</param>
        /// <param name="columnName">The name of the column in the select statement to
        /// associate with the new expression.</param>
        public string OrderItem(string orderList, string columnName)
        {
            return orderList + (orderList.Length == 0 ? "" : ",") + "[" + columnName + "]";

        }

        private string AggText(AggregateFunction aggregate)
        {
            switch (aggregate)
            {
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

        private string ComparatorText(Comparator comparator)
        {
            switch (comparator)
            {
                case Comparator.Equal: return " = ";
                case Comparator.NotEqual: return " != "; 
                case Comparator.LessThan: return " < ";
                case Comparator.LessOrEqual: return " <= "; 
                case Comparator.GreaterThan: return " > ";
                case Comparator.GreaterOrEqual: return " >= ";
                case Comparator.Matches: return " LIKE "; 
                default: return string.Empty; 
            }

        }

        /// <summary>
        /// Includes a parameter in a list for inclusion in a stored procedure. The parameterNumber
        /// is a zero-based index into the parameter list.
        /// </summary>
        /// <param name="parameterList">The definition of the parameter list so far.</param>
        public string ProcParameter(string parameterList, BaseDataType bdt, int paramNumber,
                                    int length, int scale)
        {
            string itemStart = (parameterList == string.Empty ? Utl.Indent : parameterList + ", " + Utl.NewlineIndent);
            return itemStart + FieldDefNoDelims(bdt, ParameterName(paramNumber, false), length, 1, scale);
        }

        /// <summary>
        /// Joins the passed strings with database-dependent whitespace to create a select statement.
        /// Any string may be empty, but the selectList is not likely to be.
        /// </summary>
        public string SelectStatement(string selectList, string joinList, string whereClause, 
                                      string groupByClause, string orderByClause)
        {
            // The trim functions work around the deficiencies of the StringBuilder.AppendFormat
            // method's handling of multiple empty inserts

            if (whereClause != string.Empty)
                whereClause = newline + "WHERE" + newline + whereClause;
            if (groupByClause != string.Empty)
                groupByClause = newline + "GROUP BY" + Utl.NewlineIndent + groupByClause;
            if (orderByClause != string.Empty)
                orderByClause = newline + "ORDER BY" + Utl.NewlineIndent + orderByClause;

            return string.Format("SELECT {0} \r\n" +
                                 "FROM {1}{2}{3}{4};", 
                                 selectList, joinList, whereClause.TrimEnd(), groupByClause, orderByClause).TrimEnd();
        }

        /// <summary>
        /// Creates a stored procedure that returns a resultset.
        /// </summary>
        public string CreateSelectProc(string procName, string paramList, string selectList,
                                       string joinList, string whereClause, 
                                       string groupByClause, string orderByClause)
        {
            string stmt = SelectStatement(selectList, joinList, whereClause, 
                                          groupByClause, orderByClause);

            return string.Format(
                                 "CREATE PROCEDURE {0}\r\n" +
                                 "{1}\r\nAS\r\n" +
                                 "{2}", procName, paramList, stmt);
        }

        /// <summary>
        /// Creates a view.
        /// </summary>
        public string CreateView(string viewName, string selectList, string joinList)
        {
            return string.Format("CREATE VIEW {0}\r\nAS\r\n" + 
                                 "SELECT {1}\r\n" + 
                                 "FROM {2}\r\n",
                                  viewName, selectList, joinList);
        }


        public string CreateSelectFieldProc(string procName, string fieldName, string tableName)
        {
            return string.Format("CREATE PROCEDURE {0}\r\n" +
                                 "   @_id bigint\r\nAS\r\n" +
                                 "SELECT [{1}] \r\n" +
                                 "FROM [{2}]\r\n" +
                                 "WHERE [{2}].[id] = @_id"
                                 , procName, fieldName, tableName);
        }

        /// <summary>
        /// Creation was meaningless before this value, as SQL Server will not accept
        /// dates smaller than this value. To allow Unix compatibility, we declare 1753
        /// January 1 to be the smallest possible DateTime value, "smaller" than 1970
        /// January 1.
        /// </summary>
        public DateTime minDateTime { get { return new DateTime(1753, 1, 1); } }

        /// <returns>
        /// The given object, possibly converted for insertion. The Microsoft SQL Server
        /// class converts the dates less than Jan 1, 1753, to that date.
        /// </returns>
        public object CheckParameter(object obj)
        {
            if (obj is DateTime) return (DateTime)obj < minDateTime ? minDateTime : (DateTime)obj;
            else return obj;
        }

        public string WildCardCharacter(WildCard wc)
        {
            switch (wc)
            {
                case WildCard.OneChar: return "_";
                case WildCard.ManyChars: return "%";
                default: return "";
            }
        }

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
                    throw new ArgumentOutOfRangeException("isolationLevel", isolationLevel, "You must set a real isolation level");
            }
        }

        /// <summary>
        /// Maps the error codes thrown by SQL Server to DatabaseResultTypes, partly by
        /// examination of the message.
        /// </summary>
        public DatabaseResultType ResultTypeFor(Exception ex)
        {
            if (ex is SqlException)
            {
                SqlException sex = (SqlException)ex;
                if (sex.Number == 1205) // deadlock victim
                {
                    return DatabaseResultType.DeadlockVictim;
                }
                if (sex.Number == -2 && sex.Message.StartsWith("Timeout"))
                {
                    // This comparison is not dependable across localized versions.
                    return DatabaseResultType.Timeout;
                }

            }
            return DatabaseResultType.Other;
        }
    }
}
