/*
 * Holds a point's grid coordinates and elevation, and works out its station and offset against a
 * base alignment each time they are read. Points can then be sorted and deduplicated by station
 * before they become profile PVIs. Both derived values return -99999 when StationOffset throws
 * because the point is off the alignment, and callers filter on that value.
 */
using System;
using Autodesk.Civil;
using PrivaNex.Civil3D.Objects;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile
{
    public class PointToPVI: IComparable<PointToPVI>, IEquatable<PointToPVI>
    {
        private readonly AlignmentBase _alignmentBase;

        public double Northing { get; set; }
        public double Easting { get; set; }
        public double Elevation { get; set; }

        /// <summary>
        /// Recomputed on every read with nothing cached, so changing Easting or Northing changes
        /// the result.
        /// </summary>
        public double Station
        {
            get
            {
                var station = 0.0;
                var offset = 0.0;
                try
                {
                    _alignmentBase.Alignment.StationOffset(Easting, Northing, ref station, ref offset);
                    return station;
                }
                catch (PointNotOnEntityException)
                {
                    return -99999;
                }
            }
        }

        public double Offset
        {
            get
            {
                var station = 0.0;
                var offset = 0.0;
                try
                {
                    _alignmentBase.Alignment.StationOffset(Easting, Northing, ref station, ref offset);
                    return offset;
                }
                catch (PointNotOnEntityException)
                {
                    return -99999;
                }
            }
        }

        public PointToPVI(AlignmentBase alignmentBase, double northing, double easting, double elevation) : this(alignmentBase)
        {
            Northing = northing;
            Easting = easting;
            Elevation = elevation;
        }

        public PointToPVI(AlignmentBase alignmentBase)
        {
            _alignmentBase = alignmentBase;
        }

        /// <summary>
        /// Equality is by station only. Two points at the same station but with different
        /// elevations count as equal, and List.Contains relies on this to keep only the first one.
        /// Two off-alignment points also compare equal at -99999.
        /// </summary>
        public bool Equals(PointToPVI other)
        {
            if (other == null) return false;
            return Station.Equals(other.Station);
        }

        /// <summary>
        /// Orders by ascending station; List.Sort uses this to put PVIs in station order.
        /// </summary>
        public int CompareTo(PointToPVI other)
        {
            return Station.CompareTo(other.Station);
        }
    }
}
