/*
 * Works out a target elevation at a picked point relative to Civil 3D alignments. A Marker holds
 * the point and a primary alignment. Callers fill Station1/Offset1 and the neighbor pair through
 * GetStationOffset, then set Elevation in one of two ways: from a neighboring alignment's profile
 * (GetElevationFromNeighborProfile) or from a typed value (GetElevationManually). Both add a
 * difference chosen by Settings.ByGrade: a grade times the absolute offset plus a distance, a
 * fixed difference, or a two-part gutter slope. Elevation -99999 marks that no value was obtained,
 * and Settings sizes its drawing defaults by the drawing's units.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using PrivaNex.Civil3D.Objects;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.Civil.Settings;
using Autodesk.Civil.ApplicationServices;
using PrivaNex.Civil3D.Objects.GetAlignment;
using PrivaNex.Civil3D.Objects.GetProfile;
using Autodesk.AutoCAD.EditorInput;
using System;
using PrivaNex.AutoCAD;

namespace PrivaNex.EvdeTix.ProfileUtilities.Markers
{
    public class Marker
    {
        private Point3d _point;
        private readonly Settings _settings;
        public AlignmentBase AlignmentBase;
        public AlignmentBase AlignmentBaseNeighbor;

        /// <summary>
        /// Pair 1 is measured against AlignmentBase and pair 2 against AlignmentBaseNeighbor; Grade
        /// holds the profile grade read at Station2 as a fraction.
        /// </summary>
        public double Station1;
        public double Offset1;
        public double Station2;
        public double Offset2;
        public double Elevation;
        public double Grade;

        private double Direction1
        {
            // Bearing of the alignment at the stored station and offset, taken from PointLocation;
            // getDirection shows what happens when that lookup fails.
            get { return getDirection(AlignmentBase, Station1, Offset1);}
        }
        private double Direction2
        {
            get { return getDirection(AlignmentBaseNeighbor, Station2, Offset2);}
        }

        /// <summary>
        /// True when the angle between the two bearings, folded into 0..pi, is at most 90°: 0.3 and
        /// 1.5 rad are 1.2 apart, and 0.05 and 6.23 rad 0.1 apart, both within 1.571.
        /// </summary>
        public bool SameDirection
        {
            get
            {
                return Math.Abs(Math.IEEERemainder(Direction1 - Direction2, 2 * Math.PI)) <= Math.PI / 2;
            }
        }

        public Marker(Settings settings, Point3d point, AlignmentBase alignmentBase)
        {
            _settings = settings;
            _point = point;
            AlignmentBase = alignmentBase;
        }

        /// <summary>
        /// Projects the stored point onto the given alignment and writes station and offset into
        /// the caller's variables. If the point cannot be projected, it reports the alignment by
        /// name and returns false.
        /// </summary>
        public bool GetStationOffset(AlignmentBase alignmentBase, ref double station, ref double offset)
        {
            try
            {
                alignmentBase.Alignment.StationOffset(_point.X,_point.Y, ref station, ref offset);
                return true;
            }
            catch (Autodesk.Civil.PointNotOnEntityException)
            {
                Active.WriteMessage("\nPoint Chosen is not parallel to alignment '{0}'.", alignmentBase.Name);
                return false;
            }

        }
        private double getDirection(AlignmentBase alignmentBase, double station, double offset)
        {
            double easting = 0, northing = 0, dir = 0;
            try
            {
                // Only dir is used; the easting and northing it computes are discarded.
                alignmentBase.Alignment.PointLocation(station, offset, 0, ref easting, ref northing, ref dir);
            }
            catch (Exception)
            {
                Active.WriteMessage("\nUnable to get direction for alignment '{0}'.", alignmentBase.Name);
            }
            // After a failed lookup dir is still 0, so a failure reads as a bearing of zero rather
            // than an error.
            return dir;

        }

        public void GetElevationFromNeighborProfile()
        {
            // Set first so that every early return below leaves the -99999 no-value marker.
            Elevation = -99999;
            Active.WriteMessage("\nSelect Neighboring Alignment.");
            GetAlignment getAlignment = new GetAlignment();
            if (getAlignment.AlignmentBase == null)
            {
                Active.WriteMessage("\nProblem Selecting Neighboring Alignment.");
                return;
            }

            AlignmentBaseNeighbor = getAlignment.AlignmentBase;
            // Fills Station2/Offset2; a failed projection stops here with Elevation still at
            // -99999.
            if (!GetStationOffset(AlignmentBaseNeighbor, ref Station2, ref Offset2)) return;

            double elevationDiff=0;
            // Mode 0 example: Grade 2, Offset2 -10 and Dist 0.5 give 0.02*10+0.5 = 0.7. Any
            // ByGrade other than 0 or 1 picks the gutter form. With GutterG1 2, GutterG2 8,
            // GutterOF 0.6 and an offset of 5, G1 covers the 4.4 beyond GutterOF and G2 the 0.6
            // inside it: 0.088+0.048 plus GutterDiff.
            if (_settings.ByGrade == 0)
                elevationDiff = _settings.Grade * 0.01 * Math.Abs(Offset2) + _settings.Dist;
            else if (_settings.ByGrade == 1)
                elevationDiff = _settings.ElevDiff;
            else
                elevationDiff = _settings.GutterG1 * 0.01 * (Math.Abs(Offset2) - Math.Abs(_settings.GutterOF)) +
                             _settings.GutterG2 * 0.01 * Math.Abs(_settings.GutterOF) + _settings.GutterDiff;


            
            if (AlignmentBaseNeighbor.ContainsProfiles() == false)
            {
                Active.WriteMessage("\nNo Profiles Available for Alignment '{0}'.", AlignmentBaseNeighbor.Name);
                return;
            }

            // Lets the user pick one of the neighbor's profiles; a null result ends the call
            // without a message.
            GetProfile getProfile2 =new GetProfile(AlignmentBaseNeighbor);
            if (getProfile2.ProfileBase==null) return;

            Autodesk.Civil.DatabaseServices.Profile profile2 = getProfile2.ProfileBase.Profile;
            try
            {
                Elevation = profile2.ElevationAt(Station2)+elevationDiff;
                // Grade comes back as a fraction and is scaled by 100 for display, so with three
                // decimal digits 0.0125 prints as 1.250%.
                Grade = profile2.GradeAt(Station2);
                // A copy, as the current culture's own format may be read-only.
                var format = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.CurrentInfo.Clone();
                // The F specifier carries no precision of its own, so it takes these three digits.
                format.NumberDecimalDigits = 3;
                Active.WriteMessage(string.Format(format, "\nThe instantaneous grade is {0,3:F}%.", Grade*100));         
            }
            catch
            {
                // Any failure reading elevation or grade from the profile brings Elevation back to
                // the no-value marker.
                Active.WriteMessage("\nNo profile elevation found for point.");
                Elevation = -99999;
            }


        }

        public void GetElevationManually()
        {
            Elevation = -99999;

            PromptDoubleResult elevResult = Active.Editor.GetDouble("\nEnter an elevation: ");
            // Any non-OK status, such as a cancel, leaves Elevation at -99999.
            if (elevResult.Status != PromptStatus.OK)
            {
                Active.WriteMessage("\n*Cancel*\n");
                return;
            }

            // Offset1 is used as it stands, so it must already hold the point's offset to
            // AlignmentBase. The three modes match the neighbor case: in mode 1 with ElevDiff
            // 0.15, an entry of 100 gives 100.15.
            double elevationDiff = 0;
            if (_settings.ByGrade == 0)
                elevationDiff = _settings.Grade * 0.01 * Math.Abs(Offset1) + _settings.Dist;
            else if (_settings.ByGrade == 1)
                elevationDiff = _settings.ElevDiff;
            else
                elevationDiff = _settings.GutterG1 * 0.01 * (Math.Abs(Offset1) - Math.Abs(_settings.GutterOF)) +
                                  _settings.GutterG2 * 0.01 * Math.Abs(_settings.GutterOF) + _settings.GutterDiff;

            Elevation = elevResult.Value + elevationDiff;
        }


    }

    /// <summary>
    /// Marker options, marked serializable; ByGrade selects the elevation-difference mode that
    /// Marker applies.
    /// </summary>
    [Serializable]
    public class Settings
    {
        public short MarkerType = 1;
        public double CircleDia = 0.125;
        public short DrawGradeLine = 0;
        public double GradeLineLength = 0.375;
        public string MarkerLayer = "*Current*";
        public string GradeLayer = "*Current*";
        public double Grade;
        public double Dist;
        public double ElevDiff;
        public double GutterOF;
        public double GutterG1;
        public double GutterG2;
        public double GutterDiff;
        public short FromAlignProf = 0;
        public short ByGrade = 0;

        public Settings()
        {
            // Replaces the field initializers based on the active drawing's units: meter drawings
            // get 3 and 12, all others 0.125 and 0.375. An open Civil 3D document is needed when
            // this is constructed.
            DrawingUnitType drawingUnitType = CivilApplication.ActiveDocument.Settings.DrawingSettings.UnitZoneSettings.DrawingUnits;
            if (drawingUnitType == DrawingUnitType.Meters)
            {

                CircleDia = 3;
                GradeLineLength = 12;
            }
            else
            {
                CircleDia = 0.125;
                GradeLineLength = 0.375;
            }
        }


    }

}
