using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Ixdevex.UI;

namespace Ixdevex
{
    public partial class Database
    {
        #region Internal

        // The databases in use by this process, by number (Order): a reference carries the number of
        // its object's database.
        private static Dictionary<int, Database> known = new Dictionary<int, Database>();

        private IDbCommander commander;
        private DbWorker worker;                                    // reads, schema changes, plain commands
        private List<DbWorker> workers = new List<DbWorker>();      // all of this database's workers
        private Stack<DbWorker> idleTxnWorkers = new Stack<DbWorker>();

        /// <summary>
        /// The database with the given number: one already in use, else one of the domain's.
        /// </summary>
        internal static Database Find(int order)
        {
            Database db;
            lock (known)
                if (known.TryGetValue(order, out db))
                    return db;
            if (Internet.Initialised && The.Domain != null)
                foreach (Database d in The.Domain.Databases)
                    if (d.Order == order)
                        return d;
            return null;
        }

        /// <summary>
        /// Makes references that carry this database's number reach this object.
        /// </summary>
        internal void MakeKnown()
        {
            lock (known)
                known[Order] = this;
        }

        /// <summary>
        /// The commander that writes the SQL for this database's engine.
        /// </summary>
        internal IDbCommander Commander
        {
            get
            {
                if (commander == null)
                    switch (DatabaseType)
                    {
                        case DatabaseType.MySql: commander = new MySqlCommander(); break;
                        case DatabaseType.Sql7: commander = new Sql7Commander(); break;
                        case DatabaseType.Sql2000: commander = new Sql2000Commander(); break;
                        case DatabaseType.Sql2005: commander = new Sql2005Commander(); break;
                        default: throw new InvalidOperationException("Database " + Name + " has no database type");
                    }
                return commander;
            }
        }

        /// <summary>
        /// The worker that runs this database's reads and commands outside transactions.
        /// </summary>
        internal DbWorker Worker
        {
            get
            {
                lock (workers)
                {
                    if (worker == null)
                        worker = NewWorker(false);
                    return worker;
                }
            }
        }

        private DbWorker NewWorker(bool transactive)
        {
            DbWorker w = new DbWorker(this, transactive);
            workers.Add(w);
            lock (known)
                known[Order] = this;
            return w;
        }

        /// <summary>
        /// A transactive worker for one commit; give it back with ReleaseTxnWorker.
        /// </summary>
        internal DbWorker TakeTxnWorker()
        {
            lock (workers)
                return idleTxnWorkers.Count > 0 ? idleTxnWorkers.Pop() : NewWorker(true);
        }

        internal void ReleaseTxnWorker(DbWorker txnWorker)
        {
            lock (workers)
                if (workers.Contains(txnWorker))
                    idleTxnWorkers.Push(txnWorker);
        }

        internal void RemoveDatabaseWorker(DbWorker dbWorker)
        {
            lock (workers)
            {
                workers.Remove(dbWorker);
                if (worker == dbWorker)
                    worker = null;
                List<DbWorker> idle = new List<DbWorker>(idleTxnWorkers);
                idle.Remove(dbWorker);
                idleTxnWorkers = new Stack<DbWorker>(idle);
            }
        }

        // The worker whose thread is running now: the one saving an object.
        private DbWorker CurrentWorker
        {
            get
            {
                lock (workers)
                    foreach (DbWorker w in workers)
                        if (w.WorkerIsCurrent)
                            return w;
                throw new InvalidOperationException("Objects are saved only by a worker of their database");
            }
        }

        /// <summary>
        /// Creates this database on its server with its commander's commands (dropping one of the
        /// same name first), giving it the next free database number of the domain if it has none.
        /// </summary>
        internal void CreateDatabase()
        {
            if (Order == 0)
            {
                int highest = 0;
                foreach (Database d in The.Domain.Databases)
                    if (d.Order > highest)
                        highest = d.Order;
                Order = highest + 1;
            }
            string command;
            for (int i = 0; (command = Commander.CreateDatabaseCommands(i, this)) != null; i++)
                ExecNonQuery(command);
        }

