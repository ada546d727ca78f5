// Stands in for the host (Civil 3D): the station and offset of a point with a tolerance at the
// alignment's ends, which PrivaNex.EvdeTix calls.
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.Civil.DatabaseServices
{
    public partial class Alignment
    {
        /// <summary>As StationOffset without a tolerance, but a point up to tolerance beyond an end is measured along that end's piece, extended.</summary>
        public void StationOffset(double easting, double northing, double tolerance, ref double station, ref double offset)
        {
            try { StationOffset(easting, northing, ref station, ref offset); }
            catch (PointNotOnEntityException)
            {
                var point = new Point2d(easting, northing);
                pieces[0].Project(point, out double before, out double beforeOffset);
                pieces.Last().Project(point, out double after, out double afterOffset);
                if (before < 0 && before >= -tolerance) { station = StartingStation + before; offset = beforeOffset; }
                else if (after > pieces.Last().Length && after <= pieces.Last().Length + tolerance) { station = pieces.Last().StartStation + after; offset = afterOffset; }
                else throw;
            }
        }
    }
}
