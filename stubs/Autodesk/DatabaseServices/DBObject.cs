// Stands in for the host (AutoCAD): the base of every drawing object, with only the members the
// project calls. An object is its own COM face (AcadObject): the stand-in's classes implement the
// COM interfaces too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class DBObject : RXObject, IDisposable
    {
        public ObjectId ObjectId { get; internal set; }
        public ObjectId Id => ObjectId;
        public ObjectId OwnerId { get; internal set; }
        public Handle Handle => ObjectId.Handle;
        public Database Database => ObjectId.Database;
        public bool IsErased { get; private set; }
        public object AcadObject => this;

        public void Erase()
        {
            Touch();
            IsErased = true;
        }

        public void UpgradeOpen() => Touch();
        public void DowngradeOpen() { }
        public void Dispose() { }

        /// <summary>The name a selection filter's DxfCode.Start matches; a class overrides it where it differs.</summary>
        internal virtual string DxfName => GetType().Name.ToUpperInvariant();

        /// <summary>Lets the open transaction of the object's drawing keep a snapshot before a change.</summary>
        internal void Touch() => Database?.TransactionManager.TopTransaction?.Save(this);

        /// <summary>Every field of the object's classes (below DBObject unless withBase).</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type, bool withBase)
        {
            Type last = withBase ? typeof(DBObject).BaseType : typeof(DBObject);
            for (; type != last; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
        }

        /// <summary>The object's state, its lists and dictionaries copied so that later changes do not reach it.</summary>
        internal Dictionary<FieldInfo, object> Snapshot(bool withBase) => Fields(GetType(), withBase).ToDictionary(f => f, f => copy(f.GetValue(this)));

        internal void Restore(Dictionary<FieldInfo, object> snapshot)
        {
            foreach (var field in snapshot) field.Key.SetValue(this, copy(field.Value));
        }

        /// <summary>A new object, not in any drawing, with the same state.</summary>
        internal DBObject Copy()
        {
            var copy = (DBObject)Activator.CreateInstance(GetType(), true);
            copy.Restore(Snapshot(false));
            return copy;
        }

        private static object copy(object value)
        {
            if (value is Array array) return array.Clone();
            if (value is IList list && value.GetType().IsGenericType)
            {
                var listCopy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) listCopy.Add(item);
                return listCopy;
            }
            if (value is IDictionary dictionary)
            {
                object comparer = value.GetType().GetProperty("Comparer")?.GetValue(value);
                var dictionaryCopy = (IDictionary)(comparer == null ? Activator.CreateInstance(value.GetType()) : Activator.CreateInstance(value.GetType(), comparer));
                foreach (DictionaryEntry entry in dictionary) dictionaryCopy[entry.Key] = entry.Value;
                return dictionaryCopy;
            }
            return value;
        }
    }
}
