// Stands in for the host (AutoCAD): rotation of its geometry, with only the members the project calls.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Vector3d
    {
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
    }

    public partial struct Matrix3d
    {
        /// <summary>Turns the world's axes and origin by angle (radians, counterclockwise about axis) about center.</summary>
        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            double length = Math.Sqrt(axis.DotProduct(axis)), cos = Math.Cos(angle), sin = Math.Sin(angle);
            var k = new Vector3d(axis.X / length, axis.Y / length, axis.Z / length);
            Func<Vector3d, Vector3d> turn = v =>
            {
                Vector3d kv = k.CrossProduct(v);
                double along = k.DotProduct(v) * (1 - cos);
                return new Vector3d(v.X * cos + kv.X * sin + k.X * along, v.Y * cos + kv.Y * sin + k.Y * along, v.Z * cos + kv.Z * sin + k.Z * along);
            };
            Vector3d origin = turn(new Vector3d(-center.X, -center.Y, -center.Z));
            return new Matrix3d(new CoordinateSystem3d(new Point3d(center.X + origin.X, center.Y + origin.Y, center.Z + origin.Z), turn(new Vector3d(1, 0, 0)), turn(new Vector3d(0, 1, 0))));
        }
    }
}
