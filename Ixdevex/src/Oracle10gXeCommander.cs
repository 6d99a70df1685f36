/*
 * Builds SQL text for the persistence layer: setup commands for the link table and its procedures,
 * table, column and index definitions, record and update statements, and SELECT statements or
 * procedures assembled piece by piece. Every method returns text and none opens a connection. The
 * list builders (SelectItem, JoinItem, WhereItem, OrderItem, ProcParameter) take the partial text
 * built so far and return it extended, and SelectStatement, CreateSelectProc or CreateView joins
 * the parts. Identifiers are in square brackets, parameters are named @_ plus a name or number,
 * and CheckField compares existing columns against SqlDbType codes that mirror the types
 * FieldDefNoDelims writes.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Ixdevex
{
  internal class Oracle10gXeCommander : IDbCommander
  {
    internal Oracle10gXeCommander() { }

    const int LongReferencePrecision = 20;
    const int TargetClassLength = 80;
    /// <summary>
    /// LiteralValue searches this comma-separated list for a CLR type name as a substring, so any
    /// name occurring anywhere in it, such as Int32, counts as numeric and is written without
    /// quotes.
    /// </summary>
    const string numericTypes = "SByte,Byte,Int16,UInt16,Int32,UInt32,Int64,UInt64,Single,Double,Decimal";
    /// <summary>
    /// CreateDatabaseCommands hands these out one at a time in this order, so the link table and
    /// its unique constraint exist before the indexes and procedures that use it. linkdc returns,
    /// for one parent and slot, the distinct values of child divided by 10000000000 and truncated;
    /// a child of 30000000042 gives 3.
    /// </summary>
    string[] createDatabaseCommands_ = { 
      "CREATE TABLE link (parent NUMBER (20), child NUMBER (20), slot NUMBER (10));",
      "ALTER TABLE link ADD CONSTRAINT No_dups UNIQUE (parent, slot, child);",
      "CREATE INDEX Index_parent ON link (parent);",
      "CREATE INDEX Index_child ON link (child);",
      "CREATE PROCEDURE linkdc\r\n"  +
           "( param1 NUMBER (20),\r\n" +
           "  param2 NUMBER (10) )\r\n"   +
           "AS\r\n"  +
           "SELECT DISTINCT TRUNC(link.child / 10000000000, 0) AS childdc\r\n" +
           "FROM link\r\n" +
           "WHERE link.parent = param1 AND link.slot = param2;\r\n",
      "CREATE PROCEDURE addlink\r\n" +
           "( param1 NUMBER (20),\r\n" +
           "  param2 NUMBER (20),\r\n" +
           "  param3 NUMBER (10) )\r\n" +
           "AS\r\n" +
           "INSERT INTO link (parent, child, slot) VALUES (param1, param2, param3);\r\n",
      "CREATE PROCEDURE deletelink\r\n" +
           "( param1 NUMBER (20),\r\n" +
           "  param2 NUMBER (20),\r\n" +
           "  param3 NUMBER (10) )\r\n" +
           "AS\r\n" +
           "DELETE FROM link\r\n" +
           "WHERE parent = param1 AND child = param2 AND slot = param3;\r\n",
      "CREATE PROCEDURE linkstochild\r\n( param1 NUMBER (20) ) \r\n" +
           "AS\r\n" +
           "SELECT link.parent, link.slot\r\n" +
           "FROM link\r\n" +
           "WHERE link.child = param1;\r\n",
      "CREATE PROCEDURE linkexists\r\n" +
           "( param1 NUMBER (20),\r\n" +
           "  param2 NUMBER (20),\r\n" +
           "  param3 NUMBER (10) )\r\n" +
           "AS\r\n" +
           "SELECT COUNT(*) FROM link\r\n" +
           "WHERE parent = param1 AND child = param2 AND slot = param3;\r\n"
      
    };
    /// <summary>
    /// SelectStatement uses this for the WHERE, GROUP BY and ORDER BY headers, while most other
    /// text here uses a fixed CR LF.
    /// </summary>
    string newline = System.Environment.NewLine;

    public string CreateConnectionString(ConnectParameterSet cps) { return null; }
    public DbConnection OpenConnection(DbWorker dbWorker) { return null; }

    public string CreateDatabaseCommands(int commandNumber, Database database) {
      // Returns null once commandNumber reaches the list length, so a caller can request 0, 1, 2
      // and so on until it gets null; a negative number throws from the array index.
      if (commandNumber >= createDatabaseCommands_.Length) return(null);
      else return (string.Format(createDatabaseCommands_[commandNumber], database.Name));
    }


    public string CallLink(bool createLink, Reference parentRef, Reference childRef, int slot) {
      // Calls the addlink or deletelink procedure from the setup commands; both take parent, child
      // and slot in that order, and ToDatabaseParameter supplies each reference's numeric value.
      return string.Format("EXEC [{0}] {1}, {2}, {3}\n", (createLink ? "addlink" : "deletelink"),
        parentRef.ToDatabaseParameter(), childRef.ToDatabaseParameter(), slot );
    }
      
    public string DeleteDatabase(string databaseName) { return ""; }

    public string UseDatabase(string databaseName) { return ""; }

    public string AllFieldsEmpty(string tableName) {
      // Id 0 is the placeholder row CreateTable puts in every table, so this returns that row with
      // each column at its default.
      return string.Format("SELECT * FROM {0} WHERE id = 0;", tableName);
    }


    public string TableExists(string tableName) {
      // The name is compared as an exact literal, so the match depends on the case of tableName as
      // passed in.
      return string.Format("SELECT table_name FROM user_tables WHERE table_name = '{0}';", tableName);
    }

    public string CreateTable(string tableName, Reference firstRef, bool includeVersions) {
      // The versionNumber column exists only when versions are kept; CreateUpdateProc and
      // GetCurrentVersion rely on it, so they must be used with the same includeVersions choice as
      // the table.
      string firstCols = includeVersions
        ? "[id] bigint PRIMARY KEY IDENTITY, [parent] bigint NOT NULL DEFAULT 0, [versionNumber] int NOT NULL DEFAULT 0"
        : "[id] bigint PRIMARY KEY IDENTITY, [parent] bigint NOT NULL DEFAULT 0";
      // With identity insert switched on, the script keeps a row with id 0 and then inserts and
      // deletes a row at firstRef's value, which moves the identity counter to that value so later
      // generated ids follow it.
      return string.Format("CREATE TABLE [{0}] ({1})\r\n" +
        "SET IDENTITY_INSERT [{0}] ON\r\nINSERT INTO [{0}] ([id], [parent]) VALUES (0, 0)\r\n" +
        "INSERT INTO [{0}] ([id], [parent]) VALUES ({2}, 0)\r\nSET IDENTITY_INSERT [{0}] OFF\r\n" +
        "DELETE FROM [{0}] WHERE [id] = {2}\r\n", tableName, firstCols, firstRef.ToDatabaseParameter());
    }

    public string DropTable(string tableName) { return string.Format("DROP TABLE [{0}]\n", tableName); }

    public string CreateIndex(string indexName, string tableName, string fieldName) {
      // The sysindexes lookup makes this a no-op when an index of that name already exists, so
      // running it twice does not fail.
      return string.Format("IF NOT EXISTS (SELECT name FROM sysindexes WHERE name = '{0}')\r\n" +
        "CREATE INDEX [{0}] ON [{1}] ([{2}])\r\n", indexName, tableName, fieldName);
    }


    public string FieldDefinition(BaseDataType bdt, string tableName, string fieldName,
      int length, int typicalLength, int scale) {
      // Wraps the name in brackets and appends the NOT NULL default from FieldConstraints;
      // ProcParameter and UpdateParameter call FieldDefNoDelims directly, so parameters get a type
      // but no constraint.
      string defn = FieldDefNoDelims(bdt, ("[" + fieldName + "]"), length, typicalLength, scale);
      defn += FieldConstraints(bdt, tableName, fieldName);
      return(defn);
    }

    string FieldDefNoDelims(BaseDataType bdt, string name, int length, int typicalLength, int scale) {
      // Each BaseDataType maps to one column type; length is the size for char, varchar and
      // varbinary and the precision for dec, and scale is used only for Decimal, so Decimal with
      // length 10 and scale 2 gives "[Price] dec(10,2)". An unlisted type throws
      // ArgumentOutOfRangeException, as it does in FieldConstraints and CheckField.
      switch(bdt) {
        // numerical
        case BaseDataType.Boolean: return(string.Format("{0} bit", name));
        case BaseDataType.Byte: return(string.Format("{0} tinyint", name));
        case BaseDataType.ShortInteger: return(string.Format("{0} smallint", name));
        case BaseDataType.Integer: case BaseDataType.Enumerated: case BaseDataType.Combinable:
        case BaseDataType.BaseDataType_: return(string.Format("{0} int", name));
        case BaseDataType.LongInteger: case BaseDataType.Reference: return(string.Format("{0} bigint", name));
        case BaseDataType.Float: return(string.Format("{0} float(24)", name));
        case BaseDataType.DoubleFloat: return(string.Format("{0} float(53)", name));
        case BaseDataType.Decimal: return(string.Format("{0} dec({1},{2})", name, length, scale));
        case BaseDataType.CurrencyAmount: return(string.Format("{0} money", name));
        case BaseDataType.Datetime: return(string.Format("{0} datetime", name));
        
        // string and blob
        case BaseDataType.Text: return(string.Format("{0} char({1})", name, length));
        case BaseDataType.CoercedText: return(string.Format("{0} varchar({1})", name, length));
        case BaseDataType.LongText: return(string.Format("{0} text", name));
        case BaseDataType.Binary: return(string.Format("{0} varbinary({1})", name, length));
        case BaseDataType.LongBinary: case BaseDataType.Image: return(string.Format("{0} image", name));

        default: throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
      }
    }

    // Only NOT NULL constraints are necessary, as SQL Server maps NULL values to the
    // empty string or 0 as necessary; NULL and '' can not be distinguished in the view. Thus,
    // we avoid the application of such NULLs.

    string FieldConstraints(BaseDataType bdt, string tableName, string fieldName) {
      // Each default constraint is named table_field_Default, for example [Orders_Total_Default];
      // DropField depends on exactly this name to remove it.
      switch(bdt) {
        // numerical: things are 0 by default
        case BaseDataType.Boolean: case BaseDataType.Byte: case BaseDataType.ShortInteger:
        case BaseDataType.Integer: case BaseDataType.Enumerated: 
        case BaseDataType.LongInteger: case BaseDataType.Combinable: case BaseDataType.BaseDataType_: 
        case BaseDataType.Reference:
          return(string.Format(" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT 0", tableName, fieldName));

        // Floating point or fixed length numerical types default to 0.0
        case BaseDataType.Float: case BaseDataType.DoubleFloat: 
        case BaseDataType.Decimal: case BaseDataType.CurrencyAmount:
          return(string.Format(" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT 0.0", tableName, fieldName));

        // DateTime types with DateTime.MinValue for when the clr will not accept it
        case BaseDataType.Datetime:
          // Dates default to minDateTime written as yyyyMMdd, the same floor CheckParameter raises
          // earlier dates to.
          return(string.Format(" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT '{2:yyyyMMdd}'", tableName, fieldName, minDateTime));

        // Character types cannot be null either
        case BaseDataType.CoercedText: case BaseDataType.Text: case BaseDataType.LongText:
          return(string.Format(" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT ''", tableName, fieldName));
        
        case BaseDataType.Binary: case BaseDataType.LongBinary: 
        case BaseDataType.Image: 
          // Binary columns default to an empty value cast to BINARY, so every column type covered
          // here has a non-null default.
          return(string.Format(" NOT NULL CONSTRAINT [{0}_{1}_Default] DEFAULT CAST ('' AS BINARY)", 
            tableName, fieldName));

        default: throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
      }
    }

    // This function checks whether a field's type has changed; column names
    // will always be correct for records created by this package.
    //
    // This function checks type only, not whether it has been assigned
    // the correct default value; for now, changes of defaults must be altered manually

    public bool CheckField(DataClass memClass, DataRow row) {
      // These values come from a schema-table row for one column and are unboxed directly, so a
      // row lacking these columns or holding other types fails here before any comparison.
      int columnSize = (int)row["ColumnSize"];
      short numericPrecision = (short)row["NumericPrecision"];
      short numericScale = (short)row["NumericScale"];
      int providerType = (int)row["ProviderType"];
      // A null memClass stands for a reference column, which is checked as bigint like
      // LongInteger.
      BaseDataType bdt = (memClass == null) ? BaseDataType.Reference : memClass.BaseDataType;
      // Each case mirrors FieldDefNoDelims: Float was written as float(24) and reads back as Real,
      // DoubleFloat as float(53) reads back as Float, and sizes are compared only for the types
      // that are written with one.
      switch(bdt) {
          // Canonical SqlDbType types for signed numeric types
        case BaseDataType.Boolean: return(SqlDbType.Bit == (SqlDbType)providerType);
        case BaseDataType.Byte: return(SqlDbType.TinyInt == (SqlDbType)providerType);
        case BaseDataType.ShortInteger: return(SqlDbType.SmallInt == (SqlDbType)providerType);
        case BaseDataType.Integer: case BaseDataType.Enumerated: case BaseDataType.Combinable:
        case BaseDataType.BaseDataType_: return(SqlDbType.Int == (SqlDbType)providerType);
        case BaseDataType.LongInteger: case BaseDataType.Reference:
          return(SqlDbType.BigInt == (SqlDbType)providerType);
        case BaseDataType.Float: return(SqlDbType.Real == (SqlDbType)providerType);
        case BaseDataType.DoubleFloat: return(SqlDbType.Float == (SqlDbType)providerType);
        case BaseDataType.Decimal:
          // Decimal columns were written with memClass.Length as their precision, so a dec(10,2)
          // column matches only when Length is 10 and Scale is 2.
          return(SqlDbType.Decimal == (SqlDbType)providerType && numericPrecision == memClass.Length &&
            numericScale == memClass.Scale);
        case BaseDataType.CurrencyAmount: return(SqlDbType.Money == (SqlDbType)providerType);
        case BaseDataType.Datetime: return(SqlDbType.DateTime == (SqlDbType)providerType);

          // Strings
        case BaseDataType.Text:
          return(SqlDbType.Char == (SqlDbType)providerType && columnSize == memClass.Length);
        case BaseDataType.CoercedText:
          return(SqlDbType.VarChar == (SqlDbType)providerType && columnSize == memClass.Length);
        case BaseDataType.LongText: return(SqlDbType.Text == (SqlDbType)providerType);

          // Blobs
        case BaseDataType.Binary:
          return(SqlDbType.VarBinary == (SqlDbType)providerType && columnSize == memClass.Length);
        case BaseDataType.LongBinary: case BaseDataType.Image:
          return(SqlDbType.Image == (SqlDbType)providerType);

        default: throw new ArgumentOutOfRangeException("bdt", bdt, "Unhandled field type");
      }
    }

    

    public string AddFields(string tableName, string fieldDefs) {
      // fieldDefs is meant to be text from FieldDefinition, so each added column comes with its
      // NOT NULL default and existing rows take that default.
      return string.Format("ALTER TABLE [{0}] ADD {1}", tableName, fieldDefs);
    }
    public string[] DropField(string tableName, string fieldName) {
      // The default constraint is dropped first because a column with a default still bound to it
      // cannot be dropped; the two statements must run in this order.
      return new string[] {
        string.Format("ALTER TABLE [{0}] DROP CONSTRAINT [{0}_{1}_Default]", tableName, fieldName),
        string.Format("ALTER TABLE [{0}] DROP COLUMN [{1}]", tableName, fieldName)
      };
    }

    public string ModifyField(string tableName, string fieldDef) {
      return string.Format("ALTER TABLE [{0}] ALTER COLUMN {1}", tableName, fieldDef);
    }


    public string CreateRecord(string tableName, Reference parent) {
      // The id is generated by the table, and SCOPE_IDENTITY returns it as a column named id so
      // the caller can read the new record's id.
      return string.Format("INSERT INTO [{0}] (parent) VALUES ({1})\r\nSELECT SCOPE_IDENTITY() AS 'id'\r\n",
        tableName, parent.ToDatabaseParameter());
    }

    public string CreateRecord(string tableName, Reference reference, Reference parent) {
      // Writes a caller-chosen id, which needs identity insert switched on for the table and off
      // again afterwards.
      return string.Format("SET IDENTITY_INSERT [{0}] ON\r\nINSERT INTO [{0}] (id, parent) VALUES ({1}, {2})\r\nSET IDENTITY_INSERT [{0}] OFF\r\n",
        tableName, reference.ToDatabaseParameter(), parent.ToDatabaseParameter());
    }

    public string DeleteRecord(string tableName, Reference reference) {
      return string.Format("DELETE FROM [{0}] WHERE [id] = {1}\r\n", tableName, reference.ToDatabaseParameter());
    }

    public string GetCurrentVersion(string tableName, Reference reference) {
      return string.Format("SELECT [versionNumber] FROM [{0}] WHERE [id] = {1}\r\n",
        tableName, reference.ToDatabaseParameter());
    }

    public string GetParentId(string tableName, Reference reference) {
      return string.Format("SELECT [parent] FROM [{0}] WHERE [id] = {1}\r\n",
        tableName, reference.ToDatabaseParameter());
    }

    // Procedures


    public string DropProcOrView(string procName, string type) {
      // Type "P" produces DROP PROCEDURE and any other type DROP VIEW; the sysobjects check makes
      // the drop a no-op when the object does not exist.
      return string.Format("IF EXISTS (SELECT name FROM sysobjects \r\nWHERE name = '{0}' AND type = '{1}')\r\nDROP {2} {0}\r\n",
        procName, type, (type == "P") ? "PROCEDURE" : "VIEW");
    }

    public string DropIndex(string indexName, string tableName) {
      return string.Format("IF EXISTS (SELECT name FROM sysindexes \r\nWHERE name = '{0}')\r\nDROP INDEX [{0}] ON [{1}]\r\n",
        indexName, tableName);
    }

    public string CreateUpdateProc(string procName, string args, string tableName, string sets, bool includeVersions) {
      // With versions, the update also requires the stored versionNumber to equal @_oldVersion, so
      // if the row's version has moved on, no row is updated.
      string template = includeVersions
        ? "CREATE PROCEDURE {0}\r\n@_id bigint,\r\n@_parent bigint,\r\n@_oldVersion int,\r\n@_newVersion int{1}\r\nAS\r\nUPDATE [{2}]\r\nSET [parent] = @_parent,\r\n[versionNumber] = @_newVersion{3}\r\nWHERE [id] = @_id\r\nAND [versionNumber] = @_oldVersion\r\n"
        : "CREATE PROCEDURE {0}\r\n@_id bigint,\r\n@_parent bigint{1}\r\nAS\r\nUPDATE [{2}]\r\nSET [parent] = @_parent{3}\r\nWHERE [id] = @_id\r\n";

      // args and sets come from UpdateParameter and UpdateField; each piece starts with a comma
      // and line break, so it follows the fixed parameters and SET items directly.
      return string.Format(template, procName, args, tableName, sets);
    }

    public string UpdateField(string memberName) {
      // For member Total this gives a comma, a line break and "[Total] = @_Total", pairing the
      // column with the parameter that UpdateParameter declares.
      return string.Format(",\r\n[{0}] = @_{0}", memberName);
    }
    public string UpdateParameter(BaseDataType bdt, string name, int length, int typicalLength, int scale) {
      return ",\r\n" + FieldDefNoDelims(bdt, ParameterName(name, false), length, typicalLength, scale);
    }

    // When forClient argument is true, this means that a procedure parameter refering to this member will be defined
    // at the client requesting a change. The parameter name can use an arbitrary string without risk of a reserved word
    // clash, and it doesn't matter too much whether the name of the parameter that the client passes to the DBMS may
    // or may not collide with something in the DBMS itself (as usual, this will typically work out fine).
    public string ParameterName(string memberName, bool forClient) {
      // Both overloads ignore forClient: member parameters are @_ plus the member name, and
      // numbered ones are @_param plus the number, so 3 gives @_param3.
      return "@_" + memberName;
    }

    public string ParameterName(int paramNum, bool forClient) { return("@_param" + paramNum); }


    public string DiverseIdField(ObjectClass target, IndexedList<ObjectClass> derivedClasses) {
      string field = FieldAccess(target.TableName, "id");
      // Each derived class wraps the expression so far, so target T with derived A then B gives
      // ISNULL([B].[id], ISNULL([A].[id], [T].[id])); the id comes from the last derived class
      // that has a row, falling back to the target table.
      foreach(ObjectClass subtype in derivedClasses) field = string.Format("ISNULL({0}, {1})", 
        FieldAccess(subtype.TableName, "id"), field);
      return(field + " AS [id]");
    }


    public string FieldAccess(string tableAlias, string fieldName) {
      return string.Format("[{0}].[{1}]", tableAlias, fieldName);
    }

    public string LiteralValue(object literal) {
      // Checks run in this order, so a string is quoted before any type-name test; a null literal
      // throws here on GetType.
      System.Type literalType = literal.GetType();
      string typeName = literalType.Name;

      // Single quotes are doubled inside the literal, so O'Brien becomes 'O''Brien'; the final
      // fallback quotes ToString output the same way.
      if(literal is string) return('\'' + ((string)literal).Replace("'", "''") + '\'');
      else if(numericTypes.IndexOf(typeName) >= 0) return(Convert.ToString(literal, CultureInfo.InvariantCulture));
      else if(literal is DateTime) return(string.Format("'{0:yyyy\\-MM\\-dd\\THH\\:mm\\:ss\\.FFF}'", literal));
      else if(literal is Boolean) return(((bool)literal) ? "1" : "0");
      else if(literal is Reference) return(((Reference)literal).ToDatabaseParameter().ToString());
      else if(literal is Persistent) return(((Persistent)literal).ToReference().ToDatabaseParameter().ToString());
      else if(literal is IMultiValue) return(((IMultiValue)literal).Ordinal.ToString());
      else return('\'' + literal.ToString().Replace("'", "''") + '\'');
    }

    public string LiteralValue(RhsType rhsType, SimpleCondition simpleCondition) {
      switch(rhsType) {
        // NullConstant is written as the condition's RhsLongInteger, and a type not listed yields
        // an empty string.
        case RhsType.NullConstant: return(simpleCondition.RhsLongInteger.ToString());
        case RhsType.RealConstant: return(simpleCondition.RhsDoubleFloat.ToString(CultureInfo.InvariantCulture));
        case RhsType.StringConstant: return('\'' + (simpleCondition.RhsText ?? string.Empty).Replace("'", "''") + '\'');
        case RhsType.DateConstant: return(string.Format("'{0:yyyy\\-MM\\-dd\\THH\\:mm\\:ss\\.FFF}'", simpleCondition.RhsDatetime));
        default: return(string.Empty);
      }
    }


    // SelectItem: Appends a select item ("[T4].[F7]")
    // to the partial SELECT list. An empty SELECT list is automatically detected.

    public string SelectItem(string selectList, string tableName,
      string fieldName, string columnName, AggregateFunction aggregate) {
      string expression;
      if(tableName == null) {
        // With no table, a typed constant stands in for the column: 0 for "integer", a bit 0 for
        // "boolean", otherwise an empty string.
        if(fieldName == "integer") expression = string.Format("0 AS [{0}]", columnName);
        else if(fieldName == "boolean") expression = string.Format("CAST (0 AS bit) AS [{0}]", columnName);
        else expression = string.Format("'' AS [{0}]", columnName);
      }
      else {
        string fullName = FieldAccess(tableName, fieldName);
        // AggText gives an empty name for unlisted functions, so only defined aggregates wrap the
        // field.
        if(aggregate != AggregateFunction._undefined_)
          expression = string.Format("{0}({1}) AS [{2}]", AggText(aggregate), fullName, columnName);
        else expression = string.Format("{0} AS [{1}]", fullName, columnName);
      }


      // Each item goes on its own indented line; starting from empty, items [T].[a] then [T].[b]
      // give a list whose second line begins with a comma.
      return ((selectList.Length == 0)
        ? "\r\n  " + expression : selectList + ",\r\n  " + expression);
    }



    // Many of these args are preconditioned. tableField will be
    // the first field named in the ON clause; subTableField will
    // be the second.

    public string JoinItem(string joinList, string tableName, string tableAlias, string tableField,
      bool tableLock, string subTableName, string subTableField, bool leftJoin) {
      // HOLDLOCK keeps locks on rows read from that table until the transaction ends.
      string lockClause = tableLock ? " WITH (HOLDLOCK)" : string.Empty;
      string aliasClause;
      // With no alias, the table name itself qualifies tableField in the ON clause.
      if(tableAlias == string.Empty) { aliasClause = string.Empty; tableAlias = tableName; }
      else aliasClause = " AS [" + tableAlias + "]";
      string joinClause = leftJoin ? "LEFT JOIN" : "JOIN";
      // The first call yields just the FROM table, with no join keyword or ON clause; every later
      // call needs tableField, subTableName and subTableField.
      if(joinList.Length == 0) return(string.Format("{0}[{1}]{2}{3}", Utl.NewlineIndent, tableName,
        aliasClause, lockClause));
      else {
        string aliasField = FieldAccess(tableAlias, tableField);
        string subTableAliasField = FieldAccess(subTableName, subTableField);
        // A later item reads like "JOIN [Orders] AS [O] ON [O].[cust] = [Customer].[id]", joining
        // on tableField of the new table and subTableField of an earlier one.
        return(string.Format("{0}{1}{2} [{3}]{4} ON {5} = {6}", joinList, Utl.NewlineIndent,
        joinClause, tableName, aliasClause, aliasField, subTableAliasField));
      }
    }


    public string WhereItem(string whereClause, int paramNum, string tableName,
      string fieldName, Comparator comparator) {
      // The first term is only indented and later terms start a new line with AND, so terms are
      // only ever combined with AND.
      string lhText = (whereClause.Length == 0 
        ? (Utl.Indent) : (Utl.NewlineIndent + "AND ")) + FieldAccess(tableName, fieldName);
      // The right side is a numbered parameter whose name matches the declaration from
      // ProcParameter with the same number.
      string rhText = ParameterName(paramNum, false);
      return(whereClause + WhereTerm(lhText, comparator, rhText));
    }


    public string WhereItem(string whereClause, string tableName,
      string fieldName, Comparator comparator, object value) {
      string lhText = (whereClause.Length == 0 
        ? (Utl.Indent) : (Utl.NewlineIndent + "AND ")) + FieldAccess(tableName, fieldName);
      // This overload writes the value itself into the SQL text through LiteralValue instead of
      // referring to a parameter.
      string rhText = LiteralValue(value);
      return(whereClause + WhereTerm(lhText, comparator, rhText));
    }

    public string WhereTerm(string lhText, Comparator comparator, string rhText) {
      return(lhText + ComparatorText(comparator) + rhText);
    }

    // OrderItem: Adds an item (T3.C11) to the order expression ORDER BY

    public string OrderItem(string orderList, string columnName) {
      // The new column is put in front of the existing list, so calling with "a" and then "b"
      // gives "[b],[a]".
      return "[" + columnName + "]" + ((orderList.Length == 0) ? "" : "," + orderList);
    }

    string AggText(AggregateFunction aggregate) {
      switch(aggregate) {
        case AggregateFunction.Count: 
          return "COUNT";
        case AggregateFunction.Mean: return "AVG";
        case AggregateFunction.Sum: return "SUM";
        case AggregateFunction.Minimum: return "MIN";
        case AggregateFunction.Maximum: return "MAX";
        case AggregateFunction.Deviation: return "STDDEV";
        case AggregateFunction.Variance: return "VARIANCE";
        default: return(string.Empty);
      }
    }

    string ComparatorText(Comparator comparator) {
      switch(comparator) {
        case Comparator.Equal: return(" = ");
        case Comparator.NotEqual: return(" != ");
        case Comparator.LessThan: return(" < ");
        case Comparator.LessOrEqual: return(" <= ");
        case Comparator.GreaterThan: return(" > ");
        case Comparator.GreaterOrEqual: return(" >= ");
        case Comparator.Matches: return(" LIKE ");
        // InSet has no operator text, so WhereTerm joins the left and right text directly.
        case Comparator.InSet:
          return(string.Empty);
        default: return(string.Empty);
      }
    }


    /* ---------------------------- SELECT -------------------------- */

    // ProcParameter: add a procedure parameter to the parameter list

    public string ProcParameter(string parameterList, 
      BaseDataType bdt, int paramNumber, int length, int scale) {
      string parameterName = ParameterName(paramNumber, false);

      // A string.Empty list marks the first parameter, which is only indented; later ones follow a
      // comma and an indented new line, each declared through FieldDefNoDelims as @_paramN.
      return(((parameterList == string.Empty) ? (Utl.Indent) : (parameterList + ", "
        + Utl.NewlineIndent))
        + FieldDefNoDelims(bdt, parameterName, length, 1, scale));
    }

    public string SelectStatement(string selectList, string joinList,
      string whereClause, string groupByClause, string orderByClause) {
      // Create newlines here
      if(whereClause != string.Empty)
        whereClause = newline + "WHERE" + newline + whereClause;
      // Headers are added only for non-empty clauses, so a statement without grouping or ordering
      // has no stray keywords.
      if(groupByClause != string.Empty)
        groupByClause = newline + "GROUP BY" + Utl.NewlineIndent
          + groupByClause;
      if(orderByClause != string.Empty)
        orderByClause = newline + "ORDER BY" + Utl.NewlineIndent
          + orderByClause;

      // The WHERE text is trimmed so trailing whitespace does not come before GROUP BY or the
      // semicolon, and the final TrimEnd removes trailing whitespace from the statement.
      return(string.Format("SELECT {0} \r\nFROM {1}{2}{3}{4};",
        selectList, joinList,
        whereClause.TrimEnd(), groupByClause, orderByClause).TrimEnd());
    }

    // CreateSelectProc: Creates a stored procedure based on the items from
    // SelectItem/JoinItem/WhereItem. To create this, we merely
    // use the select procedure template by concatenating the various components

    public string CreateSelectProc(string procName, string paramList, string selectList,
      string joinList, string whereClause, string groupByClause , string orderByClause) {


      string selectText = SelectStatement(selectList, joinList,
        whereClause, groupByClause, orderByClause);

      // paramList comes from ProcParameter and goes between the procedure name and AS, followed by
      // the SELECT text.
      return(string.Format("CREATE PROCEDURE {0}\r\n{1}\r\nAS\r\n{2}",
        procName, paramList, selectText));
    }

    public string CreateView(string procName, string selectList, string joinList) {
      // Unlike SelectStatement, a view takes only the select and join lists, with no WHERE,
      // grouping or ordering.
      return(string.Format("CREATE VIEW {0}\r\nAS\r\nSELECT {1}\r\nFROM {2}\r\n",
        procName, selectList, joinList));
    }


    public string CreateSelectFieldProc(string procName, string fieldName, string tableName) {
      // Returns one field of one record, chosen by the @_id parameter.
      return string.Format("CREATE PROCEDURE {0}\r\n   @_id bigint\r\nAS\r\nSELECT [{1}] \r\nFROM [{2}]\r\nWHERE [{2}].[id] = @_id",
        procName, fieldName, tableName);
    }

  
    // minDateTime: The lowest time supported by the database system
    // CheckParameter: Check such a parameter before it is passed
    
    public DateTime minDateTime { get { return new DateTime(1753, 01, 01); } }

    /// <summary>
    /// DateTime values earlier than minDateTime are raised to it, and values of any other type are
    /// returned unchanged.
    /// </summary>
    public object CheckParameter(object obj) {
      // If a DateTime, check against the mindate
      if(obj is DateTime) return((DateTime)obj < minDateTime ? minDateTime : (DateTime)obj);
      // Otherwise, just return the object
      else return(obj);
    }

    /// <summary>
    /// These are the LIKE wildcards matching one character and any run of characters; any other
    /// value gives an empty string.
    /// </summary>
    public string WildCardCharacter(WildCard wc) {
      switch(wc) {
        case WildCard.OneChar: return("_");
        case WildCard.ManyChars: return("%");
        default: return("");
      }
    }
    
    /// <summary>
    /// Only the four standard levels are mapped; any other IsolationLevel value throws rather than
    /// leaving the level unset.
    /// </summary>
    public string SetIsolationLevel(IsolationLevel isolationLevel) {
      switch(isolationLevel) {
        case IsolationLevel.ReadUncommitted: 
          return("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED\n");
        case IsolationLevel.ReadCommitted: 
          return("SET TRANSACTION ISOLATION LEVEL READ COMMITTED\n");
        case IsolationLevel.RepeatableRead: 
          return("SET TRANSACTION ISOLATION LEVEL REPEATABLE READ\n");
        case IsolationLevel.Serializable: 
          return("SET TRANSACTION ISOLATION LEVEL SERIALIZABLE\n");
        default: 
          throw new ArgumentOutOfRangeException("isolationLevel", isolationLevel, 
            "You must set a real isolation level");
      }
    }

    public DatabaseResultType ResultTypeFor(Exception ex) {
      if(ex is System.Data.SqlClient.SqlException) {
        System.Data.SqlClient.SqlException sqlEx = (System.Data.SqlClient.SqlException)ex;
        // Error number 1205 is classed as DeadlockVictim, and number -2 with a message starting
        // "Timeout" as Timeout.
        if(sqlEx.Number == 1205) return(DatabaseResultType.DeadlockVictim);
        // Probable condition that network failure has taken place
        if(sqlEx.Number == -2 && sqlEx.Message.StartsWith("Timeout"))
          return(DatabaseResultType.Timeout);
      }

      // Exceptions of any other type, and SQL errors not matched above, are classed as Other.
      return(DatabaseResultType.Other);
    }
  }
}
