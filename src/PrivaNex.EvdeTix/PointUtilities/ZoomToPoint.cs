/*
 * Zooms the view to a Civil 3D point chosen by number. The command asks for the point number,
 * looks it up in the drawing's point collection, then asks for a zoom scale factor. Finally it
 * centres the view on the point's easting and northing. Each prompt returns 0 for a cancelled or
 * failed input, which ends the command.
 */
using System;

using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Geometry;

using PrivaNex.Civil3D.COM;
using PrivaNex.AutoCAD;

namespace PrivaNex.EvdeTix.PointUtilities
{
    public class ZoomToPoint
    {
        public void ZoomToPointCommand ( )
        {
            double pointNumber = GetPointNumber();
            // A real input can never be 0 because AllowZero is false, so 0 is free to mean the
            // prompt was not completed.
            if (pointNumber == 0) return;

            Autodesk.AECC.Interop.Land.AeccPoint point;
            try
            {
                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // number: 12.5 finds point 12, and 13.5 finds point 14.
                point = COM.C3D_Doc.Points.Find(Convert.ToInt32(pointNumber));
            }
            catch
            {
                // The catch takes any exception from the lookup, whatever its cause, as a point
                // that was not found.
                Active.WriteMessage("\nPoint not found in drawing.");
                return;
            }

            // The prompt offers 50 as its default value, and 0 again means cancelled.
            double zoomFactor = GetZoomScaleFactor(50.000);
            if (zoomFactor == 0) return;

            // The point's elevation is dropped, so the zoom centre sits at Z = 0.
            ZoomCenter(new Point3d(point.Easting, point.Northing, 0), zoomFactor);
        }

        /// <summary>Get a point number from user</summary>
        /// <returns>The point number</returns>
        private static double GetPointNumber ( )
        {
            // Get the editor and database
            var ed = Application.DocumentManager.MdiActiveDocument.Editor;

            // The options reject empty, negative and zero input, so only a positive number comes
            // back with OK.
            var pdo = new PromptDoubleOptions("\nEnter Point Number: ")
            {
                AllowNone = false,
                AllowNegative = false,
                AllowZero = false
            };

            // Prompt user and return point number
            PromptDoubleResult pdr = ed.GetDouble(pdo);
            if (pdr.Status != PromptStatus.OK)
            {
                return 0;
            }

            return pdr.Value;
        }

        private static double GetZoomScaleFactor(double defaultValue)
        {
            // Get the editor and database
            var ed = Application.DocumentManager.MdiActiveDocument.Editor;

            var pdo = new PromptDoubleOptions("\nEnter Zoom Scale Factor :")
            {
                DefaultValue = defaultValue,
                UseDefaultValue = true,
                AllowNone = true,
                AllowNegative = false,
                AllowZero = false
            };

            // Prompt user and return point number
            PromptDoubleResult pdr = ed.GetDouble(pdo);
            if (pdr.Status != PromptStatus.OK)
            {
                return 0;
            }

            return pdr.Value;
        }

        private static void ZoomCenter(Point3d center, double height)
        {
            var apl = (Autodesk.AutoCAD.Interop.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication;
            // The factor is passed as the zoom height of the COM ZoomCenter call, and the centre
            // is passed as its three-coordinate array.
            apl.ZoomCenter(center.ToArray(), height);
        }
    }
}
