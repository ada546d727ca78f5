// Stands in for the host (Civil 3D): what PrivaNex.EvdeTix calls of a profile's vertical curves (the curve of a
// PVI, its ends, length and high or low point) and of a profile view's style.
using System;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Autodesk.Civil.DatabaseServices
{
    public enum VerticalCurveType { Crest, Sag }

    public partial class ProfilePVI
    {
        /// <summary>The PVI's vertical curve, null without one.</summary>
        public ProfileEntity VerticalCurve =>
            vertex.Type == ProfileEntityType.Circular ? new ProfileCircular(profile, index)
            : vertex.Type == ProfileEntityType.ParabolaSymmetric ? new ProfileParabolaSymmetric(profile, index)
            : vertex.Type == ProfileEntityType.ParabolaAsymmetric ? (ProfileEntity)new ProfileParabolaAsymmetric(profile, index) : null;
    }

    /// <summary>The vertical curve of a PVI, read from the profile: it spans Length1 before and Length2 after the PVI's station (a circle's whole length horizontally).</summary>
    public abstract partial class ProfileEntity
    {
        private protected readonly Profile Profile;
        private protected readonly Profile.Vertex Vertex;

        internal ProfileEntity(Profile profile, int index)
        {
            Profile = profile;
            Vertex = profile.Vertices[index];
            double g1 = grade(profile.Vertices[index - 1], Vertex), g2 = grade(Vertex, profile.Vertices[index + 1]);
            CurveType = g2 < g1 ? VerticalCurveType.Crest : VerticalCurveType.Sag;
            if (Vertex.Type != ProfileEntityType.Circular)
            {
                StartStation = Vertex.Station - Vertex.Length1;
                EndStation = Vertex.Station + Vertex.Length2;
                return;
            }
            Profile.CircleEnds(Vertex, g1, g2, out double start, out double end);
            StartStation = start;
            EndStation = end;
        }

        public ProfileEntityType EntityType => Vertex.Type;
        public double StartStation { get; }
        public double EndStation { get; }
        public double StartElevation => Profile.ElevationAt(StartStation);
        public double EndElevation => Profile.ElevationAt(EndStation);
        public double Length => EndStation - StartStation;
        public VerticalCurveType CurveType { get; }

        /// <summary>Where the grade, which runs steadily from one tangent's to the other's, is zero; at the higher (crest) or lower (sag) end when it never is.</summary>
        public double HighLowPointStation
        {
            get
            {
                double low = StartStation, high = EndStation, sign = CurveType == VerticalCurveType.Crest ? 1 : -1;
                if (sign * Profile.GradeAt(low) <= 0 || sign * Profile.GradeAt(high) >= 0)
                    return (Profile.ElevationAt(low) - Profile.ElevationAt(high)) * sign > 0 ? low : high;
                for (int i = 0; i < 60; i++)
                {
                    double middle = (low + high) / 2;
                    if (sign * Profile.GradeAt(middle) > 0) low = middle;
                    else high = middle;
                }
                return (low + high) / 2;
            }
        }

        public double HighLowPointElevation => Profile.ElevationAt(HighLowPointStation);

        private static double grade(Profile.Vertex from, Profile.Vertex to) => (to.Elevation - from.Elevation) / (to.Station - from.Station);
    }

    public partial class ProfileCircular : ProfileEntity
    {
        internal ProfileCircular(Profile profile, int index) : base(profile, index) { }
    }

    public partial class ProfileParabolaSymmetric : ProfileEntity
    {
        internal ProfileParabolaSymmetric(Profile profile, int index) : base(profile, index) { }
    }

    public partial class ProfileParabolaAsymmetric : ProfileEntity
    {
        internal ProfileParabolaAsymmetric(Profile profile, int index) : base(profile, index) { }
        public double AsymmetricLength1 => Vertex.Length1;
        public double AsymmetricLength2 => Vertex.Length2;
    }

    public partial class ProfileView
    {
        /// <summary>A view takes the drawing's first profile view style.</summary>
        public ObjectId StyleId => StylesRoot.Of(Database).ProfileViewStyles.FirstOrDefault();
    }
}
