// Stands in for the host (Civil 3D): COGO points, each its own COM AeccPoint, and TIN surfaces
// with their vertices, with only the members the project calls.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.AECC.Interop.Land
{
    public partial interface AeccPoint
    {
        int Number { get; }
        string Name { get; }
        double Easting { get; }
        double Northing { get; }
        double Elevation { get; set; }
        string RawDescription { get; set; }
        string FullDescription { get; }
        double Rotation { get; set; }
    }
}

namespace Autodesk.Civil.ApplicationServices
{
    public partial class CivilDocument
    {
        public ObjectIdCollection GetAllPointIds() => Ids<CogoPoint>(Database);
        public ObjectIdCollection GetSurfaceIds() => Ids<Surface>(Database);
    }
}

namespace Autodesk.Civil.DatabaseServices
{
    public partial class CogoPoint : Entity, AeccPoint
    {
        internal CogoPoint(int number, Point3d location, string rawDescription)
        {
            Number = number;
            Easting = location.X;
            Northing = location.Y;
            Elevation = location.Z;
            RawDescription = rawDescription;
        }

        public int Number { get; }
        public string Name { get; set; }
        public double Easting { get; set; }
        public double Northing { get; set; }
        public double Elevation { get; set; }
        public string RawDescription { get; set; }
        /// <summary>The description after the description keys: the drawing has none.</summary>
        public string FullDescription => RawDescription;
        public double Rotation { get; set; }
        internal override string DxfName => "AECC_COGO_POINT";

        /// <summary>One past the drawing's highest point number.</summary>
        internal static int NextNumber(Database database) =>
            Autodesk.Civil.ApplicationServices.CivilDocument.GetCivilDocument(database).GetAllPointIds().Select(id => ((CogoPoint)id.Object).Number).DefaultIfEmpty(0).Max() + 1;
    }

    public abstract partial class Surface : Entity
    {
        public string Name { get; set; }
    }

    /// <summary>A TIN surface of the points it was made from.</summary>
    public partial class TinSurface : Surface
    {
        private readonly List<Point3d> points;

        internal TinSurface(string name, IEnumerable<Point3d> points)
        {
            Name = name;
            this.points = points.ToList();
        }

        public TinSurfaceVertexCollection Vertices
        {
            get
            {
                var vertices = new TinSurfaceVertexCollection();
                // Each read builds a new list from the points given at construction, so adding to
                // or removing from it leaves the surface unchanged. Civil 3D's own vertex
                // collection offers no such editing.
                vertices.AddRange(points.Select(p => new TinSurfaceVertex(p)));
                return vertices;
            }
        }
    }

    public partial class TinSurfaceVertexCollection : List<TinSurfaceVertex>
    {
        public override string ToString() => string.Join(" ", this);
    }

    public partial class TinSurfaceVertex
    {
        internal TinSurfaceVertex(Point3d location) { Location = location; }
        public Point3d Location { get; }
        public override string ToString() => Location.ToString();
    }
}
