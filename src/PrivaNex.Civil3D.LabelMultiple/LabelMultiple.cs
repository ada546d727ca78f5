/*
 * Places Civil 3D station offset labels on a chosen alignment through an interactive session. The
 * constructor drives every step in order: it loads settings (showing the dialog when none are
 * stored), picks an alignment, then either prompts for points or collects lines and labels them,
 * and finally selects the created labels. The settings, the alignment, the pending lines and the
 * created label IDs sit in fields shared by these steps. createLabel needs a transaction opened by
 * its caller. Labels that fall off the alignment, or farther from it than half the corridor width,
 * are skipped with a message.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.AutoCAD;
using PrivaNex.Civil3D.LabelMultiple.Settings;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetAlignment;
using Polyline = Autodesk.AutoCAD.DatabaseServices.Polyline;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PrivaNex.Civil3D.LabelMultiple
{
    public class LabelMultiple
    {
        /// <summary>
        /// Replaced each time the user accepts the dialog through the Settings keyword, so labels
        /// made later in the same run use the new values.
        /// </summary>
        private Settings.Settings _settings;
        public Alignments Alignments { get; set; }
        public AlignmentBase Alignment { get; set; }
        public List<ReferenceObject> ReferenceObjects { get; set; }
        /// <summary>
        /// Lines waiting for labelLines; getLines fills it all at once, getNestedLines one pick at
        /// a time.
        /// </summary>
        private readonly List<Line> _linesToLabel = new List<Line>();
        public enum LabelingType { Points, Lines, NestedLines }
        /// <summary>
        /// Collects every label createLabel makes during the run, for selectLabels to select at the
        /// end.
        /// </summary>
        private readonly ObjectIdCollection labelIdCollection = new ObjectIdCollection();

        public LabelMultiple(LabelingType labelingType)
        {
            //Check for setting
            if (!getSettings()) return;

            //Select alignment
            if (!getAlignment()) return;

            //Check for labeling type
            switch (labelingType)
            {
                case LabelingType.Lines:
                    // Cancelling the selection ends the command before any label is made or
                    // selected.
                    if (!getLines()) return;
                    labelLines();
                    break;
                case LabelingType.Points:
                    labelPoints();
                    break;
                // For NestedLines, getNestedLines already labels each pick and clears the list, so
                // the labelLines call after it finds nothing to label.
                default:
                    getNestedLines();
                    labelLines();
                    break;
            }
            // Runs after the prompts end in every mode that reaches here, selecting whatever
            // labels were created.
            selectLabels();
        }

        private bool getSettings()
        {
            _settings = new Settings.Settings();
            if (_settings.IsNull)
            {
                // When IsNull is set, the dialog must supply settings, and cancelling it aborts
                // the command.
                if (!getSettingsWindow()) return false;
            }

            return true;
        }

        private bool getSettingsWindow()
        {
            var settingsView = new GetSettings();
            // Only an explicit false counts as cancel and leaves _settings unchanged; a null
            // result still takes the dialog's settings.
            if (settingsView.DialogResult == false) return false;
            _settings = settingsView.Settings;
            return true;
        }

        private bool getAlignment()
        {
            var alignmentView = new GetAlignment();
            // A null AlignmentBase means nothing was picked, which stops the command.
            if (alignmentView.AlignmentBase == null) return false;
            Alignment = alignmentView.AlignmentBase;
            return true;
        }

        
        /// <summary>
        /// Creates a collection of the Reference Object settings from the label style
        /// </summary>
        /// <returns></returns>
        public List<ReferenceObject> GetComponents()
        {
            var list = new List<ReferenceObject>();
            using (Active.Document.LockDocument())
            {
                using (var trans = Active.Database.TransactionManager.StartTransaction())
                {
                    using (var stationOffsetLabelStyle = trans.GetObject(_settings.LabelStyleId, OpenMode.ForRead) as LabelStyle)
                    {
                        // Only referencing-text components are read; each becomes a
                        // ReferenceObject that also lists candidate drawing objects of its
                        // referenced type.
                        ObjectIdCollection componentIds = stationOffsetLabelStyle.GetComponents(LabelStyleComponentType.ReferencingTextComponent);

                        foreach (ObjectId componentId in componentIds)
                        {
                            using (var componentText = (LabelStyleReferenceTextComponent)trans.GetObject(componentId, OpenMode.ForRead))
                            {
                                var text = componentText.Text.Contents.Value;
                                var type = componentText.General.ReferenceTextObjectType;

                                list.Add(new ReferenceObject(text, type));
                            }

                        }
                        trans.Commit();
                    }
                }
            }

            return list;

        }

        private void labelPoints()
        {
            // Repeats until Enter, cancel, or a cancelled rotation prompt; each label commits in
            // its own transaction, so earlier labels survive a later cancel.
            while (true)
            {
                var options = new PromptPointOptions("\nSelect point to label or : ");
                // Enter gives a None status, which ends the loop at the status check below.
                options.AllowNone = true;
                options.Keywords.Add("Settings");
                var pointResult = Active.Editor.GetPoint(options);
                if (pointResult.Status == PromptStatus.Keyword)
                {
                    // The Settings keyword reopens the dialog, then prompts for a point again.
                    getSettingsWindow();
                    continue;
                }

                if (pointResult.Status != PromptStatus.OK) return;
                //Get station and offset for the point. Make sure the point is within the corridor
                try
                {
                    double station = 0;
                    double offset = 0;
                    // The offset is signed by side, so its absolute value is compared with half
                    // the width: with CorridorWidth 100, a point 60 off is rejected and one 50 off
                    // is accepted.
                    Alignment.Alignment.StationOffset(pointResult.Value.X, pointResult.Value.Y, ref station, ref offset);
                    if ((Math.Abs(offset) > _settings.CorridorWidth / 2))
                    {
                        Active.WriteMessage(
                            "\nPoint chosen is outside of corridor. Perhaps you chose the wrong alignment?");
                        continue;
                    }
                }
                catch (PointNotOnEntityException)
                {
                    // Reached when the point cannot be projected onto the alignment; the user is
                    // asked again.
                    Active.WriteMessage("\nPoint chosen is not adjacent to alignment.");
                    continue;
                }

                // Stays 0 unless RotateLabels is set, and createLabel only applies the angle in
                // that case.
                double angle = 0;
                //Get rotation angle
                if (_settings.RotateLabels)
                {
                    var rotationOptions = new PromptAngleOptions("\nLabel Rotation: ");
                    rotationOptions.BasePoint = pointResult.Value;
                    rotationOptions.UseBasePoint = true;
                    rotationOptions.UseDashedLine = true;
                    var result = Active.Editor.GetAngle(rotationOptions);
                    // Cancelling the rotation ends the whole labeling loop, not just this point.
                    if (result.Status != PromptStatus.OK) return;
                    angle = result.Value;
                }

                //Create label
                using (Active.Document.LockDocument())
                {
                    using (var trans = Active.Database.TransactionManager.StartTransaction())
                    {
                        // createLabel opens the new label through this transaction.
                        createLabel(new Point2d(pointResult.Value.X, pointResult.Value.Y), angle);
                        trans.Commit();
                    }
                }
            }
        }

        private bool getLines()
        {
            _linesToLabel.Clear();
            //Get current selection
            TypedValue[] filterValues =
                {
                    new TypedValue((int)DxfCode.Operator, "<or"),
                    new TypedValue((int)DxfCode.Start, "LINE"),
                    new TypedValue((int)DxfCode.Start, "AECC_PARCEL_SEGMENT"),
                    new TypedValue((int)DxfCode.Start, "LWPOLYLINE"),
                    new TypedValue((int)DxfCode.Operator, "or>"),
                };
            SelectionFilter filter = new SelectionFilter(filterValues);
            PromptSelectionOptions options = new PromptSelectionOptions();
            options.AllowDuplicates = false;

            options.Keywords.Add("Settings");
            // Typing Settings opens the dialog without ending the selection prompt.
            options.KeywordInput += ((sender, e) =>
            {
                getSettingsWindow();
            });
            // The keyword list is put into the prompt text so the user sees the Settings option.
            var keywords = options.Keywords.GetDisplayString(true);

            options.MessageForAdding = $"\nSelect Lines, Polylines, or Parcel Segments to Label or {keywords}:";
            PromptSelectionResult result = Active.Editor.GetSelection(options, filter);

            if (result.Status != PromptStatus.OK)
            {
                return false;
            }

            foreach (ObjectId objectId in result.Value.GetObjectIds())
            {
                // Each Line works out its label point, angle and offset against the alignment when
                // it is built.
                _linesToLabel.Add(new Line(objectId, Alignment));
            }

            return true;
        }

        private void labelLines()
        {
            using (Active.Document.LockDocument())
            {
                using (var trans = Active.Database.TransactionManager.StartTransaction())
                {
                    // All pending lines are labeled in one transaction committed after the loop.
                    foreach (var line in _linesToLabel)
                    {
                        // Lines not flagged Adjacent are skipped without a message.
                        if (!line.Adjacent) continue;

                        //Make sure the point is within the corridor
                        if (Math.Abs(line.Offset) > _settings.CorridorWidth / 2)
                        {
                            Active.WriteMessage(
                                $"\nLabel point is outside of corridor. Perhaps you chose the wrong alignment?");
                            continue;
                        }

                        // The label goes at the chosen end, and the angle is turned half a turn
                        // when the end point is used.
                        createLabel(line.LabelPoint2d, line.Angle);
                        
                    }

                    trans.Commit();
                }
            }
        }

        private void getNestedLines()
        {
            // One nested pick at a time, for example a line inside a block reference, is labeled
            // at once and the list is cleared so no line is labeled twice; any other status ends
            // the loop.
            while (true)
            {
                var nestOptions = new PromptNestedEntityOptions("\nSelect Nested Line, Polyline, or Parcel Segment: ");
                nestOptions.Keywords.Add("Settings");
                var nestedObject = Active.Editor.GetNestedEntity(nestOptions);
                if (nestedObject.Status == PromptStatus.Keyword)
                {
                    getSettingsWindow();
                    continue;
                }

                if (nestedObject.Status != PromptStatus.OK) return;

                // Rejects picks that are not a parcel segment, line or lightweight polyline, and
                // asks again.
                if (!Line.IsValid(nestedObject.ObjectId))
                {
                    Active.WriteMessage("\nSelected nested entity is not a line, polyline, or parcel segment.");
                    continue;
                }

                _linesToLabel.Add(new Line(nestedObject.ObjectId, Alignment));
                labelLines();
                _linesToLabel.Clear();
            }
        }

        /// <summary>
        /// Must run inside the caller's open transaction, because GetObject on the new ID uses the
        /// top transaction.
        /// </summary>
        private void createLabel(Point2d point, double angle)
        {
            ObjectId markerStyleId = _settings.MarkerStyleId;
            //if marker style is set to null, set it to the first option
            if (_settings.MarkerStyleId == ObjectId.Null)
            {
                markerStyleId = CivilApplication.ActiveDocument.Styles.MarkerStyles[0];
            }

            //Create station offset label
            ObjectId stationOffsetLabelId = StationOffsetLabel.Create(Alignment.ObjectId, _settings.LabelStyleId, markerStyleId, point);
            var stationOffsetLabel = stationOffsetLabelId.GetObject(OpenMode.ForWrite) as StationOffsetLabel;
            if (_settings.RotateLabels) stationOffsetLabel.RotationAngle = angle;
            if (_settings.MarkerStyle == "<none>") stationOffsetLabel.AnchorMarkerStyleId = ObjectId.Null;
            labelIdCollection.Add(stationOffsetLabelId);
        }

        private bool selectLabels()
        {
            // Skips selection when no labels were made or the label style has no reference text
            // components.
            if (labelIdCollection.Count == 0) return true;
            if (GetComponents().Count == 0) return true;

            Active.WriteMessage("\nLabels are selected for reference text assignment.");
            ObjectId[] ids = new ObjectId[labelIdCollection.Count];
            labelIdCollection.CopyTo(ids, 0);
            // Leaves the new labels selected so the user can assign their reference objects next.
            Autodesk.AutoCAD.Internal.Utils.SelectObjects(ids);
            return true;
        }
    }
}
