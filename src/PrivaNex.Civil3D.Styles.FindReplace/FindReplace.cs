/*
 * Gets the active AutoCAD and Civil 3D documents, wraps them in a ViewModel set as the View's
 * DataContext, and shows that window modally through AutoCAD from the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Acad = Autodesk.AutoCAD;

      
namespace PrivaNex.Civil3D.Styles.FindReplace
{
    public class FindReplace
    {
        public FindReplace()
        {
            var doc = Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var civilDoc = Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument;

            ViewModel vm = new ViewModel(doc, civilDoc);
            View v = new View { DataContext = vm };
            Acad.ApplicationServices.Core.Application.ShowModalWindow(v);
        }
    }
}
