/*
 * Decides whether a routine may run by checking, in order, the host version, the active drawing
 * and the license, stopping at the first failure with false. The version and drawing failures show
 * a message box first, and the result is true only when all three pass.
 */
using PrivaNex.Licensing;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PrivaNex.Civil3D.Initialization
{
    public static class Conditions
    {        
        public static bool Check()
        {
            // Passes only for major 24 with minor 1: 24.1 goes on, while 24.2 fails on the minor
            // clause and 25.1 fails on the major one.
            if (Application.Version.Major != 24 || (Application.Version.Major == 24 && Application.Version.Minor != 1))
            {
                MessageBox.Show("Civil 3D 2022 must be installed before using this routine.");
                return false;
            }
            else if (!isCivilDatabase(Application.DocumentManager.MdiActiveDocument.Database))
            {
                MessageBox.Show("Civil 3D must be installed before using this routine.");
                return false;
            }
            else if (!CheckAuthorization())
                return false;
            else
                return true;

        }

        private static bool CheckAuthorization()
        {
            // A fresh License is built on every check, so no validation result carries over
            // between calls.
            License lic = new License();
            return lic.ValidateLicense();
        }

        /// <summary>
        /// Check dictionaries list for Civil3D specific dictionaries
        /// </summary>
        private static bool isCivilDatabase(Database db)
        {
            bool isPresent;
            // Start a transaction on the database
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Get a DBDictionary of the named objects
                DBDictionary namedObj = (DBDictionary)tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead);

                // The drawing counts as Civil 3D only when its named objects dictionary holds a
                // "Root" key.
                isPresent = namedObj.Contains("Root");

                tr.Commit();
            }
            return isPresent;
        }
    }
}
