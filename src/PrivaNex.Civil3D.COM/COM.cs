/*
 * Creates the land and survey COM applications from their class IDs and caches each with its
 * active document in shared static fields. Load connects the land application to the running
 * AutoCAD application before it reads the document. Both loaders catch any exception, show its
 * text in a message box and return false instead of throwing. CleanUp only clears the four
 * references.
 */
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiSurvey;
using System;
using WinForms = System.Windows.Forms;
using Acad = Autodesk.AutoCAD.Interop;
using System.Runtime.InteropServices;

namespace PrivaNex.Civil3D.COM
{
    public static class COM
    {
        /// <summary>
        /// These fields stay null until a loader succeeds, and CleanUp sets them back to null.
        /// </summary>
        public static IAeccApplication C3D_App = null;
        public static IAeccDocument C3D_Doc = null;
        public static AeccSurveyApplication C3D_App_Survey = null;
        public static AeccSurveyDocument C3D_Doc_Survey = null;

        public static bool Load()
        {
            try
            {
                var type = Marshal.GetTypeFromCLSID(new Guid("E933000F-0086-4186-8DF9-3D5372B7DC57"));
                C3D_App = (AeccApplication)Activator.CreateInstance(type);
                // The host's AutoCAD application object is cast to the interop type and passed to
                // Init before the document is read on the next line.
                C3D_App.Init((Acad.AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication);
                // The document comes back typed as an AutoCAD document, so it is cast to the
                // land interface.
                C3D_Doc = (IAeccDocument)C3D_App.ActiveDocument;
            }
            catch (System.Exception ex)
            {
                // If the failure happens after C3D_App was assigned, that field keeps the new
                // object while C3D_Doc keeps its earlier value.
                WinForms.MessageBox.Show(ex.ToString(), "\nProblem in trying to load Civil 3D COM.");
                return false;
            }

            return true;
        }
        public static bool LoadSurvey()
        {
            try
            {
                var type = Marshal.GetTypeFromCLSID(new Guid("E9390005-0086-4186-8DF9-3D5372B7DC57"));
                C3D_App_Survey = (AeccSurveyApplication)Activator.CreateInstance(type);
                C3D_Doc_Survey = (AeccSurveyDocument)C3D_App_Survey.ActiveDocument;
            }
            catch (System.Exception ex)
            {
                WinForms.MessageBox.Show(ex.ToString(), "\nProblem in trying to load Survey Module.");
                return false;
            }

            return true;
        }

        public static void CleanUp()
        {
            C3D_App = null;
            C3D_App_Survey = null;
            C3D_Doc = null;
            C3D_Doc_Survey = null;

        }
    }

}
