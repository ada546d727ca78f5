// Stands in for the host (AutoCAD): more members of objects, handles, ids, id collections, result
// buffers, the transaction manager and dictionary enumeration, with only the members the project calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class DBObject
    {
        /// <summary>Raised when the outermost transaction that changed the object commits (Transaction.cs).</summary>
        public event EventHandler Modified;
        internal void OnModified() => Modified?.Invoke(this, EventArgs.Empty);
    }

    public partial struct Handle
    {
        public static bool operator ==(Handle a, Handle b) => a.Value == b.Value;
        public static bool operator !=(Handle a, Handle b) => a.Value != b.Value;
        public override bool Equals(object obj) => obj is Handle other && other.Value == Value;
        public override int GetHashCode() => Value.GetHashCode();
    }

    public partial struct ObjectId
    {
        /// <summary>Opens the object in the top transaction of its drawing.</summary>
        public DBObject GetObject(OpenMode mode) => Database.TransactionManager.GetObject(this, mode);
    }

    public partial class ObjectIdCollection
    {
        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] values) : base(values) { }
    }

    public partial class ResultBuffer
    {
        public void Add(TypedValue value) => values.Add(value);
    }

    public partial class TransactionManager
    {
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) =>
            (TopTransaction ?? throw new Runtime.Exception(Runtime.ErrorStatus.NoActiveTransactions)).GetObject(id, mode, openErased);
    }

    public partial class DbDictionaryEnumerator : IEnumerator<DBDictionaryEntry>
    {
        private readonly List<DBDictionaryEntry> entries;
        private int index = -1;

        internal DbDictionaryEnumerator(List<DBDictionaryEntry> entries) { this.entries = entries; }

        public DBDictionaryEntry Current => entries[index];
        object IEnumerator.Current => Current;
        public bool MoveNext() => ++index < entries.Count;
        public void Reset() => index = -1;
        public void Dispose() { }
    }
}
