using Autodesk.AutoCAD.ApplicationServices;

using ACTool = Autodesk.AutoCAD.ApplicationServices.Application;


namespace PrivaNex.EvdeTix.Styles.Import
{
    public class Commands
    {
        /// <summary>
        /// Shows the import form modally; its OK and Cancel buttons close it with a DialogResult.
        /// </summary>
        public static void RunImportStyles()
        {

            ACTool.ShowModalDialog(new ImportStyles());

        }
    }
}
