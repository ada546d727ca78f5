// Stands in for the host (Civil 3D): layout profiles of an alignment, made of PVIs (each plain, or
// with a parabolic, symmetric or asymmetric, or a circular vertical curve), and profile views,
// with only the members the project calls. Grades are ratios; curve lengths are horizontal.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;

namespace Autodesk.Civil.DatabaseServices
{
    public enum ProfileType { FG }

    public enum ProfileEntityType { Tangent, Circular, ParabolaSymmetric, ParabolaAsymmetric }

    public partial class Profile : Entity
    {
        /// <summary>A PVI as kept: a struct, so that a transaction's snapshot holds its values.</summary>
        internal struct Vertex
        {
            internal double Station, Elevation, Length1, Length2;
            internal ProfileEntityType Type;
        }

        internal readonly List<Vertex> Vertices = new List<Vertex>();

        internal Profile(string name, ObjectId alignmentId)
        {
            Name = name;
            AlignmentId = alignmentId;
        }

        public string Name { get; set; }
        public string Description { get; set; } = "";
        public ProfileType ProfileType { get; } = ProfileType.FG;
        public ObjectId AlignmentId { get; }
        public double StartingStation => Vertices.Count == 0 ? 0 : Vertices[0].Station;
        public double EndingStation => Vertices.Count == 0 ? 0 : Vertices.Last().Station;
        public ProfilePVICollection PVIs => new ProfilePVICollection(this);

        /// <summary>A new layout profile, without PVIs, of the named alignment; style and label set are not kept.</summary>
        public static ObjectId CreateByLayout(string profileName, CivilDocument civilDocument, string alignmentName, string layerName, string styleName, string labelSetName)
        {
            ObjectId alignmentId = civilDocument.GetAlignmentIds().First(id => ((Alignment)id.Object).Name == alignmentName);
            var profile = new Profile(profileName, alignmentId) { Layer = layerName };
            return ((BlockTableRecord)civilDocument.Database.CurrentSpaceId.Object).AppendEntity(profile);
        }

        public double ElevationAt(double station)
        {
            evaluate(station, out double elevation, out _);
            return elevation;
        }

        public double GradeAt(double station)
        {
            evaluate(station, out _, out double grade);
            return grade;
        }

        /// <summary>A change of the PVIs; Modified is raised when the transaction that made it commits.</summary>
        internal void Change(Action change)
        {
            Touch();
            change();
        }

        /// <summary>On the tangent between the PVIs either side, unless the vertical curve of one of them spans the station.</summary>
        private void evaluate(double station, out double elevation, out double grade)
        {
            if (Vertices.Count < 2 || station < StartingStation || station > EndingStation) throw new ArgumentOutOfRangeException(nameof(station));
            int i = 1;
            while (i < Vertices.Count - 1 && Vertices[i].Station < station) i++;
            grade = (Vertices[i].Elevation - Vertices[i - 1].Elevation) / (Vertices[i].Station - Vertices[i - 1].Station);
            elevation = Vertices[i - 1].Elevation + grade * (station - Vertices[i - 1].Station);
            for (int k = Math.Max(1, i - 1); k <= Math.Min(i, Vertices.Count - 2); k++)
                onCurve(k, station, ref elevation, ref grade);
        }

        /// <summary>Where a circular curve between the two grades starts and ends, its tangents equal along them; returns the tangent length.</summary>
        internal static double CircleEnds(Vertex v, double g1, double g2, out double start, out double end)
        {
            double t1 = Math.Atan(g1), t2 = Math.Atan(g2), tangent = (v.Length1 + v.Length2) / (Math.Cos(t1) + Math.Cos(t2));
            start = v.Station - tangent * Math.Cos(t1);
            end = v.Station + tangent * Math.Cos(t2);
            return tangent;
        }

