/*
 * Generates the MySQL-specific SQL text the data layer runs: connection strings, database and
 * table setup, column types chosen from a base data type and its lengths, stored procedures for
 * updates, selects and links, and literal and clause fragments for queries. Most methods only
 * format a string and return it, and the caller executes it; some commands keep a leading ? marker
 * in the text for the caller to act on. A query is built piece by piece: SelectItem, JoinItem,
 * WhereItem and OrderItem each take the list built so far and return it extended, and
 * SelectStatement or CreateSelectProc wraps the finished lists. FieldDefNoDelims and CheckField
 * apply the same length rules, so a column created from a class definition matches the check made
 * later against the schema read back. The only instance state is the command table and the newline
 * string.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

using MySql.Data.MySqlClient;

using Ixdevex.Language;

namespace Ixdevex {
    /// <summary>
    /// Implements IDbCommander for MySQL. It holds no connection, so one instance can format
    /// commands for any number of databases.
    /// </summary>
    internal class MySqlCommander: IDbCommander {
        /// <summary>
        /// LongReferencePrecision is the precision CheckField expects for a CurrencyAmount column,
        /// which matches the DECIMAL(19,4) that FieldDefNoDelims emits. maxMediumBlob is
        /// 16,777,216.
        /// </summary>
        private const int LongReferencePrecision= 19,
            TargetClassLength= 80,
            fontLength= 100,    // length of the name value of a font record
            lengthLimit= 80,    // see description in UseVarchar
            maxVlength= 60000,  // length above which a varchar gets to be a longtext or a varbinary a longblob
            maxMediumBlob = 0x1000000;  // length up to which a longtext can be converted to mediumtext or longblob to mediumblob
        /// <summary>
        /// With lengthLimit, this decides between CHAR and VARCHAR in UseVarchar.
        /// </summary>
        private const float ratioLimit= 0.75f;     // see description in UseVarchar
        private const string numericTypes= "SByte,Byte,Int16,UInt16,Int32,UInt32,Int64,UInt64,Single,Double,Decimal";
        /// <summary>
        /// UseLong divides a text length by this factor, so a text length counts as 2.5 times as
        /// many bytes.
        /// </summary>
        private const float textCharsPerByte = 0.4f;

        /// <summary>
        /// Ordered setup script that CreateDatabaseCommands hands out one entry at a time. In each
        /// entry, {0} becomes the lowercased database name, {1} becomes 100000000000000 and {2}
        /// becomes 10000000000. Worked examples: linkdb turns child 300000000000005 into childdb 3.
        /// deleteclasslinks computes (300020000000005 % 10^14) / 10^10, truncated, which gives 2.
        /// </summary>
        private string[] createDatabaseCommands_= new string[] { "?DROP DATABASE `{0}`;",
                "CREATE DATABASE `{0}`;",
                "<setdb>",      // creation of database tables and procedures done by CreateConfiguration()
                "CREATE TABLE `link` (`parent` BIGINT, `child` BIGINT, `slot` INT,\r\n" +
                    "UNIQUE INDEX `No_dups` (`parent`, `slot`, `child`),\r\n" +
                    "INDEX `Index_parent` (`parent`),\r\nINDEX `Index_child` (`child`) );",
                // Given parent and slot, find the child databases.
                "CREATE PROCEDURE `linkdb`(`_param1` BIGINT, `_param2` INT)\r\nBEGIN\r\nSELECT DISTINCT TRUNCATE(`link`.`child` / {1}, 0) AS `childdb`\r\n" +
                    "FROM `link`\r\nWHERE `link`.`parent` = `_param1` AND `link`.`slot` = `_param2`;\r\nEND",
                "CREATE PROCEDURE `addlink`(`_param1` BIGINT, `_param2` BIGINT, `_param3` INT)" +
                    "\r\nBEGIN\r\nINSERT INTO `link` (`parent`, `child`, `slot`) VALUES " +
                    "(`_param1`, `_param2`, `_param3`);\r\nEND",
                "CREATE PROCEDURE `deletelink`(`_param1` BIGINT, `_param2` BIGINT, `_param3` INT)" +
                    "\r\nBEGIN\r\nDELETE FROM `link` \r\n" +
                    "WHERE `parent` = `_param1` AND `child` = `_param2` AND `slot` = `_param3`;" +
                    "\r\nEND" ,
                "CREATE PROCEDURE `linkstochild`(`_param1` BIGINT)\r\nBEGIN\r\n" +
                    "SELECT `link`.`parent`, `link`.`slot`\r\n" +
                    "FROM `link`\r\nWHERE `link`.`child` = `_param1`;\r\nEND",
                "CREATE PROCEDURE `linkexists`(`_param1` BIGINT, `_param2` BIGINT, `_param3` INT)" +
                    "\r\nBEGIN\r\nSELECT COUNT(*) FROM `link`\r\n" +
                    "WHERE `parent` = `_param1` AND `child` = `_param2` AND `slot` = `_param3`;" +
                    "\r\nEND",
                "CREATE PROCEDURE `deleteclasslinks`(`_param1` BIGINT)" +
                    "\r\nBEGIN \r\nDELETE FROM `link`\r\n" +
                    "WHERE TRUNCATE((`link`.`parent` % {1}) / {2}, 0) = `_param1`\r\n" +
                    "OR TRUNCATE((`link`.`child` % {1}) / {2}, 0) = `_param1`;" +
                    "\r\nEND"
            };
        /// <summary>
        /// SelectStatement uses this to place the WHERE, GROUP BY and ORDER BY keywords on lines of
        /// their own.
        /// </summary>
        private string newline= System.Environment.NewLine;

        internal MySqlCommander() {
        }

        /// <summary>
        /// The argument is ignored, and the result is a fixed suffix of connection options.
        /// </summary>
        public string ExtraConnectionString(DbWorker dbWorker) {
            return ";Allow User Variables = true;";
        }

        /// <summary>
        /// Builds the MySQL connection string from the parameter set, stores it in
        /// cps.ConnectString as a side effect, and also returns it.
        /// </summary>
        public string CreateConnectionString(ConnectParameterSet cps) {
            MySqlConnectionStringBuilder conStrBuilder= new MySqlConnectionStringBuilder();
            // "host:port" names a server that listens on another port than MySQL's own
            string[] serverAndPort= cps.DatabaseServer.Split(':');
            // Example: "db.local:3307" sets Server to db.local and Port to 3307. Without a colon,
            // the driver's default port is used. A port that is not numeric makes uint.Parse
            // throw.
            conStrBuilder.Server= serverAndPort[0];
            if (serverAndPort.Length > 1)
                conStrBuilder.Port= uint.Parse(serverAndPort[1]);
            // While the root database is being created, the connection string names no database,
            // so the connection is made at server level.
            if (!cps.CreateRootDatabase)
                conStrBuilder.Database= cps.RootDatabase;
            conStrBuilder.UserID= cps.UserName;
            conStrBuilder.Password= cps.Password;
            cps.ConnectString= conStrBuilder.ConnectionString;
            return conStrBuilder.ConnectionString;
        }

        /// <summary>
        /// Appends the user-variable and procedure-cache options to the database's stored connect
        /// string and opens the connection. The caller receives the open connection and must close
        /// it.
        /// </summary>
        public DbConnection OpenConnection(DbWorker dbWorker) {
            string conString= dbWorker.Database.ConnectString;
            if (dbWorker != null)
                conString+= ";Allow User Variables = true;Procedure Cache Size = 0;";
            var conn = new MySqlConnection(conString);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// The caller asks for commands by index, starting at 0, until null comes back at the end
        /// of the table. Entry 2 is the "&lt;setdb&gt;" marker, which is returned as is.
        /// </summary>
        public string CreateDatabaseCommands(int commandNumber, Database database) {
            if (commandNumber >= createDatabaseCommands_.Length)
                return null;
            // Lowercases the Database object's own Name as a side effect, so the name used in
            // later commands matches the name created here.
            database.Name= database.Name.ToLower();
            // Entries without placeholders pass through unchanged. The two numbers feed the id
            // arithmetic in linkdb and deleteclasslinks.
            return string.Format(createDatabaseCommands_[commandNumber], database.Name, 100000000000000L, 10000000000L);
        }

        /// <summary>
        /// Returns one CALL to addlink or deletelink. Its argument order is parent, child, slot,
        /// the same order those procedures declare.
        /// </summary>
        public string CallLink(bool createLink, Reference parentRef, Reference childRef, int slot) {
            return string.Format("CALL `{0}`({1}, {2}, {3});\n", createLink ? "addlink" : "deletelink",
                parentRef.ToDatabaseParameter(), childRef.ToDatabaseParameter(), slot);
        }

        // ---------------------- Methods to create instructions ---------------------
        public string DeleteDatabase(string databaseName) {
            // No ? prefix here, unlike the first setup command.
            return string.Format("DROP DATABASE `{0}`;", databaseName);
        }

        public string UseDatabase(string databaseName) {
            return string.Format("USE `{0}`;", databaseName);
        }

        /// <summary>
        /// Reads back the row with id 0 that CreateTable leaves in every table. Its columns hold
        /// only defaults, so it gives a row whose fields are all empty.
        /// </summary>
        public string AllFieldsEmpty(string tableName) {
            return string.Format("SELECT * FROM `{0}` WHERE `id` = 0;", tableName);
        }

        /// <summary>
        /// The name is used as a LIKE pattern. A non-empty result means the table exists.
        /// </summary>
        public string TableExists(string tableName) {
            return string.Format("SHOW TABLES LIKE '{0}';", tableName);
        }

       /// <summary>
       /// Returns a multi-statement script. After it runs, the table holds a row with id 0 and a
       /// row whose id is firstRef. Because firstRef is inserted explicitly, the AUTO_INCREMENT
       /// counter moves past it, so later CreateRecord inserts get ids above firstRef.
       /// </summary>
       public string CreateTable(string tableName, Reference firstRef, bool includeVersions) {
            string columns= includeVersions ? "`id` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, `parent` BIGINT NOT NULL DEFAULT 0, `versionNumber` INT NOT NULL DEFAULT 0" :
                "`id` BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY, `parent` BIGINT NOT NULL DEFAULT 0";
            // Create table and first record, because LAST_INSERT_ID is broken. Need to force to a higher value.
            // Database connection isn't automatically set, so include database name in query.
            return string.Format("CREATE TABLE `{0}` ({1}) ENGINE = InnoDB;\r\n" +
                "INSERT INTO `{0}` (`id`, `parent`) VALUES (1, 0);\r\nUPDATE `{0}` SET `id` = 0 WHERE `id` = 1;\r\n" +
                "INSERT INTO `{0}` (`id`, `parent`) VALUES ({2}, 0);\r\n",
                tableName, columns, firstRef.ToDatabaseParameter());
        }

        /// <summary>
        /// Ends with "\n" so several drops can be concatenated into one batch.
        /// </summary>
        public string DropTable(string tableName) {
            return string.Format("DROP TABLE `{0}`;\n", tableName);
        }

        /// <summary>
        /// The ? prefix is left in the returned text for the caller.
        /// </summary>
        public string CreateIndex(string indexName, string tableName, string fieldName) {
            return string.Format("?CREATE INDEX `{0}` ON `{1}` (`{2}`);", indexName, tableName, fieldName);
        }

        /// <summary>
        /// Gives the backquoted column type followed by its NULL or DEFAULT clause. For example,
        /// Integer "qty" gives "`qty` INT NOT NULL DEFAULT 0".
        /// </summary>
        public string FieldDefinition(BaseDataType bdt, string tableName, string fieldName, int length, int typicalLength, int scale) {
            string name= "`" + fieldName + "`",
                fieldDef= (FieldDefNoDelims(bdt, name, length, typicalLength, scale)),
                fieldDefClause= fieldDef + FieldConstraints(bdt, fieldDef);
            return fieldDefClause;
        }
        /* MySQL is not awfully space efficient, so we need to be fairly conservative in choosing
         * between var and fixed char space. We can choose varchar but want a fixed char allocation because
         * there will be a lot of updates, but we don't want to ration the length to preserve space.
         * If the item length is >= a "long" value, force the use of varchar. Otherwise decide based on
         * the ratio between the typical length and the length. If the typical length is zero, just do varchar.
         * If the ratio is below a fudge factor, use varchar.
         */
       private bool UseVarchar(int length, int typicalLength) {
            // Handle the rare case where a field was created prior to adding the typical length concept.
            if (typicalLength == 0)
                return true;
            
            // When something is longer than this size, there is no advantage for CHAR. 
            if (length >= lengthLimit) {
                // Example: length 80 or more always gives VARCHAR. Below that, length 40 with
                // typical length 20 gives a ratio of 0.5, which is under 0.75, so VARCHAR. Typical
                // length 35 gives 0.875, so CHAR(40).
                return true;
            }
            // When the typical length is close to the maximum length, no space is saved by using VARCHAR.
            
            return (float) typicalLength / (float) length < ratioLimit;
        }

       /// <summary>
       /// Returns the size prefix for a TEXT or BLOB type name, using the same test as UseLong.
       /// </summary>
       private string LobType(long length, bool forText) {
           return UseLong(length, forText) ? "LONG" : "MEDIUM";
       }

       /// <summary>
       /// Returns true when the length, scaled to bytes for text, reaches 16,777,216.
       /// </summary>
       private bool UseLong(long length, bool forText) {
           // Example: 7,000,000 text characters become 17,500,000 and pick LONG. The same
           // 7,000,000 as binary stays MEDIUM.
           if (forText)
               length = (long)(length / textCharsPerByte);
           return length >= maxMediumBlob;
       } 

       // Do not include the field delimiters, since this is used to construct a query with multiple fields.
       private string FieldDefNoDelims(BaseDataType bdt, string name, int length, int typicalLength, int scale) {
            // The name is inserted as given, so the caller supplies backquotes or a parameter
            // name. An unhandled type throws instead of producing a partial definition.
            switch (bdt) {
                case BaseDataType.Boolean:
                    return string.Format("{0} BOOL", name);
                case BaseDataType.Byte:
                    return string.Format("{0} TINYINT UNSIGNED", name);
                case BaseDataType.ShortInteger:
                    return string.Format("{0} SMALLINT", name);
                case BaseDataType.Integer:
                case BaseDataType.Enumerated:
                case BaseDataType.Combinable:
                case BaseDataType.BaseDataType_:
                    return string.Format("{0} INT", name);
                case BaseDataType.LongInteger:
                case BaseDataType.Reference:
                case BaseDataType.Colour:
                    return string.Format("{0} BIGINT", name);
                case BaseDataType.Float:
                    return string.Format("{0} FLOAT", name);
                case BaseDataType.DoubleFloat:
                    return string.Format("{0} DOUBLE", name);
                case BaseDataType.Decimal:
                    // length and scale become precision and scale. For example, 10 and 2 give
                    // DECIMAL(10,2).
                    return string.Format("{0} DECIMAL({1},{2})", name, length, scale);
                case BaseDataType.CurrencyAmount:
                    return string.Format("{0} DECIMAL(19,4)", name);
                case BaseDataType.Datetime:
                    return string.Format("{0} DATETIME", name);
                case BaseDataType.Text:
                    // Text over 60,000 characters becomes MEDIUMTEXT or LONGTEXT only when
                    // UseVarchar chooses variable length. Otherwise the column stays CHAR(length).
                    if (UseVarchar(length, typicalLength)) {
                        // Example: length 100,000 gives 250,000 after scaling, which is under
                        // 16,777,216, so MEDIUMTEXT.
                        if (length > maxVlength)
                            return string.Format("{0} {1}TEXT", name, UseLong(length, true) ? "LONG" : "MEDIUM");
                        return string.Format("{0} VARCHAR({1})", name, length);
                    }
                    // Reached only when UseVarchar found the typical length close to the full
                    // length.
                    return string.Format("{0} CHAR({1})", name, length);
                case BaseDataType.CoercedText:
                    return string.Format("{0} VARCHAR({1})", name, length);    // reference doesn't seem to be case sensitive
                case BaseDataType.LongText:
                    return string.Format("{0} LONGTEXT", name);
                case BaseDataType.Binary:
                    // Binary skips the ratio test. Up to 60,000 it becomes VARBINARY(length), and
                    // above that MEDIUMBLOB or LONGBLOB without scaling the length.
                    if (length > maxVlength)
                        return string.Format("{0} {1}BLOB", name, UseLong(length, false) ? "LONG" : "MEDIUM");
                    return string.Format("{0} VARBINARY({1})", name, length);
                case BaseDataType.Image:
                case BaseDataType.LongBinary:
                    return string.Format("{0} LONGBLOB", name);
                case BaseDataType.Font:
                    // A font value always gets a fixed 100-character VARCHAR, whatever length is
                    // passed.
                    return string.Format("{0} VARCHAR({1})", name, fontLength);
                default:
                    throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
            }
        }

        /// <summary>
        /// Takes the finished type text so that TEXT and BLOB types, which get no DEFAULT here, can
        /// be told apart by their suffix.
        /// </summary>
        private string FieldConstraints(BaseDataType bdt, string fieldDef) {
            switch (bdt) {
                case BaseDataType.Boolean:
                case BaseDataType.Byte:
                case BaseDataType.ShortInteger:
                case BaseDataType.Integer:
                case BaseDataType.Enumerated:
                case BaseDataType.Combinable:
                case BaseDataType.BaseDataType_:
                case BaseDataType.LongInteger:
                case BaseDataType.Reference:
                case BaseDataType.Colour:
                    return " NOT NULL DEFAULT 0";
                case BaseDataType.Float:
                case BaseDataType.DoubleFloat:
                case BaseDataType.Decimal:
                case BaseDataType.CurrencyAmount:
                    return " NOT NULL DEFAULT 0.0";
                case BaseDataType.Datetime:
                    // The default is '1000-01-01 00:00:00', the same minimum CheckParameter clamps
                    // dates to.
                    return " NOT NULL DEFAULT " + LiteralValue(minDateTime);
                case BaseDataType.Text:
                case BaseDataType.CoercedText:
                case BaseDataType.LongText:
                case BaseDataType.Font:
                    // MEDIUMTEXT and LONGTEXT end in TEXT and become nullable. VARCHAR and CHAR
                    // get an empty-string default.
                    if (fieldDef.EndsWith("TEXT"))
                        return " NULL";
                    return " NOT NULL DEFAULT ''";
                    case BaseDataType.Binary:
                case BaseDataType.Image:
                case BaseDataType.LongBinary:
                    // MEDIUMBLOB and LONGBLOB become nullable. VARBINARY gets an empty default.
                    if (fieldDef.EndsWith("BLOB"))
                        return " NULL";
                    return " NOT NULL DEFAULT ''";
                default:
                    throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
            }
        }

        /// <summary>
        /// Compares one row of a reader's schema table with what FieldDefNoDelims would create for
        /// the class. It returns false when the existing column needs changing. Provider type codes
        /// and sizes are compared as the driver reports them.
        /// </summary>
        public bool CheckField(DataClass memClass, DataRow row) {
            string columnName= (string)row["ColumnName"];
            int columnSize= (int)row["ColumnSize"];
            int precision= (int)row["NumericPrecision"];
            int scale= (int)row["NumericScale"];
            int adoType = (int)row["ProviderType"];
            Type dbType= (Type)row["DataType"];
            bool isLong = (bool)row["IsLong"];
            // With no class, the column is checked as a Reference column and length is -1.
            BaseDataType bdt= memClass == null ? BaseDataType.Reference : memClass.BaseDataType;
            int length= memClass == null ? -1 : memClass.Length;
            switch (bdt) {
                case BaseDataType.Boolean:
                    return adoType == 1;
                case BaseDataType.Byte:
                    return adoType == 1;
                case BaseDataType.ShortInteger:
                    return adoType == 2;
                case BaseDataType.Integer:
                case BaseDataType.Enumerated:
                case BaseDataType.Combinable:
                case BaseDataType.BaseDataType_:
                    return adoType == 3;
                case BaseDataType.LongInteger:
                case BaseDataType.Reference:
                case BaseDataType.Colour:
                    return adoType == 8;
                case BaseDataType.Float:
                    return adoType == 4;
                case BaseDataType.DoubleFloat:
                    return adoType == 5;
                case BaseDataType.Decimal:
                    // For DECIMAL, the reported column size is compared with the class Length,
                    // which FieldDefNoDelims used as precision.
                    return adoType == 246 && columnSize == length && scale == memClass.Scale;
                case BaseDataType.CurrencyAmount:
                    // Mirrors DECIMAL(19,4) from FieldDefNoDelims.
                    return adoType == 246 && columnSize == LongReferencePrecision && scale == 4;
                case BaseDataType.Datetime:
                    return adoType == 12;
                case BaseDataType.Text:
                    // Follows the same decision path as the Text case in FieldDefNoDelims, so a
                    // mismatch means the column was created under different lengths.
                    if (UseVarchar(memClass.Length, memClass.TypicalLength)) {
                        // LONGTEXT reports size -1. MEDIUMTEXT reports 16,777,215, one less than
                        // maxMediumBlob.
                        if (length > maxVlength)
                            return UseLong(length, true)
                                    ? (adoType == 752 && columnSize == -1)
                                    : (adoType == 752 && columnSize == maxMediumBlob - 1);
                        // VARCHAR must keep exactly the class length.
                        return adoType == 253 && columnSize == length;
                    }
                    // CHAR must keep exactly the class length.
                    return adoType == 254 && columnSize == length;
                case BaseDataType.CoercedText:
                    return adoType == 253 && columnSize == length;    // reference doesn't seem to be case sensitive
                case BaseDataType.LongText:
                    return adoType == 752 && columnSize == -1;
                case BaseDataType.Binary:
                    // Same MEDIUM and LONG split as the Binary case in FieldDefNoDelims, with
                    // unscaled length.
                    if (length > maxVlength)
                        return UseLong(length, false)
                                    ? (adoType == 252 && columnSize == -1)
                                    : (adoType == 252 && columnSize == maxMediumBlob - 1);
                    // Up to 60,000 the column is expected to be VARBINARY of exactly the class
                    // length.
                    return adoType == 601 && columnSize == length;
                         case BaseDataType.Image:
                case BaseDataType.LongBinary:
                    return adoType == 252 && columnSize == -1;
                case BaseDataType.Font:
                    return adoType == 253 && columnSize == fontLength;
                default:
                    throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
            }
        }

        // Create a new field within a table. Sets are guaranteed to produce at least one field.
        public string AddFields(string tableName, string fieldDefs) {
            // fieldDefs is a comma-separated list of FieldDefinition results, so several columns
            // are added in one statement.
            return string.Format("ALTER TABLE `{0}` ADD ({1});", tableName, fieldDefs);
        }

        /// <summary>
        /// Returns two commands in order: drop the index named table_field_index, then drop the
        /// column. Both keep the ? prefix.
        /// </summary>
        public string[] DropField(string tableName, string fieldName) {
                // By default drop index has the name of the table.
            return new string[] { string.Format("?ALTER TABLE `{0}` DROP INDEX `{0}_{1}_index`;", tableName, fieldName),
                string.Format("?ALTER TABLE `{0}` DROP COLUMN `{1}`;", tableName, fieldName) };
        }

        /// <summary>
        /// fieldDef is a full FieldDefinition result, so the column name comes from it.
        /// </summary>
        public string ModifyField(string tableName, string fieldDef) {
            return string.Format("ALTER TABLE `{0}` MODIFY COLUMN {1};", tableName, fieldDef);
        }

        /// <summary>
        /// Inserts only the parent and reads back the generated id in the same batch. The new id is
        /// above the firstRef row written by CreateTable.
        /// </summary>
        public string CreateRecord(string tableName, Reference parent) {
            return string.Format("INSERT INTO `{0}` (parent) VALUES ({1});\r\n" +
                    "SELECT LAST_INSERT_ID() AS `id`;", tableName, parent.ToDatabaseParameter());
        }

        /// <summary>
        /// Inserts a record under an id chosen by the caller instead of the auto-increment value.
        /// </summary>
        public string CreateRecord(string tableName, Reference reference, Reference parent) {
            return string.Format("INSERT INTO `{0}` (`id`, `parent`) VALUES ({1}, {2});",
                tableName, reference.ToDatabaseParameter(), parent.ToDatabaseParameter());
        }

        public string DeleteRecord(string tableName, Reference reference) {
            return string.Format("DELETE FROM `{0}` WHERE `id` = {1};", tableName, reference.ToDatabaseParameter());
        }

        /// <summary>
        /// Only meaningful for tables created with includeVersions, because only those have
        /// versionNumber.
        /// </summary>
        public string GetCurrentVersion(string tableName, Reference reference) {
            return string.Format("SELECT `versionNumber` FROM `{0}` WHERE `id` = {1};", tableName, reference.ToDatabaseParameter());
        }

        public string GetParentId(string tableName, Reference reference) {
            return string.Format("SELECT `parent` FROM `{0}` WHERE `id` = {1};", tableName, reference.ToDatabaseParameter());
        }

        /// <summary>
        /// type "P" drops a procedure, and any other value drops a view.
        /// </summary>
        public string DropProcOrView(string procName, string type) {
            return string.Format("?DROP {0} `{1}`;", type == "P" ? "PROCEDURE" : "VIEW", procName);
        }

        /// <summary>
        /// Keeps the ? prefix, like the other drop commands.
        /// </summary>
        public string DropIndex(string indexName, string tableName) {
            return string.Format("?DROP INDEX `{0}` ON `{1}`;", indexName, tableName);
        }

        // ================= create procedure commands ================
        // argList is empty or leads off with a field def with a leading , and single spaces in between.
        // sets can be empty, or leads off with an assigment statement with a , and single spaces in between.

        public string CreateUpdateProc(string procName, string args, string tableName, string sets, bool includeVersions) {
            // With versions, the WHERE clause also requires versionNumber = _oldVersion. An update
            // whose old version no longer matches changes no row, and _newVersion is written only
            // when it matches. args comes from UpdateParameter and sets from UpdateField.
            string vSpecific = includeVersions ? "CREATE PROCEDURE `{0}`(`_id` BIGINT, `_parent` BIGINT, `_oldVersion` INT, `_newVersion` INT{1})\r\n" +
                    "BEGIN\r\n\tUPDA" +
                    "TE `{2}`\r\n\tSET `parent` = `_parent`,\r\n\t`versionNumber` = `_newVersion`{3}\r\n\tWHERE `id` = `_id`" +
                    "\r\n\tAND `versionNumber` = `_oldVersion`;\r\nEND"
                : "CREATE PROCEDURE `{0}`(`_id` BIGINT, `_parent` BIGINT{1})\r\n" +
                "BEGIN\r\n\tUPDA" +
                "TE `{2}`\r\n\tSET `parent` = `_parent`{3}\r\n\tWHERE `id` = `_id`;\r\nEND";
                // {1} and {3} are appended straight after fixed text, which is why each args and
                // sets piece brings its own leading comma.
                return string.Format(vSpecific, procName, args, tableName, sets);
        }

        /// <summary>
        /// Example: "qty" gives ",\r\n\t`qty` = `_qty`", which assigns the procedure parameter
        /// named by ParameterName("qty", false).
        /// </summary>
        public string UpdateField(string memberName) {
            return string.Format(",\r\n\t`{0}` = `_{0}`", memberName);
        }

        /// <summary>
        /// Passes the real typical length through, so the parameter gets the same SQL type as the
        /// column it updates.
        /// </summary>
        public string UpdateParameter(BaseDataType bdt, string name, int length, int typicalLength, int scale) {
            return ", " + FieldDefNoDelims(bdt, ParameterName(name, false), length, typicalLength, scale);
        }

        public string ParameterName(string paramName, bool forClient) {
            return (forClient ? "@" : "") + "_" + paramName;
        }

        public string ParameterName(int paramNum, bool forClient) {
            return (forClient ? "@" : "") + "_param" + paramNum;
        }

        /// <summary>
        /// Each derived class is put in front, so the last one listed is tried first. Example:
        /// target T with derived A and B gives COALESCE(`B`.`id`, `A`.`id`, `T`.`id`) AS `id`.
        /// </summary>
        public string DiverseIdField(ObjectClass target, IndexedList<ObjectClass> derivedClasses) {
            string result= FieldAccess(target.TableName, "id");
                foreach (ObjectClass cls in derivedClasses)
                    result= FieldAccess(cls.TableName, "id") + ", " + result;
            return "COALESCE(" + result + ") AS `id`";
        }

        public string FieldAccess(string tableAlias, string fieldName) {
            return string.Format("`{0}`.`{1}`", tableAlias, fieldName);
        }

        /// <summary>
        /// Turns a value into SQL literal text. The type tests run in order, and the first match
        /// wins.
        /// </summary>
        public string LiteralValue(object literal) {
            Type objType = literal.GetType();
            string typeName = objType.Name;
            // Backslashes are doubled and single quotes doubled, so O'Brien becomes 'O''Brien'.
            if (literal is string)
                return "'" + ((string)literal).Replace("\\", "\\\\").Replace("'", "''") + "'";
            // Numbers are recognised by finding the type's short name in the numericTypes list.
            // They are written in invariant culture so a decimal point is always '.'.
            if (numericTypes.IndexOf(typeName) >= 0)
                return Convert.ToString(literal, CultureInfo.InvariantCulture);
            // The escaped - and : stay literal in any culture. Example: 1 January 1000 gives
            // '1000-01-01 00:00:00'.
            if (literal is DateTime)
                return string.Format("'{0:yyyy\\-MM\\-dd HH\\:mm\\:ss}'", literal);
            if (literal is bool)
                return (bool)literal ? "1" : "0";
            if (literal is Reference)
                return ((Reference)literal).ToDatabaseParameter().ToString();
            if (literal is Persistent)
                return ((Persistent)literal).ToReference().ToDatabaseParameter().ToString();
            if (literal is IMultiValue)
                return ((IMultiValue)literal).Ordinal.ToString();
            // Any other object is quoted and escaped through its ToString text.
            return "'" + literal.ToString().Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

        /// <summary>
        /// Formats the right-hand constant of a condition. An unrecognised kind gives an empty
        /// string.
        /// </summary>
        public string LiteralValue(RhsType rhsType, SimpleCondition simpleCondition) {
            switch (rhsType) {
                case RhsType.NullConstant:
                    // Writes RhsLongInteger's text for this case.
                    return simpleCondition.RhsLongInteger.ToString();
                case RhsType.RealConstant:
                    // Uses invariant culture so 2.5 is written as 2.5 and not 2,5.
                    return simpleCondition.RhsDoubleFloat.ToString(CultureInfo.InvariantCulture);
                case RhsType.StringConstant:
                    return "'" + (simpleCondition.RhsText ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''") + "'";
                case RhsType.DateConstant:
                    return LiteralValue(simpleCondition.RhsDatetime);
                default:
                    return string.Empty;
            }
        }

        // Note the MySQL requires delimited approach.
        // Do not include the name directly returned by a function in the `columnName`.
        public string SelectItem(string selectList, string tableName, string fieldName,
                                 string columnName, AggregateFunction aggregate) {
            string newItem;
            // A null table means a constant placeholder column: 0 when fieldName is "integer" or
            // "boolean", and '' for anything else.
            if (tableName == null) {
                // Value arguments come with a target class. A pattern value comes with a type string.
                if (fieldName == "integer" || fieldName == "boolean")
                    newItem = string.Format("0 AS `{0}`", columnName);
                else
                    newItem = string.Format("'' AS `{0}`", columnName);
            } else {
                // Table-qualified column. An aggregate wraps it, for example MAX(`t`.`price`) AS
                // `top`.
                string tableField= FieldAccess(tableName, fieldName);
                // AggText returns "" for unknown functions, so only _undefined_ is left unwrapped
                // here.
                if (aggregate != AggregateFunction._undefined_)
                    newItem = string.Format("{0}({1}) AS `{2}`", AggText(aggregate), tableField, columnName);
                else
                    newItem = string.Format("{0} AS `{1}`", tableField, columnName);
            }
            // The first item gets no comma. Each item starts on its own indented line.
            return (selectList.Length == 0 ? "" : selectList + ",") + Utl.NewlineIndent + newItem;
        }

        /// <summary>
        /// The first call returns just the table, and it becomes the head of the FROM clause. Later
        /// calls append a JOIN or LEFT JOIN with an ON condition.
        /// </summary>
        public string JoinItem(string joinList, string tableName, string tableAlias, string tableField, bool tableLock, string subTableName,
                               string subTableField, bool leftJoin) {
            string aliasClause;
            // With no alias, the table name also serves as the alias in the ON condition.
            if (tableAlias == string.Empty) {
                aliasClause = string.Empty;
                tableAlias = tableName;    // since tableAlias will be used to reference the items in the table
            } else
                aliasClause = " AS `" + tableAlias + "`";
            string joinText = leftJoin ? "LEFT JOIN" : "JOIN";
            // With an empty list, the join fields are ignored because there is nothing to join to
            // yet.
            if (joinList.Length == 0)
                return string.Format("{0}`{1}`{2}", Utl.NewlineIndent, tableName, aliasClause);
            // The left side of ON names the table being joined, and the right side names the table
            // already in the list.
            string leftSqlField= FieldAccess(tableAlias, tableField);
            string rightSqlField= FieldAccess(subTableName, subTableField);
            // Example: "`a`" plus JOIN of b on id = a.bid gives "`a`" + newline + "JOIN `b` ON
            // `b`.`id` = `a`.`bid`".
            return string.Format("{0}{1}{2} `{3}`{4} ON {5} = {6}",
                joinList, Utl.NewlineIndent, joinText, tableName, aliasClause, leftSqlField, rightSqlField);
        }

        /// <summary>
        /// Compares a column with a numbered procedure parameter. The first term is only indented,
        /// and later ones start with AND on a new line.
        /// </summary>
        public string WhereItem(string whereClause, int paramNum, string tableName, string fieldName, Comparator comparator) {
            string lhText= (whereClause.Length == 0 ? Utl.Indent : Utl.NewlineIndent + "AND ") + FieldAccess(tableName, fieldName),
                rhText= ParameterName(paramNum, false);
            return whereClause + WhereTerm(lhText, comparator, rhText);
        }

        /// <summary>
        /// Same layout as the numbered form, but the right side is a literal from LiteralValue, for
        /// example `t`.`qty` &gt; 5.
        /// </summary>
        public string WhereItem(string whereClause, string tableName, string fieldName, Comparator comparator, object value) {
            string lhText = (whereClause.Length == 0 ? Utl.Indent : Utl.NewlineIndent + "AND ") + FieldAccess(
                tableName, fieldName),
                rhText = LiteralValue(value);
            return whereClause + WhereTerm(lhText, comparator, rhText);
        }

        /// <summary>
        /// An unknown comparator gives "", so the two sides are joined with nothing between them.
        /// </summary>
        public string WhereTerm(string lhText, Comparator comparator, string rhText) {
            return lhText + ComparatorText(comparator) + rhText;
        }

        /// <summary>
        /// Example: "" plus "name" gives "`name`", and then adding "qty" gives "`name`,`qty`".
        /// </summary>
        public string OrderItem(string orderList, string columnName) {
            return orderList + (orderList.Length == 0 ? "" : ",") + "`" + columnName + "`";
        }

        /// <summary>
        /// Maps an aggregate to the MySQL function name. Mean becomes AVG, Deviation becomes
        /// STDDEV, and an unknown value gives "".
        /// </summary>
        private string AggText(AggregateFunction aggregate) {
            switch (aggregate) {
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
                    return "STDDEV";
                case AggregateFunction.Variance:
                    return "VARIANCE";
                default:
                    return string.Empty;
            }
        } 

        /// <summary>
        /// Spaces are included so the result can be dropped between the two operands.
        /// </summary>
        private string ComparatorText(Comparator comparator) {
            switch (comparator) {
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
                    // Matches uses LIKE, with the wildcards from WildCardCharacter.
                    return " LIKE ";
                default:
                    return string.Empty;
            }
        } 

        /// <summary>
        /// Adds a numbered parameter definition to a procedure header, with ", " between entries.
        /// </summary>
        public string ProcParameter(string parameterList, BaseDataType bdt, int paramNumber, int length, int scale) {
            string leader= parameterList == string.Empty ? string.Empty : parameterList + ", ";
            // Typical length 1 makes UseVarchar pick VARCHAR for any text length above 1. Length 1
            // has ratio 1 and gives CHAR(1).
            return leader + FieldDefNoDelims(bdt, ParameterName(paramNumber, false), length, 1, scale);
        }

        /// <summary>
        /// Empty clauses add nothing. A non-empty one gets its keyword on its own line, with WHERE
        /// terms starting on the line after.
        /// </summary>
        public string SelectStatement(string selectList, string joinList, string whereClause, string groupByClause, string orderByClause) {
            if (whereClause != string.Empty)
                whereClause= newline + "WHERE" + newline + whereClause;
            if (groupByClause != string.Empty)
                groupByClause= newline + "GROUP BY" + Utl.NewlineIndent + groupByClause;
            if (orderByClause != string.Empty)
                orderByClause= newline + "ORDER BY" + Utl.NewlineIndent + orderByClause;
            // Trailing whitespace from the WHERE terms is trimmed before the other clauses are
            // appended.
            return string.Format("SELECT {0} \r\nFROM {1}{2}{3}{4};", selectList, joinList,
                                 whereClause.TrimEnd((char[]) null), groupByClause, orderByClause).TrimEnd(null);
        }

        /// <summary>
        /// Wraps SelectStatement in a procedure. paramList is usually built with ProcParameter.
        /// </summary>
        public string CreateSelectProc(string procName, string paramList, string selectList,
                                       string joinList, string whereClause, string groupByClause, string orderByClause) {
            string body= SelectStatement(selectList, joinList, whereClause, groupByClause, orderByClause);
            return string.Format("CREATE PROCEDURE `{0}`({1})\r\nBEGIN\r\n{2} \r\nEND",
                procName, paramList, body);
        }

        /// <summary>
        /// A view whose name ends in "Lock" gets FOR UPDATE added to its SELECT.
        /// </summary>
        public string CreateView(string viewName, string selectList, string joinList) {
            return string.Format("CREATE VIEW `{0}`\r\nAS\r\nSELECT {1}\r\nFROM {2}{3};",
                viewName, selectList, joinList, viewName.EndsWith("Lock") ? " FOR UPDATE" : "");
        }

        /// <summary>
        /// Returns a procedure that reads one column of the record with the given id.
        /// </summary>
        public string CreateSelectFieldProc(string procName, string fieldName, string tableName) {
            return string.Format("CREATE PROCEDURE `{0}`(`_id` BIGINT)\r\nBEGIN\r\nSELECT `{1}` " +
                "\r\nFROM `{2}`\r\nWHERE `{2}`.`id` = `_id`;\r\nEND",
                    procName, fieldName, tableName);
        }

        /// <summary>
        /// 1 January 1000, used as the column default for dates and as the lower bound in
        /// CheckParameter.
        /// </summary>
        public DateTime minDateTime {
            get {
                return new DateTime(1000, 1, 1);
            }
        }

        /// <summary>
        /// Raises dates below 1000-01-01 to that value, so DateTime.MinValue is sent as 1000-01-01.
        /// Other values pass through unchanged.
        /// </summary>
        public object CheckParameter(object obj) {
            if (obj is DateTime)
                return (DateTime) obj < minDateTime ? minDateTime : obj;
            else
                return obj;
        }

        /// <summary>
        /// Maps pattern wildcards to LIKE syntax. An unknown value gives "".
        /// </summary>
        public string WildCardCharacter(WildCard wc) {
            switch (wc) {
                case WildCard.OneChar:
                    return "_"; // MySql syntax
                case WildCard.ManyChars:
                    return "%";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Session scope makes the level apply to every later transaction on the connection.
        /// </summary>
        public string SetIsolationLevel(IsolationLevel isolationLevel) {
            switch (isolationLevel) {
                case IsolationLevel.ReadUncommitted:
                    return "SET SESSION TRANSACTION ISOLATION LEVEL READ UNCOMMITTED\n";
                case IsolationLevel.ReadCommitted:
                    return "SET SESSION TRANSACTION ISOLATION LEVEL READ COMMITTED\n";
                case IsolationLevel.RepeatableRead:
                    return "SET SESSION TRANSACTION ISOLATION LEVEL REPEATABLE READ\n";
                case IsolationLevel.Serializable:
                    return "SET SESSION TRANSACTION ISOLATION LEVEL SERIALIZABLE\n";
                // Unspecified, Chaos and Snapshot end up here and throw.
                default:
                    // SET TRANSACTION ISOLATION LEVEL SERIALIZABLE would be for the transaction not the session
                    throw new ArgumentOutOfRangeException("isolationLevel", isolationLevel, "You must set a real isolation level");
            }
        }

        /// <summary>
        /// Sorts a failure into deadlock or timeout by its MySQL error number, so the caller can
        /// react by category. Other numbers and non-MySQL exceptions give Other.
        /// </summary>
        public DatabaseResultType ResultTypeFor(Exception ex) {
            if (ex is MySqlException) {
                MySqlException de= (MySqlException)ex;
                // Only these listed error numbers count as deadlocks.
                if (de.Number == 1213  || de.Number == 1614)
                    return DatabaseResultType.DeadlockVictim;
                if (de.Number == 1159 || de.Number == 1161 || de.Number == 1205)
                    return DatabaseResultType.Timeout;
            }
            return DatabaseResultType.Other;
        }
    }
}
