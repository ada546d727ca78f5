// Stands in for the host (AutoCAD): 2d vectors of its geometry, with only the members the project calls.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public partial struct Point2d
    {
        public Vector2d GetVectorTo(Point2d point) => new Vector2d(point.X - X, point.Y - Y);
    }

    public partial struct Vector2d
    {
        public Vector2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }

        /// <summary>Counterclockwise from the X axis, in [0, 2π).</summary>
        public double Angle
        {
            get
            {
                double angle = Math.Atan2(Y, X);
                return angle < 0 ? angle + 2 * Math.PI : angle;
            }
        }
    }
}
