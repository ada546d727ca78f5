/*
 * Drops markers on Civil 3D profile views for plan points picked beside an alignment.
 * MarkAlignmentPointonProfile loads the stored Settings, asks for an alignment and a profile view
 * choice, then loops over picked points. Each point becomes a Marker that yields a station and an
 * elevation. That station and elevation are turned into profile view XY coordinates and drawn as a
 * point, circle or block, with an optional short grade line. Each drawing helper locks the
 * document and runs its own transaction, so a failure in one marker or grade line does not undo
 * what was already drawn.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.AutoCAD;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.AutoCAD.Objects;
using PrivaNex.Civil3D.Objects;
using PrivaNex.Civil3D.Objects.GetAlignment;
using System;
using System.IO;

namespace PrivaNex.EvdeTix.ProfileUtilities.Markers
{
    public class AlignmentToProfile
    {
        /// <summary>
        /// Assigned only in readSettings, so WriteSettings needs a prior
        /// MarkAlignmentPointonProfile call on the same instance to have created it.
        /// </summary>
        private SettingsDictionary _settingsDictionary; 
        /// <summary>
        /// Shared by all drawing steps; replaced with a fresh instance on every command run.
        /// </summary>
        public Settings Settings { get; set; }

        /// <summary>
        /// Only opens the settings form; nothing here changes Settings or _settingsDictionary.
        /// </summary>
        public void ProfileMarkerSettings()
        {
            ProfileMarkers.ShowProfileMarkersForm();
        }

        /// <summary>
        /// Falls back to a default Settings in three cases: no stored data, deserialization throws,
        /// or the stored object is not a Settings.
        /// </summary>
        private void readSettings()
        {
            //Read the stored settings, if any
            _settingsDictionary = new SettingsDictionary("EVDETIX_SETTINGS", "PROFMARKER_LABEL_SETTINGS");
            ResultBuffer resBuffer = _settingsDictionary.Data;

            if (resBuffer != null)
            {
                try
                {
                    // The as-cast plus ?? covers data that deserializes to some other type, which
                    // would otherwise leave Settings null.
                    Settings = Serialization.DeSerializeXrecordData(resBuffer) as Settings ?? new Settings();
                }
                catch
                {
                    Settings = new Settings();
                }
            }
            else
            {
                Settings = new Settings();
            }
        }

        /// <summary>
        /// This function writes the profile marker settings to the settings dictionary for use by other tools later
        /// </summary>
        public void WriteSettings()
        {
            // Serializes whatever Settings holds now into the same dictionary entry that
            // readSettings reads from.
            _settingsDictionary.Data = Serialization.SerializeXrecordData(Settings);
        }

        /// <summary>
        /// Runs the whole interactive command: one alignment and one profile view choice, then any
        /// number of picked points until the user cancels or an elevation lookup fails.
        /// </summary>
        public void MarkAlignmentPointonProfile()
        {
            // Settings must be loaded before the loop, because every marker, layer and grade
            // option below reads from it.
            readSettings();

            //Select Alignment first
            var getAlignment = new GetAlignment();
            if (getAlignment.AlignmentBase == null) return;

            var pickedAlignment = getAlignment.AlignmentBase;
            var library = new ProfileViewLibrarian();
            var profileviewPickOption = library.GetProfileView(pickedAlignment);
            // A choice of 0 cancels. A choice of 2 marks every profile view in the librarian, and
            // any other non-zero value uses only SingleProfileView.
            if (profileviewPickOption == 0) return;

            while (true)
            {
                // Reset on each pass so a failed lookup cannot reuse the previous point's
                // coordinates.
                double pointX = 0, pointY = 0;

                //Pick a point near the alignment
                var pickedLocation = getPoint();
                // Enter or Escape gives null from getPoint, which ends the command.
                if (!pickedLocation.HasValue)
                    return;

                var marker = new Marker(Settings, pickedLocation.Value, pickedAlignment);

                // Fills Station1 and Offset1 on the marker through ref; a false result ends the
                // command rather than re-prompting.
                if (!marker.GetStationOffset(marker.AlignmentBase, ref marker.Station1, ref marker.Offset1))
                    return;

                //Get Predicted Elevation from Alignment
                if (Settings.FromAlignProf == 0)
                {
                    // FromAlignProf 0 takes the elevation from a profile; any other value asks for
                    // it by hand.
                    marker.GetElevationFromNeighborProfile();
                }
                else
                {
                    marker.GetElevationManually();
                }

                // An elevation below -99998 is treated as a failed lookup, and break leaves the
                // loop, so no further points are asked for.
                if (marker.Elevation < -99998)
                {
                    Active.WriteMessage("\nProblem in getting Profile Elevation.");
                    break;
                }

                //Direction of Grade line
                var gradeSign = 0;
                // gradeSign stays 0 unless grade lines are on and the elevation came from a
                // profile. So with manual elevation and DrawGradeLine 0, Grade times 0 draws a
                // level line.
                if ((Settings.DrawGradeLine == 0 & (Settings.FromAlignProf == 0)))
                {
                    if (marker.SameDirection)
                    {
                        gradeSign = -1;
                    }
                    else
                    {
                        gradeSign = 1;
                    }
                }

                // Set only after a marker is drawn in some view, so the message below appears when
                // no view accepted the station and elevation.
                var pointinrange = false;

                //Calculate XY coordinates of Point
                if (profileviewPickOption == 2)
                {
                    // An exception from one view is swallowed so the remaining views are still
                    // tried.
                    foreach (var profileView in library.AllProfileViews)
                    {
                        try
                        {
                            //Check point within Profile View bounds
                            if (!profileView.FindXYAtStationAndElevation(marker.Station1, marker.Elevation, ref pointX, ref pointY)) 
                                continue;
                            var markerPoint = new Point3d(pointX, pointY, 0);
                            CreateMarker(markerPoint, Settings.MarkerType, Settings.CircleDia, Settings.MarkerLayer);
                            if (Settings.DrawGradeLine == 0)
                                CreateGradeLine(markerPoint, marker.Grade * gradeSign, Settings.GradeLineLength, Settings.GradeLayer,
                                    getVerticalScale(profileView));

                            pointinrange = true;
                        }
                        catch
                        {
                            //ignored
                        }
                    }

                    if(!pointinrange)
                        Active.WriteMessage("\nPoint does not exist in any profile views");

                }
                else
                {
                    try
                    {
                        //Check point within Profile View bounds
                        if (!library.SingleProfileView.FindXYAtStationAndElevation(marker.Station1, marker.Elevation, ref pointX, ref pointY))
                        {
                            Active.WriteMessage("\nPoint is not within profile bounds");
                            // Skips drawing and goes straight to the next pick prompt.
                            continue;
                        }
                        var markerPoint = new Point3d(pointX, pointY, 0);
                        CreateMarker(markerPoint, Settings.MarkerType, Settings.CircleDia, Settings.MarkerLayer);
                        if (Settings.DrawGradeLine == 0)
                            CreateGradeLine(markerPoint, marker.Grade * gradeSign, Settings.GradeLineLength, Settings.GradeLayer,
                                getVerticalScale(library.SingleProfileView));
                    }
                    catch
                    {
                        // Exceptions from the lookup or from drawing are reported the same way as
                        // an out-of-range point, and the loop carries on.
                        Active.WriteMessage("\nPoint is not within profile bounds");
                    }
                }
            }
        }

        /// <summary>
        /// Reads the graph style's vertical exaggeration; returns 0 if the style is not a
        /// ProfileViewStyle, which makes any grade line level.
        /// </summary>
        private static double getVerticalScale(ProfileView profileView)
        {
            var output = 0.0;
            using (Active.Document.LockDocument())
            {
                using (var tr = Active.Database.TransactionManager.StartTransaction())
                {
                    if (tr.GetObject(profileView.StyleId, OpenMode.ForRead) is ProfileViewStyle profileViewStyle)
                        output = profileViewStyle.GraphStyle.VerticalExaggeration;

                    // Committing a read-only transaction only ends it, since nothing was opened
                    // for write.
                    tr.Commit();
                }
            }

            return output;
        }

        /// <summary>
        /// AllowNone lets Enter finish the command; any status other than OK, including None, maps
        /// to null.
        /// </summary>
        private static Point3d? getPoint()
        {
            var options = new PromptPointOptions("\nPick a Point Adjacent to Alignment: ")
            {
                AllowNone = true
            };
            var pickResult = Active.Editor.GetPoint(options);

            if (pickResult.Status != PromptStatus.OK)
                return null;
            return pickResult.Value;
        }

        private void CreateMarker(Point3d insPoint, short markerType, double circleDia, string markerLayer)
        {
            //Check if marker layer exists, else create a new one
            var layer = new Layer(Active.Document, markerLayer);
            var layerTableRecord = layer.LayerTableRecord;
            // The layer record's name is passed on, so the marker lands on the layer that Layer
            // found or created. Any markerType other than 0 or 1 falls through to the block.
            switch (markerType)
            {
                //Point
                case 0:
                    InsertMarkerPoint(insPoint, layerTableRecord.Name);
                    break;
                //Circle
                case 1:
                    InsertMarkerCircle(insPoint, circleDia, layerTableRecord.Name);
                    break;
                //Block
                default:
                    InsertMarkerBlock(insPoint, layerTableRecord.Name);
                    break;
            }
        }

        /// <summary>
        /// Draws a line centred on insPoint whose slope reflects the grade stretched by the view's
        /// vertical exaggeration.
        /// </summary>
        private void CreateGradeLine(Point3d insPoint, double grade, double lineLength, string gradeLayer, double profileViewScale)
        {
            //Check if Grade layer exists, else create a new one
            var layer = new Layer(Active.Document, gradeLayer);
            var layerTableRecord = layer.LayerTableRecord;

            // The layer is set up before the lock and transaction here, so it already exists when
            // the line is assigned to it.
            using (Active.Document.LockDocument())
            {
                using (var tr = Active.Database.TransactionManager.StartTransaction())
                {
                    try
                    {
                        //Get the Current space
                        if (tr.GetObject(Active.Database.CurrentSpaceId, OpenMode.ForWrite) is BlockTableRecord blockTableRecord)
                        {
                            var gradeX = new double[2];
                            var gradeY = new double[2];

                            // Half the scaled length goes to each side. For example, scale 1,
                            // length 10, grade 0.02 and exaggeration 10 give x from X-5 to X+5 and
                            // y from Y+1 to Y-1.
                            gradeX[0] = insPoint.X - (EvdeTixUtil.GetC3DScale() * lineLength) / 2.0;
                            gradeX[1] = insPoint.X + (EvdeTixUtil.GetC3DScale() * lineLength) / 2.0;
                            // The left end gets the plus sign, so a positive grade draws a line
                            // falling from left to right; gradeSign in the caller flips this when
                            // SameDirection is true.
                            gradeY[0] = insPoint.Y + (EvdeTixUtil.GetC3DScale() * lineLength) / 2.0 * grade * profileViewScale;
                            gradeY[1] = insPoint.Y - (EvdeTixUtil.GetC3DScale() * lineLength) / 2.0 * grade * profileViewScale;

                            using (var gradeLine = new Line())
                            {
                                gradeLine.SetDatabaseDefaults();    //Use DatabaseDefaults when you don't have access to the    Database
                                gradeLine.StartPoint = new Point3d(gradeX[0], gradeY[0], 0);
                                gradeLine.EndPoint = new Point3d(gradeX[1], gradeY[1], 0);
                                gradeLine.Layer = layerTableRecord.Name;
                                        
                                //Append Point to the current space
                                blockTableRecord?.AppendEntity(gradeLine);
                                tr.AddNewlyCreatedDBObject(gradeLine, true);
                            }

                        }
                        // Commit still runs when the current space is not a BlockTableRecord; the
                        // transaction then just ends with nothing added.
                        tr.Commit();
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception ex)
                    {
                        // Only AutoCAD runtime exceptions are caught here; other exception types
                        // propagate to the caller's catch.
                        tr.Abort();
                        Active.WriteMessage("\nProblem occured because " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a single DBPoint in the current space on the given layer.
        /// </summary>
        private void InsertMarkerPoint(Point3d insPoint, string MarkerLayer)
        {
            using (Active.Document.LockDocument())
            {
                using (var tr = Active.Database.TransactionManager.StartTransaction())
                {
                    //Get the Current space
                    if (tr.GetObject(Active.Database.CurrentSpaceId, OpenMode.ForWrite) is BlockTableRecord blockTableRecord)
                        try
                        {
                            using (var pObj = new DBPoint(insPoint))
                            {
                                pObj.SetDatabaseDefaults(); //Use DatabaseDefaults when you don't have access to the    Database
                                pObj.Layer = MarkerLayer;   //Change layer after setting the default properties
                                //Append Point to the current space
                                blockTableRecord.AppendEntity(pObj);
                                tr.AddNewlyCreatedDBObject(pObj, true);
                            }
                            tr.Commit();
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception ex)
                        {
                            tr.Abort();
                            Active.WriteMessage("\nProblem occured because " + ex.Message);
                        }
                }
            }
        }


        /// <summary>
        /// The circle's radius is half the diameter times the drawing scale. For example, diameter
        /// 2 at scale 50 gives radius 50.
        /// </summary>
        private void InsertMarkerCircle(Point3d insPoint, double circleDia, string markerLayer)
        {
            using (Active.Document.LockDocument())
            {
                using (var tr = Active.Database.TransactionManager.StartTransaction())
                {
                    //Get the Current space
                    using (var pBlockBTR = (BlockTableRecord)tr.GetObject(Active.Database.CurrentSpaceId, OpenMode.ForWrite))
                    {
                        try
                        {
                            using (var pCircle = new Circle())
                            {
                                pCircle.Center = insPoint;
                                pCircle.Radius = circleDia * 0.5 * EvdeTixUtil.GetC3DScale();
                                // Database defaults are applied before the layer, so the explicit
                                // layer assignment on the next line is what sticks.
                                pCircle.SetDatabaseDefaults();
                                pCircle.Layer = markerLayer;

                                //Append Point to the current space
                                pBlockBTR.AppendEntity(pCircle);
                                tr.AddNewlyCreatedDBObject(pCircle, true);
                            }
                            tr.Commit();
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception ex)
                        {
                            tr.Abort();
                            Active.WriteMessage("\nProblem occured because " + ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places a block reference named caltanor_cmt_mp1, first loading its definition from a
        /// drawing file when the current database lacks one.
        /// </summary>
        private static void InsertMarkerBlock(Point3d insPoint, string markerLayer)
        {
            using (Active.Document.LockDocument())
            {
                using (var tr = Active.Database.TransactionManager.StartTransaction())
                {
                    using (var blockTable = (BlockTable)tr.GetObject(Active.Database.BlockTableId, OpenMode.ForRead))
                    {
                        using (var blockTableRecord = (BlockTableRecord)tr.GetObject(Active.Database.CurrentSpaceId, OpenMode.ForWrite))
                        {
                            try
                            {
                                //Import Block "caltanor_cmt_mp1"; Check if exists; if not add it to Db
                                var blockId = EvdeTixUtil.GetTableRecordId(blockTable.Id, "caltanor_cmt_mp1");
                                // A null id means no definition of that name exists yet. The file
                                // is then found through the host's search paths, read into a
                                // separate database and inserted as a new block definition.
                                if (blockId.IsNull)
                                {
                                    var myPath = HostApplicationServices.Current.FindFile("caltanor_cmt_mp1.dwg", Active.Database, FindFileHint.Default);
                                    using (var blockDb = new Database(false, false))
                                    {
                                        blockDb.ReadDwgFile(myPath, FileShare.Read, true, "");
                                        blockId = Active.Database.Insert(myPath, blockDb, false);

                                        using (var myBlockTableRecord = (BlockTableRecord)tr.GetObject(blockId, OpenMode.ForWrite))
                                        {
                                            var blockname = Path.GetFileNameWithoutExtension(myPath);
                                            // The definition is renamed to the file name without
                                            // extension, so the next lookup by name finds it and
                                            // the file is not imported again.
                                            myBlockTableRecord.Name = blockname;
                                            myBlockTableRecord.Dispose();
                                        }
                                    }
                                }

                                //Setup Block Reference
                                try
                                {
                                    using (var blockRef = new BlockReference(insPoint, blockId))
                                    {
                                        blockRef.SetDatabaseDefaults();
                                        var scale = EvdeTixUtil.GetC3DScale();
                                        // Uniform scaling by the drawing scale keeps the block's
                                        // proportions while sizing it like the circle and grade
                                        // line markers.
                                        blockRef.ScaleFactors = new Scale3d(scale, scale, scale);
                                        blockRef.Layer = markerLayer;
                                        //Append Point to the current space
                                        blockTableRecord.AppendEntity(blockRef);
                                        tr.AddNewlyCreatedDBObject(blockRef, true);
                                    }
                                }
                                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                                {
                                    tr.Abort();
                                    Active.WriteMessage("\nProblem occured because " + ex.Message);
                                    // Returning here skips the outer Commit, so the block
                                    // definition imported above is rolled back along with the
                                    // failed reference.
                                    return;
                                }

                                tr.Commit();
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception ex)
                            {
                                // Catches failures from the lookup, file search, read or insert;
                                // the abort discards any partial import.
                                tr.Abort();
                                Active.WriteMessage("\nProblem occured because " + ex.Message);
                            }
                        }
                    }
                }
            }
        }
    }
}
