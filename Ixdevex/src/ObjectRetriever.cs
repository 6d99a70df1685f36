using System;
using System.Collections.Generic;
using System.Data;

namespace Ixdevex
{
    /// <summary>
    /// Reads objects from their databases through the views and procedures that
    /// DatabaseObjectFactory made for their classes.
    /// </summary>
    internal static class ObjectRetriever
    {
        /// <summary>
        /// Reads the object with the reference (by its class's "_One" procedure).
        /// </summary>
        internal static Persistent GetObject(Reference reference, Persistent parentObj)
        {
            ObjectClass oc = reference.Class;
            if (oc == null)
                throw new IxdevexDeReferenceException(reference, "class", reference.ClassNumber);
            Database db = reference.Database;
            if (db == null)
                throw new IxdevexDeReferenceException(reference, "database", reference.DbOrDomainNumber);
            string proc = DatabaseObjectFactory.ProcName(oc.TableName, null, ItemQuantity.One, false, false, false);
            Persistent obj = (Persistent)db.Execute(DbWorkItemType.SelectProc, proc,
                dr => dr.Read() ? db.CreateFromDb(oc, dr, reference, parentObj) : null, reference);
            if (obj == null)
                throw new IxdevexDeReferenceException(reference, "object number", reference.ObjectNumber);
            return oc.ClassFlagSet.AllSet(FlagSet.UseCache) ? ObjectCache.Add(obj) : obj;
        }

        /// <summary>
        /// Reads the object's fields again from its database; with lockObject through the locking
        /// procedure. Does nothing for an object not yet persisted.
        /// </summary>
        internal static void RefreshObject(Persistent obj, bool lockObject)
        {
            if (!obj.IsPersisted)
                return;
            Database db = obj.Database;
            string proc = DatabaseObjectFactory.ProcName(obj.Class.TableName, null, ItemQuantity.One, false, false, lockObject);
            object found = db.Execute(DbWorkItemType.SelectProc, proc, delegate(IDataReader dr)
            {
                if (!dr.Read())
                    return false;
                obj.FillFromDatabase(db, dr);
                return true;
            }, obj.ToReference());
            if (!(bool)found)
                throw new IxdevexDatabaseException(DatabaseResultType.ObjectNotFound, obj);
            obj.OnModified();   // the screens that show the object read its stored values
        }

        /// <summary>
        /// Fills the list of a persisted parent with the objects of the class that belong to it (or,
        /// for a list held in the link table, that are linked to it), through the procedure given or
        /// else the class's "_Several" procedure. The keys follow the parent (and slot) as parameters.
        /// </summary>
        internal static void GetObjects<T>(IndexedList<T> list, ObjectClass oc, string procName, object[] keys) where T : Persistent
        {
            Persistent parent = list.Parent;
            if (parent == null || !parent.IsPersisted)
                return;
            Database db = parent.Database;
            bool useLink = list.Flags.AllSet(FlagSet.UseLinkTable);
            bool diverse = list.IsDiverse && oc.AllDerivedClasses().Count > 0;
            if (procName == null)
                procName = DatabaseObjectFactory.ProcName(oc.TableName, null, ItemQuantity.Several, useLink, diverse, false);
            List<object> parameters = new List<object>();
            parameters.Add(parent.ToReference());
            if (useLink)
                parameters.Add(list.Slot);
            if (keys != null)
                parameters.AddRange(keys);
            Persistent owner = list.IsAssociated ? null : parent;
            List<Persistent> found = (List<Persistent>)db.Execute(DbWorkItemType.SelectProc, procName,
                dr => ReadObjects(db, oc, diverse, dr, owner), parameters.ToArray());
            foreach (Persistent obj in found)
                list.Include(obj, false);
            list.OnChanged();   // the views of the list show what was read
        }

        /// <summary>
        /// Fills the list with the children of the target of the selected class whose members have
        /// the given values; keys are pairs of a member (reference) and a value.
        /// </summary>
        internal static void GetSelectedObjects<T>(Persistent target, IndexedList<T> list, ObjectClass selectedClass, object[] keys) where T : Persistent
        {
            if (!target.IsPersisted)
                return;
            Database db = target.Database;
            string viewName = selectedClass.OpenViewName;
            DatabaseObjectFactory.Builder builder = new DatabaseObjectFactory.Builder(new DatabaseObjectFactory(selectedClass, db));
            builder.AddJoinItem(viewName, "", "", false, "", "", false);
            builder.AddWhereWithValue(viewName, "parent", false, target.ToReference());
            for (int i = 0; keys != null && i + 1 < keys.Length; i += 2)
            {
                Member member = (Member)((IReference)keys[i]).DeReference(null);
                builder.AddWhereWithValue(viewName, member.ColumnName, false, keys[i + 1]);
            }
            bool diverse = selectedClass.AllDerivedClasses().Count > 0;
            List<Persistent> found = (List<Persistent>)db.Execute(DbWorkItemType.Select, builder.CompileSelectStatement(),
                dr => ReadObjects(db, selectedClass, diverse, dr, target));
            foreach (Persistent obj in found)
                list.Include(obj, false);
        }

        /// <summary>
        /// The objects that have links to the target in its database's link table.
        /// </summary>
        internal static IndexedList<Persistent> GetAssociatorsTo(Persistent target)
        {
            IndexedList<Persistent> result = Persistent.Collection();
            foreach (Persistent obj in Associators(target))
                result.Include(obj, false);
            return result;
        }

        internal static IndexedList<T> GetAssociatorsTo<T>(Persistent target) where T : Persistent
        {
            IndexedList<T> result = new IndexedList<T>();
            foreach (Persistent obj in Associators(target))
                if (obj is T)
                    result.Include(obj, false);
            return result;
        }

        internal static int CountAssociationsTo(Persistent target)
        {
            return LinksToChild(target).Count;
        }

        private static List<Persistent> Associators(Persistent target)
        {
            List<Persistent> associators = new List<Persistent>();
            List<Reference> seen = new List<Reference>();
            foreach (Reference parentRef in LinksToChild(target))
                if (!seen.Contains(parentRef))
                {
                    seen.Add(parentRef);
                    Persistent obj = parentRef.DeReference(null);
                    if (obj != null)
                        associators.Add(obj);
                }
            return associators;
        }

        // The parents of the links to the target (one per link).
        private static List<Reference> LinksToChild(Persistent target)
        {
            Database db = target.Database;
            return (List<Reference>)db.Execute(DbWorkItemType.SelectProc, "linkstochild", delegate(IDataReader dr)
            {
                List<Reference> parents = new List<Reference>();
                while (dr.Read())
                    parents.Add(db.ReadIReference(dr, "parent"));
                return parents;
            }, target.ToReference());
        }

        // Makes the objects of the rows: one already loaded is taken from the cache; in a diverse
        // result each object is of the class its id was made in.
        private static List<Persistent> ReadObjects(Database db, ObjectClass oc, bool diverse, IDataReader dr, Persistent parentObj)
        {
            List<Persistent> found = new List<Persistent>();
            while (dr.Read())
            {
                Reference reference = db.ReadIReference(dr, "id");
                ObjectClass actual = diverse ? (ObjectClass.FindClass(reference.ClassNumber) ?? oc) : oc;
                Persistent obj = ObjectCache.Lookup(reference);
                if (obj == null)
                {
                    obj = db.CreateFromDb(actual, dr, reference, parentObj);
                    if (actual.ClassFlagSet.AllSet(FlagSet.UseCache))
                        obj = ObjectCache.Add(obj);
                }
                found.Add(obj);
            }
            return found;
        }
    }
}