        private void onCurve(int k, double station, ref double elevation, ref double grade)
        {
            Vertex v = Vertices[k], before = Vertices[k - 1], after = Vertices[k + 1];
            double g1 = (v.Elevation - before.Elevation) / (v.Station - before.Station), g2 = (after.Elevation - v.Elevation) / (after.Station - v.Station);
            if (v.Type == ProfileEntityType.Circular && g1 != g2)
            {
                // A circle tangent to both grades, its tangents equal along them; side 1 for a sag (centre above).
                double t1 = Math.Atan(g1), t2 = Math.Atan(g2), side = g2 > g1 ? 1 : -1;
                double tangent = CircleEnds(v, g1, g2, out double start, out double end), radius = tangent / Math.Tan(Math.Abs(t2 - t1) / 2);
                if (station < start || station > end) return;
                double centerStation = start - side * radius * Math.Sin(t1);
                double centerElevation = v.Elevation - tangent * Math.Sin(t1) + side * radius * Math.Cos(t1);
                double rise = Math.Sqrt(radius * radius - (station - centerStation) * (station - centerStation));
                elevation = centerElevation - side * rise;
                grade = side * (station - centerStation) / rise;
            }
            else if (v.Type != ProfileEntityType.Tangent && v.Type != ProfileEntityType.Circular && station >= v.Station - v.Length1 && station <= v.Station + v.Length2)
            {
                // Two parabolas meeting at the PVI's station, with a common grade there, e above the PVI.
                double e = v.Length1 * v.Length2 * (g2 - g1) / (2 * (v.Length1 + v.Length2));
                if (station <= v.Station)
                {
                    double x = station - v.Station + v.Length1, a = e / (v.Length1 * v.Length1);
                    elevation = v.Elevation - g1 * v.Length1 + g1 * x + a * x * x;
                    grade = g1 + 2 * a * x;
                }
                else
                {
                    double y = v.Station + v.Length2 - station, a = e / (v.Length2 * v.Length2);
                    elevation = v.Elevation + g2 * v.Length2 - g2 * y + a * y * y;
                    grade = g2 - 2 * a * y;
                }
            }
        }
    }

    public partial class ProfilePVICollection : IEnumerable<ProfilePVI>
    {
        private readonly Profile profile;

        internal ProfilePVICollection(Profile profile) { this.profile = profile; }

        public int Count => profile.Vertices.Count;
        public ProfilePVI this[int index] => new ProfilePVI(profile, index);

        /// <summary>Adds a PVI without a curve, in station order.</summary>
        public ProfilePVI AddPVI(double station, double elevation)
        {
            int index = profile.Vertices.Count(v => v.Station < station);
            profile.Change(() => profile.Vertices.Insert(index, new Profile.Vertex { Station = station, Elevation = elevation }));
            return this[index];
        }

        public IEnumerator<ProfilePVI> GetEnumerator() => Enumerable.Range(0, Count).Select(i => this[i]).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => string.Join(" ", this);
    }

    /// <summary>The PVI at an index of a profile: its values are read and written there.</summary>
    public partial class ProfilePVI
    {
        private readonly Profile profile;
        private readonly int index;

        internal ProfilePVI(Profile profile, int index)
        {
            this.profile = profile;
            this.index = index;
        }

        public double Station { get => vertex.Station; set => change(v => { v.Station = value; return v; }); }
        public double Elevation { get => vertex.Elevation; set => change(v => { v.Elevation = value; return v; }); }
        public ProfileEntityType PVIType => vertex.Type;

        private Profile.Vertex vertex => profile.Vertices[index];

        /// <summary>Puts a vertical curve at the PVI, its lengths before and after the PVI (parabolas) or its whole length split in two (circle).</summary>
        internal void SetCurve(ProfileEntityType type, double length1, double length2) =>
            change(v => { v.Type = type; v.Length1 = length1; v.Length2 = length2; return v; });

        private void change(Func<Profile.Vertex, Profile.Vertex> edit)
        {
            Profile.Vertex v = edit(vertex);
            profile.Change(() => profile.Vertices[index] = v);
        }

        public override string ToString() =>
            FormattableString.Invariant($"({Station:0.###},{Elevation:0.###}") + (PVIType == ProfileEntityType.Tangent ? ")" : FormattableString.Invariant($" {PVIType} {vertex.Length1:0.###}/{vertex.Length2:0.###})"));
    }

    /// <summary>A profile view of an alignment: stations run along X from its origin (at the start station and datum elevation), elevations up Y, exaggerated.</summary>
    public partial class ProfileView : Entity
    {
        internal ProfileView(Alignment alignment, Point3d location, double elevationMin)
        {
            AlignmentId = alignment.ObjectId;
            Location = location;
            StationStart = alignment.StartingStation;
            StationEnd = alignment.EndingStation;
            ElevationMin = elevationMin;
        }

        public ObjectId AlignmentId { get; }
        public string AlignmentName => ((Alignment)AlignmentId.Object).Name;
        public Point3d Location { get; }
        public double StationStart { get; }
        public double StationEnd { get; }
        public double ElevationMin { get; }
        /// <summary>As its style's graph sets it.</summary>
        public double VerticalExaggeration => ((Styles.ProfileViewStyle)StyleId.Object).GraphStyle.VerticalExaggeration;

        /// <summary>False for a station outside the view.</summary>
        public bool FindXYAtStationAndElevation(double station, double elevation, ref double x, ref double y)
        {
            if (station < StationStart || station > StationEnd) return false;
            x = Location.X + station - StationStart;
            y = Location.Y + (elevation - ElevationMin) * VerticalExaggeration;
            return true;
        }
    }
}
