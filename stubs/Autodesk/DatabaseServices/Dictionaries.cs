// Stands in for the host (AutoCAD): dictionaries, xrecords and their data, and the objects kept in
// dictionaries, with only the members the project calls. Keys are matched without regard to case
// and listed in sorted order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum DxfCode { Operator = -4, Start = 0, Text = 1, Elevation = 38, Thickness = 39, Real = 40, BinaryChunk = 310, ArbitraryHandle = 320 }

    public partial struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
    }

    public partial class ResultBuffer : IDisposable
    {
        private readonly List<TypedValue> values;
        public ResultBuffer(params TypedValue[] values) { this.values = new List<TypedValue>(values); }
        public TypedValue[] AsArray() => values.ToArray();
        public void Dispose() { }
    }

    public partial struct DBDictionaryEntry
    {
        public DBDictionaryEntry(string key, ObjectId value) { Key = key; Value = value; }
        public string Key { get; }
        public ObjectId Value { get; }
    }

    public partial class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        private readonly SortedDictionary<string, ObjectId> entries = new SortedDictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        /// <summary>An erased entry no longer counts.</summary>
        public bool Contains(string entryName) => entries.TryGetValue(entryName, out ObjectId id) && !id.IsErased;

        public ObjectId GetAt(string entryName) => entries.TryGetValue(entryName, out ObjectId id) ? id : throw new Exception(ErrorStatus.KeyNotFound);

        /// <summary>Puts the object under the key, adding it to the drawing if new; an object already under the key is erased.</summary>
        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            Touch();
            if (entries.TryGetValue(searchKey, out ObjectId old) && old != newValue.ObjectId) old.Object?.Erase();
            if (newValue.ObjectId.IsNull) Database.Add(newValue, ObjectId);
            return entries[searchKey] = newValue.ObjectId;
        }

        public ObjectId Remove(string key)
        {
            ObjectId id = GetAt(key);
            Touch();
            entries.Remove(key);
            return id;
        }

        internal string KeyOf(ObjectId id) => entries.FirstOrDefault(e => e.Value == id).Key;

        /// <summary>Enumerates the entries as they were when it began, so that entries can be removed meanwhile; an erased entry is left out.</summary>
        public DbDictionaryEnumerator GetEnumerator() => new DbDictionaryEnumerator(entries.Where(e => !e.Value.IsErased).Select(e => new DBDictionaryEntry(e.Key, e.Value)).ToList());
        IEnumerator<DBDictionaryEntry> IEnumerable<DBDictionaryEntry>.GetEnumerator() => GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Xrecord : DBObject
    {
        private ResultBuffer data;

        /// <summary>Stored and handed out as copies.</summary>
        public ResultBuffer Data
        {
            get => data == null ? null : new ResultBuffer(data.AsArray());
            set { Touch(); data = value == null ? null : new ResultBuffer(value.AsArray()); }
        }
    }

    public partial class TableStyle : DBObject
    {
        /// <summary>Its key in the table-style dictionary.</summary>
        public string Name => (OwnerId.Object as DBDictionary)?.KeyOf(ObjectId);
    }

    /// <summary>An entry of a dictionary that holds only a name, such as a named plot style.</summary>
    public partial class PlaceHolder : DBObject { }
}
