// Stands in for the host (AutoCAD): the drawing database, its ids and handles, and cloning between
// drawings, with only the members the project calls. A database is a plain in-memory store of
// objects keyed by handle; a new default drawing is a civil drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Has only ForRead and ForWrite; AutoCAD's OpenMode also has ForNotify.
    /// </summary>
    public enum OpenMode { ForRead, ForWrite }

    /// <summary>
    /// Has only Ignore and Replace; AutoCAD's DuplicateRecordCloning has more members, such as
    /// MangleName.
    /// </summary>
    public enum DuplicateRecordCloning { Ignore, Replace }

    public partial struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() => Value.ToString("X");
    }

    public partial struct ObjectId : IEquatable<ObjectId>
    {
        internal ObjectId(Database database, Handle handle) { Database = database; Handle = handle; }
        public static ObjectId Null => default(ObjectId);
        public Database Database { get; }
        public Handle Handle { get; }
        public bool IsNull => Database == null;
        // An id whose object was dropped by a rollback counts as erased.
        public bool IsErased => Object?.IsErased ?? !IsNull;
        public RXClass ObjectClass => RXObject.GetClass(Object.GetType());
        internal DBObject Object => Database?.Find(Handle);
        public bool Equals(ObjectId other) => Database == other.Database && Handle.Value == other.Handle.Value;
        public override bool Equals(object obj) => obj is ObjectId other && Equals(other);
        public override int GetHashCode() => Handle.Value.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);
        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);
        public override string ToString() => "(" + Handle + ")";
    }

    public partial class ObjectIdCollection : List<ObjectId> { }

    public partial class IdMapping
    {
        internal readonly Dictionary<ObjectId, ObjectId> Map = new Dictionary<ObjectId, ObjectId>();
    }

    public partial class Database : IDisposable
    {
        private readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        private long nextHandle = 1;
        // System variables kept with the drawing; Application.GetSystemVariable reads them.
        internal readonly Dictionary<string, object> Variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// noDocument is ignored here; in AutoCAD it decides whether the new database is tied to
        /// the current document.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            if (buildDefaultDrawing) buildDefault();
        }

        public TransactionManager TransactionManager { get; }
        public string Filename { get; internal set; } = "";
        public ObjectId BlockTableId { get; private set; }
        public ObjectId LayerTableId { get; private set; }
        public ObjectId LinetypeTableId { get; private set; }
        public ObjectId TextStyleTableId { get; private set; }
        public ObjectId DimStyleTableId { get; private set; }
        public ObjectId NamedObjectsDictionaryId { get; private set; }
        public ObjectId TableStyleDictionaryId { get; private set; }
        public ObjectId PlotStyleNameDictionaryId { get; private set; }
        public ObjectId CurrentSpaceId { get; private set; }
        public ObjectId Clayer { get; set; }
        public ObjectId Tablestyle { get; set; }
        // True: colour-dependent plot styles, as a new drawing has.
        public bool PlotStyleMode { get; set; } = true;

        public bool TryGetObjectId(Handle handle, out ObjectId id)
        {
            id = objects.ContainsKey(handle.Value) ? new ObjectId(this, handle) : ObjectId.Null;
            return !id.IsNull;
        }

        /// <summary>
        /// Does nothing in this stub; in AutoCAD, disposing a database made with new releases that
        /// drawing.
        /// </summary>
        public void Dispose() { }

        internal DBObject Find(Handle handle) => objects.TryGetValue(handle.Value, out DBObject obj) ? obj : null;

        internal IEnumerable<DBObject> Objects => objects.Values.OrderBy(o => o.Handle.Value);

        /// <summary>
        /// Puts a new object into the drawing under its owner; the open transaction, if any, drops it
        /// again when it rolls back.
        /// </summary>
        internal ObjectId Add(DBObject obj, ObjectId ownerId)
        {
            var handle = new Handle(nextHandle++);
            objects.Add(handle.Value, obj);
            obj.ObjectId = new ObjectId(this, handle);
            obj.OwnerId = ownerId;
            TransactionManager.TopTransaction?.AddNewlyCreatedDBObject(obj, true);
            return obj.ObjectId;
        }

        internal void Drop(DBObject obj) => objects.Remove(obj.Handle.Value);

        /// <summary>
        /// A default drawing here holds only these tables, dictionaries and variables; AutoCAD's
        /// default drawing also has UCS, view, viewport and registered-application tables, and
        /// layouts.
        /// </summary>
        private void buildDefault()
        {
            var blocks = new BlockTable();
            BlockTableId = Add(blocks, ObjectId.Null);
            CurrentSpaceId = blocks.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
            blocks.Add(new BlockTableRecord { Name = "*Paper_Space" });
            var linetypes = new LinetypeTable();
            LinetypeTableId = Add(linetypes, ObjectId.Null);
            foreach (string name in new[] { "ByBlock", "ByLayer", "Continuous" })
                linetypes.Add(new LinetypeTableRecord { Name = name });
            var layers = new LayerTable();
            LayerTableId = Add(layers, ObjectId.Null);
            Clayer = layers.Add(new LayerTableRecord { Name = "0" });
            var textStyles = new TextStyleTable();
            TextStyleTableId = Add(textStyles, ObjectId.Null);
            textStyles.Add(new TextStyleTableRecord { Name = "Standard" });
            var dimStyles = new DimStyleTable();
            DimStyleTableId = Add(dimStyles, ObjectId.Null);
            dimStyles.Add(new DimStyleTableRecord { Name = "Standard" });
            var nod = new DBDictionary();
            NamedObjectsDictionaryId = Add(nod, ObjectId.Null);
            var tableStyles = new DBDictionary();
            TableStyleDictionaryId = nod.SetAt("ACAD_TABLESTYLE", tableStyles);
            Tablestyle = tableStyles.SetAt("Standard", new TableStyle());
            var plotStyles = new DBDictionary();
            PlotStyleNameDictionaryId = nod.SetAt("ACAD_PLOTSTYLENAME", plotStyles);
            plotStyles.SetAt("Normal", new PlaceHolder());
            // The civil root: what makes this a civil drawing.
            nod.SetAt("Root", new DBDictionary());
            Autodesk.Civil.DatabaseServices.Styles.StylesRoot.AddStandardStyles(this);
            Variables["TEXTSTYLE"] = "Standard";
            Variables["DIMSTYLE"] = "Standard";
            Variables["TEXTSIZE"] = 0.2;
            Variables["VIEWTWIST"] = 0.0;
        }

        /// <summary>
        /// Copies table records of another drawing into the table ownerId, matched by name: an
        /// existing record is kept (Ignore) or overwritten (Replace). The records they refer to
        /// (e.g. a layer's linetype) come along by name, an existing one being kept.
        /// </summary>
        public void WblockCloneObjects(ObjectIdCollection identifiers, ObjectId ownerId, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation)
        {
            // Here every id must be a symbol table record and ownerId must be a symbol table, or
            // the casts throw; AutoCAD also clones other objects, such as entities into a block
            // table record. deferTranslation is ignored.
            foreach (ObjectId id in identifiers)
                cloneInto((SymbolTable)ownerId.Object, (SymbolTableRecord)id.Object, mapping, cloning);
        }

        private ObjectId cloneInto(SymbolTable table, SymbolTableRecord source, IdMapping mapping, DuplicateRecordCloning cloning)
        {
            if (mapping.Map.TryGetValue(source.ObjectId, out ObjectId done)) return done;
            ObjectId existing = table.Has(source.Name) ? table[source.Name] : ObjectId.Null;
            if (!existing.IsNull && cloning == DuplicateRecordCloning.Ignore) return mapping.Map[source.ObjectId] = existing;

            DBObject target = existing.IsNull ? source.Copy() : existing.Object;
            if (!existing.IsNull)
            {
                target.Touch();
                target.Restore(source.Copy().Snapshot(false));
            }
            ObjectId targetId = existing.IsNull ? table.Add((SymbolTableRecord)target) : existing;
            mapping.Map[source.ObjectId] = targetId;
            foreach (var field in DBObject.Fields(target.GetType(), false).Where(f => f.FieldType == typeof(ObjectId)))
            {
                var reference = (ObjectId)field.GetValue(target);
                if (reference.Database != source.Database || !(reference.Object is SymbolTableRecord record)) continue;
                Type tableType = record.OwnerId.Object.GetType();
                var ownTable = (SymbolTable)objects.Values.First(o => o.GetType() == tableType);
                field.SetValue(target, cloneInto(ownTable, record, mapping, DuplicateRecordCloning.Ignore));
            }
            return targetId;
        }
    }
}
