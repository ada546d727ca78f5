/*
 * Places station/offset labels for a chosen Civil 3D alignment. Picked points or selected lines
 * are turned into a station and offset, given an elevation from a profile or a typed value, and
 * written into text templates held in a settings Xrecord. SOELabelSingle draws a leader, polyline
 * or free label for each picked point. SOELabelMultipleLines labels selected lines, and SOEList
 * only prints values to the command line. getAlignment and getProfile must run first, and
 * LeaderPoints and TextAngle must be filled before the label creators read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using ap = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.Settings;
using Autodesk.Civil.ApplicationServices;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetAlignment;
using PrivaNex.Civil3D.Objects.GetProfile;
using PrivaNex.Civil3D.COM;
using PrivaNex.AutoCAD.Objects;

namespace PrivaNex.EvdeTix.AlignmentUtilities.Labeling
{
    /// <summary>
    /// Holds state that carries between the prompt steps and the drawing steps. An instance is
    /// bound to the document that was active when it was built, because the editor and database are
    /// taken in field initializers. Most methods read Alignment, Profile, TextAngle or LeaderPoints
    /// left behind by an earlier call, so they are not independent of each other.
    /// </summary>
    public class SOELabels
    {
        /// <summary>
        /// Taken once at construction, so every prompt and message of this instance goes to that
        /// document, even if the user switches drawings later.
        /// </summary>
        private readonly Editor ed = ap.DocumentManager.MdiActiveDocument.Editor;
        /// <summary>
        /// Taken at construction like the editor. All transactions, dictionary reads and
        /// current-space writes below target this database.
        /// </summary>
        private readonly Database db = ap.DocumentManager.MdiActiveDocument.Database;
        /// <summary>
        /// Set again from db at the start of each command and each creator. GetLines uses it
        /// without setting it, so a command must have set it first.
        /// </summary>
        private Autodesk.AutoCAD.DatabaseServices.TransactionManager tm;
        /// <summary>
        /// Set only by getAlignment. Every station, offset and station-string call goes through it,
        /// which is why each command returns at once when getAlignment fails.
        /// </summary>
        private AlignmentBase Alignment;
        /// <summary>
        /// Set by getProfile only when the user picks a profile. It is read for elevation and grade
        /// only when _profileChosen is true.
        /// </summary>
        private ProfileBase Profile;
        /// <summary>
        /// Direction in radians that decides which side the text sits on and how it is rotated.
        /// GetRemainingPoints sets it to the last leader segment, and the line loop sets it to
        /// point from the labelled end toward the other end. The leader, polyline and multi-label
        /// creators read it.
        /// </summary>
        private double TextAngle;
        /// <summary>
        /// Vertices picked by GetRemainingPoints, first pick first, cleared at the start of each
        /// pick sequence. The creators index [0], [1] and [Count - 1], and the last entry is where
        /// the text goes, so at least two points are needed.
        /// </summary>
        private readonly List<Point3d> LeaderPoints = new List<Point3d>();
        /// <summary>
        /// Filled by GetLines and walked by SOELabelMultipleLines. GetLines appends to it and never
        /// replaces it.
        /// </summary>
        private readonly List<Line> LinestoLabel = new List<Line>();
        /// <summary>
        /// Set true only when getProfile stores a profile. While it is false, callers reach
        /// GetElevation only with a typed elevation source, so Profile is never read.
        /// </summary>
        private bool _profileChosen;

        #region "SOE LABELS"
        /// <summary>
        /// Interactive loop in which each picked point gives one label and, optionally, one point
        /// object, until Enter or Esc at the point prompt. Settings are read once before the loop
        /// starts. A cancel inside any later prompt ends the whole command through return, but a
        /// point outside the corridor only skips that point.
        /// </summary>
        public void SOELabelSingle()
        {
            tm = db.TransactionManager;
            // The first check gives Settings a chance to create the record when it is missing. The
            // second check ends the command if the record still does not exist.
            if (!EvdeTixUtil.CheckforXrecord("STATION_LABEL_SETTINGS")) { new Settings(); }
            if (!EvdeTixUtil.CheckforXrecord("STATION_LABEL_SETTINGS")) { return; }
            // getProfile passes the chosen alignment to GetProfile, so the alignment must be
            // chosen first. Choosing no profile does not stop the command.
            if (!getAlignment()) { return; }
            getProfile();
            // The lock covers the whole picking loop. Each creator still takes its own nested lock
            // and its own transaction for the entities it adds.
            using (ap.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    try
                    {
                        //get the stored settings
                        DBDictionary nod = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
                        // The settings sit in the EVDETIX_SETTINGS sub-dictionary of the named
                        // objects dictionary, under the same key that was checked above.
                        DBDictionary ToolsNamedObjectsDictionary = (DBDictionary)tr.GetObject(nod.GetAt("EVDETIX_SETTINGS"), OpenMode.ForRead);
                        var GeneralSettings = (Xrecord)tr.GetObject(ToolsNamedObjectsDictionary.GetAt("STATION_LABEL_SETTINGS"), OpenMode.ForRead);
                        // Settings are positional, used in this file as: 0 text on/off, 1 points
                        // on/off, 2 label style, 3 line extend, 4 arrow, 5 arrow size, 6 and 7
                        // above and below templates, 8 elevation source, 9 difference mode, 10–12
                        // grade, distance, difference, 13 point layer, 14 along distance, 15
                        // corridor width, 16 and 17 layers, 18 text gap, 19–22 gutter values, 23
                        // text style, 24 dimension style.
                        var Settings = GeneralSettings.Data.AsArray();
                        // Committed right after reading. The loop below uses only the Settings
                        // array, and the entity creators open transactions of their own.
                        tr.Commit();

                        // Leaves only through return. The one continue, for a point outside the
                        // corridor, skips to the next pick.
                        while (true)
                        {
                            //click on a point
                            Point3d? firstPoint = GetFirstPoint();

                            // A null here means Enter or Esc at the point prompt, which ends the
                            // command normally.
                            if (!firstPoint.HasValue) { return; }

                            //sta/offset
                            var station = 0d;
                            var offset = 0d;

                            // StationOffset fills station and offset by reference. A point the
                            // alignment cannot project onto throws PointNotOnEntityException, and
                            // that ends the command rather than skipping the point.
                            try { Alignment.Alignment.StationOffset(firstPoint.Value.X, firstPoint.Value.Y, 0, ref station, ref offset); }
                            catch (Autodesk.Civil.PointNotOnEntityException)
                            {
                                ed.WriteMessage("\nPoint Chosen is not parallel to the alignment.");
                                return;
                            }

                            // Settings[15] is a full corridor width, so it is halved before
                            // comparing. With a width of 100, an offset of -49 passes and 51 is
                            // rejected; the sign is ignored, so both sides are tested alike.
                            if (Math.Abs(offset) > (Convert.ToDouble(Settings[15].Value) / 2))
                            {
                                ed.WriteMessage("\nPoint chosen is outside of corridor.  Perhaps you chose the wrong alignment?");
                                continue;
                            }

                            //get elevation from profile
                            var Elev = 0d;
                            // An elevation is needed only when either template contains
                            // {ELEVATION}, matched in upper case, or when points are to be
                            // created. Otherwise Elev stays 0.
                            if (Settings[6].Value.ToString().ToUpper().Contains("{ELEVATION}") || Convert.ToInt32(Settings[1].Value) == 1 || Settings[7].Value.ToString().ToUpper().Contains("{ELEVATION}"))
                            {
                                // With a profile chosen, Settings[8] decides whether GetElevation
                                // reads the profile or asks the user for a value.
                                if(_profileChosen)
                                {
                                    Elev = GetElevation(station, offset, Convert.ToInt32(Settings[8].Value), Convert.ToInt32(Settings[9].Value),
                                                    Convert.ToDouble(Settings[10].Value), Convert.ToDouble(Settings[11].Value), Convert.ToDouble(Settings[12].Value),
                                                    Convert.ToDouble(Settings[19].Value), Convert.ToDouble(Settings[20].Value), Convert.ToDouble(Settings[21].Value), Convert.ToDouble(Settings[22].Value));
                                    // -99999 is the value GetElevation returns on a profile error
                                    // or a cancelled prompt. Testing below -99998 avoids exact
                                    // float equality, and a hit ends the whole command.
                                    if (Elev < -99998) return;
                                } else
                                {
                                    if (Convert.ToInt32(Settings[8].Value) == 1) //only if getelevation
                                    {
                                        //ask for an elevation even if we don't need is so the offsets are calculated.
                                        Elev = GetElevation(station, offset, Convert.ToInt32(Settings[8].Value), Convert.ToInt32(Settings[9].Value),
                                                        Convert.ToDouble(Settings[10].Value), Convert.ToDouble(Settings[11].Value), Convert.ToDouble(Settings[12].Value),
                                                        Convert.ToDouble(Settings[19].Value), Convert.ToDouble(Settings[20].Value), Convert.ToDouble(Settings[21].Value), Convert.ToDouble(Settings[22].Value));
                                        if (Elev < -99998) return;
                                    } else {                                        
                                        // With no profile and no typed elevation, any {ELEVATION}
                                        // token shows 0 and points are created at 0.
                                        Elev = 0;
                                    }
                                } 
                            }

                            //create label entities
                            string above;
                            string below;

                            // Text labels are drawn only when Settings[0] is 1. With any other
                            // value, only the point step below runs.
                            if (Convert.ToInt32(Settings[0].Value) == 1)
                            {
                                // Both templates get the same station, offset and elevation. If
                                // either result is empty, the creators fall back to a single line
                                // of text.
                                above = CreateText(station, offset, Elev, Settings[6].Value.ToString());
                                below = CreateText(station, offset, Elev, Settings[7].Value.ToString());

                                if (Convert.ToInt32(Settings[2].Value) == 0) //Leader Label
                                {
                                    // GetRemainingPoints must succeed first, because it fills
                                    // LeaderPoints and TextAngle that the creator reads. A cancel
                                    // during it ends the command.
                                    if (GetRemainingPoints(firstPoint.Value)) { CreateAcadLeaderLabel(above, below, Settings[16].Value.ToString(), Settings[23].Value.ToString(), Settings[24].Value.ToString()); }
                                    else { return; }
                                }
                                else if (Convert.ToInt32(Settings[2].Value) == 1) //Polyline label
                                {
                                    // The polyline label also gets the line extend flag, the arrow
                                    // flag, the arrow size, the second layer and Settings[18] as
                                    // the gap between the line end and the text.
                                    if (GetRemainingPoints(firstPoint.Value)) { CreatePlineLabel(above, below, Convert.ToInt32(Settings[3].Value), Convert.ToInt32(Settings[4].Value), Convert.ToDouble(Settings[5].Value), Settings[16].Value.ToString(), Settings[17].Value.ToString(), Convert.ToDouble(Settings[18].Value), Settings[23].Value.ToString()); }
                                    else { return; }
                                }
                                else //Basic label (unattached)
                                {
                                    // The unattached label asks for its own insertion point and
                                    // rotation, so TextAngle is not used here. A false return,
                                    // from a cancel or a drawing error, ends the command.
                                    if(!CreateLabel(firstPoint.Value, above, below, Convert.ToInt32(Settings[3].Value), Convert.ToDouble(Settings[14].Value), Settings[16].Value.ToString(), Settings[17].Value.ToString(), Convert.ToDouble(Settings[18].Value), Settings[23].Value.ToString())) { return; }
                                }
                            }

                            //Create the points if necessary
                            if (Convert.ToInt32(Settings[1].Value) == 1) { if(!SetPoints(firstPoint.Value, Settings[13].Value.ToString(), Elev)) { return; } }
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ee)
                    {
                        // Catches AutoCAD runtime exceptions raised while reading settings or in
                        // the loop that the helpers do not handle themselves. Other exception
                        // types pass through.
                        tr.Abort();
                        ed.WriteMessage("\nProblem occured because " + ee.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Returns false when the drawing has no alignments or the user picks none. On success it
        /// stores the choice in Alignment for all later station and offset calls.
        /// </summary>
        private bool getAlignment()
        {
            Alignments Align = new Alignments();
            // With no alignments the picker below is never created, and the message explains why
            // the command stopped.
            if (Align.Count < 1) { ed.WriteMessage("\nDrawing does not contain any alignments."); return false; }
            GetAlignment AlignmentChoice = new GetAlignment();
            if (AlignmentChoice.AlignmentBase == null) return false;
            else
            {
                Alignment = AlignmentChoice.AlignmentBase;
                return true;
            }
        }
        /// <summary>
        /// Optional step. A null ProfileBase leaves Profile and _profileChosen unchanged, so labels
        /// fall back to typed or zero elevations.
        /// </summary>
        private void getProfile()
        {
            GetProfile ProfileFind = new GetProfile(Alignment);
            if (ProfileFind.ProfileBase == null) { }
            else
            {
                Profile = ProfileFind.ProfileBase;
                _profileChosen = true;
            }
        }
        /// <summary>
        /// Batch version. Each selected line gets one label at the endpoint with the smaller
        /// absolute offset, with text running along the line away from that end. An endpoint
        /// outside the corridor, or a line whose ends both fail to project, stops the loop for all
        /// remaining lines. A cancelled elevation or description prompt ends the command.
        /// </summary>
        public void SOELabelMultipleLines()
        {
            tm = db.TransactionManager;
            //get the stored settings            
            if (!EvdeTixUtil.CheckforXrecord("STATION_LABEL_SETTINGS")) { new Settings(); }
            if (!EvdeTixUtil.CheckforXrecord("STATION_LABEL_SETTINGS")) { return; }
            if (!getAlignment()) { return; }
            getProfile();
            TypedValue[] Settings;
            using (Transaction tr = tm.StartTransaction())
            {
                var nod = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);
                var ToolsNamedObjectsDictionary = (DBDictionary)tr.GetObject(nod.GetAt("EVDETIX_SETTINGS"), OpenMode.ForRead);
                var GeneralSettings = (Xrecord)tr.GetObject(ToolsNamedObjectsDictionary.GetAt("STATION_LABEL_SETTINGS"), OpenMode.ForRead);            
                // The settings are read in a short transaction before the selection prompt, and
                // only the array is kept.
                Settings = GeneralSettings.Data.AsArray();
                tr.Commit();
            }
            //get lines
            if(!GetLines()) { return; }

            //Go through all the lines, label where needed.
            double station = 0;
            double offset = 0;
            Point3d LabelPt = new Point3d();

            foreach (Line Line in LinestoLabel)
            {                
                Point3d startPt = Line.StartPoint;
                Point3d endPt = Line.EndPoint;
            
            
                double startStation = 0;
                double endOffset = 0;
                double startOffset = 0;
                double endStation = 0;

                // Records whether the start point projected. If it did not, the end point alone
                // decides station, offset and direction.
                var firstChosen = false;
                try { Alignment.Alignment.StationOffset(startPt.X, startPt.Y, 0, ref startStation, ref startOffset); firstChosen = true; }
                catch (Autodesk.Civil.PointNotOnEntityException)
                {
                    try
                    {
                        // Fallback when only the end projects: the label goes at the end, and
                        // TextAngle points from the end toward the start.
                        Alignment.Alignment.StationOffset(endPt.X, endPt.Y, 0, ref endStation, ref endOffset);
                        station = endStation;
                        offset = endOffset;
                        LabelPt = endPt;
                        TextAngle = EvdeTixUtil.AngleFromX(endPt, startPt);
                    }
                    catch (Autodesk.Civil.PointNotOnEntityException)
                    {
                        ed.WriteMessage("\nLine endpoints are not parallel to the alignment.");
                        // Leaves the loop, so lines after this one get no label.
                        break;
                    }
                }

                if (firstChosen) {
                    try
                    {
                        Alignment.Alignment.StationOffset(endPt.X, endPt.Y, 0, ref endStation, ref endOffset);
                        // The endpoint nearer the alignment is labelled. A line from offset 3 to
                        // offset 15 is labelled at its start, with TextAngle toward the end; equal
                        // offsets go to the start.
                        if (Math.Abs(startOffset) <= Math.Abs(endOffset))
                        {
                            station = startStation;
                            offset = startOffset;
                            LabelPt = startPt;
                            TextAngle = EvdeTixUtil.AngleFromX(startPt, endPt);
                        }
                        else
                        {
                            station = endStation;
                            offset = endOffset;
                            LabelPt = endPt;
                            TextAngle = EvdeTixUtil.AngleFromX(endPt, startPt);
                        }
                    }
                    catch (Autodesk.Civil.PointNotOnEntityException)
                    {
                        // The end did not project, so the start is used whatever its offset.
                        station = startStation;
                        offset = startOffset;
                        LabelPt = startPt;
                        TextAngle = EvdeTixUtil.AngleFromX(startPt, endPt);
                    }
                 }

            
                // The same half-width test as the single mode, applied to the chosen endpoint.
                if (Math.Abs(offset) > (Convert.ToDouble(Settings[15].Value) / 2))
                {
                    ed.WriteMessage("\nPoint chosen is outside of corridor.  Perhaps you chose the wrong alignment?");
                    break;
                }
                //get elevation from profile
                var Elev = 0d;
                // This if has no braces, so the if/else below is its whole body. When no elevation
                // is needed, Elev stays 0.
                if (Settings[6].Value.ToString().ToUpper().Contains("{ELEVATION}") || Convert.ToInt32(Settings[1].Value) == 1 || Settings[7].Value.ToString().ToUpper().Contains("{ELEVATION}"))
                    if (_profileChosen)
                    {
                        Elev = GetElevation(station, offset, Convert.ToInt32(Settings[8].Value), Convert.ToInt32(Settings[9].Value), Convert.ToDouble(Settings[10].Value), Convert.ToDouble(Settings[11].Value), Convert.ToDouble(Settings[12].Value), Convert.ToDouble(Settings[19].Value), Convert.ToDouble(Settings[20].Value), Convert.ToDouble(Settings[21].Value), Convert.ToDouble(Settings[22].Value));
                        if (Elev < -99998) return;
                    } else {
                        if (Convert.ToInt32(Settings[8].Value) == 1)
                        {
                            Elev = GetElevation(station, offset, Convert.ToInt32(Settings[8].Value), Convert.ToInt32(Settings[9].Value), Convert.ToDouble(Settings[10].Value), Convert.ToDouble(Settings[11].Value), Convert.ToDouble(Settings[12].Value), Convert.ToDouble(Settings[19].Value), Convert.ToDouble(Settings[20].Value), Convert.ToDouble(Settings[21].Value), Convert.ToDouble(Settings[22].Value));
                            if (Elev < -99998) return;
                        } else {                    
                            Elev = 0;
                        }
                    }

                //create label entities

                if (Convert.ToInt32(Settings[0].Value) == 1)
                {
                    var above = CreateText(station, offset, Elev, Settings[6].Value.ToString());
                    var below = CreateText(station, offset, Elev, Settings[7].Value.ToString());

                    // Text is placed from LabelPt using this iteration's TextAngle. Settings[14]
                    // is the distance along the line and Settings[18] the gap across it.
                    CreateMultiLabel(LabelPt, above, below, Convert.ToInt32(Settings[3].Value), Convert.ToDouble(Settings[14].Value), Settings[16].Value.ToString(), Settings[17].Value.ToString(), Convert.ToDouble(Settings[18].Value), Settings[23].Value.ToString());
                }

                //Create the points if necessary
                if (Convert.ToInt32(Settings[1].Value) == 1 && !SetPoints(LabelPt, Settings[13].Value.ToString(), Elev)) { return; } 
                
            }
        }

        /// <summary>
        /// Read-only report. For each picked point it prints station and offset, plus profile
        /// elevation and grade when a profile was chosen, and writes nothing to the drawing. It
        /// does not read the settings Xrecord, so it works even when no settings exist.
        /// </summary>
        public void SOEList()
        {
            if (!getAlignment()) { return; }
            getProfile();
            // Distance, elevation and grade precisions come from the drawing's ambient settings
            // and are used only to format the printed values.
            int cuPrec = CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Distance.Precision.Value;
            int elPrec = CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Elevation.Precision.Value;
            int slPrec = CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.GradeSlope.Precision.Value;
            // Runs until Enter or Esc at the prompt, or until a point fails to project.
            while (true)
            {
                Point3d? nextPoint = GetFirstPoint();
                if (!nextPoint.HasValue) { return; }

                //sta/offset
                var st = 0d;
                var off = 0d;

                try { Alignment.Alignment.StationOffset(nextPoint.Value.X, nextPoint.Value.Y, 0, ref st, ref off); }
                catch (Autodesk.Civil.PointNotOnEntityException)
                {
                    ed.WriteMessage("\nPoint Chosen is not parallel to the alignment.");
                    // Breaks out of the loop, which ends the command rather than skipping the
                    // point.
                    break;
                }
                double grd;
                double prElev;

                if (_profileChosen)
                {
                    try
                    {
                        // Both values are read at the station only; the offset has no effect on
                        // them.
                        prElev = Profile.Profile.ElevationAt(st);
                        grd = Profile.Profile.GradeAt(st);
                    } catch
                    {
                        ed.WriteMessage("\nProblem in Getting Elevation or Grade from Profile");
                        // On failure both values are set to -99999 and still printed, so the user
                        // sees that number in the report.
                        prElev = -99999; grd = -99999;
                    }
                    
                    ed.WriteMessage("\nSta: " + Alignment.Alignment.GetStationStringWithEquations(st) + "  Offset: "
                       + EvdeTixUtil.FormatNumber(off, cuPrec) + "  Elev from Prof " + Profile.Name + ": " + EvdeTixUtil.FormatNumber(prElev, elPrec) +
                        "  Grade: " + EvdeTixUtil.FormatNumber(grd * 100, slPrec) + "%");
                } else {
                    ed.WriteMessage("\nSta: " + Alignment.Alignment.GetStationStringWithEquations(st) + "  Offset: "
                       + EvdeTixUtil.FormatNumber(off, cuPrec));
                }
            }
        }
        /// <summary>
        /// Returns null on Enter, Esc or any other non-OK status, and every caller treats null as
        /// the end of its loop.
        /// </summary>
        private Point3d? GetFirstPoint()
        {
            var ppo = new PromptPointOptions("\nNext Point: ") { AllowNone = true };
            PromptPointResult ppr = ed.GetPoint(ppo);
            if (ppr.Status != PromptStatus.OK) { return null; }
            return ppr.Value;
        }
        /// <summary>
        /// Returns a base elevation plus a difference chosen by byGrade. The base comes from the
        /// profile at the station when FromProf is 0, or from a typed value otherwise. Any failure
        /// or cancel returns -99999, which the callers test for.
        /// </summary>
        private double GetElevation(double sta, double off, int FromProf, int byGrade, double Grade, double dist, double ElevDiff, double GutterOF, double GutterG1, double GutterG2, double GutterDiff)
        {
            //FromProf - 0 from; 1 ask
            var newElev = 0d;
            //get elevation from profile
            var DiffFromProf = 0d;
            // byGrade 0: grade 2, offset -12 and dist 0.5 give 0.02·12 + 0.5 = 0.74. byGrade 1
            // uses ElevDiff as given. Any other value is a two-slope gutter: G1 2, G2 8, GutterOF
            // 2 and offset 12 give 0.02·10 + 0.08·2 = 0.36, plus GutterDiff.
            if (byGrade == 0) { DiffFromProf = ((Grade/100) * Math.Abs(off)) + dist; }
            else if (byGrade == 1)  { DiffFromProf = ElevDiff;}
            else {DiffFromProf = (GutterG1/100) * (Math.Abs(off) - Math.Abs(GutterOF)) + (GutterG2/100) * Math.Abs(GutterOF) + GutterDiff; }

            // The profile branch is reached only with _profileChosen true, so Profile is set here.
            // The offset enters only through DiffFromProf.
            if (FromProf == 0)
            {
                try
                {
                    newElev = Profile.Profile.ElevationAt(sta) + DiffFromProf;
                } catch
                {
                    ed.WriteMessage("\nProblem in Getting Elevation from Profile\n");
                    newElev = -99999;
                }
            } else {
                //get manual elevation
                var dr = ed.GetDouble("\nEnter an elevation: ");
                if (dr.Status == PromptStatus.OK)
                { newElev = dr.Value + DiffFromProf; }
                else { ed.WriteMessage("\n*Cancel*"); newElev = -99999; }
            }         
            return newElev;
        }
        /// <summary>
        /// Builds an MText at the last leader point and a Leader through all of LeaderPoints, with
        /// the MText linked as its annotation. The text side comes from TextAngle relative to the
        /// view twist. The text is then pushed off the end by arrow size plus gap and turned to
        /// read level on screen.
        /// </summary>
        private void CreateAcadLeaderLabel(string above, string below, string layer, string textStyle, string dimStyle)
        {
            tm = db.TransactionManager;
            using (ap.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    // The current space, model or paper, is opened for write and receives both the
                    // text and the leader.
                    using (var curSpace = tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord)
                    {
                        try
                        {
                            //get variables
                            var orientation = Math.Round((double)ap.GetSystemVariable("VIEWTWIST"), 7);

                            //dim style and text style
                            var textTable = (TextStyleTable)tm.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                            ObjectId defaultStyle;
                            // *Current* means the style named by the TEXTSTYLE system variable;
                            // any other value is looked up by name in the text style table.
                            if (textStyle == "*Current*") { var curStyle = ap.GetSystemVariable("TEXTSTYLE").ToString(); defaultStyle = textTable[curStyle]; }
                            else { defaultStyle = textTable[textStyle]; }

                            var dimTable = (DimStyleTable)tm.GetObject(db.DimStyleTableId, OpenMode.ForRead);
                            ObjectId defaultDimStyle;
                            // The same *Current* rule applies to dimension styles, through the
                            // DIMSTYLE system variable.
                            if (dimStyle == "*Current*") { var curStyle = ap.GetSystemVariable("DIMSTYLE").ToString(); defaultDimStyle = dimTable[curStyle]; }
                            else { defaultDimStyle = dimTable[dimStyle]; }

                            var DimDefaultEntity = (DimStyleTableRecord)tr.GetObject(defaultDimStyle, OpenMode.ForRead);

                            //layer
                            var layrTableRec = new Layer(ap.DocumentManager.MdiActiveDocument, layer).LayerTableRecord;

                            //create the mtext label                          
                            var mtx = new MText();
                            // \\P is the MText paragraph break, so two non-empty results stack as
                            // two lines. If one is empty, only the other is used, with no blank
                            // line.
                            if (String.IsNullOrEmpty(below)) { mtx.Contents = above; } else if (String.IsNullOrEmpty(above)) { mtx.Contents = below; } else { mtx.Contents = above + "\\P" + below; }
                            // The text starts at the last picked point and is moved later, once
                            // the leader's dimension values are known.
                            mtx.Location = LeaderPoints[LeaderPoints.Count - 1];
                            mtx.TextStyleId = defaultStyle;
                            mtx.Layer = layrTableRec.Name;

                            //determine attachment and direction of leader
                            if (orientation <= Math.Round((Math.PI / 2), 7) && orientation >= 0)
                            {
                                // At twist 0, TextAngle 0.3 is at most π/2 and gets MiddleLeft.
                                // 2.0 lies between π/2 and 1.5π and gets MiddleRight. 5.0 is above
                                // 1.5π and counts as pointing right again.
                                if (Math.Round(TextAngle, 7) <= Math.Round(((Math.PI / 2) - orientation), 7) || Math.Round(TextAngle, 7) > Math.Round(((1.5 * Math.PI) - orientation), 7))
                                { mtx.Attachment = AttachmentPoint.MiddleLeft; } else { mtx.Attachment = AttachmentPoint.MiddleRight; }
                            }
                            else if (orientation < Math.Round((2 * Math.PI), 7) && orientation > Math.Round((1.5 * (Math.PI)), 7))
                            {
                                // At twist 1.75π the bounds become 0.75π and 1.75π: the same
                                // right-half test, shifted by the twist.
                                if (Math.Round(TextAngle, 7) <= Math.Round(((2.5 * Math.PI) - orientation), 7) || Math.Round(TextAngle, 7) > Math.Round(((3.5 * Math.PI) - orientation), 7))
                                { mtx.Attachment = AttachmentPoint.MiddleLeft; } else { mtx.Attachment = AttachmentPoint.MiddleRight; }
                            }
                            else
                            {
                                // Both bounds must hold here (&&). At twist π the window is (0.5π,
                                // 1.5π], which is the right-pointing half on a screen turned
                                // halfway round.
                                if (Math.Round(TextAngle, 7) <= Math.Round(((2.5 * Math.PI) - orientation), 7) && Math.Round(TextAngle, 7) > Math.Round(((1.5 * Math.PI) - orientation), 7))
                                { mtx.Attachment = AttachmentPoint.MiddleLeft; } else { mtx.Attachment = AttachmentPoint.MiddleRight; }
                            }

                            // The MText is appended first so its ObjectId can be assigned as the
                            // leader's annotation.
                            var textID = curSpace.AppendEntity(mtx);
                            tr.AddNewlyCreatedDBObject(mtx, true);

                            //create the leader
                            var newLeader = new Leader();
                            // Every picked point becomes a leader vertex in pick order, so the
                            // leader starts at the first pick.
                            foreach (Point3d point in LeaderPoints) { newLeader.AppendVertex(point); }
                            newLeader.DimensionStyle = defaultDimStyle;
                            // Applies the style's values to the leader, so the Dimtxt, Dimasz,
                            // Dimgap and Dimscale read below come from that style.
                            newLeader.SetDimstyleData(DimDefaultEntity);
                            newLeader.Layer = layrTableRec.Name;
                            curSpace.AppendEntity(newLeader);
                            // Links the text to the leader; EvaluateLeader below recomputes the
                            // leader after the text has moved.
                            newLeader.Annotation = textID;
                            tr.AddNewlyCreatedDBObject(newLeader, true);

                            //set the height.
                            var txtSize = TextStyle.GetHeight(defaultStyle);
                            // A style height below 0.001 is treated as unset, and the leader's
                            // text size times its scale is used instead.
                            if (txtSize < 0.001) { mtx.TextHeight = newLeader.Dimtxt * newLeader.Dimscale; }
                            else mtx.TextHeight = txtSize;

                            //annotation attachment - use centers for every annotation; the attachment of the MText should always be mid-point, but the annotation is adjusted to
                            //the first vertex.  Adjust the rotation (+pi) for all but horizontal (in viewable location) texts as the leader attaches oppossite of the start
                            //of the text (but only rotating so the texts can be read).
                            double ang;
                            if (orientation <= Math.Round((Math.PI / 2), 7) && orientation >= 0) //standard view
                            {
                                if (Math.Round(TextAngle, 7) <= Math.Round(((Math.PI / 2) - orientation), 7) || Math.Round(TextAngle, 7) > Math.Round(((1.5 * Math.PI) - orientation), 7))
                                { ang = 0 - orientation; } else { ang = Math.PI - orientation; }
                            }
                            else if (orientation < Math.Round((2 * Math.PI), 7) && orientation > Math.Round((1.5 * Math.PI), 7)) //upside down view
                            {
                                if (Math.Round(TextAngle, 7) <= Math.Round(((2.5 * Math.PI) - orientation), 7) || Math.Round(TextAngle, 7) > Math.Round(((3.5 * Math.PI) - orientation), 7))
                                { ang = 0 - orientation; } else { ang = Math.PI - orientation; }
                            }
                            else //vertical
                            {
                                if (Math.Round(TextAngle, 7) <= Math.Round(((2.5 * Math.PI) - orientation), 7) && Math.Round(TextAngle, 7) > Math.Round(((1.5 * Math.PI) - orientation), 7))
                                { ang = 0 - orientation; } else { ang = Math.PI - orientation; }
                            }
                            // Moves the text along ang by arrow size plus gap, each times
                            // Dimscale. With Dimasz 0.18, Dimgap 0.09 and Dimscale 40, the text
                            // ends up 10.8 units from the last point.
                            mtx.Location = EvdeTixUtil.PolarPoint(mtx.Location, ang, newLeader.Dimasz * newLeader.Dimscale + newLeader.Dimgap * newLeader.Dimscale);

                            //readability always first
                            mtx.Rotation = orientation * -1;
                            // Refreshes the leader after the text has moved, and the commit then
                            // saves both entities together.
                            newLeader.EvaluateLeader();
                            tr.Commit();
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception e)
                        {
                            tr.Abort();
                            ed.WriteMessage("\nProblem occured because " + e.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a polyline through LeaderPoints, with an optional tapered first segment, and one
        /// or two MTexts at the last point laid along TextAngle, one above and one below.
        /// lineExtend 1 runs the polyline past the last point to cover the wider text; otherwise it
        /// ends at the last point. off is the gap between the line end and the text.
        /// </summary>
        private void CreatePlineLabel(string above, string below, int lineExtend, int useArrow, double arrowSize, string lyr1, string lyr2, double off, string textStyle)
        {
            tm = db.TransactionManager;
            using (ap.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    using (var curSpace = tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord)
                    {
                        try
                        {
                            //get variables
                            var orientation = Math.Round((double)ap.GetSystemVariable("VIEWTWIST"), 7);

                            //dimstyle & text
                            var textTable = (TextStyleTable)tm.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                            ObjectId defaultStyle;
                            if (textStyle == "*Current*") { var curStyle = ap.GetSystemVariable("TEXTSTYLE").ToString(); defaultStyle = textTable[curStyle]; }
                            else { defaultStyle = textTable[textStyle]; }
                            // Height comes from the text style, or from the TEXTSIZE system
                            // variable when the style height is below 0.001.
                            var txtSize = TextStyle.GetHeight(defaultStyle);
                            if (txtSize < 0.001) txtSize = (double)ap.GetSystemVariable("TEXTSIZE");

                            //layer
                            var layerRecord1 = new Layer(ap.DocumentManager.MdiActiveDocument, lyr1).LayerTableRecord;
                            var layerRecord2 = new Layer(ap.DocumentManager.MdiActiveDocument, lyr2).LayerTableRecord;

                            //polyline            
                            var pline = new Polyline { Layer = layerRecord1.Name };

                            if (useArrow == 1)
                            {
                                // The first segment runs from the first point to a point
                                // arrowSize·GetC3DScale() along the direction toward the second
                                // point. Its width grows from 0 to a third of that length. With
                                // arrowSize 0.1 and a scale of 40, the segment is 4 long and ends
                                // 1.332 wide.
                                pline.AddVertexAt(0, new Point2d(LeaderPoints[0].X, LeaderPoints[0].Y), 0, 0, .333*arrowSize*EvdeTixUtil.GetC3DScale());
                                //end first segment so make into tick mark
                                var pt1 = LeaderPoints[0];
                                var pt2 = LeaderPoints[1];
                                var projPt = EvdeTixUtil.PolarPoint(pt1, EvdeTixUtil.AngleFromX(pt1, pt2), arrowSize * EvdeTixUtil.GetC3DScale());
                                pline.AddVertexAt(1, new Point2d(projPt.X, projPt.Y), 0, 0, 0);
                                // Points 1 through Count-2 follow. With only two points the loop
                                // adds nothing, and the final vertex added later completes the
                                // polyline.
                                if (LeaderPoints.Count > 2)
                                {
                                    for (var i = 1; i <= LeaderPoints.Count - 2; i++)
                                    {
                                        Point2d wpt = new Point2d(LeaderPoints[i].X, LeaderPoints[i].Y);
                                        pline.AddVertexAt(pline.NumberOfVertices, wpt, 0, 0, 0);
                                    }
                                }
                            } else {
                                // Points 0 through Count-2 are added now; the last vertex waits
                                // until the text widths are known.
                                for (var i = 0; i <= LeaderPoints.Count - 2; i++)
                                {
                                    Point2d wpt = new Point2d(LeaderPoints[i].X, LeaderPoints[i].Y);
                                    pline.AddVertexAt(pline.NumberOfVertices, wpt, 0, 0, 0);
                                }
                            }

                            // Appended before its last vertex exists. It stays open for write in
                            // this transaction, so the vertex added later is saved on commit.
                            curSpace.AppendEntity(pline);
                            tr.AddNewlyCreatedDBObject(pline, true);                                                           
                            //rotation
                            //cases 1 - 4
                            AttachmentPoint att;
                            AttachmentPoint att2;
                            double ang;
                            double ang2;
                            Point3d midPtAbove;
                            Point3d midPtBelow;

                            // Same twist ranges as the leader label. Right-pointing text uses
                            // BottomLeft above and TopLeft below, rotated by TextAngle.
                            // Left-pointing text uses the right-hand attachment points and
                            // TextAngle + π, so it never reads upside down.
                            if (orientation <= Math.Round((Math.PI / 2), 7) && orientation >= 0) 
                            {
                                if (Math.Round(TextAngle, 7) <= Math.Round(((Math.PI / 2) - orientation), 7) || Math.Round(TextAngle, 7) > Math.Round(((1.5 * Math.PI) - orientation), 7))
                                {
                                    att = AttachmentPoint.BottomLeft;
                                    att2 = AttachmentPoint.TopLeft;
                                    ang = TextAngle;
                                    ang2 = TextAngle;
                                    if (lineExtend == 0)
                                    {
                                        // With lineExtend 0, each text sits off along the line and
                                        // off/2 to one side: angle atan(0.5) and distance √(off² +
                                        // off²/4) are the polar form of that offset. With off 2,
                                        // that is 2 along and 1 across, about 2.24 from the last
                                        // point.
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + Math.Atan(0.5),Math.Sqrt(Math.Pow(off,2) + Math.Pow((off/2),2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - Math.Atan(0.5), Math.Sqrt(Math.Pow(off, 2) + Math.Pow((off / 2), 2)));
                                        // With only one text, the attachment becomes MiddleLeft
                                        // and the above point is moved txtSize/2 toward the line
                                        // side.
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { att = AttachmentPoint.MiddleLeft; }
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { midPtAbove = EvdeTixUtil.PolarPoint(midPtAbove, TextAngle - (Math.PI / 2), txtSize / 2); }
                                    }
                                    else
                                    {
                                        // With lineExtend 1, the texts sit off along and off
                                        // across on each side (angle π/4, distance off·√2), which
                                        // leaves room for the extended line between them.
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                    }
                                }
                                else
                                {
                                    // The left-pointing case flips the signs: turning the text by
                                    // π swaps which side counts as above.
                                    att = AttachmentPoint.BottomRight;
                                    att2 = AttachmentPoint.TopRight;
                                    ang = TextAngle + Math.PI;
                                    ang2 = TextAngle + Math.PI;
                                    if (lineExtend == 0)
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - Math.Atan(0.5), Math.Sqrt(Math.Pow(off, 2) + Math.Pow((off / 2), 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + Math.Atan(0.5), Math.Sqrt(Math.Pow(off, 2) + Math.Pow((off / 2), 2)));
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { att = AttachmentPoint.MiddleRight; }
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { midPtAbove = EvdeTixUtil.PolarPoint(midPtAbove, TextAngle + (Math.PI / 2), txtSize / 2); }
                                    }
                                    else
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                    }
                                }
                            }
                            else if (orientation < Math.Round((2*Math.PI), 7) && orientation > Math.Round((1.5*Math.PI),7)) //this case is verified for Upside down (descending NS)
                            {
                                // The upside-down range uses bounds of 2.5π and 3.5π minus the
                                // twist. The placement inside it matches the first range.
                                if (Math.Round(TextAngle, 7) <= Math.Round(((2.5 * Math.PI) - orientation), 7) || Math.Round(TextAngle, 7) > Math.Round(((3.5 * Math.PI) - orientation), 7) )
                                {
                                    att = AttachmentPoint.BottomLeft;
                                    att2 = AttachmentPoint.TopLeft;
                                    ang = TextAngle;
                                    ang2 = TextAngle;
                                    if (lineExtend == 0)
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + Math.Atan(0.5), Math.Sqrt(Math.Pow(off, 2) + Math.Pow((off / 2), 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - Math.Atan(0.5), Math.Sqrt(Math.Pow(off, 2) + Math.Pow((off / 2), 2)));
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { att = AttachmentPoint.MiddleLeft; }
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { midPtAbove = EvdeTixUtil.PolarPoint(midPtAbove, TextAngle - (Math.PI / 2), txtSize / 2); }
                                    }
                                    else
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                    }
                                }
                                else
                                {
                                    att = AttachmentPoint.BottomRight;
                                    att2 = AttachmentPoint.TopRight;
                                    ang = TextAngle + Math.PI;
                                    ang2 = TextAngle + Math.PI;
                                    if (lineExtend == 0)
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - Math.Atan(0.5), Math.Sqrt(Math.Pow(off, 2) + Math.Pow((off / 2), 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + Math.Atan(0.5), Math.Sqrt(Math.Pow(off, 2) + Math.Pow((off / 2), 2)));
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { att = AttachmentPoint.MiddleRight; }
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { midPtAbove = EvdeTixUtil.PolarPoint(midPtAbove, TextAngle + (Math.PI / 2), txtSize / 2); }
                                    }
                                    else
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                    }
                                }
                            } else  //this case is vertical...in this case theta is matchline angle and the angle is equal to the top of the text
                            {
                                // The vertical range needs both bounds to hold, as in the leader
                                // label.
                                if (Math.Round(TextAngle, 7) <= Math.Round(((2.5 * Math.PI) - orientation), 7) && Math.Round(TextAngle, 7) > Math.Round(((1.5 * Math.PI) - orientation), 7))
                                { //case 1 & 2
                                    att = AttachmentPoint.BottomLeft;
                                    att2 = AttachmentPoint.TopLeft;
                                    ang = TextAngle;
                                    ang2 = TextAngle;
                                    if (lineExtend == 0)
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + Math.Atan(0.5), Math.Sqrt(Math.Pow(off, 2) + Math.Pow((off / 2), 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - Math.Atan(0.5), Math.Sqrt(Math.Pow(off, 2) + Math.Pow((off / 2), 2)));
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { att = AttachmentPoint.MiddleLeft; }
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { midPtAbove = EvdeTixUtil.PolarPoint(midPtAbove, TextAngle - (Math.PI / 2), txtSize / 2); }
                                    }
                                    else
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                    }
                                }
                                else
                                {
                                    att = AttachmentPoint.BottomRight;
                                    att2 = AttachmentPoint.TopRight;
                                    ang = TextAngle + Math.PI;
                                    ang2 = TextAngle + Math.PI;
                                    if (lineExtend == 0)
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - Math.Atan(0.5), Math.Sqrt(Math.Pow(off, 2) + Math.Pow((off / 2), 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + Math.Atan(0.5), Math.Sqrt(Math.Pow(off, 2) + Math.Pow((off / 2), 2)));
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { att = AttachmentPoint.MiddleRight; }
                                        if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below)) { midPtAbove = EvdeTixUtil.PolarPoint(midPtAbove, TextAngle + (Math.PI / 2), txtSize / 2); }
                                    }
                                    else
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle - (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(LeaderPoints[LeaderPoints.Count - 1], TextAngle + (Math.PI / 4), Math.Sqrt(Math.Pow(off, 2) + Math.Pow(off, 2)));
                                    }
                                }
                            }

                            //create the mtext labels

                            var aboveWidth = 0d;
                            var belowWidth = 0d;
                            // One empty result gives a single MText on the first layer at
                            // midPtAbove, using att as it was adjusted above.
                            if (String.IsNullOrEmpty(above) | String.IsNullOrEmpty(below))
                            {                              
                                var mtx = new MText();
                                // The non-empty result is used. When both are empty, the text gets
                                // the empty below result.
                                mtx.Contents = (String.IsNullOrEmpty(above)) ? below : above;
                                mtx.TextStyleId = defaultStyle;
                                mtx.Layer = layerRecord1.Name;
                                mtx.TextHeight = txtSize;
                                // The single text's width goes into aboveWidth, belowWidth stays
                                // 0, and the extension is sized from the single text.
                                aboveWidth = Math.Abs(mtx.GetBoundingPoints()[1].X - mtx.GetBoundingPoints()[0].X);
                                mtx.Location = midPtAbove;
                                mtx.Attachment = att;
                                mtx.Rotation = ang;

                                curSpace.AppendEntity(mtx);
                                tr.AddNewlyCreatedDBObject(mtx, true);                                
                            }
                            else
                            {                             
                                var mtx = new MText();
                                var mtx2 = new MText();
                                mtx.Contents = above; mtx2.Contents = below;
                                mtx.TextStyleId = defaultStyle; mtx2.TextStyleId = defaultStyle;
                                mtx.Layer = layerRecord1.Name; mtx2.Layer = layerRecord2.Name;
                                mtx.TextHeight = txtSize; mtx2.TextHeight = txtSize;
                                aboveWidth = Math.Abs(mtx.GetBoundingPoints()[1].X - mtx.GetBoundingPoints()[0].X);
                                belowWidth = Math.Abs(mtx2.GetBoundingPoints()[1].X - mtx2.GetBoundingPoints()[0].X);
                                mtx.Location = midPtAbove;
                                mtx2.Location = midPtBelow;
                                mtx.Attachment = att;
                                mtx2.Attachment = att2;
                                mtx.Rotation = ang;
                                mtx2.Rotation = ang2;

                                curSpace.AppendEntity(mtx);
                                tr.AddNewlyCreatedDBObject(mtx, true);
                                curSpace.AppendEntity(mtx2);
                                tr.AddNewlyCreatedDBObject(mtx2, true);                                                              
                            }

                            //add last point if needed, places overall polyline layer second, but that's okay.
                            if (lineExtend == 1)
                            {
                                double x2;
                                double y2;
                                //length is measured in plan view at horz scale of 40 scale.
                                if (aboveWidth > belowWidth)
                                {
                                    // The extra vertex runs along TextAngle from the last point by
                                    // the wider text plus twice the gap. Width 30 and off 2 put it
                                    // 34 units out.
                                    x2 = Math.Cos(TextAngle) * (aboveWidth + off * 2) + LeaderPoints[LeaderPoints.Count - 1].X;
                                    y2 = Math.Sin(TextAngle) * (aboveWidth + off * 2) + LeaderPoints[LeaderPoints.Count - 1].Y;
                                }
                                else
                                {
                                    x2 = Math.Cos(TextAngle) * (belowWidth + off * 2) + LeaderPoints[LeaderPoints.Count - 1].X;
                                    y2 = Math.Sin(TextAngle) * (belowWidth + off * 2) + LeaderPoints[LeaderPoints.Count - 1].Y;
                                }

                                pline.AddVertexAt(pline.NumberOfVertices, new Point2d(x2, y2), 0, 0, 0);                                
                            }
                            else
                            {                                
                                // Without the extension, the polyline ends at the last picked
                                // point.
                                pline.AddVertexAt(pline.NumberOfVertices, new Point2d(LeaderPoints[LeaderPoints.Count - 1].X, LeaderPoints[LeaderPoints.Count - 1].Y), 0, 0, 0);                                
                            }
                            
                            //commit and close transaction.                           
                            tr.Commit();
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception e)
                        {
                            tr.Abort();
                            ed.WriteMessage("\nProblem occured because " + e.Message);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Free label. It asks for an insertion point (Enter reuses the picked point) and a
        /// rotation, then places up to two MTexts and, with lineExtend 1, a line between them. ofp
        /// is the distance along the rotation and off the spacing across it. It returns false on
        /// any cancel or AutoCAD runtime error, so the caller ends the command.
        /// </summary>
        private bool CreateLabel(Point3d pt, string above, string below, int lineExtend, double ofp, string lyr1, string lyr2, double off, string textStyle)
        {
            Point3d labelPt;
            var PrOp = new PromptPointOptions("\nInsertion Point for Label [ENTER for same]: ") { AllowNone = true };            
            PromptPointResult ppr = ed.GetPoint(PrOp);
            // Enter (status None) places the label at the picked point; Esc or any other status
            // returns false.
            if (ppr.Status == PromptStatus.OK) { labelPt = ppr.Value; }
            else if (ppr.Status == PromptStatus.None) { labelPt = pt; }
            else { return false; }

            //rotation
            double rot;
            // The dashed rubber band from the insertion point shows the angle, and the result is
            // used directly as the text direction rot.
            var pao = new PromptAngleOptions("\nLabel Rotation: ") { BasePoint = labelPt, UseBasePoint = true, UseDashedLine = true };
            PromptDoubleResult pRotate = ed.GetAngle(pao);
            if (pRotate.Status == PromptStatus.OK) { rot = pRotate.Value; }
            else { return false; }

            //create mtext and line
            tm = db.TransactionManager;
            using (ap.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    using (var curSpace = tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord)
                    {
                        try
                        {
                            //get variables
                            var orientation = Math.Round((double)ap.GetSystemVariable("VIEWTWIST"), 7);

                            //dimstyle & text
                            var textTable = (TextStyleTable)tm.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                            ObjectId defaultStyle;
                            if (textStyle == "*Current*") { var curStyle = ap.GetSystemVariable("TEXTSTYLE").ToString(); defaultStyle = textTable[curStyle]; }
                            else { defaultStyle = textTable[textStyle]; }
                            var txtSize = TextStyle.GetHeight(defaultStyle);
                            if (txtSize < 0.001) txtSize = (double)ap.GetSystemVariable("TEXTSIZE");

                            //layer
                            var layerRecord1 = new Layer(ap.DocumentManager.MdiActiveDocument, lyr1).LayerTableRecord;
                            var layerRecord2 = new Layer(ap.DocumentManager.MdiActiveDocument, lyr2).LayerTableRecord;

                            Point3d midPtAbove;
                            Point3d midPtBelow;

                            AttachmentPoint att;
                            AttachmentPoint att2;
                            double ang;
                            double ang2;

                            // Same twist ranges and side rules as the other creators, but tested
                            // against the typed rot instead of TextAngle.
                            if (orientation <= Math.Round((Math.PI / 2), 7) && orientation >= 0) //normal case
                            {
                                if (Math.Round(rot, 7) <= Math.Round(((Math.PI / 2) - orientation), 7) || Math.Round(rot, 7) > Math.Round(((1.5 * Math.PI) - orientation), 7))
                                {
                                    att = AttachmentPoint.BottomLeft;
                                    att2 = AttachmentPoint.TopLeft;
                                    ang = rot;
                                    ang2 = rot;
                                    if (lineExtend == 0)
                                    {
                                        // With lineExtend 0, each text is ofp along and off/2
                                        // across: angle atan(off/(2·ofp)) and distance √(ofp² +
                                        // off²/4). With ofp 4 and off 2, the above point is 4
                                        // along and 1 across, about 4.12 from the insertion point.
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    }
                                    else
                                    {
                                        // With lineExtend 1, the across distance doubles to off:
                                        // angle atan(off/ofp) and distance √(ofp² + off²). With
                                        // ofp 4 and off 2, that is 4 along and 2 across.
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    }
                                }
                                else
                                {
                                    att = AttachmentPoint.BottomRight;
                                    att2 = AttachmentPoint.TopRight;
                                    ang = rot + Math.PI;
                                    ang2 = rot + Math.PI;
                                    if (lineExtend == 0)
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    }
                                    else
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    }
                                }
                            }
                            else if (orientation < Math.Round((2 * Math.PI), 7) && orientation > Math.Round((1.5 * Math.PI), 7))
                            { //this case is verified for Upside down (descending NS)
                                if (Math.Round(rot, 7) <= Math.Round(((2.5 * Math.PI) - orientation), 7) || Math.Round(rot, 7) > Math.Round(((3.5 * Math.PI) - orientation), 7))
                                {
                                    att = AttachmentPoint.BottomLeft;
                                    att2 = AttachmentPoint.TopLeft;
                                    ang = rot;
                                    ang2 = rot;
                                    if (lineExtend == 0)
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    }
                                    else
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    }
                                }
                                else
                                {
                                    att = AttachmentPoint.BottomRight;
                                    att2 = AttachmentPoint.TopRight;
                                    ang = rot + Math.PI;
                                    ang2 = rot + Math.PI;
                                    if (lineExtend == 0)
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    }
                                    else
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    }
                                }
                            }
                            else
                            { //this case is vertical...in this case theta is matchline angle and the angle is equal to the top of the text
                                if (Math.Round(rot, 7) <= Math.Round(((2.5 * Math.PI) - orientation), 7) && Math.Round(rot, 7) > Math.Round(((1.5 * Math.PI) - orientation), 7))
                                {
                                    //case 1 & 2
                                    att = AttachmentPoint.BottomLeft;
                                    att2 = AttachmentPoint.TopLeft;
                                    ang = rot;
                                    ang2 = rot;
                                    if (lineExtend == 0)
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    }
                                    else
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    }
                                }
                                else
                                {
                                    att = AttachmentPoint.BottomRight;
                                    att2 = AttachmentPoint.TopRight;
                                    ang = rot + Math.PI;
                                    ang2 = rot + Math.PI;
                                    if (lineExtend == 0)
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    }
                                    else
                                    {
                                        midPtAbove = EvdeTixUtil.PolarPoint(labelPt, rot - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                        midPtBelow = EvdeTixUtil.PolarPoint(labelPt, rot + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    }
                                }
                            }

                            //create the mtext labels
                            var aboveWidth = 0d;
                            var belowWidth = 0d;
                            // Unlike the polyline label, each text is created only when its result
                            // is non-empty, and neither position shifts when the other text is
                            // missing.
                            if (!String.IsNullOrEmpty(above))
                            {
                                var mtx = new MText();
                                mtx.Contents = above;
                                mtx.TextStyleId = defaultStyle;
                                mtx.Layer = layerRecord1.Name;
                                mtx.TextHeight = txtSize;
                                aboveWidth = Math.Abs(mtx.GetBoundingPoints()[1].X - mtx.GetBoundingPoints()[0].X);
                                mtx.Location = midPtAbove;
                                mtx.Attachment = att;
                                mtx.Rotation = ang;

                                curSpace.AppendEntity(mtx);
                                tr.AddNewlyCreatedDBObject(mtx, true);
                            }
                            if (!String.IsNullOrEmpty(below))
                            {
                                var mtx = new MText();
                                mtx.Contents = below;
                                mtx.TextStyleId = defaultStyle;
                                mtx.Layer = layerRecord2.Name;
                                mtx.TextHeight = txtSize;
                                belowWidth = Math.Abs(mtx.GetBoundingPoints()[1].X - mtx.GetBoundingPoints()[0].X);
                                mtx.Location = midPtBelow;
                                mtx.Attachment = att2;
                                mtx.Rotation = ang2;

                                curSpace.AppendEntity(mtx);
                                tr.AddNewlyCreatedDBObject(mtx, true);
                            }

                            //add last point if needed, places overall polyline layer second, but that's okay.
                            if (lineExtend == 1)
                            {
                                //draw line first - as shortened (not stretched) between points.
                                var x1 = Math.Cos(rot) * (ofp-off) + labelPt.X;
                                var y1 = Math.Sin(rot) * (ofp-off) + labelPt.Y;

                                //length is measured in plan view at horz scale of 40 scale.
                                double x2;
                                double y2;
                                // The line starts ofp - off along the rotation and ends off beyond
                                // the wider text. With ofp 4, off 1 and a width of 20, it runs
                                // from 3 to 25 units out.
                                if (aboveWidth > belowWidth)
                                {
                                    x2 = Math.Cos(rot) * (aboveWidth + off + ofp) + labelPt.X;
                                    y2 = Math.Sin(rot) * (aboveWidth + off + ofp) + labelPt.Y;
                                }
                                else
                                {
                                    x2 = Math.Cos(rot) * (belowWidth + off + ofp) + labelPt.X;
                                    y2 = Math.Sin(rot) * (belowWidth + off + ofp) + labelPt.Y;
                                }

                                // The line is drawn at z 0 on the first layer, whatever the
                                // elevation of the picked point.
                                var ln = new Line
                                {
                                    StartPoint = new Point3d(x1, y1, 0),
                                    EndPoint = new Point3d(x2, y2, 0),
                                    Layer = layerRecord1.Name
                                };

                                curSpace.AppendEntity(ln);
                                tr.AddNewlyCreatedDBObject(ln, true);
                            }
                            
                            //commit and close transaction.
                            tr.Commit();
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception e)
                        {
                            tr.Abort();
                            ed.WriteMessage("\nProblem occured because " + e.Message);
                            // A false return here makes SOELabelSingle end the command after a
                            // failed drawing.
                            return false;
                        }
                    }
                }
            }            
            return true;
        }

        /// <summary>
        /// Fills a label template. The template is upper-cased first, so tokens match in any case
        /// and literal text comes out in capitals. {STATION}, {ELEVATION} and {ALIGNMENT} are
        /// always replaced; the offset tokens depend on the formatted offset. Any other brace text
        /// is left as typed, in capitals.
        /// </summary>
        private string CreateText(double sta, double off, double elev, string settingsString)
        {            
            //get precisions
            int cuPrec = CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Distance.Precision.Value;
            int elPrec = CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Elevation.Precision.Value;

            // The offset is formatted once and then parsed back, so the zero test and the sign use
            // the rounded value. At a precision of 2, an offset of 0.003 formats as zero and is
            // treated as zero.
            var offsetText = EvdeTixUtil.FormatNumber(off, cuPrec);
            string elevText = EvdeTixUtil.FormatNumber(elev, elPrec);
            var statText = Alignment.Alignment.GetStationStringWithEquations(sta);

            //replace settings string with appropriate.
            var settingsUp = settingsString.ToUpper();
            settingsUp = settingsUp.Replace("{STATION}", statText);
            settingsUp = settingsUp.Replace("{ELEVATION}", elevText);
            settingsUp = settingsUp.Replace("{ALIGNMENT}", Alignment.Name.ToUpper());
            // A nonzero offset puts the unsigned value in {OFFSET} and the sign in the side
            // tokens. For a formatted -12.35: {OFFSET} gets 12.35, {+/-} gets -, {RIGHT/LEFT}
            // LEFT, {RT/LT} LT and {R/L} L.
            if (Math.Abs(Convert.ToDouble(offsetText) - 0) > 0.0001)
            {
                settingsUp = settingsUp.Replace("{OFFSET}", EvdeTixUtil.FormatNumber(Math.Abs(Convert.ToDouble(offsetText)), cuPrec));
                if (Convert.ToDouble(offsetText) > 0)
                {
                    settingsUp = settingsUp.Replace("{+/-}", "+");
                    settingsUp = settingsUp.Replace("{RIGHT/LEFT}", "RIGHT");
                    settingsUp = settingsUp.Replace("{RT/LT}", "RT");
                    settingsUp = settingsUp.Replace("{R/L}", "R");
                }
                else
                {
                    settingsUp = settingsUp.Replace("{+/-}", "-");
                    settingsUp = settingsUp.Replace("{RIGHT/LEFT}", "LEFT");
                    settingsUp = settingsUp.Replace("{RT/LT}", "LT");
                    settingsUp = settingsUp.Replace("{R/L}", "L");
                }
            }else
            {
                // A zero offset removes the tokens: first each token with its trailing space, then
                // any bare tokens left. "{STATION} {OFFSET} {RT/LT}" becomes the station string
                // followed by one space.
                settingsUp = settingsUp.Replace("{OFFSET} ", ""); settingsUp = settingsUp.Replace("{+/-} ", "");
                settingsUp = settingsUp.Replace("{RIGHT/LEFT} ", ""); settingsUp = settingsUp.Replace("{RT/LT} ", "");
                settingsUp = settingsUp.Replace("{R/L} ", "");
                settingsUp = settingsUp.Replace("{OFFSET}", ""); settingsUp = settingsUp.Replace("{+/-}", "");
                settingsUp = settingsUp.Replace("{RIGHT/LEFT}", ""); settingsUp = settingsUp.Replace("{RT/LT}", "");
                settingsUp = settingsUp.Replace("{R/L}", "");
            }




            return settingsUp;
        }

        #region "derived"
        /// <summary>
        /// Asks for leader points after firstPoint, storing all of them in LeaderPoints and setting
        /// TextAngle to the direction of the latest segment. It returns true only when Enter is
        /// pressed after at least two points exist. Enter or Esc at the second-point prompt, or Esc
        /// later, returns false. Temporary vectors in color 3 show the picked segments.
        /// </summary>
        private bool GetRemainingPoints(Point3d firstPoint)
        {
            Point3d previousPoint = new Point3d();
            // Clearing here drops the points of any earlier label, so each label starts from the
            // newly picked point.
            LeaderPoints.Clear();
            LeaderPoints.Add(firstPoint);
            while (true)
            {
                if (LeaderPoints.Count == 1)
                { //second point
                    previousPoint = firstPoint;

                    // set leader points - segments
                    PromptPointOptions remainingPtsOpt = new PromptPointOptions("\nNext Point: ");                    
                    remainingPtsOpt.BasePoint = firstPoint;
                    remainingPtsOpt.UseBasePoint = true;
                    remainingPtsOpt.UseDashedLine = true;
                    remainingPtsOpt.AllowNone = true;
                    PromptPointResult remainingPts = ed.GetPoint(remainingPtsOpt);

                    // A second point is required: anything other than a picked point breaks the
                    // loop, and the method returns false.
                    if (remainingPts.Status == PromptStatus.OK)
                    {
                        LeaderPoints.Add(remainingPts.Value);
                        ed.DrawVector(firstPoint, remainingPts.Value,3, true);

                        // TextAngle follows the latest segment, so after several picks only the
                        // final segment decides the text side and rotation.
                        TextAngle = EvdeTixUtil.AngleFromX(previousPoint, remainingPts.Value);
                        previousPoint = remainingPts.Value;
                    }
                    else
                    { break; }
                }
                else
                {
                    var leadOpt = new PromptPointOptions("\nNext Point (or press ENTER to place label): ") { AllowNone = true };
                    leadOpt.BasePoint = previousPoint;
                    leadOpt.UseBasePoint = true;
                    leadOpt.UseDashedLine = true;
                    PromptPointResult leaderPoints = ed.GetPoint(leadOpt);
                    if (leaderPoints.Status == PromptStatus.OK)
                    {
                        LeaderPoints.Add(leaderPoints.Value);
                        ed.DrawVector(previousPoint, leaderPoints.Value, 3, true);
                        TextAngle = EvdeTixUtil.AngleFromX(previousPoint, leaderPoints.Value);
                        previousPoint = leaderPoints.Value;
                    }
                    else if (leaderPoints.Status == PromptStatus.None)
                    {                        
                        // Enter once at least two points exist ends picking and hands the points
                        // to the creator.
                        return true;
                    }
                    else { return false; }
                }
            }

            // Reached only through the break at the second-point prompt.
            return false;
        }

        /// <summary>
        /// Adds one point at pt with elevation elev, on layer lyr, with a typed description.
        /// Returns false when the description prompt is cancelled or any exception is thrown while
        /// creating or setting the point.
        /// </summary>
        private bool SetPoints(Point3d pt, string lyr, double elev)
        {
            Editor ed = ap.DocumentManager.MdiActiveDocument.Editor;
            double[] arrayPoints = new double[3];
            arrayPoints[0] = pt.X;
            arrayPoints[1] = pt.Y;
            // Z is 0 here; the elevation is set afterward from elev.
            arrayPoints[2] = 0;

            var psp = new PromptStringOptions("\nDescription (or . for none): ") {AllowSpaces = true};

            // AllowSpaces lets the description contain spaces, and the reply is stored exactly as
            // typed.
            PromptResult desc = ed.GetString(psp);
            if (desc.Status != PromptStatus.OK) { return false; }
            try
            {
                var newCdPoint = COM.C3D_Doc.Points.Add(arrayPoints);
                newCdPoint.Elevation = elev;
                // Only the layer's name is given to the point.
                newCdPoint.Layer = new Layer(ap.DocumentManager.MdiActiveDocument, lyr).Name;
                newCdPoint.RawDescription = desc.StringResult;
            }
            catch
            {
                ed.WriteMessage("\nProblem in trying to create a point.");
                return false;
            }
            return true;
        }
        #endregion 
        #endregion "SOE LABELS" 

        #region "More Methods"
        /// <summary>
        /// Asks the user to select lines and appends each one to LinestoLabel. It uses tm as set by
        /// the calling command. Returns false on a cancelled or failed selection, or on an AutoCAD
        /// runtime error.
        /// </summary>
        public bool GetLines()
        {
            using (ap.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {                               
                    try
                    {

                        //Get a set of lines to Label
                        var Filterlist = new TypedValue[] { new TypedValue((int)DxfCode.Start, "LINE") };
                        var filter = new SelectionFilter(Filterlist);

                        // Select objects
                        PromptSelectionOptions opts = new PromptSelectionOptions();
                        opts.MessageForAdding = "\nSelect Lines to Label: ";
                        // With AllowDuplicates false, an object picked twice appears only once in
                        // the result.
                        opts.AllowDuplicates = false;

                        PromptSelectionResult res = ed.GetSelection(opts, filter);
                        if (res.Status != PromptStatus.OK) { ed.WriteMessage("\nProblem Selecting Lines."); return false; }
                        ObjectId[] idArray = res.Value.GetObjectIds();
                        foreach (ObjectId s in idArray)
                        {                            
                            var DataItem = (Line)tr.GetObject(s, OpenMode.ForRead);
                            LinestoLabel.Add(DataItem);
                        }

                    } catch(Autodesk.AutoCAD.Runtime.Exception ee)
                    {
                        tr.Abort();
                        ed.WriteMessage("\nProblem getting lines:  " + ee.Message);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Variant of CreateLabel without prompts and without a line: the insertion point is pt and
        /// the direction is TextAngle, both set by the line loop. Positions use the same ofp and
        /// off geometry, and each text is created only when its result is non-empty.
        /// </summary>
        private void CreateMultiLabel(Point3d pt, string above, string below, int lineExtend, double ofp, string lyr1, string lyr2, double off, string textStyle)
        {
            tm = db.TransactionManager;
            using (ap.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())                  
                {                    
                    try
                    {
                        // Opened for write outside a using block and disposed explicitly after the
                        // commit.
                        var curSpace = tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                        //get variables
                        var orientation = Math.Round((double)ap.GetSystemVariable("VIEWTWIST"), 7);

                        //dimstyle & text
                        var textTable = (TextStyleTable)tm.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                        ObjectId defaultStyle;
                        if (textStyle == "*Current*") { var curStyle = ap.GetSystemVariable("TEXTSTYLE").ToString(); defaultStyle = textTable[curStyle]; }
                        else { defaultStyle = textTable[textStyle]; }
                        var txtSize = TextStyle.GetHeight(defaultStyle);
                        if (txtSize < 0.001) txtSize = (double)ap.GetSystemVariable("TEXTSIZE");

                        //layer
                        var layerRecord1 = new Layer(ap.DocumentManager.MdiActiveDocument, lyr1).LayerTableRecord;
                        var layerRecord2 = new Layer(ap.DocumentManager.MdiActiveDocument, lyr2).LayerTableRecord;

                        Point3d midPtAbove;
                        Point3d midPtBelow;

                        AttachmentPoint att;
                        AttachmentPoint att2;
                        double ang;
                        double ang2;

                        // Twist ranges and side tests match CreateLabel, with TextAngle in place
                        // of rot. At twist 0, a line pointing at 3.0 radians falls between π/2 and
                        // 1.5π and gets right-hand attachments and a rotation of 3.0 + π.
                        if (orientation <= Math.Round((Math.PI/2),7) && orientation >= 0) //normal case
                        {
                            if (Math.Round(TextAngle, 7) <= Math.Round(((Math.PI / 2) - orientation), 7) || Math.Round(TextAngle,7) > Math.Round(((1.5 * Math.PI) - orientation), 7))
                            {
                                att = AttachmentPoint.BottomLeft;
                                att2 = AttachmentPoint.TopLeft;
                                ang = TextAngle;
                                ang2 = TextAngle;
                                if (lineExtend == 0)
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                }
                                else
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                }
                            } else
                            {
                                att = AttachmentPoint.BottomRight;
                                att2 = AttachmentPoint.TopRight;
                                ang = TextAngle + Math.PI;
                                ang2 = TextAngle + Math.PI;
                                if (lineExtend == 0)
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                } else
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                }                                                                
                            }
                        }
                        else if(orientation < Math.Round((2*Math.PI), 7) && orientation > Math.Round((1.5*Math.PI),7)) //this case is verified for Upside down (descending NS)
                        {
                            if (Math.Round(TextAngle, 7) <= Math.Round(((2.5 * Math.PI) - orientation), 7) || Math.Round(TextAngle, 7) > Math.Round(((3.5 * Math.PI) - orientation), 7))
                            {
                                att = AttachmentPoint.BottomLeft;
                                att2 = AttachmentPoint.TopLeft;
                                ang = TextAngle;
                                ang2 = TextAngle;
                                if (lineExtend == 0)
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                }
                                else
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                }
                            }
                            else
                            {
                                att = AttachmentPoint.BottomRight;
                                att2 = AttachmentPoint.TopRight;
                                ang = TextAngle + Math.PI;
                                ang2 = TextAngle + Math.PI;
                                if (lineExtend == 0)
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                }
                                else
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                }                                                                                              
                            }
                        } else //this case is vertical...in this case theta is matchline angle and the angle is equal to the top of the text
                        {
                            if (Math.Round(TextAngle, 7) <= Math.Round(((2.5 * Math.PI) - orientation), 7) && Math.Round(TextAngle, 7) > Math.Round(((1.5 * Math.PI) - orientation), 7))
                            { //case 1 & 2
                                att = AttachmentPoint.BottomLeft;
                                att2 = AttachmentPoint.TopLeft;
                                ang = TextAngle;
                                ang2 = TextAngle;
                                if(lineExtend == 0)
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                } else
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                }
                            } else
                            {
                                att = AttachmentPoint.BottomRight;
                                att2 = AttachmentPoint.TopRight;
                                ang = TextAngle + Math.PI;
                                ang2 = TextAngle + Math.PI;
                                if (lineExtend == 0)
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / (2 * ofp)), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow((off / 2), 2)));
                                }
                                else
                                {
                                    midPtAbove = EvdeTixUtil.PolarPoint(pt, TextAngle - Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                    midPtBelow = EvdeTixUtil.PolarPoint(pt, TextAngle + Math.Atan(off / ofp), Math.Sqrt(Math.Pow(ofp, 2) + Math.Pow(off, 2)));
                                }
                            }
                        }
                        
                        //create the mtext labels
                        if (!String.IsNullOrEmpty(above))
                        {
                            // Above text goes on the first layer and below text on the second, at
                            // the positions computed above.
                            var mtx = new MText();
                            mtx.Contents = above;
                            mtx.TextStyleId = defaultStyle;
                            mtx.Layer = layerRecord1.Name;
                            mtx.TextHeight = txtSize;
                            mtx.Location = midPtAbove;
                            mtx.Attachment = att;
                            mtx.Rotation = ang;

                            curSpace.AppendEntity(mtx);
                            tr.AddNewlyCreatedDBObject(mtx, true);
                        }
                        if (!String.IsNullOrEmpty(below))
                        {
                            var mtx = new MText();
                            mtx.Contents = below;
                            mtx.TextStyleId = defaultStyle;
                            mtx.Layer = layerRecord2.Name;
                            mtx.TextHeight = txtSize;
                            mtx.Location = midPtBelow;
                            mtx.Attachment = att2;
                            mtx.Rotation = ang2;

                            curSpace.AppendEntity(mtx);
                            tr.AddNewlyCreatedDBObject(mtx, true);
                        }

                        //commit and close transaction.
                        tr.Commit();
                        curSpace.Dispose();
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception e)
                    {
                        tr.Abort();
                        ed.WriteMessage("\nProblem occured because " + e.Message);
                    }
                }
            }
        }
        #endregion
    }
}
