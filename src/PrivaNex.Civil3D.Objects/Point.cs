using System;
using Autodesk.AECC.Interop.Land;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;

namespace PrivaNex.Civil3D.Objects
{
    /// <summary>
    /// A survey point; setting AlignmentBase or ProfileBase recomputes station, offset or profile
    /// elevation at once.
    /// </summary>
    public class Point : IEquatable<Point>, IComparable<Point>
    {
        private AlignmentBase _alignmentBase;
        private ProfileBase _profileBase;

        public long Number { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Alignment to calculate point location referenced to
        /// </summary>
        public AlignmentBase AlignmentBase
        {
            get => _alignmentBase;
            set
            {
                _alignmentBase = value;
                // Overwrites Station and Offset whenever a new alignment is assigned.
                getStationOffset();
            }
        }

        /// <summary>
        /// Profile to calculate point location referenced to
        /// </summary>
        public ProfileBase ProfileBase
        {
            get => _profileBase;
            set
            {
                _profileBase = value;
                // Uses the Station already stored, so assign the alignment before the profile;
                // throws if value is null or the station is outside the profile range.
                ProfileElevation = ProfileBase.Profile.ElevationAt(Station);
            }
        }

        /// <summary>
        /// Northing point coordinate
        /// </summary>
        public double Northing { get; set; }

        /// <summary>
        /// Formatted Northing point coordinate
        /// </summary>
        public string NorthingFormatted
        {
            get
            {
                var precision = CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Coordinate.Precision.Value;
                // Fixed-point with the drawing's coordinate precision, e.g. 1234.5678 with
                // precision 2 gives "1234.57".
                return Northing.ToString($"F{precision}");
            }
        }

        /// <summary>
        /// Easting point coordinate
        /// </summary>
        public double Easting { get; set; }

        /// <summary>
        /// Formatted Easting point coordinate
        /// </summary>
        public string EastingFormatted
        {
            get
            {
                var precision = CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Coordinate.Precision.Value;
                return Easting.ToString($"F{precision}");
            }
        }

        /// <summary>
        /// Elevation point coordinate
        /// </summary>
        public double Elevation { get; set; }

        /// <summary>
        /// Formatted Elevation point coordinate
        /// </summary>
        public string ElevationFormatted
        {
            get
            {
                // A NaN elevation formats as null rather than "NaN".
                if (Double.IsNaN(Elevation)) return null;
                var precision = CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Elevation.Precision.Value;
                return Elevation.ToString($"F{precision}");
            }
        }

        /// <summary>
        /// Profile elevation
        /// </summary>
        public double ProfileElevation { get; set; }

        /// <summary>
        /// Formatted Profile elevation
        /// </summary>
        public string ProfileElevationFormatted
        {
            get
            {
                if (Double.IsNaN(ProfileElevation)) return null;
                var precision = CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Elevation.Precision.Value;
                return ProfileElevation.ToString($"F{precision}");
            }
        }

        /// <summary>
        /// Full description from the survey database
        /// </summary>
        public string Description { get; set; }

        public string RawDescription { get; set; }

        /// <summary>
        /// Station along alignment
        /// </summary>
        public double Station { get; set; }

        /// <summary>
        /// Formatted station
        /// </summary>
        public string StationFormatted => AlignmentBase == null ? "0" : AlignmentBase.Alignment.GetStationStringWithEquations(Station);

        /// <summary>
        /// Offset from centerline
        /// </summary>
        public double Offset { get; set; }

        /// <summary>
        /// Formatted offset
        /// </summary>
        public string OffsetFormatted
        {
            get
            {
                var precision = CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Distance.Precision.Value;
                return Offset.ToString($"F{precision}");
            }
        }

        /// <summary>
        /// Alignment
        /// </summary>
        public string Alignment => AlignmentBase == null ? null : AlignmentBase.Name;

        /// <summary>
        /// Profile
        /// </summary>
        public string Profile => ProfileBase == null ? null : ProfileBase.Name;

        /// <summary>
        /// Point constructor
        /// </summary>
        /// <param name="point"></param>
        public Point(AeccPoint point)
        {
            Number = point.Number;
            Name = point.Name;
            Northing = point.Northing;
            Easting = point.Easting;
            Elevation = point.Elevation;
            Description = point.FullDescription;
            RawDescription = point.RawDescription;
            // Station, offset and profile elevation start at zero until an alignment or profile is
            // assigned.
            Station = 0;
            Offset = 0;
            ProfileElevation = 0;
        }

        /// <summary>
        /// Point constructor with <see cref="AlignmentBase"/>
        /// </summary>
        /// <param name="point"></param>
        /// <param name="alignmentBase"></param>
        public Point(AeccPoint point, AlignmentBase alignmentBase) : this(point)
        {
            AlignmentBase = alignmentBase;
        }

        /// <summary>
        /// Calculate station and offset referenced to the alignment provided
        /// </summary>
        private void getStationOffset()
        {
            // A null alignment leaves the current station and offset untouched.
            if (_alignmentBase == null) return;

            double offset = 0;
            double station = 0;
            try
            {
                // A point off the alignment throws PointNotOnEntityException; Station and Offset
                // are then zero, as for a point with no alignment yet.
                _alignmentBase.Alignment.StationOffset(Easting, Northing, ref station, ref offset);
                Station = station;
                Offset = offset;
            }
            catch (PointNotOnEntityException)
            {
                Station = 0;
                Offset = 0;
            }
        }

        /// <summary>
        /// Point number as string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Number.ToString();
        }

        public bool Equals(Point other)
        {
            // Points are identified by number alone.
            return other != null && Number.Equals(other.Number);
        }

        public int CompareTo(Point other)
        {
            return Number.CompareTo(other.Number);
        }
    }
}
