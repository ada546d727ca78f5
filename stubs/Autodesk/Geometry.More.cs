// Stands in for the host (AutoCAD): more of its geometry types (2d points, vectors, planes, the
// user coordinate system's matrix, point collections, scales), with only the members the project calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point3d
    {
        public double[] ToArray() => new[] { X, Y, Z };
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    }

    public partial struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
    }

    public partial struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        internal double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
        internal Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);

        /// <summary>The angle of the vector's projection on the plane from the plane's X axis, counterclockwise about its normal, in [0, 2π).</summary>
        public double AngleOnPlane(Plane plane)
        {
            double angle = Math.Atan2(DotProduct(plane.Normal.CrossProduct(plane.XAxis)), DotProduct(plane.XAxis));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
    }

    public partial class Plane
    {
        public Plane(Point3d origin, Vector3d uAxis, Vector3d vAxis)
        {
            XAxis = uAxis;
            Normal = uAxis.CrossProduct(vAxis);
        }

        internal Vector3d XAxis { get; }
        internal Vector3d Normal { get; }
    }

    /// <summary>Holds only the coordinate system it maps to; the stand-in's drawings stay in the world system.</summary>
    public partial struct Matrix3d
    {
        private Matrix3d(CoordinateSystem3d coordinateSystem) { CoordinateSystem3d = coordinateSystem; }
        public static Matrix3d Identity => new Matrix3d(new CoordinateSystem3d(new Point3d(0, 0, 0), new Vector3d(1, 0, 0), new Vector3d(0, 1, 0)));
        public CoordinateSystem3d CoordinateSystem3d { get; }
    }

    public partial struct CoordinateSystem3d
    {
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis) { Origin = origin; Xaxis = xAxis; Yaxis = yAxis; }
        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
    }

    public partial class Point3dCollection : List<Point3d> { }

    public partial struct Scale3d
    {
        public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
    }
}
