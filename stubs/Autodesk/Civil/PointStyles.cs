// Stands in for the host (Civil 3D): a drawing's point styles, with only the members the project
// calls. A point style is a drawing object and its own COM face (AeccPointStyle).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices.Styles;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        private StylesRoot styles;
        public StylesRoot Styles => styles ?? (styles = new StylesRoot(Database));
    }
}

namespace Autodesk.Civil.DatabaseServices.Styles
{
    public enum PointMarkerDisplayType { UseSymbol }

    public enum MarkerSizeType { UseDrawingScale }

    public partial class StylesRoot
    {
        internal StylesRoot(Database database) { PointStyles = new PointStyleCollection(database); }
        public PointStyleCollection PointStyles { get; }
    }

    /// <summary>Names are matched without regard to case; a style dropped by a rollback is gone.</summary>
    public partial class PointStyleCollection
    {
        private readonly Database database;
        private readonly List<ObjectId> ids = new List<ObjectId>();

        internal PointStyleCollection(Database database) { this.database = database; }

        public ObjectId this[string name] => (find(name) ?? throw new Exception(ErrorStatus.KeyNotFound)).ObjectId;

        public ObjectId Add(string name)
        {
            if (find(name) != null) throw new Exception(ErrorStatus.DuplicateRecordName);
            ObjectId id = database.Add(new PointStyle { Name = name }, ObjectId.Null);
            ids.Add(id);
            return id;
        }

        internal IEnumerable<PointStyle> Styles => ids.Where(id => !id.IsErased).Select(id => (PointStyle)id.Object);

        private PointStyle find(string name) => Styles.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public partial class PointStyle : DBObject, AeccPointStyle
    {
        public string Name { get; internal set; }
        public PointMarkerDisplayType MarkerType { get; set; }
        public string MarkerSymbolName { get; set; }
        public MarkerSizeType SizeType { get; set; }
        public double MarkerSize { get; set; }
    }
}
