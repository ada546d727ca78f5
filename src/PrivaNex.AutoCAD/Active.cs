using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace PrivaNex.AutoCAD
{
    /// <summary>
    /// Class dedicated to accessing the Active interface, document, editor, database and currentspace (model/layout).
    /// </summary>
    public static class Active
    {
        /// <summary>
        /// Access the current document in AutoCAD.
        /// </summary>
        public static Autodesk.AutoCAD.ApplicationServices.Document Document
        {
            // Returns null when no drawing is open, so Editor, Database and the helpers built on
            // them throw in that case.
            get { return Application.DocumentManager.MdiActiveDocument; }
        }

        /// <summary>
        /// Access the current editor in AutoCAD.
        /// </summary>
        public static Editor Editor
        {
            // Resolved on every call, so it follows whichever drawing is active at that moment
            // rather than the one active when a command started.
            get { return Document.Editor; }
        }

        /// <summary>
        /// Access the current database in AutoCAD.
        /// </summary>
        public static Database Database
        {
            get { return Document.Database; }
        }
        
        /// <summary>
        /// Write a message to the active document.
        /// </summary>
        /// <param name="message">The message</param>
        public static void WriteMessage(string message)
        {
            // No newline is added; callers put a leading "\n" themselves to start on a fresh
            // command-line row.
            Editor.WriteMessage(message);
        }

        /// <summary>
        /// Write a message to the active document.
        /// </summary>
        /// <param name="message">The message</param>
        /// <param name="parameter">The parameters</param>
        public static void WriteMessage(string message, params object[] parameter)
        {
            // The message is used as a format string, so literal braces in it must be doubled.
            Editor.WriteMessage(message, parameter);
        }
    }
}
