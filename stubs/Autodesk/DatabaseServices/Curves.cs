// Stands in for the host (AutoCAD, Civil 3D): curves (lines, polylines, parcel segments) and their
// ends, with only the members the project calls.
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract partial class Curve : Entity
    {
        public virtual Point3d StartPoint { get; set; }
        public virtual Point3d EndPoint { get; set; }
    }

    /// <summary>Its ends are its first and last vertices.</summary>
    public partial class Polyline
    {
        public override Point3d StartPoint => new Point3d(vertices[0].X, vertices[0].Y, 0);
        public override Point3d EndPoint => new Point3d(vertices.Last().X, vertices.Last().Y, 0);
        internal override string DxfName => "LWPOLYLINE";
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class ParcelSegment : Autodesk.AutoCAD.DatabaseServices.Curve
    {
        internal override string DxfName => "AECC_PARCEL_SEGMENT";
    }
}
