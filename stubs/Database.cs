// A stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.DatabaseServices), written for DOTNETARX's callers; it is not AutoCAD.
// A Database keeps its objects by ObjectId. GetObject hands back a separate object of AutoCAD's own class over
// the drawing's data, and Commit writes what was changed on it back to the drawing's object.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite,
        ForNotify
    }

    public readonly record struct ObjectId
    {
        private readonly long handle;

        internal ObjectId(long handle)
        {
            this.handle = handle;
        }

        public static ObjectId Null
        {
            get { return new ObjectId(); }
        }

        public override string ToString()
        {
            return "(" + handle + ")";
        }
    }

    public class ObjectIdCollection : List<ObjectId>
    {
    }

    public static class HostApplicationServices
    {
        /// <summary>
        /// This starts as null until a caller sets it, unlike AutoCAD, where it is the database of
        /// the drawing being worked on.
        /// </summary>
        public static Database WorkingDatabase { get; set; }
    }

    public class Database
    {
        private static long lastHandle;
        private readonly Dictionary<ObjectId, DBObject> objects = new Dictionary<ObjectId, DBObject>();

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            // Only one empty BlockTableRecord is made to serve as the current space, and
            // noDocument is ignored, whereas AutoCAD builds a full default drawing with its symbol
            // tables.
            if (buildDefaultDrawing)
                CurrentSpaceId = Add(new BlockTableRecord());
        }

        public ObjectId CurrentSpaceId { get; private set; }

        public TransactionManager TransactionManager { get; private set; }

        internal ObjectId Add(DBObject obj)
        {
            ObjectId id = new ObjectId(++lastHandle);
            obj.ObjectId = id;
            obj.Database = this;
            objects.Add(id, obj);
            return id;
        }

        internal DBObject Get(ObjectId id)
        {
            DBObject obj;
            if (!objects.TryGetValue(id, out obj))
                throw new Runtime.Exception("eUnknownHandle: " + id + " is not in the drawing");
            return obj;
        }
    }

    public class TransactionManager
    {
        private readonly Database database;
        private readonly List<Transaction> transactions = new List<Transaction>();

        internal TransactionManager(Database database)
        {
            this.database = database;
        }

        public Transaction StartTransaction()
        {
            Transaction trans = new Transaction(database, transactions);
            transactions.Add(trans);
            return trans;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            return transactions[transactions.Count - 1].GetObject(id, mode);
        }
    }

    public class Transaction : IDisposable
    {
        private readonly Database database;
        private readonly List<Transaction> open;
        private readonly Dictionary<ObjectId, DBObject> opened = new Dictionary<ObjectId, DBObject>();

        internal Transaction(Database database, List<Transaction> open)
        {
            this.database = database;
            this.open = open;
        }

        /// <summary>
        /// The mode is ignored here and in TransactionManager.GetObject, which also drops
        /// openErased, so an object opened ForRead can still be changed and committed, unlike
        /// AutoCAD, which throws eNotOpenForWrite on such a change.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            DBObject obj;
            if (!opened.TryGetValue(id, out obj))
            {
                DBObject stored = database.Get(id);
                obj = (DBObject)Activator.CreateInstance(DBObject.AutoCADType(stored), true);
                obj.CopyFrom(stored);
                obj.ObjectId = id;
                obj.Database = database;
                opened.Add(id, obj);
            }
            return obj;
        }

        // The entity is already in the drawing once appended; nothing here undoes that.
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
        }

        public void Commit()
        {
            foreach (KeyValuePair<ObjectId, DBObject> pair in opened)
                database.Get(pair.Key).CopyFrom(pair.Value);
            Dispose();
        }

        public void Dispose()
        {
            opened.Clear();
            open.Remove(this);
        }
    }

    public class DBObject
    {
        public ObjectId ObjectId { get; internal set; }

        public Database Database { get; internal set; }

        // Copies the data that AutoCAD's own classes hold, never the ObjectId: the copy stays a new object.
        public void CopyFrom(DBObject source)
        {
            for (Type type = AutoCADType(source); type != typeof(DBObject); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(this, field.GetValue(source));
        }

        internal static Type AutoCADType(DBObject obj)
        {
            Type type = obj.GetType();
            while (type.Assembly != typeof(DBObject).Assembly)
                type = type.BaseType;
            return type;
        }
    }

    public class Entity : DBObject
    {
    }

    public class BlockTableRecord : DBObject
    {
        public ObjectId AppendEntity(Entity entity)
        {
            return Database.Add(entity);
        }
    }
}
