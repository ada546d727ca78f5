// Stands in for the host (AutoCAD): drawing entities, with only the members the project (and the
// host stand-in's built-in commands) call.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Entity : DBObject
    {
        public string Layer { get; set; } = "0";
    }

    public partial class DBPoint : Entity
    {
        public DBPoint() { }
        public DBPoint(Point3d position) { Position = position; }
        public Point3d Position { get; set; }
        internal override string DxfName => "POINT";
    }

    public partial class Line : Curve
    {
        public Line() { }
        public Line(Point3d pointer1, Point3d pointer2) { StartPoint = pointer1; EndPoint = pointer2; }
    }
}
