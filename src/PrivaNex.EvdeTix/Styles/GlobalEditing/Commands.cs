/*
 * Registers two AutoCAD commands, each of which builds a new style editor form and hands it to the
 * host's ShowModelessDialog. No state is shared between the commands or across runs.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.Civil.Settings;
using PrivaNex.AutoCAD;
using PrivaNex.Civil3D.Styles.Data;
using PrivaNex.Civil3D.Styles;

using ACTool = Autodesk.AutoCAD.ApplicationServices.Application;


namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    public class Commands
    {
        /// <summary>
        /// Both commands show their editors modeless, so the command returns while the window stays
        /// open.
        /// </summary>
        [CommandMethod("CALTANOREditStylesAll")]
        public static void RunEditStylesAll()
        {

            // A fresh form is constructed on every run, so repeating the command opens another
            // editor rather than reusing one already open.
            ACTool.ShowModelessDialog(new EditStylesAll());

        }

        [CommandMethod("CALTANOREditStylesTable")]
        public static void RunEditStylesTable()
        {

            ACTool.ShowModelessDialog(new EditStylesTable());

        }
    }
}
