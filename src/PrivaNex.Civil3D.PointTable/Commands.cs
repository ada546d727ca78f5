/*
 * Registers three session-context AutoCAD commands, each creating an Entry and opening one of its
 * dialogs: build a point table, edit settings, or update an existing table. The build and update
 * commands call COM.COM.Load first and stop when it returns false. Their finally block runs
 * CleanUp even after that early return or an exception. The settings command skips COM entirely.
 * Any exception is caught and printed to the command line with its message.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using PrivaNex.AutoCAD;

namespace PrivaNex.Civil3D.PointTable
{
    public static class Commands
    {
        [CommandMethod("caltanor_c3d_ptable", CommandFlags.Session)]
        public static void CreatePointTable()
        {
            try
            {
                // A false result ends the command before any dialog opens, but the finally block
                // below still calls CleanUp.
                if (!COM.COM.Load())
                    return;
                Entry entry = new Entry();
                entry.Run();
            }
            catch (System.Exception exception)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: {0}", exception.Message);
            }
            finally
            {
                COM.COM.CleanUp();
            }
        }
        
        [CommandMethod("caltanor_c3d_ptable_settings", CommandFlags.Session)]
        public static void PointTableSettings()
        {
            try
            {
                Entry entry = new Entry();
                entry.Settings();
            }
            catch (System.Exception exception)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: {0}", exception.Message);
            }
        }
      
        [CommandMethod("caltanor_c3d_ptable_update", CommandFlags.Session)]
        public static void PointTableUpdate()
        {
            try
            {
                if (!COM.COM.Load())
                    return;
                Entry entry = new Entry();
                entry.Update();
            }
            catch (System.Exception exception)
            {
                Active.WriteMessage("\nCALTANOR Tools Error: {0}", exception.Message);
            }
            finally
            {
                COM.COM.CleanUp();
            }
        }
    }

}
