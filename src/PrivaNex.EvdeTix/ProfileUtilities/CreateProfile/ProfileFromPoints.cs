/*
 * Builds a layout profile from selected COGO points. After checking for an alignment and getting a
 * base alignment, it reads each selected point into a PointToPVI. It keeps points that project
 * onto the alignment, have an elevation above the -99999 sentinel and fall at a new station. At
 * least two kept points are needed; they are then sorted by station, named and styled through the
 * shared dialog, and passed to Support.CreateProfile.
 */
using System;
using System.Collections.Generic;
using Autodesk.AECC.Interop.Land;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.Settings;
using Autodesk.Civil.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using PrivaNex.AutoCAD;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetAlignment;
using PrivaNex.Civil3D.Styles;
using PrivaNex.Civil3D.Styles.Data;

namespace PrivaNex.EvdeTix.ProfileUtilities.CreateProfile
{
    public class ProfileFromPoints
    {
        const string PROFILE_FROM_POINTS = "Profile from Points";
        private readonly List<PointToPVI> pointsToPVI;

        public ProfileFromPoints()
        {
            var editor = Application.DocumentManager.MdiActiveDocument.Editor;
            var alignments = new Alignments(false);
            if (alignments.Count < 1)
            {
                editor.WriteMessage("\nDrawing does not contain any alignments.");
                return;
            }

            var getAlignment = new GetAlignment();
            if (getAlignment.AlignmentBase == null) return;

            var pointIds = getPoints();
            // Null covers both a selection that did not return OK and an exception during
            // selection; getPoints writes its own message for each.
            if (pointIds == null) return;

            // The meter is sized to the selection count and moves once per point, including
            // rejected ones.
            var pm = new ProgressMeter();
            pm.SetLimit(pointIds.Count);
            pm.Start("Collecting Point Data");
            pointsToPVI = new List<PointToPVI>();

            foreach (ObjectId objectId in pointIds)
            {
                var point = new Point(getAlignment.AlignmentBase, objectId);
                // The duplicate check runs before the sentinel checks. Because equality is by
                // station, the first point at a given station wins. A point at station 40 with
                // elevation -99999 is skipped.
                if (!pointsToPVI.Contains(point))
                    if (point.Station > -99999)
                        if (point.Elevation > -99999)
                            pointsToPVI.Add(point);
                pm.MeterProgress();
            }
            pm.Stop();
            pm.Dispose();

            if (pointsToPVI.Count < 2)
            {
                editor.WriteMessage("\nAt least two points are necessary to create a profile.");
                return;
            }
            pointsToPVI.Sort();

            string profileName;
            Style profileStyle, labelSet;
            if (!Support.GetProfileNameAndStyle(getAlignment.AlignmentBase, PROFILE_FROM_POINTS, out profileName, out profileStyle, out labelSet)) return;

            Support.CreateProfile(getAlignment.AlignmentBase, pointsToPVI, profileName, profileStyle, labelSet);

        }

        ObjectIdCollection getPoints()
        {
            var editor = Application.DocumentManager.MdiActiveDocument.Editor;
            try
            {
                // The DXF start name filter restricts the selection to COGO point entities.
                var filter = new SelectionFilter(new[] { new TypedValue((int)DxfCode.Start, "AECC_COGO_POINT") });

                var selOpt = new PromptSelectionOptions();
                selOpt.MessageForAdding = "\nSelect Points: ";
                // Stops the same point from being added twice within one selection.
                selOpt.AllowDuplicates = false;

                var result = editor.GetSelection(selOpt, filter);

                if (result.Status != PromptStatus.OK)
                {
                    editor.WriteMessage("\nProblem Selecting Points.");
                    return null;
                }

                return new ObjectIdCollection(result.Value.GetObjectIds());
            }
            catch (Autodesk.AutoCAD.Runtime.Exception exc)
            {
                editor.WriteMessage("\nProblem occured because " + exc.Message);
                return null;
            }
        }

        /// <summary>
        /// Reads a COGO point's northing, easting and elevation once, through the AeccPoint COM
        /// object of the entity. The read happens while the document is locked and within its own
        /// transaction.
        /// </summary>
        class Point : PointToPVI
        {
            public ObjectId PointId { get; protected set; }

            public Point(AlignmentBase alignmentBase, ObjectId pointId) : base(alignmentBase)
            {
                PointId = pointId;
                using (Active.Document.LockDocument())
                using (var transaction = Active.Database.TransactionManager.StartTransaction())
                {
                    var point = transaction.GetObject(PointId, OpenMode.ForRead, false).AcadObject as AeccPoint;
                    Northing = point.Northing;
                    Easting = point.Easting;
                    Elevation = point.Elevation;
                    transaction.Commit();
                }
            }
        }
    }
}
