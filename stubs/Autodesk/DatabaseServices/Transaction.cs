// Stands in for the host (AutoCAD): transactions, with only the members the project calls.
// A transaction keeps a snapshot of every object it opens for write (or that a stand-in method
// changes) and the objects added while it is open; Abort, or Dispose without Commit, restores the
// snapshots and drops the added objects. A committed inner transaction hands both to its outer one;
// the outermost raises Modified on each object it kept a snapshot of.
// Objects stay readable after their transaction ends.
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class TransactionManager
    {
        private readonly List<Transaction> transactions = new List<Transaction>();

        internal TransactionManager(Database database) { Database = database; }

        internal Database Database { get; }

        public Transaction TopTransaction => transactions.Count > 0 ? transactions[transactions.Count - 1] : null;

        public Transaction StartTransaction()
        {
            var transaction = new Transaction(this);
            transactions.Add(transaction);
            return transaction;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            if (TopTransaction == null) throw new Exception(ErrorStatus.NoActiveTransactions);
            return TopTransaction.GetObject(id, mode);
        }

        internal void End(Transaction transaction) => transactions.Remove(transaction);
    }

    public partial class Transaction : IDisposable
    {
        private readonly TransactionManager manager;
        private readonly Dictionary<DBObject, Dictionary<FieldInfo, object>> saved = new Dictionary<DBObject, Dictionary<FieldInfo, object>>();
        private readonly List<DBObject> added = new List<DBObject>();
        private bool ended;

        internal Transaction(TransactionManager manager) { this.manager = manager; }

        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false);

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (id.IsNull) throw new Exception(ErrorStatus.NullObjectId);
            DBObject obj = id.Object ?? throw new Exception(ErrorStatus.UnknownHandle);
            if (obj.IsErased && !openErased) throw new Exception(ErrorStatus.WasErased);
            if (mode == OpenMode.ForWrite) Save(obj);
            return obj;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add && !added.Contains(obj)) added.Add(obj);
        }

        public void Commit()
        {
            if (ended) return;
            ended = true;
            manager.End(this);
            Transaction outer = manager.TopTransaction;
            if (outer == null)
            {
                foreach (DBObject obj in saved.Keys) obj.OnModified();
                return;
            }
            foreach (var snapshot in saved)
                if (!outer.saved.ContainsKey(snapshot.Key)) outer.saved.Add(snapshot.Key, snapshot.Value);
            foreach (DBObject obj in added) outer.AddNewlyCreatedDBObject(obj, true);
        }

        public void Abort()
        {
            if (ended) return;
            ended = true;
            manager.End(this);
            foreach (var snapshot in saved) snapshot.Key.Restore(snapshot.Value);
            foreach (DBObject obj in added) obj.Database?.Drop(obj);
        }

        public void Dispose() => Abort();

        internal void Save(DBObject obj)
        {
            if (!saved.ContainsKey(obj) && !added.Contains(obj)) saved.Add(obj, obj.Snapshot(true));
        }
    }
}
