// Stands in for the host (AutoCAD): the 2D point and the point collection of its geometry, with only the members the project (and the civil objects) call.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point2d
    {
        public double this[int i] => i == 0 ? X : i == 1 ? Y : throw new IndexOutOfRangeException();
    }

    public partial class Point3dCollection : List<Point3d> { }
}
