/*
 * Two command bodies for profile links on the active drawing. CreateProfileLinks stops with a
 * message unless ObjectsAlignments(false) counts at least two alignments. It then creates the
 * links dictionary, runs VerifyLinks and shows the main window modally with a new
 * MainWindowViewModel as its data context. DeleteProfileLinks stops with a message when the
 * dictionary is absent; otherwise it deletes the links and prints the message of any AutoCAD
 * runtime exception.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using PrivaNex.EvdeTix.Dictionary;
using EditorAutoCadApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using ObjectsAlignments = PrivaNex.Civil3D.Objects.Alignments;
using View = PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.View;
using ViewModel = PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks.ViewModel;

namespace PrivaNex.EvdeTix.ProfileUtilities.ProfileLinks
{
    public static class Commands
    {
        public static void CreateProfileLinks()
        {
            var ed = EditorAutoCadApp.DocumentManager.MdiActiveDocument.Editor;
            var alignments = new ObjectsAlignments(false);
            if (alignments.Count < 2)
            {
                ed.WriteMessage("\nDrawing must contain at least two alignments (and profiles) to link profiles.");
                return;
            }
            ProfileLinksDict.CreateDictionary();
            ProfileLinksDict.VerifyLinks();

            var mainWindow = new View.MainWindow();
            var model = new ViewModel.MainWindowViewModel();
            mainWindow.DataContext = model;
            // ShowModalWindow blocks until the window closes, so the command ends only after the
            // user is done with it.
            EditorAutoCadApp.ShowModalWindow(mainWindow);
        }

        public static void DeleteProfileLinks()
        {
            var ed = EditorAutoCadApp.DocumentManager.MdiActiveDocument.Editor;
            if (!ProfileLinksDict.Exists())
            {
                ed.WriteMessage("\nProfile Links Dictionary does not exist.");
                return;
            }

            try
            {
                ProfileLinksDict.DeleteProfileLinks();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                ed.WriteMessage("\nProblem deleting profile links: " + ex.Message);
            }
        }
    }
}
