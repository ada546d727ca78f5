// Stands in for the host (AutoCAD): symbol tables and their records, with only the members the
// project calls. Names are matched without regard to case; a table lists its records in the order
// they were added, erased ones included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Symbol tables keep their records' ids in the order they were added and look records up by
    /// name without regard to case, erased records included; Add refuses a name only while a record
    /// that is not erased holds it, and a new layer without a linetype gets Continuous.
    /// </summary>
    public enum LineWeight { ByLayer, ByBlock, ByLineWeightDefault }

    public abstract partial class SymbolTable : DBObject, IEnumerable<ObjectId>
    {
        private readonly List<ObjectId> records = new List<ObjectId>();

        /// <summary>True for a record of that name, erased or not.</summary>
        public bool Has(string key) => find(key) != null;

        /// <summary>The first record of that name, erased or not.</summary>
        public ObjectId this[string key] => (find(key) ?? throw new Exception(ErrorStatus.KeyNotFound)).ObjectId;

        public ObjectId Add(SymbolTableRecord value)
        {
            if (records.Any(id => !id.IsErased && same((SymbolTableRecord)id.Object, value.Name)))
                throw new Exception(ErrorStatus.DuplicateRecordName);
            Touch();
            ObjectId recordId = Database.Add(value, ObjectId);
            records.Add(recordId);
            return recordId;
        }

        /// <summary>
        /// Lists erased records too, unlike AutoCAD, whose symbol table enumeration skips them
        /// unless IncludingErased is used.
        /// </summary>
        public IEnumerator<ObjectId> GetEnumerator() => records.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private SymbolTableRecord find(string key) => records.Select(id => (SymbolTableRecord)id.Object).FirstOrDefault(r => same(r, key));

        private static bool same(SymbolTableRecord record, string name) => record != null && string.Equals(record.Name, name, StringComparison.OrdinalIgnoreCase);
    }

    public partial class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public partial class BlockTable : SymbolTable { }

    public partial class LayerTable : SymbolTable
    {
        /// <summary>A layer without a linetype gets Continuous.</summary>
        public ObjectId Add(LayerTableRecord value)
        {
            if (value.LinetypeObjectId.IsNull)
                value.LinetypeObjectId = ((LinetypeTable)Database.LinetypeTableId.Object)["Continuous"];
            return base.Add(value);
        }
    }

    public partial class LinetypeTable : SymbolTable { }

    public partial class TextStyleTable : SymbolTable { }

    public partial class DimStyleTable : SymbolTable { }

    public partial class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";
        private readonly List<ObjectId> entities = new List<ObjectId>();

        public bool IsLayout => Name.StartsWith("*Model_Space", StringComparison.OrdinalIgnoreCase) || Name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase);
        public bool IsAnonymous => Name.StartsWith("*") && !IsLayout;

        public ObjectId AppendEntity(Entity entity)
        {
            Touch();
            ObjectId entityId = Database.Add(entity, ObjectId);
            entities.Add(entityId);
            return entityId;
        }

        public IEnumerator<ObjectId> GetEnumerator() => entities.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public ObjectId LinetypeObjectId { get; set; }
        public LineWeight LineWeight { get; set; } = LineWeight.ByLineWeightDefault;
        public string PlotStyleName { get; set; } = "Normal";
        public bool IsPlottable { get; set; } = true;
        public string Description { get; set; } = "";
        public bool IsFrozen { get; set; }
        public bool IsLocked { get; set; }
    }

    public partial class LinetypeTableRecord : SymbolTableRecord { }

    public partial class TextStyleTableRecord : SymbolTableRecord
    {
        public double TextSize { get; set; }
    }

    public partial class DimStyleTableRecord : SymbolTableRecord { }
}
