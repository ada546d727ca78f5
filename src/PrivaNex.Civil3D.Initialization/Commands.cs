using PrivaNex.Civil3D.Initialization;
using System;

namespace PrivaNex.Civil3D.Initialization
{
    public class Commands
    {
        /// <summary>
        /// The editor of the drawing active when the message is written.
        /// </summary>
        private static Autodesk.AutoCAD.EditorInput.Editor _editor =>
            Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

        /// <summary>
        /// The command's work is done in the type's constructor; the type needs a public
        /// parameterless constructor.
        /// </summary>
        public static void ExecuteCommand(Type type)
        {
            try
            {
                // Check every command for licensing and other concerns
                if (Conditions.Check())
                    // Run the command
                    Activator.CreateInstance(type);
            }
            catch (Exception exc)
            {
                string msg = string.Format("\nCAD Masters Utility Error: {0}", exc.Message);
                _editor.WriteMessage(msg);
            }
        }
    }
}