        /// <summary>
        /// Runs a command that returns nothing. A leading '?' means that an error is ignored;
        /// "&lt;setdb&gt;" makes the following commands run in this database (named by Name).
        /// </summary>
        internal void ExecNonQuery(string command)
        {
            if (command == "<setdb>")
            {
                DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
                builder.ConnectionString = ConnectString;
                builder[DatabaseType == DatabaseType.MySql ? "Database" : "Initial Catalog"] = Name;
                ConnectString = builder.ConnectionString;
                Worker.EnqueueAndWait(new DbWorkItem(DbWorkItemType.CloseConnection));
                return;
            }
            bool ignoreError = command.StartsWith("?");
            Worker.EnqueueAndWait(new DbWorkItem(ignoreError ? DbWorkItemType.NonQueryIgnoreError : DbWorkItemType.NonQuery,
                ignoreError ? command.Substring(1) : command, null));
        }

        /// <summary>
        /// Runs a query (text or procedure) and returns what the reader makes of its result.
        /// </summary>
        internal object Execute(DbWorkItemType type, string command, DataReaderReader reader, params object[] parameters)
        {
            return Worker.EnqueueAndWait(new DbWorkItem(type, command, reader, parameters));
        }

        /// <summary>
        /// Sets a parameter of the update procedure that the current worker is about to call. The
        /// value is converted to what the database stores: a reference to its number, a multi value
        /// to its ordinal, a colour to its long, a font to its text and an image to its bytes.
        /// </summary>
        public void SetParameter(string name, object value)
        {
            if (value is IReference)
                value = ((IReference)value).ToReference().ToDatabaseParameter();
            else if (value is IMultiValue)
                value = ((IMultiValue)value).Ordinal;
            else if (value is PColor)
                value = ((PColor)value).ToLong();
            else if (value is PFont)
                value = value.ToString();
            else if (value is PImage)
                value = ((PImage)value).ToByteArray();
            CurrentWorker.SetParameter(name, value ?? DBNull.Value);
        }

        /// <summary>
        /// Sets a reference parameter; null is stored as the empty reference (0).
        /// </summary>
        public void SetParameter(string name, IReference value)
        {
            SetParameter(name, value == null ? (object)0L : value.ToReference().ToDatabaseParameter());
        }

        /// <summary>
        /// Sets a text parameter; null is stored as empty text.
        /// </summary>
        public void SetParameter(string name, string value)
        {
            SetParameter(name, (object)(value ?? string.Empty));
        }

