/*
 * Helpers for an AutoCAD/Civil 3D plugin. They store and probe named Xrecords under an
 * EVDETIX_SETTINGS dictionary in the active drawing's named objects dictionary, let the user pick
 * an entity and return its COM object, find symbol table records by name, and do small geometry
 * and number-formatting jobs. The Xrecord and pick helpers lock the active document and open their
 * own transaction, so each call stands alone. CreateXRecord and CheckforXrecord use the same
 * dictionary key, so a record written by the first is what the second finds.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using TransactionManager = Autodesk.AutoCAD.DatabaseServices.TransactionManager;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using System.Globalization;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.Civil.Settings;


namespace PrivaNex.EvdeTix
{
    public static class EvdeTixUtil
    {
        /// <summary>
        /// Replaces the named record in the EVDETIX_SETTINGS dictionary, creating the
        /// dictionary first if absent. Always returns true; failures surface as exceptions.
        /// </summary>
        public static bool CreateXRecord(string Xrecord_Name, ResultBuffer Xrecord_Data)
        {
            //Get our current document and database
            Database AcDb = AcadApp.DocumentManager.MdiActiveDocument.Database;
            // The lock is taken before the transaction because this method writes, and AutoCAD
            // needs a document lock to write from outside a normal command context.
            TransactionManager AcTransMan = AcDb.TransactionManager;

            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {

                using (Transaction AcTrans = AcTransMan.StartTransaction())
                {
                    //Get Named Object dictionary for writing to.
                    DBDictionary NOD = (DBDictionary)AcTrans.GetObject(AcDb.NamedObjectsDictionaryId, OpenMode.ForWrite, false);
                    DBDictionary CALTANORDict;
                    // GetAt throws when the key is absent, so the catch block acts as the
                    // not-found branch and creates the dictionary.
                    try
                    {
                        //check for CALTANOR Dictionary
                        CALTANORDict = (DBDictionary)AcTrans.GetObject(NOD.GetAt("EVDETIX_SETTINGS"), OpenMode.ForWrite);
                    }
                    catch
                    {
                        //if no CALTANOR Dictionary, add one. 
                        CALTANORDict = new DBDictionary();
                        // SetAt links the dictionary into the named objects dictionary, and
                        // AddNewlyCreatedDBObject registers it with the transaction; both are
                        // needed for it to be kept on commit.
                        NOD.SetAt("EVDETIX_SETTINGS", CALTANORDict);
                        AcTrans.AddNewlyCreatedDBObject(CALTANORDict, true);
                    }

                    //check for pre-existing xrecord.
                    Xrecord Xrec;
                    // An existing record of that name is erased rather than edited, so
                    // Xrecord_Data fully replaces its old contents and nothing is merged.
                    if (CALTANORDict.Contains(Xrecord_Name))
                    {
                        Xrec = (Xrecord)AcTrans.GetObject(CALTANORDict.GetAt(Xrecord_Name), OpenMode.ForWrite);
                        Xrec.Erase();
                    }
                    //create a new xrecord.
                    Xrec = new Xrecord();
                    Xrec.Data = Xrecord_Data;
                    // SetAt points the key at the new record in place of the erased one.
                    CALTANORDict.SetAt(Xrecord_Name, Xrec);
                    AcTrans.AddNewlyCreatedDBObject(Xrec, true);
                    //Save the new Xrecord
                    AcTrans.Commit();

                }
            }
            return true;
        }
        /// <summary>
        /// Returns true only when the dictionary exists and its entry for xrname opens as an
        /// Xrecord; any exception in that chain gives false.
        /// </summary>
        public static bool CheckforXrecord(string xrname)
        {

            Database AcDb = AcadApp.DocumentManager.MdiActiveDocument.Database;
            TransactionManager AcTransMan = AcDb.TransactionManager;
            //lock document
            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction AcTrans = AcTransMan.StartTransaction())
                {
                    //open named object Dictionary
                    DBDictionary NOD = (DBDictionary)AcTrans.GetObject(AcDb.NamedObjectsDictionaryId, OpenMode.ForWrite, false);
                    try
                    {
                        //open CALTANOR DICT and search for xrecord.
                        DBDictionary CALTANORDict = (DBDictionary)AcTrans.GetObject(NOD.GetAt("EVDETIX_SETTINGS"), OpenMode.ForRead);
                        // The cast means an entry of another type under this name also counts as
                        // absent.
                        Xrecord Xrec = (Xrecord)AcTrans.GetObject((CALTANORDict.GetAt(xrname)), OpenMode.ForRead);
                        AcTrans.Commit();
                        return true;
                    }
                    catch
                    {
                        // Nothing was written, so disposing the transaction without a commit loses
                        // nothing.
                        return false;

                    }
                }
            }
        }

        /// <summary>
        /// With metric drawing units the scale is divided by 1000, otherwise it is returned
        /// unchanged; for example, DrawingScale 500 gives 0.5 in meters and 500 in other units.
        /// </summary>
        public static double GetC3DScale()
        {
            // Civil3D Scale
            if (CivilApplication.ActiveDocument.Settings.DrawingSettings.UnitZoneSettings.DrawingUnits == DrawingUnitType.Meters)
                return CivilApplication.ActiveDocument.Settings.DrawingSettings.UnitZoneSettings.DrawingScale / 1000;
            else
                return CivilApplication.ActiveDocument.Settings.DrawingSettings.UnitZoneSettings.DrawingScale;
        }


        // Use case: object alignment = (Alignment)objectID.AcadObject;

        public static object PromptEntitySelect(string promptText)
        {

            //Get our current document and database
            Editor AcEd = Application.DocumentManager.MdiActiveDocument.Editor;
            Database AcDb = Application.DocumentManager.MdiActiveDocument.Database;

            TransactionManager AcTransMan = AcDb.TransactionManager;

            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction AcTrans = AcTransMan.StartTransaction())
                {

                    try
                    {
                        //Pick object
                        PromptEntityOptions AcPEO = new PromptEntityOptions(promptText);
                        // The prompt status is not checked. On cancel the ObjectId is null,
                        // GetObject throws, and the catch returns null.
                        PromptEntityResult AcPER = AcEd.GetEntity(AcPEO);
                        ObjectId ID = AcPER.ObjectId;

                        //open object
                        DBObject acObj = AcTransMan.GetObject(ID, OpenMode.ForRead, false);

                        // The transaction is disposed uncommitted on return, which is fine because
                        // the object was only opened for read.
                        return acObj.AcadObject;

                    }
                    catch
                    {
                        // The newline moves the command line to a fresh line before the method
                        // returns null.
                        AcEd.WriteMessage("\n");
                        AcTrans.Abort();
                        return null;
                    }
                }
            }
        }

        public static bool IsNumeric(object Expression)
        {
            //test is number input is numeric.
            double result;
            // Convert.ToString turns null into an empty string, which fails to parse, so null
            // gives false. NumberStyles.Any with the invariant culture accepts inputs such as
            // "1,234.5" and "1e3".
            return double.TryParse(Convert.ToString(Expression), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out result);

        }
        /// <summary>
        /// Returns ObjectId.Null when no live record has the name. If the direct lookup gives an erased
        /// record, it scans for a live record with the same name, ignoring case.
        /// </summary>
        public static ObjectId GetTableRecordId(ObjectId TableId, string Name)
        {
            ObjectId id = ObjectId.Null;

			// Reads go through the table's own database, not the active document, and no document
			// lock is taken.
			using (Transaction tr = TableId.Database.TransactionManager.StartTransaction())
			{
				SymbolTable table = (SymbolTable)tr.GetObject(TableId, OpenMode.ForRead);

				//check symbol table that passed in for name using table.Has
				if (table.Has(Name))
                {
                    id = table[Name];
                    if (!(id.IsErased))
                        return id;

                    // Runs only when Has found the name but the direct id is erased. It scans the
                    // live records and returns the first whose name matches ignoring case, so a
                    // live "ROAD" is returned for an erased "Road".
                    foreach (var i in table)
                    {
                        if (!(i.IsErased))
                        {
                            SymbolTableRecord rec = (SymbolTableRecord)tr.GetObject(i, OpenMode.ForRead);
                            if (String.Compare(rec.Name, Name, StringComparison.OrdinalIgnoreCase) == 0)
                                return i;
                        }
                    }
                }
			}
            // Reached when Has is false or the scan finds no live match.
            return ObjectId.Null;
        }
        // returns point from base using angle/distance
        public static Point3d PolarPoint(Point3d basepoint, double angle, double distance)
        {
            // The angle is in radians, measured counterclockwise from the X axis in the XY plane,
            // and Z is kept. Base (0,0,0), angle π/2 and distance 10 give about (0,10,0).
            return new Point3d(basepoint.X + distance * Math.Cos(angle), basepoint.Y + distance * Math.Sin(angle), basepoint.Z);
        }
        public static double AngleFromX(Point3d pt1, Point3d pt2)
        {
            Editor ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            Matrix3d ucsMatrix = ed.CurrentUserCoordinateSystem;
            var ucs = ucsMatrix.CoordinateSystem3d;

            // The plane is built from the current UCS origin and axes, so the angle follows the
            // user's UCS rather than world X.
            Plane xyPlane = new Plane(ucs.Origin, ucs.Xaxis, ucs.Yaxis);
            return (pt2 - pt1).AngleOnPlane(xyPlane);
        }
        public static string FormatNumber(double Value, int Precision)
        {
            //round number
            string roundednumber = null;
            // Only precisions 0 through 8 are handled. Math.Round rounds midpoints to even, so
            // 0.125 at precision 2 becomes 0.12 and is formatted as "0.12". The fixed patterns pad
            // with zeros, so 3 at precision 2 gives "3.00".
            switch (Precision)
            {
                case 0:
                    // Precision 0 formats with plain ToString, so 2.5 rounds to 2 and gives "2".
                    // Every case formats with the current culture, so the decimal separator can be
                    // a comma.
                    roundednumber = (System.Math.Round(Value, Precision)).ToString();
                    break;
                case 1:
                    roundednumber = (String.Format("{0:0.0}", System.Math.Round(Value, Precision)));
                    break;
                case 2:
                    roundednumber = (String.Format("{0:0.00}", System.Math.Round(Value, Precision)));
                    break;
                case 3:
                    roundednumber = (String.Format("{0:0.000}", System.Math.Round(Value, Precision)));
                    break;
                case 4:
                    roundednumber = (String.Format("{0:0.0000}", System.Math.Round(Value, Precision)));
                    break;
                case 5:
                    roundednumber = (String.Format("{0:0.00000}", System.Math.Round(Value, Precision)));
                    break;
                case 6:
                    roundednumber = (String.Format("{0:0.000000}", System.Math.Round(Value, Precision)));
                    break;
                case 7:
                    roundednumber = (String.Format("{0:0.0000000}", System.Math.Round(Value, Precision)));
                    break;
                case 8:
                    roundednumber = (String.Format("{0:0.00000000}", System.Math.Round(Value, Precision)));
                    break;

            }
            // This is null for any Precision outside 0–8, negatives included.
            return roundednumber;


        }

    }
}
