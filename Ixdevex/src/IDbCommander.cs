/*
 * Declares the internal contract for database commands. The factory region builds a connection
 * string, opens a DbConnection from a DbWorker, and returns strings for databases, tables, fields,
 * records, procedures, views and query clauses. The runner region adapts parameter values,
 * wildcards, isolation levels and exceptions. Clause builders such as SelectItem, JoinItem,
 * WhereItem, OrderItem and ProcParameter take the list built so far as their first argument and
 * return a string, so each result can be passed into the next call.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Ixdevex
{
  internal interface IDbCommander
  {
    #region factory
    string CreateConnectionString(ConnectParameterSet cps);
    DbConnection OpenConnection(DbWorker dbWorker);

    string CreateDatabaseCommands(int commandNumber, Database database);

    string CallLink(bool createLink, Reference parentRef, Reference childRef, int slot);
    string DeleteDatabase(string databaseName);
    string UseDatabase(string databaseName);

    string AllFieldsEmpty(string tableName);
    string TableExists(string tableName);
    string CreateTable(string tableName, Reference firstRef, bool includeVersions);
    string DropTable(string tableName);
    string CreateIndex(string indexName, string tableName, string fieldname);

    string FieldDefinition(BaseDataType bdt, string tableName, string fieldname, int length, int typicalLength, int scale);
    bool CheckField(DataClass memClass, DataRow row);

    string AddFields(string tableName, string fieldDefs);
    /// <summary>
    /// Unlike the other schema members, dropping a field yields an array of strings, so a caller
    /// must handle each element rather than one result.
    /// </summary>
    string[] DropField(string tableName, string fieldName);
    string ModifyField(string tableName, string fieldDef);

    string CreateRecord(string tableName, Reference parent);
    /// <summary>
    /// This overload takes a second Reference in addition to the parent Reference.
    /// </summary>
    string CreateRecord(string tableName, Reference parent, Reference reference);

    string DeleteRecord(string tableName, Reference reference);
    string GetCurrentVersion(string tableName, Reference reference);
    string GetParentId(string tableName, Reference reference);

    string DropProcOrView(string tableName, string type);
    string DropIndex(string indexName, string tableName);

    string CreateUpdateProc(string procName, string args, string tableName, string sets, bool includeVersions);
    string UpdateField(string memberName);
    string UpdateParameter(BaseDataType bdt, string name, int length, int typicalLength, int scale);
    string ParameterName(string memberName, bool forClient);
    /// <summary>
    /// A parameter name comes from either a member name or a parameter number, and both overloads
    /// take the forClient flag.
    /// </summary>
    string ParameterName(int paramNum, bool forClient);

    string DiverseIdField(ObjectClass target, IndexedList<ObjectClass> derivedClasses);

    string FieldAccess(string tableAlias, string fieldName);

    string LiteralValue(object literal);
    string LiteralValue(RhsType rhsType, SimpleCondition simpleCondition);

    string SelectItem(string selectList, string tableName, string fieldName, string columnName, AggregateFunction aggregate);
    string JoinItem(string joinList, string tableName, string tableAlias, string tableField, bool tableLock, string subTableName, string subTableField, bool leftJoin);
    string WhereItem(string whereClause, string tableName, string fieldName, Comparator comparator, object value);
    /// <summary>
    /// This overload takes a parameter number before the table name instead of a trailing value
    /// object.
    /// </summary>
    string WhereItem(string whereClause, int paramNum, string tableName, string fieldName, Comparator comparator);
    string WhereTerm(string lhText, Comparator comparator, string rhText);
    string OrderItem(string orderList, string columnName);


    string ProcParameter(string parameterList, BaseDataType bdt, int paramNumber, int length, int scale);

    string SelectStatement(string selectList, string joinList, string whereClause, string groupByClause, string orderByClause);
    string CreateSelectProc(string procName, string paramList, string selectList, string joinList, string whereClause, string groupByClause, string orderByClause);
    string CreateView(string procName, string selectList, string joinList);


    string CreateSelectFieldProc(string procName, string fieldName, string tableName);

    /// <summary>
    /// A read-only DateTime property, the only property on the interface.
    /// </summary>
    DateTime minDateTime { get; }
    #endregion factory

    #region runner
    object CheckParameter(object obj);

    string WildCardCharacter(WildCard wc);
    string SetIsolationLevel(IsolationLevel level);
    /// <summary>
    /// Maps an Exception to a DatabaseResultType.
    /// </summary>
    DatabaseResultType ResultTypeFor(Exception ex);
    #endregion runner
  }
}