        /// <summary>
        /// Calls the update procedure of the class with the parameters set; retry is set when an
        /// update conflict was resolved by keeping the local object, which must then be saved again.
        /// </summary>
        public bool SaveObject(object context, ObjectClass oc, out bool retry)
        {
            DbWorker w = CurrentWorker;
            DbWorkItem workItem = (DbWorkItem)context;
            if (!oc.HasBaseClass)
                return w.UpdateObj(workItem, oc, out retry);

            // An object of a class derived from another than the root class has a row in each base
            // class table too: a row's parent is the row in the next base class table, and the base
            // class rows are saved from the members of their classes.
            Persistent obj = (Persistent)workItem.Result;
            SetParameter("parent", obj.BaseClassRow(oc.BaseObjectClass));
            if (!w.UpdateObj(workItem, oc, out retry))
                return false;
            for (ObjectClass level = oc.BaseObjectClass; !level.IsRootClass && !retry; level = level.BaseObjectClass)
            {
                SetParameter("id", obj.BaseClassRow(level));
                SetParameter("parent", level.HasBaseClass ? obj.BaseClassRow(level.BaseObjectClass) : obj.ParentReference);
                if (!level.HasBaseClass)
                {
                    SetParameter("oldVersion", obj.PreviousVersion == null ? obj.VersionNumber - 1 : obj.PreviousVersion.VersionNumber);
                    SetParameter("newVersion", obj.VersionNumber);
                }
                foreach (Member member in level.Members)
                    if (DatabaseObjectFactory.IsPersisted(member))
                    {
                        object value = obj.GetFieldValue(member.Slot);
                        if (member.IsObjectMember)
                            SetParameter(member.Name, (IReference)value);
                        else if (value is string)
                            SetParameter(member.Name, (string)value);
                        else
                            SetParameter(member.Name, value ?? ((DataClass)member.MemberClass).BaseDataType.Default());
                    }
                if (!w.UpdateObj(workItem, level, out retry))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Creates an object of the class from the current row, loading the class's model if the
        /// class is not yet bound to code.
        /// </summary>
        internal Persistent CreateFromDb(ObjectClass oc, IDataReader dr, Reference thisObj, Persistent parentObj)
        {
            CreateFromDatabase create = oc.CreateFromDb;
            if (create == null)
            {
                oc.ParentPackage.Model.Load();
                create = oc.CreateFromDb;
                if (create == null)
                    throw new InvalidOperationException("Could not load model for " + oc.Name);
            }
            return create(this, dr, thisObj, parentObj);
        }

        /// <summary>
        /// Deletes the object's rows as part of the commit of the execution.
        /// </summary>
        internal void DeleteObject(Persistent obj, Execution execution)
        {
            execution.CommitData.Delete(this, obj);
        }

        /// <summary>
        /// Adds the command that makes or removes a link to the commands the execution runs in this
        /// database when it commits.
        /// </summary>
        internal void AddLinkCommand(bool createLink, Reference parentRef, Reference childRef, int slot, Execution execution)
        {
            execution.CommitData.Include(this);
            execution.LinkCommands(this).Append(Commander.CallLink(createLink, parentRef, childRef, slot));
        }

        #endregion

        #region Public

        /// <summary>
        /// The packages of the domain's environments that target this database.
        /// </summary>
        public IndexedList<Package> SupportedPackages
        {
            get
            {
                IndexedList<Package> packages = Package.Collection();
                foreach (Environment environment in The.Domain.Environments)
                    foreach (Package package in environment.ProductPackages)
                        if (package.TargetDatabases.Contains(this))
                            packages.AddIfAbsent(package);
                return packages;
            }
        }

        public Reference ReadIReference(IDataReader dr, string column)
        {
            object value = dr[column];
            return value is DBNull || Convert.ToInt64(value) == 0L ? null : new Reference(value);
        }

        public string ReadString(IDataReader dr, string column)
        {
            object value = dr[column];
            return value is DBNull ? string.Empty : Convert.ToString(value);
        }

        public string ReadCoercedString(IDataReader dr, string column)
        {
            return ReadString(dr, column);
        }

        public bool ReadBoolean(IDataReader dr, string column)
        {
            object value = dr[column];
            return !(value is DBNull) && Convert.ToBoolean(value);
        }

        public byte ReadByte(IDataReader dr, string column)
        {
            object value = dr[column];
            return value is DBNull ? (byte)0 : Convert.ToByte(value);
        }

        public short ReadInt16(IDataReader dr, string column)
        {
            object value = dr[column];
            return value is DBNull ? (short)0 : Convert.ToInt16(value);
        }

        public int ReadInt32(IDataReader dr, string column)
        {
            object value = dr[column];
            return value is DBNull ? 0 : Convert.ToInt32(value);
        }

        public long ReadInt64(IDataReader dr, string column)
        {
            object value = dr[column];
            return value is DBNull ? 0L : Convert.ToInt64(value);
        }

        public float ReadSingle(IDataReader dr, string column)
        {
            object value = dr[column];
            return value is DBNull ? 0.0F : Convert.ToSingle(value);
        }

        public double ReadDouble(IDataReader dr, string column)
        {
            object value = dr[column];
            return value is DBNull ? 0.0 : Convert.ToDouble(value);
        }

        public decimal ReadDecimal(IDataReader dr, string column)
        {
            object value = dr[column];
            return value is DBNull ? 0m : Convert.ToDecimal(value);
        }

        /// <summary>
        /// Reads a date and time; the engine's smallest date (stored for DateTime.MinValue) reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime ReadDateTime(IDataReader dr, string column)
        {
            object value = dr[column];
            if (value is DBNull)
                return DateTime.MinValue;
            DateTime dt = Convert.ToDateTime(value);
            return dt <= Commander.minDateTime ? DateTime.MinValue : dt;
        }

        public byte[] ReadBytes(IDataReader dr, string column)
        {
            object value = dr[column];
            return value is DBNull ? null : (byte[])value;
        }

        public PColor ReadPColor(IDataReader dr, string column)
        {
            object value = dr[column];
            return value is DBNull || Convert.ToInt64(value) == 0L ? PColor.Empty : new PColor(Convert.ToInt64(value));
        }

        public PFont ReadPFont(IDataReader dr, string column)
        {
            return new PFont(ReadString(dr, column));
        }

        /// <summary>
        /// Reads an image stored as its bytes (see SetParameter); none reads as the empty image.
        /// </summary>
        public PImage ReadPImage(IDataReader dr, string column)
        {
            return new PImage(ReadBytes(dr, column));
        }

        #endregion
    }
}
