/*
 * Writes every vertex of a user-selected Civil 3D TIN surface to a comma-separated .xyz text file.
 * The command first stores the surface's ObjectId. Next, getPoints copies the vertex coordinates
 * into the points list under a document lock and transaction. Only after that does ExportXYZtoFile
 * ask for a file name and write one line per point. Because the vertices are read before the save
 * prompt, the surface is read even when the save is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.DatabaseServices;
using PrivaNex.AutoCAD;

namespace PrivaNex.EvdeTix.SurfaceUtilities
{
    public class ExportSurfaceXYZ
    {
        /// <summary>
        /// Set by ExportSurfaceToXYZ, and getPoints needs it set before it runs.
        /// </summary>
        private ObjectId _surfaceObjectId;
        private readonly Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
        private readonly Database db = Application.DocumentManager.MdiActiveDocument.Database;
        /// <summary>
        /// Shared list that getPoints fills and ExportXYZtoFile reads. It is not emptied between
        /// calls on the same instance.
        /// </summary>
        private readonly List<Point3d> points = new List<Point3d>();

        public void ExportSurfaceToXYZ ( )
        {
            //Prompt user
            var promptResult = PrivaNex.AutoCAD.Selection.Selection.GetEntity(typeof(TinSurface), "\nSelect a surface: ", "\nThe object selected was not a Civil 3D surface.");

            // If prompt result was not successful, then  do nothing
            if (promptResult.Status != PromptStatus.OK) return;

            _surfaceObjectId = promptResult.ObjectId;
            // Must run before the export, because the export only writes what is already in
            // points.
            getPoints();
            ExportXYZtoFile();
        }

        private void getPoints ( )
        {
            // Get the database and transaction manager
            var tm = db.TransactionManager;
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (var tr = tm.StartTransaction())
                {
                    // ObjectId.GetObject opens the surface in the transaction that was just
                    // started.
                    var surface = (TinSurface)_surfaceObjectId.GetObject(OpenMode.ForRead);
                    foreach (var vertex in surface.Vertices)
                    {
                        // Copies each vertex location as a new Point3d with its X, Y and Z.
                        points.Add(new Point3d(vertex.Location.X, vertex.Location.Y, vertex.Location.Z));
                    }

                    tr.Commit();
                }
            }
        }

        private void ExportXYZtoFile ( )
        {
            // The dialog opens in the folder of the current drawing file and filters on .xyz
            // files.
            var pso = new PromptSaveFileOptions("Export Surface to XYZ")
            {
                Filter = ".xyz files (*.xyz)|*.xyz",
                InitialDirectory = Path.GetDirectoryName(db.Filename),
            };
            var saveFileResult = ed.GetFileNameForSave(pso);
            // If the save dialog is cancelled, nothing is written.
            if (saveFileResult.Status == PromptStatus.OK)
            {
                ed.WriteMessage("\nPlease wait. This may take a while...");
                try
                {
                    // Passing false overwrites any existing file rather than appending to it.
                    using (var sw = new StreamWriter(saveFileResult.StringResult, false))
                    {
                        // Each point becomes one line. For example, a vertex at (1000.5, 2000.25,
                        // 10) is written as "1000.5,2000.25,10".
                        foreach (var point in points)
                        {
                            // Uses the invariant culture, so a locale that writes decimal commas
                            // cannot make the fields ambiguous.
                            sw.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", point.X, point.Y, point.Z));
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    // Only AutoCAD runtime exceptions are caught here, and they are reported in
                    // the editor.
                    ed.WriteMessage("\nProblem occured because " + ex.Message);
                }
            }
        }
    }
}
